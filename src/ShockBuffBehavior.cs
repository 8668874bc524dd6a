using DG.Tweening;
using UnityEngine;

[HideBuffStart]
[HideBuffEnd]
public class ShockBuffBehavior : BuffBehavior, IBuffStart, IBuffEnd, IBuffRefresh
{
    public Color shockTintColor;

    public void OnBuffStart(CombatTimedBuff buff, GameEntity target)
    {
        GameplayHelper.ApplyBuffTintToTarget(target, shockTintColor);

        // Apply the lightning resistance
        if (target.hasAdvancedStatModifiers)
        {
            int mod = target.advancedStatModifiers.value.GetModifier(AdvancedStatType.LIGHTNING_RESISTANCE_PERCENTAGE);
            buff.duration *= ((float)(100 - mod)) / 100;
        }

        if (target.hasAdvancedStatModifiers)
            target.advancedStatModifiers.value.AddModifier(AdvancedStatType.OVERALLSPEED_PERCENTAGE_ADJUSTMENT, -500);

        // Rolling stays blocked until OnBuffEnd.
        target.isRollBlocked = true;

        // Interrupt any current movement
        // HACK: Super hacky fix for forcefully interrupting any character movement
        if (target.hasPositionTween)
        {
            // Removing the position tween stops any movement already underway.
            target.RemovePositionTween();
        }

        ShakeTarget(target, buff.duration);
    }

    /// <summary>
    /// Restarts the shake to span the refreshed duration.
    /// </summary>
    public void OnBuffRefresh(CombatTimedBuff buff, GameEntity target)
    {
        ShakeTarget(target, buff.duration);
    }

    public void OnBuffEnd(CombatTimedBuff buff, GameEntity target)
    {
        GameplayHelper.RemoveBuffTintFromTarget(target, shockTintColor);

        if (target.hasAdvancedStatModifiers)
            target.advancedStatModifiers.value.RemoveModifier(AdvancedStatType.OVERALLSPEED_PERCENTAGE_ADJUSTMENT, -500);

        // We need to check if they have a position tween since they could have been killed durin the shock time
        if (!target.isKilled && target.hasPositionTween)
        {
            target.RemovePositionTween();
        }

        target.isRollBlocked = false;
    }

    private void ShakeTarget(GameEntity target, float duration)
    {
        if (target.hasArtPrefabReference)
        {
            var artRef = target.artPrefabReference.value.transform;
            // Complete the current shake
            // Ensures that the final position is correct
            DOTween.Complete(artRef);
            artRef.DOShakePosition(duration, 0.2f, 30, 90, false, false).OnComplete(() => artRef.localPosition = Vector3.zero);
        }
    }
}

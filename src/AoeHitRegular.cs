using UnityEngine;

/// <summary>
/// Area hit behaviour: the cast hit and every tick make one attack event, from the area's tick
/// attack info, against all the targets inside the area.
/// </summary>
public class AoeHitRegular : ScriptableObject, IAoeCastHit, IAoeTick
{
    public void OnAoeHit(GameEntity source, GameEntity[] targets, GameEntity aoeEntity)
    {
        Hit(source, targets, aoeEntity);
    }

    public void OnAoeTick(GameEntity source, GameEntity[] targets, GameEntity aoeEntity)
    {
        Hit(source, targets, aoeEntity);
    }

    private static void Hit(GameEntity source, GameEntity[] targets, GameEntity aoeEntity)
    {
        if (targets.Length == 0)
        {
            return;
        }

        var attackInfo = aoeEntity.aoeInfo.value.onTickInfo.GetAttackEventInfo();
        attackInfo.source = source;
        attackInfo.proxy = aoeEntity;
        Contexts.sharedInstance.combat.CreateAttackEventWithTargetList(attackInfo, targets);
    }
}

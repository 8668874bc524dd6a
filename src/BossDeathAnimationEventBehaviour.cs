/*
 * Animation event that ends a boss's death slow motion when its unit config enables it. Time scale
 * eases back to the gameplay value, and the game context's slow-motion flag is cleared.
 */
using Entitas;
using Entitas.Unity;
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(CameraAnimationEventBehaviour))]
public class BossDeathAnimationEventBehaviour : MonoBehaviour
{
    public void End_Slowmo()
    {
        var entity = gameObject.GetEntityLink().entity as GameEntity;
        if (entity.unitConfig.value.enableSlowmoOnDeath)
        {
            DOTween.Kill("BossDeathSlowMotionTimeScaleTween");
            // SetUpdate(true) runs the tween on unscaled time, so it still advances while
            // Time.timeScale is low. Killing by the same ID first stops any earlier time-scale
            // tween.
            DOTween.To((value) => Time.timeScale = value, Time.timeScale, GameplayHelper.GetTimeScale(), AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.revertNormalDuration)
                                        .SetEase(AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.revertNormalEase)
                                        .SetUpdate(true)
                                        .SetId("BossDeathSlowMotionTimeScaleTween");
            Contexts.sharedInstance.game.isPlayingBossDeathSlowMotion = false;
        }
    }

    public void Screen_Fade_To_White()
    {

    }

    public void Start_Explosion()
    {

    }

}

/*
 * Turns pending Tint requests on entities that have a renderer tinter into calls on that tinter,
 * then removes each request. The static ApplyTint maps a tint type to a tinter method and can also
 * be called directly with explicit values. Some tint types need a specific tinter subclass; for
 * any other tinter they only log a message.
 */
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using UnityEngine;
using ProjectStar;
using Tween = DG.Tweening.Tween;

public class UnitTintHandler : IExecuteSystem
{
    private GameContext context;
    private IGroup<GameEntity> entities;
    /// <summary>
    /// Reused every frame to hold a snapshot of the group.
    /// </summary>
    private List<GameEntity> buffer = new List<GameEntity>(8);

    private HitTintConfig tintConfig;
    private HitTintElementDatabase tintDatabase;

    public UnitTintHandler(Contexts contexts)
    {
        context = contexts.game;

        entities = context.GetGroup(GameMatcher.AllOf(GameMatcher.RendererTinter, GameMatcher.Tint));
        tintConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.hitTintColorConfig;
        tintDatabase = AddressableSingletonScriptableObject<HitTintElementDatabase>.Instance;
    }

    public void Execute()
    {
        if (entities.count == 0)
            return;

        // The group is copied first because RemoveTint drops the entity from the group, which
        // would change the group while it is being walked.
        entities.GetEntities(buffer);

        for (int i = buffer.Count - 1; i >= 0; i--)
        {
            var entity = buffer[i];

            ApplyTint(entity, entity.tint);

            // Removing the component means each request applies once; another Tint must be added
            // to tint the entity again.
            entity.RemoveTint();
        }
    }
    
    private void ApplyTint(GameEntity e, TintComponent tint)
    {
        ApplyTint(e, tint.tintType, tint.color, tint.duration);
    }

    /// <summary>
    /// The entity must have a RendererTinter. The color and duration are passed through, except
    /// where a case takes its values from the config instead.
    /// </summary>
    public static void ApplyTint(GameEntity e, TintType tintType, Color color, float duration)
    {
        var tinter = e.rendererTinter.value;

        var tintConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.hitTintColorConfig;
        var tintDatabase = AddressableSingletonScriptableObject<HitTintElementDatabase>.Instance;
                
        // A tint type with no case here falls through the switch and does nothing.
        switch (tintType)
        {
            case TintType.NORMAL:
                tinter.ApplyTint(color, duration);
                break;
            case TintType.FLASH:
                tinter.Flash(color, duration);
                break;
            case TintType.FLASH_HIT:

                // Player characters with a sprite tinter get their own hit flash. Otherwise, an
                // entity flagged DisableHitFlash uses the given color for both phases, and every
                // other entity starts from the database's pre-flash color.
                if (e.isPlayerCharacter && tinter is SpriteRendererTinter spriteTinter)
                {
                    spriteTinter.FlashHitOnPlayer(color, 1, duration);
                    break;
                }

                if (e.isDisableHitFlash)
                {
                    tinter.FlashHit(color, color, 1, duration);
                    break;
                }
                
                tinter.FlashHit(tintDatabase.preFlashHitTintColor, color, 1, duration);
                
                break;
            case TintType.PULSE:
                tinter.Pulse(color, duration);
                break;
            case TintType.FLASH_DARK:

                // This type needs a sprite tinter; with any other tinter it only logs, and no tint
                // is shown.
                if (tinter is SpriteRendererTinter darkTinter)
                {
                    darkTinter.FlashDark(tintDatabase.preFlashHitTintColor, color, 1, duration);
                }
                else
                {
                    Debug.Log("Tinter is not a sprite renderer tinter, unable to use the FLASH_DARK tint type.");
                }
                
                break;

            case TintType.SHIP_DEATH:
                // The ship death tint ignores the given color and duration. It takes the colors,
                // durations, strengths and fade ease of both phases from the hit tint config.
                if (tinter is MeshRendererTinter meshTinter)
                {
                    meshTinter.PlayShipDeathTint(
                        tintConfig.enemyShipDestroyedFlashTintColor, 
                        tintConfig.enemyShipDestroyedFadeTintColor, 
                        tintConfig.enemyShipDestroyedFlashDuration, 
                        tintConfig.enemyShipDestroyedFadeDuration, 
                        tintConfig.enemyShipDestroyedFlashTintStrength, 
                        tintConfig.enemyShipDestroyedFadeTintStrength, 
                        tintConfig.enemyShipDestroyedFadeEase);
                }
                else
                {
                    Debug.Log("Tinter is not a mesh renderer tinter, unable to use the special SHIP_DEATH tint type.");
                }
                
                break;

            case TintType.FLASH_AND_FADE_OUT:
                tinter.FlashThenFadeOut(color, duration);
                break;

            case TintType.RESET:
                tinter.ResetTints(duration);
                break;

            case TintType.RESET_IMMEDIATE:
                tinter.ResetTintsImmediate();
                break;

            case TintType.REMOVE:
                tinter.RemoveTint(color, duration);
                break;
        }
    }
}

/*
 * Tints the target's renderer when it is hit. Each combat log whose target has a renderer tinter
 * and no active tint gets a hit tint. A killed monster also gets a death flash that replaces the
 * hit tint, unless it is a boss with slowmo on death. The hit color comes from the attack's
 * override or the element database, and types and durations come from the hit tint config. The
 * death flash is applied second, so it wins when both apply.
 */
using Entitas;
using UnityEngine;
using ProjectStar;

public class CombatHitTintHandler : IExecuteSystem
{
    private CombatContext context;
    private IGroup<CombatEntity> entities;

    private HitTintConfig config;
    private HitTintElementDatabase tintDatabase;

    public CombatHitTintHandler(Contexts contexts)
    {
        context = contexts.combat;
        entities = context.GetGroup(
            CombatMatcher.AllOf(CombatMatcher.CombatLog,
                CombatMatcher.Target));
        config = AddressableSingletonScriptableObject<GameConfig>.Instance.hitTintColorConfig;
        tintDatabase = AddressableSingletonScriptableObject<HitTintElementDatabase>.Instance;
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var target = e.target.value;
            // Targets that already have a tint component are skipped, so a tint in progress is not
            // replaced by a later hit until that component is removed.
            if (target.hasRendererTinter && !target.hasTint)
            {
                var log = e.combatLog.value;

                TintTarget(log, target);
                TintTargetOnDeathHit(log, target);
            }
        }
    }

    private void TintTarget(CombatLog log, GameEntity target)
    {
        // The color is worked out before the NO_TINT_ON_HIT check, and that check then returns
        // with no tint applied.
        var tintColor = log.combatEventInfo.attackInfo.overrideTintColor ? log.combatEventInfo.attackInfo.newTintColor
            : tintDatabase.GetTintColor(log.combatEventInfo.attackInfo.eventElementalType);
        var tintType = config.tintType;
        if (log.combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.NO_TINT_ON_HIT))
        {
            return;
        }
        if (target.isPlayerCharacter)
        {
            // A shield block on a player uses its own tint type and color instead of the element
            // color.
            if (log.combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.HIT_SHIELD))
            {
                target.ReplaceTint(config.hitShieldTintType, tintDatabase.hitShieldTintColor, config.tintDurationPlayer);
            }
            else
            {
                target.ReplaceTint(tintType, tintColor, config.tintDurationPlayer);
            }
        }
        else if (target.isMonster)
        {
            target.ReplaceTint(tintType, tintColor, config.tintDurationEnemy);
        }
        else if (target.isShip)
        {
            // A killed ship keeps the element color but uses the SHIP_DEATH type. A living ship
            // uses the config's enemy ship color with the normal type.
            if (target.isKilled)
            {
                tintType = TintType.SHIP_DEATH;
            }
            else
            {
                tintColor = config.enemyShipHitTintColor;
            }

            target.ReplaceTint(tintType, tintColor, config.tintDurationShip);
        }
    }

    private void TintTargetOnDeathHit(CombatLog log, GameEntity target)
    {
        if (!log.combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.TARGET_DEAD))
        {
            return;
        }
        if (!target.isMonster)
        {
            return;
        }
        // Bosses with slowmo on death get no death flash; the death hit VFX uses the same test.
        if (target.hasMonsterTrait && target.hasUnitConfig && target.isBossTrait && target.unitConfig.value.enableSlowmoOnDeath)
        {
            return;
        }
        
        var tintColor = tintDatabase.enemyDeathHitTintColor;
        var tintType = TintType.FLASH_AND_FADE_OUT;
        target.ReplaceTint(tintType, tintColor, config.tintDurationEnemyDeath);
    }
}

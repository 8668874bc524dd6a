/*
 * Spawns hit VFX at each target's position for combat logs and destructible hit events, plus a
 * death hit VFX for monsters killed by the hit. The effect comes from an override key, from the
 * element database, or from a default for weak, magical or physical hits. A target with a hit stop
 * component also gets a hit stop event tied to the spawned effect. Shield hits, duplicated attacks
 * and NO_HIT_VFX events get no regular hit VFX.
 */
using Entitas;
using ProjectStar;
using UnityEngine;

public class CombatHitVFXHandler : IExecuteSystem
{
    private CombatContext context;
    private GameContext gameContext;
    private IGroup<CombatEntity> combatLogEntities;
    private IGroup<CombatEntity> destructibleHitEntities;

    public CombatHitVFXHandler(Contexts contexts)
    {
        context = contexts.combat;
        gameContext = contexts.game;
        combatLogEntities = context.GetGroup(
            CombatMatcher.AllOf(
                CombatMatcher.CombatLog,
                CombatMatcher.Target));
        destructibleHitEntities = context.GetGroup(
            CombatMatcher.AllOf(
            CombatMatcher.DestructibleHitEvent,
            CombatMatcher.AttackEventInfo));
    }

    public void Execute()
    {
        foreach (var e in combatLogEntities)
        {
            var target = e.target.value;
            var log = e.combatLog.value;
            Vector3 position = target.transform.value.position;
            CreateVFX(log.combatEventInfo.attackInfo, position, target);
            CreateDeathHitVFX(log, position, target);
        }
        foreach (var e in destructibleHitEntities)
        {
            var target = e.target.value;
            Vector3 position = target.transform.value.position;
            var attackLog = e.attackEventInfo.value;
            CreateVFX(attackLog.attackInfo, position, target);
        }
    }

    private void CreateVFX(AttackInfo attackInfo, Vector3 vfxPosition, GameEntity target)
    {
        string vfxKey = string.Empty;
        GameObject vfxPrefab = null;
        if (attackInfo.eventFlags.HasFlag(CombatEventFlags.NO_HIT_VFX))
        {
            return;
        }
        if (attackInfo.eventFlags.HasFlag(CombatEventFlags.DUPLICATED_ATTACK))
        {
            return;
        }
        if (attackInfo.eventFlags.HasFlag(CombatEventFlags.HIT_SHIELD))
        {
            return;
        }
        // An empty override key produces no effect, because the empty check below returns.
        if (attackInfo.overrideHitVfx)
        {
            vfxKey = attackInfo.newVfxKey;
        }
        else
        {
            var hitVfxDatabase = AddressableSingletonScriptableObject<HitVfxElementDatabase>.Instance;
            // The order is element entry, then weak hit, then magical, then physical. A weak
            // magical hit with no element entry therefore uses the weak default.
            if (hitVfxDatabase.TryGetHitVfx(attackInfo.eventElementalType, out vfxPrefab))
            {
                vfxKey = vfxPrefab.name;
            }
            else if (attackInfo.eventFlags.HasFlag(CombatEventFlags.IS_WEAK_HIT))
            {
                vfxKey = hitVfxDatabase.defaultWeakHitVfx.name;
            }
            else if (attackInfo.eventFlags.HasFlag(CombatEventFlags.IS_MAGICAL_ATTACK))
            {
                vfxKey = hitVfxDatabase.defaultMagicHitVfx.name;
            }
            else
            {
                vfxKey = hitVfxDatabase.defaultPhysicalHitVfx.name;
            }
        }
        if (string.IsNullOrEmpty(vfxKey))
        {
            return;
        }
        // vfxPrefab now holds the spawned object. The hit stop event reads the animation from the
        // VFXBehaviour on that object's root.
        vfxPrefab = VFXFactory.CreateVFX(vfxKey, vfxPosition);
        if (vfxPrefab != null && target != null && target.hasHitStop)
        {
            gameContext.CreateHitStopEvent(
                vfxPrefab,
                target.hitStop.value,
                vfxPrefab.GetComponent<VFXBehaviour>().animation
            );
        }
    }

    private void CreateDeathHitVFX(CombatLog log, Vector3 vfxPosition, GameEntity target)
    {
        if (!log.combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.TARGET_DEAD))
        {
            return;
        }
        if (!target.isMonster)
        {
            return;
        }
        // Bosses with slowmo on death get no death hit VFX; the tint handler uses the same test
        // for its death flash.
        if (target.hasMonsterTrait && target.hasUnitConfig && target.isBossTrait && target.unitConfig.value.enableSlowmoOnDeath)
        {
            return;
        }
        // A database with no death hit prefab spawns nothing.
        var prefab = AddressableSingletonScriptableObject<HitVfxElementDatabase>.Instance.enemyDeathHitVfx;
        if (prefab == null)
        {
            return;
        }
        GameObject vfx = VFXFactory.CreateVFX(prefab.name, vfxPosition);
        // The death effect follows the target's main sprite. GetComponentInChildren also searches
        // children, while the hit stop below reads VFXBehaviour from the root only.
        Contexts.sharedInstance.game.CreateVFXFollowParent(vfx, vfx.GetComponentInChildren<VFXBehaviour>(), VFXSpawnPosition.SpriteMain, target);
        if (vfx != null && target != null && target.hasHitStop)
        {
            gameContext.CreateHitStopEvent(
                vfx,
                target.hitStop.value,
                vfx.GetComponent<VFXBehaviour>().animation
            );
        }
    }
}

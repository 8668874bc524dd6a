/*
 * Handles hits absorbed by a shield. For each combat log whose event has HIT_SHIELD, it fires
 * ON_SUCCESSFUL_BLOCK equipment effects on the target, then shakes the camera, applies the
 * configured hit stop and spawns the block VFX parented to the target.
 */
using Entitas;
using UnityEngine;

public class CombatHitShieldHandler : IExecuteSystem
{
    private CombatContext context;
    private IGroup<CombatEntity> entities;

    public CombatHitShieldHandler(Contexts contexts)
    {
        context = contexts.combat;
        entities = context.GetGroup(
            CombatMatcher.AllOf(CombatMatcher.CombatLog,
                CombatMatcher.Target));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var target = e.target.value;
            var log = e.combatLog.value;
            var eventFlags = log.combatEventInfo.attackInfo.eventFlags;
            if (eventFlags.HasFlag(CombatEventFlags.HIT_SHIELD))
            {
                // The cooldown component gates only the equipment effects, so rapid blocks trigger
                // them once per cooldown. The camera shake, hit stop and VFX below still run on
                // every block.
                if (!target.hasBlockEffectCooldown)
                {
                    CombatHelper.ActivatePassiveEquipmentEffects(target, Ability.ActivationCondition.ON_SUCCESSFUL_BLOCK);
                    target.ReplaceBlockEffectCooldown(AddressableSingletonScriptableObject<GameConfig>.Instance.player.shieldBlockEffectCooldown);
                }
                AddressableSingletonScriptableObject<GameConfig>.Instance.player.shieldBlockCameraShakeConfig?.ShakeCamera();
                AddressableSingletonScriptableObject<GameConfig>.Instance.player.shieldBlockHitStop?.ProcessCombatEffect(context, log.attackEventInfo.source, target, log);
                VFXFactory.CreateVFX(AddressableSingletonScriptableObject<GameConfig>.Instance.player.shieldBlockVfx.name, target.transform.value.position, target.transform.value);
            }
        }
    }
}

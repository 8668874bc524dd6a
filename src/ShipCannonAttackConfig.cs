/*
 * Runs one ship cannon attack level when it is cast. CastSpell spawns the level's spawner at the
 * ship's firing point, then fires the animation trigger, the on-cast vfx and tint, the muzzle
 * particles, camera shake, sound, and controller vibration for each player aboard. Last, it
 * triggers the ship's passive equipment effects, choosing the special or regular ammo condition
 * from ammoCost. GetUsageCost reports ammoCost, so the ammo value both prices the shot and selects
 * which equipment condition fires.
 */
using ProjectStar;
using UnityEngine;

public class ShipCannonAttackConfig : SpellLevelConfigBase
{
    public GameObject cannonFireParticles;
    /// <summary>
    /// Returned as the usage cost, and compared against 1 below to tell special ammo from regular
    /// ammo.
    /// </summary>
    public int ammoCost;

    public override void CastSpell(GameEntity entity, AttackEventInfo attackEventInfo)
    {
        var firingPos = CombatHelper.GetFiringPoint(entity);
        // If the player's ship is furriendly, flag the attack
        if (GameplayHelper.HasMewGameFlag(MewGameFlags.FurriendlyShip)) {
            // The flag is OR-ed in, so any event flags already set on the attack are kept.
            attackEventInfo.attackInfo.eventFlags |= CombatEventFlags.FURRIENDLY_SHIP;
        }
        // spawn the specified prefab
        spellFirer.Spawn(firingPos, attackEventInfo);

        var combat = Contexts.sharedInstance.combat;
        // Handles the ship attack animation
        if (entity.hasAnimator)
           entity.animator.value.SetTrigger(AnimatorHash.IsAttacking);
            
        if (vfxEffect != null) vfxEffect.ProcessOnCastEffect(attackEventInfo);
        if (tintEffect != null) tintEffect.ProcessOnCastEffect(attackEventInfo);

        if (cannonFireParticles != null)
        {
            var obj = ParticleFactory.SpawnParticles(this.cannonFireParticles.name, entity.firingPoint.value.main.position);
            // Only the cannon's yaw is copied: x and z are zeroed, so a cannon rotation of (10,
            // 90, 5) gives the particles (0, 90, 0).
            var angles = entity.shipCannon.value.transform.eulerAngles;
            angles.x = angles.z = 0;
            obj.transform.eulerAngles = angles;
        }

        if (cameraShakeEffect != null)
        {
            cameraShakeEffect.ShakeCamera();
            // Unless overrideInputRumble is set, the camera shake's vibration is written into
            // inputRumbleEffect. It stays in that field, so the vibration below and later casts
            // use it.
            inputRumbleEffect = overrideInputRumble ? inputRumbleEffect : cameraShakeEffect.inputVibration;
        }
        // play sfx
        if (soundEffect != null)
            Contexts.sharedInstance.audio.PlaySound(soundEffect, entity.firingPoint.value.main.position);

        // Only player ships vibrate, and every player in the ship's player reference gets the same
        // preset.
        if (entity.isPlayerShip) {
            var players = entity.playerReference.players;
            foreach (var player in players)
                Contexts.sharedInstance.input.SetVibration(player.playerId.value, inputRumbleEffect);
        }

        if (entity.hasShipBlueprintEffects) {
            // A cost above 1 counts as special ammo. A cost of 1, 0 or less counts as regular.
            if (ammoCost > 1)
                CombatHelper.ActivateShipPassiveEquipmentEffects(entity, ShipAbility.ShipActivationCondition.ON_SHIP_ATTACK_SPECIALAMMO);
            else CombatHelper.ActivateShipPassiveEquipmentEffects(entity, ShipAbility.ShipActivationCondition.ON_SHIP_ATTACK_REGULAR);
        }
    }
    
    public override int GetUsageCost() => ammoCost;
}

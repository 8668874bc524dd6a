/*
 * Turns animation event calls on the player's object into game effects on the linked entity:
 * attack hits, spell casts, footsteps, landings, rest, shield blocking, invulnerability frames,
 * teleport callbacks and a weapon-swap tint. Handlers with a body look up the linked entity on
 * every call and keep no entity reference between calls. DoAttackHit builds a pooled attack event
 * from the current swing and spends gun ammo. It collects weapon and equipment effects through
 * RegisterEffectAssistant into a reused buffer, then hands the event to the combat context. Most
 * vibrations go through SetInputVibration on both motors.
 */
using System.Collections.Generic;
using DG.Tweening;
using Entitas.Unity;
using ProjectStar.Haptics;
using UnityEngine;

public class PlayerAnimationEventBehaviour : MonoBehaviour
{
    /// <summary>
    /// Holds the equipped weapon renderers for the swap tint. When it is unassigned,
    /// WeaponSwap_TintWeapon does nothing.
    /// </summary>
    [SerializeField] private SpriteRendererTinter tinter;

    public void StartAnimState()
    {
    }

    public void StartAttackPhase()
    {
    }

    public void StartMovePhase()
    {
    }

    public void StartAttackRecoveryPhase()
    {
    }

    public void StartAttackRecoveryMovePhase()
    {
    }

    public void StartAttackComboCancelPhase()
    {
    }

    public void Roll_Start()
    {
    }

    public void Roll_SpellCastPhase()
    {
    }

    public void Roll_DashAttackPhase()
    {
    }

    public void Roll_MultiRollPhase()
    {
    }

    public void Roll_AttackPhase()
    {
    }

    public void Roll_MovePhase()
    {
    }

    public void Roll_DashAttackCancelPhase()
    {
    }

    public void Roll_StartInvulnerability()
    {
    }

    public void Roll_RemoveInvulnerability()
    {
    }

    public void DoAttackCharge()
    {
    }

    public void TeleportMarker()
    {
        // The callback is dispatched only when the entity carries a teleport callback component;
        // otherwise this event is ignored.
        GameEntity e = gameObject.GetEntityLink().entity as GameEntity;
        if (!e.hasTeleportCallback)
            return;
        
        e.teleportCallback.value.Dispatch();
    }
    
    /// <summary>
    /// Reused on every hit to collect the pre-attack effects of ranged swings. It is cleared before
    /// each gathering pass, so no entry carries over from an earlier hit.
    /// </summary>
    private List<IPreAttackEffect> preAttackEffectBuffer = new List<IPreAttackEffect>(8); // Already reasonably enough for the gigantic combination of items you can equip

    /// <summary>
    /// swingNumber is a SwingCode value. It selects the swing config and, for guns, drives the ammo
    /// and combo checks below.
    /// </summary>
    public void DoAttackHit(int swingNumber)
    {
        GameEntity playerEntity = (GameEntity)gameObject.GetEntityLink().entity;
        WeaponConfig playerWeaponConfig = playerEntity.GetWeaponConfig();
        WeaponAttacks.SwingConfig swingConfig = playerEntity.GetWeaponSwingConfig((SwingCode)swingNumber);
        // Counts hits within one dash attack: the first dash hit adds the counter at 1 and each
        // later hit increments it. A count above 1 marks a follow-up hit, which spends no ammo and
        // skips the special-ammo path. For example, hit one (count 1) spends a round and hit two
        // (count 2) does not.
        if (swingNumber == (int)SwingCode.DASH_ATTACK)
        {
            if (playerEntity.hasDashAttackCounter)
            {
                playerEntity.dashAttackCounter.doAttackHitCounter += 1;
            }
            else
            {
                playerEntity.AddDashAttackCounter(1);
            }
        }
        SetInputVibration(VibrationPresetReferences.Light);

        // Guns take one of three paths by ammo: an empty magazine, a count at or below the
        // special-ammo reserve, or a normal shot.
        if (playerWeaponConfig.weaponType == WeaponType.GUNS)
        {
            // Ammo
            if (playerEntity.gunAmmo.value.currValue <= 0)
            {
                AudioContextExtensions.PlaySound(
                    Contexts.sharedInstance.audio,
                    AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.gunShootBlank,
                    playerEntity.transform.value.position, float.PositiveInfinity);

                if (playerEntity.isPlayerCharacter)
                {
                    SetInputVibration(VibrationPresetReferences.NoAmmo);
                }

                // When the counter is above 1, this block is skipped. The hit then falls through
                // and still creates an attack event, despite the empty magazine.
                if (!(playerEntity.hasDashAttackCounter && playerEntity.dashAttackCounter.doAttackHitCounter > 1))
                {
                    // 如果子弹补充到一半就被打断，将进行惩罚
                    if (playerEntity.gunReloadProgress.progress > 0f && playerEntity.gunReloadProgress.progress < 1f)
                    {
                        playerEntity.isNotEnoughGunAmmoEvent = true;
                    }

                    // 冲锋枪特判，在冲锋的最后一刻突然停弹的问题
                    if (playerEntity.hasDashAttackCounter)
                    {
                        // Removing the counter means the next dash attack starts counting from 1
                        // again.
                        playerEntity.RemoveDashAttackCounter();
                    }

                    return;
                }
            }
            else if (!(swingNumber == (int)SwingCode.DASH_ATTACK && playerEntity.hasDashAttackCounter
                && playerEntity.dashAttackCounter.doAttackHitCounter > 1)
                    && playerEntity.gunAmmo.value.currValue <= playerEntity.gunAmmo.specialAmmoCount)
            {
                // Repeated codes found in multiple location, but the equation is quite slow so I keep it here.
                WeaponAttacks.SwingConfig specialAmmoAttack = playerEntity.GetGunSpecialAmmoAttack();
                // The special-ammo swing replaces the regular one only if it exists and has a
                // hitbox. Otherwise the normal swing config is kept, but the special sound and
                // medium vibration still apply. For example, with 2 rounds left and a reserve of
                // 2, this path runs.
                if (specialAmmoAttack != null && specialAmmoAttack.hitbox != null)
                {
                    // Actually not dependent on weaponswingconfig for gun special ammo shoot
                    // but used for special effects and semantically correct.
                    swingConfig = specialAmmoAttack;
                }

                // When the weapon's projectile firer supplies its own sounds, no shot sound plays
                // here.
                if (!playerWeaponConfig.useProjectileFirerSfxs)
                {
                    AudioContextExtensions.PlaySound(
                        Contexts.sharedInstance.audio,
                        AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.gunShootSpecial,
                        playerEntity.transform.value.position, float.PositiveInfinity);
                }

                SetInputVibration(VibrationPresetReferences.Medium);
            }
            else
            {
                if (!playerWeaponConfig.useProjectileFirerSfxs)
                {
                    AudioContextExtensions.PlaySound(
                        Contexts.sharedInstance.audio,
                        AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.gunShoot,
                        playerEntity.transform.value.position, float.PositiveInfinity);
                }
            }
        }

        AttackEventInfo attackEventInfo =
            AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AttackEventInfo>();
        // Init runs before the assignments below, so they take precedence over anything it sets on
        // the same fields.
        attackEventInfo.Init(playerEntity);
        // The hitbox comes from the swing config chosen above, so a special-ammo swing contributes
        // its own hitbox.
        attackEventInfo.hitbox = swingConfig.hitbox.data;
        attackEventInfo.attackLayerMask = Constants.LayerMask.PlayerAttackables;
        attackEventInfo.attackInfo.sourceStats = playerEntity.combatAgent.value.stats;
        // Flat damage is the active weapon's damage stat, read at the equipment's current level.
        playerEntity.equippedItems.value.GetActiveWeapon(out Equipment equipment);

        attackEventInfo.attackInfo.modifiers.Add(AbilityParameterType.FLAT_DAMAGE,
                equipment.itemData.damage.GetStatValue((int)equipment.level));

        // The swing multiplier becomes a percent bonus. For example, 1.5 gives CeilToInt(150) -
        // 100 = 50 and 0.5 gives -50. A value approximately equal to 1 adds no modifier.
        if (!Mathf.Approximately(swingConfig.dmgMultiplier, 1f))
            attackEventInfo.attackInfo.modifiers.Add(AbilityParameterType.PERCENTAGE_DAMAGE_MULTIPLICATIVE,
                    Mathf.CeilToInt(swingConfig.dmgMultiplier * 100) - 100);

        // Non-melee weapons skip both the attack-stat multiplier and the combat agent's own
        // modifiers. Their attack carries only the flat and swing-derived modifiers.
        if (playerWeaponConfig.weaponType.IsMeleeWeapon())
        {
            // Apply character melee multiplier
            var multiplier = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<DamageMultiplier>();
            multiplier.Init(playerWeaponConfig.attackStat);
            attackEventInfo.attackInfo.multipliers.Add(multiplier);
            attackEventInfo.attackInfo.modifiers.CombineParameters(playerEntity.combatAgent.value.modifiers);
        }

        // Hitbox must be disabled if the attack is from ranged weapon
        // Otherwise it will conflict with the projectile scripted prefab
        if (swingConfig.rangedAttack) attackEventInfo.hitbox.hitboxType = HitboxType.NONE;

        // Register equipment's effects if has any
        preAttackEffectBuffer.Clear();

        // Apply active weapon's effects
        RegisterEffectAssistant(swingConfig.rangedAttack, attackEventInfo, swingConfig.effects, false, ref preAttackEffectBuffer);

        // Apply other equipments' effects
        if (playerEntity.hasEquipmentEffects)
        {
            // For non-gun weapons, the swing code sets combo position. The first swing or a dash
            // attack counts as first, and a swing number equal to numOfSwings counts as last.
            bool isFirstSwingOfCombo = (swingNumber == (int)SwingCode.SWING_1 || swingNumber == (int)SwingCode.DASH_ATTACK);
            bool isLastSwingOfCombo = swingNumber == playerWeaponConfig.numOfSwings;
            // Guns measure the combo by ammo before this shot's round is spent. With 6 of 6 rounds
            // the shot is first; with 1 left it is last, and that round is subtracted further
            // down.
            if (playerWeaponConfig.weaponType == WeaponType.GUNS)
            {
                isFirstSwingOfCombo = playerEntity.gunAmmo.value.currValue == playerEntity.gunAmmo.value.maxValue;
                isLastSwingOfCombo = playerEntity.gunAmmo.value.currValue == 1;
            }

            // The conditions are OR-ed: any matching flag arms the ability, and ON_ATTACK arms it
            // on every hit. The probability roll runs only once the ability is armed. Triggered
            // abilities register with forwarding on, unlike the weapon's own effects.
            foreach (var eqAbility in playerEntity.equipmentEffects.value.abilities)
            {
                bool shouldTrigger = false;
                if (eqAbility.ability.activationCondition.HasFlag(Ability.ActivationCondition.ON_FIRST_SWING_OF_COMBO) && isFirstSwingOfCombo)
                {
                    shouldTrigger = true;
                }

                if (eqAbility.ability.activationCondition.HasFlag(Ability.ActivationCondition.ON_LAST_SWING_OF_COMBO) && isLastSwingOfCombo)
                {
                    shouldTrigger = true;
                }

                if (eqAbility.ability.activationCondition.HasFlag(Ability.ActivationCondition.ON_ATTACK))
                {
                    shouldTrigger = true;
                }

                if (shouldTrigger && eqAbility.ability.RollActivationProbability())
                {
                    RegisterEffectAssistant(swingConfig.rangedAttack, attackEventInfo, eqAbility.ability.effects, true, ref preAttackEffectBuffer);
                }
            }
        }

        attackEventInfo.attackInfo.eventElementalType = swingConfig.elementalType;
        attackEventInfo.attackInfo.eventFlags = swingConfig.eventFlags;
        // Mana gained on hit is the swing's own value when it overrides the default, otherwise the
        // game-wide default.
        int manaGain = swingConfig.overrideManaGain
                ? swingConfig.newManaGain
                : AddressableSingletonScriptableObject<GameConfig>.Instance.player.defaultAttackManaGain;
        attackEventInfo.attackInfo.manaGainOnHit = manaGain;

        if (playerWeaponConfig.weaponType == WeaponType.GUNS)
        {
            // The gun flag is OR-ed into the swing's flags, so the swing's own flags are kept.
            attackEventInfo.attackInfo.eventFlags |= CombatEventFlags.IS_ATTACK_FROM_GUN;
            if (!(swingNumber == (int)SwingCode.DASH_ATTACK && playerEntity.hasDashAttackCounter
                && playerEntity.dashAttackCounter.doAttackHitCounter > 1))
            {
                // Taken by ref so the decrement writes through to the gauge stored in the
                // component.
                ref ValueGauge gunAmmo = ref playerEntity.gunAmmo.value;
                gunAmmo.currValue--;
            }
        }

        // For ranged swings, the firer plays first, then every buffered pre-attack effect
        // processes the same event info. Melee swings add nothing to the buffer, so it is only
        // read here.
        if (swingConfig.rangedAttack)
        {
            if (swingConfig.rangedProjectileFirer is IPlayableEffect playableFirer)
            {
                playableFirer.Play(attackEventInfo);
            }

            foreach (var callback in preAttackEffectBuffer)
            {
                callback.ProcessPreAttackEffect(Contexts.sharedInstance.combat, attackEventInfo);
            }
        }

        Contexts.sharedInstance.combat.CreateAttackEvent(attackEventInfo);
    }

    /// <summary>
    /// Sorts effects by attack kind. For ranged attacks, pre-attack effects go only to the buffer;
    /// the rest are registered on the event and, when forwardEffects is set, also forwarded. For
    /// melee attacks, every effect is registered, and only non-pre-attack ones are forwarded.
    /// </summary>
    private void RegisterEffectAssistant(bool isRangedAttack, AttackEventInfo attackEventInfo,
            IList<EffectConfigBase> effectsToRegister, bool forwardEffects, ref List<IPreAttackEffect> preAttackEffects)
    {
        CombatSystemEffects effectsBag = attackEventInfo.effects;
        if (isRangedAttack)
        {
            foreach (var effect in effectsToRegister)
            {
                if (effect is IPreAttackEffect preAttackEffect)
                {
                    preAttackEffects.Add(preAttackEffect);
                }
                else
                {
                    effectsBag.RegisterEffect(effect);
                    if (forwardEffects)
                    {
                        attackEventInfo.effectsToForward.Add(effect);
                    }
                }
            }
        }
        else
        {
            foreach (var effect in effectsToRegister)
            {
                effectsBag.RegisterEffect(effect);
                if (!(effect is IPreAttackEffect) && forwardEffects)
                {
                    attackEventInfo.effectsToForward.Add(effect);
                }
            }
        }
    }

    public void Spell_DoCast()
    {
        GameEntity playerEntity = (GameEntity)gameObject.GetEntityLink().entity;
        // The slot is read from the animator's CastSpellSlot integer, so that parameter must
        // already hold the intended slot when this event fires. The spell-in-use flag is cleared
        // before the cast begins.
        int spellSlotNum = playerEntity.animator.value.GetInteger(AnimatorHash.CastSpellSlot);
        playerEntity.animationFlags.value &= ~AnimationFlags.IS_USING_SPELL;

        CastSpell(spellSlotNum);
    }

    public void CastSpell(int spellSlot)
    {
        GameEntity playerEntity = (GameEntity)gameObject.GetEntityLink().entity;

        SpellBase spell = playerEntity.equippedSpells.value.GetSpellFromSpellSlot(spellSlot);
        // An empty slot casts nothing and takes no pooled object.
        if (spell == null)
        {
            return;
        }
        SpellLevelConfigBase spellCastInfo = spell.spellLevelConfig;

        AttackEventInfo attackEventInfo =
            AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AttackEventInfo>();
        attackEventInfo.Init(playerEntity);
        attackEventInfo.attackInfo.sourceStats = playerEntity.combatAgent.value.stats;

        spellCastInfo.CastSpell(playerEntity, attackEventInfo);

        // The pooled event info goes back to the pool as soon as CastSpell returns. It is
        // therefore only valid while the spell's CastSpell runs.
        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(attackEventInfo);
    }

    public void DoRest()
    {
        GameEntity playerEntity = (GameEntity)gameObject.GetEntityLink().entity;
        // Plays the catnap heal sound at the player with its vibration preset; no healing is
        // applied here.
        AudioContextExtensions.PlaySound(
            Contexts.sharedInstance.audio,
            AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.catnapHeal,
            playerEntity.transform.value.position, float.PositiveInfinity);
        SetInputVibration(VibrationPresetReferences.CatnapHeal);
    }

    /// <summary>
    /// motor lets the event pick which rumble motor runs. Handlers routed through SetInputVibration
    /// always use both motors.
    /// </summary>
    public void DoFootstep(Motor motor = Motor.BothMotor)
    {
        GameEntity playerEntity = (GameEntity)gameObject.GetEntityLink().entity;
        WorldContext world = Contexts.sharedInstance.world;
        AudioConfig audioConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig;
        // Without a current zone, nothing plays: no sound, no vibration and no vfx.
        if (!world.hasCurrentZone)
            return;
        SoundData footstep;
        VibrationPresetReferences vibration;
        SpawnSourceVfxEffect spawnFootstepVfx = null;
        // Water takes priority: the water sound and vibration play, with no vfx. On land, the
        // grass sound and normal vfx are the defaults, and the zone can swap in the dungeon or
        // wood sound. A water-walking scene then overrides sound, vibration and vfx together. For
        // example, a water-walking scene in Caves plays the water-walking sound, not the dungeon
        // one.
        if (playerEntity.isinWater)
        {
            footstep = audioConfig.waterFootstep;
            vibration = VibrationPresetReferences.FootstepWater;
        }
        else
        {
            footstep = audioConfig.grassFootstep;
            vibration = VibrationPresetReferences.FootstepLand;
            spawnFootstepVfx = AddressableSingletonScriptableObject<GameConfig>.Instance.player.normalFootstepVfx;
            switch (world.currentZone.zone)
            {
                case ZoneType.Ruins:
                case ZoneType.Caves:
                    footstep = audioConfig.dungeonFootstep;
                    break;
                case ZoneType.Castle:
                case ZoneType.Tavern:
                    footstep = audioConfig.woodFootstep;
                    break;
            }
            if (world.hasSceneController && world.sceneController.value.sceneData.isWaterWalking)
            {
                footstep = audioConfig.waterWalkingFootstep;
                vibration = VibrationPresetReferences.FootstepWaterWalking;
                spawnFootstepVfx = AddressableSingletonScriptableObject<GameConfig>.Instance.player.waterWalkingFootstepVfx;
            }
        }
        Contexts.sharedInstance.input.SetVibration(playerEntity.playerId.value, vibration, motor, -1);
        AudioContextExtensions.PlaySound(
            Contexts.sharedInstance.audio,
            footstep,
            playerEntity.transform.value.position, float.PositiveInfinity);
        // Only land steps set a vfx, so steps in water never spawn one.
        if (spawnFootstepVfx != null)
        {
            Transform parent;
            Vector3 spawnPosition = GameplayHelper.GetSpawnPosition(
                spawnFootstepVfx, playerEntity, out parent);
            spawnFootstepVfx.Spawn(spawnPosition, playerEntity, spawnFootstepVfx.VFXSpawnPoint);
        }
    }

    public void DoLanding()
    {
        GameEntity playerEntity = (GameEntity)gameObject.GetEntityLink().entity;
        WorldContext world = Contexts.sharedInstance.world;
        AudioConfig audioConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig;
        SoundData landing;
        VibrationPresetReferences vibration;
        // Like footsteps, without a current zone no landing sound or vibration plays.
        if (!world.hasCurrentZone)
            return;
        // Zones map to landing sounds as they do for footsteps: Caves and Ruins give dungeon,
        // Castle and Tavern give wood, and any other zone gives grass.
        bool isDungeon = world.currentZone.zone == ZoneType.Caves || world.currentZone.zone == ZoneType.Ruins;
        bool isWoodWalkway = world.currentZone.zone == ZoneType.Castle || world.currentZone.zone == ZoneType.Tavern;
        // A landing in water plays neither sound nor vibration.
        if (!playerEntity.isinWater)
        {
            landing = isDungeon ? audioConfig.dungeonLanding : (isWoodWalkway ? audioConfig.woodLanding : audioConfig.grassLanding);
            vibration = VibrationPresetReferences.Light;
            SetInputVibration(vibration);
            AudioContextExtensions.PlaySound(
                Contexts.sharedInstance.audio,
                landing,
                playerEntity.transform.value.position, float.PositiveInfinity);
        }
    }

    public void AddIFrameWithDuration(float duration)
    {
        GameEntity playerEntity = (GameEntity)gameObject.GetEntityLink().entity;
        // Replace adds the component or overwrites an existing one. The latest call therefore sets
        // the duration, even if a longer one was still running.
        playerEntity.ReplaceIFrame(duration);
    }

    public void SetInputVibration(VibrationPresetReferences preset)
    {
        GameEntity playerEntity = (GameEntity)gameObject.GetEntityLink().entity;
        // Always uses both motors. DoFootstep calls the input context directly when a single motor
        // is wanted.
        Contexts.sharedInstance.input.SetVibration(playerEntity.playerId.value, preset, Motor.BothMotor, -1);
    }

    public void ShieldStartBlock()
    {
        GameEntity e = gameObject.GetEntityLink().entity as GameEntity;
        
        // 必须得用属性。法师的炸弹也用属性
        e.isShieldBlocking = true;
    }

    public void ShieldEndBlock()
    {
        GameEntity e = gameObject.GetEntityLink().entity as GameEntity;
        
        // 必须得用属性。法师的炸弹也用属性
        e.isShieldBlocking = false;
    }

    public void WeaponSwap_TintWeapon()
    {
        if (tinter == null)
            return;
        foreach (var renderer in tinter.equippedWeaponRenderers)
        {
            // Each renderer fades to white over 0.33 seconds, then fades only its alpha to zero
            // over 0.17 seconds, so the colour stays white. SetUpdate(true) runs both tweens on
            // unscaled time, so they still play when the time scale is paused or slowed.
            renderer.DOColor(Color.white, 0.33f).SetUpdate(true).OnComplete(()=> 
                renderer.DOColor(Color.clear, 0.17f).SetUpdate(true).SetOptions(true));
        }
    }
}

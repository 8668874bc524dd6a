/*
 * Handles animation events raised by a monster's clips, which Unity calls by method name. Each
 * handler looks up the linked GameEntity and changes its movement, combat flags, collider, tint or
 * sound. For JUMPER melee attacks, Attack_Start tweens the body toward the nav target,
 * Attack_PreHit freezes the nav agent, and Attack_DoHit lands the jump and builds a pooled attack
 * event. CHARGE attacks move toward a target in Attack_DoHit and create no attack event. The
 * invulnerability handlers come in set/clear pairs over the same three AnimationFlags. Footstep
 * and landing sounds are picked by the current zone.
 */
using Gardaro;
using Entitas;
using Entitas.Unity;
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;
using UnityEngine.Serialization;
using ProjectStar;

/// <summary>
/// Unity adds each listed component to the GameObject automatically when this one is added, so
/// sibling handlers for camera, VFX, audio and boss-death events are always present.
/// </summary>
[RequireComponent(typeof(ArtPrefabReference))]
[RequireComponent(typeof(CameraAnimationEventBehaviour))]
[RequireComponent(typeof(SpawnVFXAnimationEvent))]
[RequireComponent(typeof(SpawnVFX))]
[RequireComponent(typeof(AudioEventBehaviour))]
[RequireComponent(typeof(BossDeathAnimationEventBehaviour))]
/// <summary>
/// Responsible for monitoring animation events on each and every monster.
/// </summary>
public class MonsterAnimationEventBehaviour : MonoBehaviour
{
    /// <summary>
    /// Acts only for JUMPER melee configs. With a nav target it tweens the transform to that target
    /// over duringAttack seconds. Without one, the monster is released to walk at its normal speed.
    /// </summary>
    public void Attack_Start()
    {
        var entityLink = gameObject.GetEntityLink();
        var gameEntity = (GameEntity)entityLink.entity;

        if (gameEntity.meleeAttackCommand.config.meleeAttackType == MeleeAttackType.JUMPER)
        {
            if (gameEntity.hasNavAgentTarget)
            {
                // don't run this twice
                if (gameEntity.attackAnimation.duringAttack == 0)
                {
                    // Reads the events of the first clip playing on layer 0. The [0] index assumes
                    // at least one clip is playing there.
                    var events = gameEntity.animator.value.GetCurrentAnimatorClipInfo(0)[0].clip.events;
                    // A value of -1 marks an event that was not found in the clip.
                    float attackAnimationHitTime = -1f;
                    float attackAnimationPreHitTime = -1f;
                    for (int i = 0; i < events.Length; ++i)
                    {
                        if (events[i].functionName == "Attack_Start")
                        {
                            attackAnimationHitTime = events[i].time;
                        }
                        else if (events[i].functionName == "Attack_PreHit")
                        {
                            attackAnimationPreHitTime = events[i].time;
                        }
                    }

                    // The jump time is the gap between the two events. For example, Attack_Start
                    // at 0.2s and Attack_PreHit at 0.5s give 0.3s. If either event is missing,
                    // duringAttack stays 0 and the tween below gets a duration of 0.
                    if (attackAnimationPreHitTime >= 0 && attackAnimationHitTime > -1)
                    {
                        gameEntity.attackAnimation.duringAttack = attackAnimationPreHitTime - attackAnimationHitTime;
                    }
                }

                // The tween's timeScale is the entity speed modifier, so slowed or hasted monsters
                // jump at the matching rate. The ease comes from the global monster config.
                gameEntity.transform.value.DOMove(gameEntity.navAgentTarget.value.transform.position, gameEntity.attackAnimation.duringAttack)
                    .SetEase(AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.jumperEaseType)
                    .timeScale = GameplayHelper.GetEntitySpeedModifier(gameEntity);
                // The agent is switched off so it cannot move the transform while the tween does.
                // Attack_DoHit switches it back on when the jump lands.
                gameEntity.transform.value.gameObject.GetComponent<NavMeshAgent>().enabled = false;

                // Resetting to 0 means the guard above recomputes the time on the next jump,
                // unless MonsterAttackAnimatorStateBehaviour.OnStateEnter has already filled
                // duringAttack from the same clip events.
                gameEntity.attackAnimation.duringAttack = 0f;
            }
            else
            {
                // Clears the CannotMove flag that StartAttackPhase set on state entry, restores
                // the scaled move speed, and lets the agent drive the transform again.
                gameEntity.animationFlags.value &= ~(AnimationFlags.CannotMove);
                gameEntity.navMeshAgent.value.speed = gameEntity.unitConfig.value.moveSpeed * GameplayHelper.GetEntitySpeedModifier(gameEntity);
                gameEntity.navMeshAgent.value.updatePosition = true;
            }
        }
    }

    /// <summary>
    /// For JUMPER configs this marks the moment before impact. The monster can no longer move, and
    /// the agent stops writing its position, so the tween from Attack_Start alone places the body.
    /// </summary>
    public void Attack_PreHit()
    {
        var entityLink = gameObject.GetEntityLink();
        var gameEntity = (GameEntity)entityLink.entity;

        if (gameEntity.meleeAttackCommand.config.meleeAttackType == MeleeAttackType.JUMPER)
        {
            gameEntity.navMeshAgent.value.speed = gameEntity.unitConfig.value.moveSpeed * GameplayHelper.GetEntitySpeedModifier(gameEntity);
            gameEntity.animationFlags.value |= AnimationFlags.CannotMove;
            gameEntity.navMeshAgent.value.updatePosition = false;
        }
    }

    public void Attack_PostHit()
    {
        var entityLink = gameObject.GetEntityLink();
        GameEntity gameEntity = (GameEntity)entityLink.entity;

    }

    public void Attack_StartNext()
    {

    }

    public void Attack_ShowTell()
    {

    }

    public void Attack_HideTell()
    {

    }

    /// <summary>
    /// Unlike Attack_StartInvulnerability, this disables the collider entirely rather than changing
    /// its layer. It also removes every buff and debuff. Attack_RemoveUntargetableInvulnerability
    /// undoes the collider and flag changes.
    /// </summary>
    private void Attack_StartUntargetableInvulnerability()
    {
        var entityLink = gameObject.GetEntityLink();
        if (entityLink == null)
        {
            return;
        }

        GameEntity gameEntity = (GameEntity)entityLink.entity;
        if (gameEntity == null || !gameEntity.hasAnimationFlags)
        {
            return;
        }

        // Buffs and debuffs are dispelled first, before the flags that block hits and damage are
        // set.
        CombatHelper.DispelAllBuffsAndDebuffs(gameEntity);

        if (gameEntity.hasCollider)
        {
            gameEntity.collider.value.enabled = false;
        }

        gameEntity.animationFlags.value |= AnimationFlags.CannotGetHit | AnimationFlags.CannotGetKnockback | AnimationFlags.CannotTakeDamage;
    }

    /// <summary>
    /// Clears the three flags whatever set them, so a flag set for another reason is lost too.
    /// </summary>
    private void Attack_RemoveUntargetableInvulnerability()
    {
        var entityLink = gameObject.GetEntityLink();
        if (entityLink == null)
        {
            return;
        }

        GameEntity gameEntity = (GameEntity)entityLink.entity;
        if (gameEntity.hasCollider)
        {
            gameEntity.collider.value.enabled = true;
        }

        gameEntity.animationFlags.value &= ~(AnimationFlags.CannotGetHit | AnimationFlags.CannotGetKnockback | AnimationFlags.CannotTakeDamage);
    }

    /// <summary>
    /// Keeps the collider enabled but moves its object to NoAutoCollisionsLayer.
    /// Attack_RemoveInvulnerability, or OnStateExit of the attack state, puts it back on
    /// EnemyLayer.
    /// </summary>
    private void Attack_StartInvulnerability()
    {
        var entityLink = gameObject.GetEntityLink();
        if (entityLink == null)
        {
            return;
        }

        GameEntity gameEntity = (GameEntity)entityLink.entity;
        if (gameEntity == null || !gameEntity.hasAnimationFlags)
        {
            return;
        }

        CombatHelper.DispelAllBuffsAndDebuffs(gameEntity);

        if (gameEntity.hasCollider)
        {
            gameEntity.collider.value.gameObject.layer = Constants.LayerMask.NoAutoCollisionsLayer;
        }

        gameEntity.animationFlags.value |= AnimationFlags.CannotGetHit | AnimationFlags.CannotGetKnockback | AnimationFlags.CannotTakeDamage;
    }

    private void Attack_RemoveInvulnerability()
    {
        var entityLink = gameObject.GetEntityLink();
        if (entityLink == null)
        {
            return;
        }

        GameEntity gameEntity = (GameEntity)entityLink.entity;
        if (gameEntity.hasCollider)
        {
            gameEntity.collider.value.gameObject.layer = Constants.LayerMask.EnemyLayer;
        }

        gameEntity.animationFlags.value &= ~(AnimationFlags.CannotGetHit | AnimationFlags.CannotGetKnockback | AnimationFlags.CannotTakeDamage);
    }

    /// <summary>
    /// Runs at the impact frame. For MELEE configs it finishes the JUMPER or CHARGE movement, then
    /// builds an attack event unless the type is CHARGE. For every other attack type it builds the
    /// attack event directly.
    /// </summary>
    public void Attack_DoHit()
    {
        // The handler returns only when a scene change is pending to a non-overworld scene. A
        // pending change to the overworld lets the hit proceed.
        if (Contexts.sharedInstance.framework.hasChangeSceneCommand && !Contexts.sharedInstance.framework.changeSceneCommand.info.targetSceneData.isOverworld)
        {
            //this enemy was teleported away during the hit animation. Do nothing since it doesnt exist.
            return;
        }

        var entityLink = gameObject.GetEntityLink();
        GameEntity gameEntity = (GameEntity)entityLink.entity;
        MeleeAttackCommandComponent component = gameEntity.meleeAttackCommand;
        
        // MonsterAttackAnimatorStateBehaviour.OnStateExit clears this flag when the attack state
        // ends.
        gameEntity.isAttackDoHit = true;

        // MELEE configs also carry the JUMPER and CHARGE movement. CHARGE never creates an
        // attack event in this method.
        if (component.config.attackConfigType == AttackType.MELEE)
        {
            // Landing a jump locks movement, despawns the temporary nav target object, and
            // re-enables the agent disabled in Attack_Start.
            if (component.config.meleeAttackType == MeleeAttackType.JUMPER)
            {
                gameEntity.animationFlags.value |= AnimationFlags.CannotMove;
                if (gameEntity.hasNavAgentTarget)
                {
                    GameObjectManager.Instance.DespawnNonEntity(gameEntity.navAgentTarget.value);
                    gameEntity.RemoveNavAgentTarget();
                }
                gameEntity.transform.value.gameObject.GetComponent<NavMeshAgent>().enabled = true;
            }
            else if (component.config.meleeAttackType == MeleeAttackType.CHARGE)
            {
                if (gameEntity.hasNavAgentTarget)
                {
                    // The target position is captured here because the nav target object is
                    // despawned right after the tween starts.
                    var targetPosition = gameEntity.navAgentTarget.value.transform.position;
                    gameEntity.transform.value.gameObject.GetComponent<NavMeshAgent>().enabled = false;
                    // The tween lasts postAttackDuration, which OnStateEnter sets to the clip time
                    // remaining after the hit. When the tween finishes, the agent is re-enabled
                    // and allowed to move the transform again. The tween id is the art prefab's
                    // instance id.
                    gameEntity.transform.value.DOMove(targetPosition, gameEntity.attackAnimation.postAttackDuration).SetEase(AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.jumperEaseType).OnComplete(() =>
                    {
                        gameEntity.navMeshAgent.value.updatePosition = true;
                        gameEntity.transform.value.gameObject.GetComponent<NavMeshAgent>().enabled = true;
                    }).SetId(gameEntity.artPrefabReference.value.gameObject.GetInstanceID()).timeScale = GameplayHelper.GetEntitySpeedModifier(gameEntity);

                    // isChargingAttack makes MonsterAttackAnimatorStateBehaviour skip its delayed
                    // reset after the hit and lock movement when the attack ends.
                    gameEntity.isChargingAttack = true;
                    GameObjectManager.Instance.DespawnNonEntity(gameEntity.navAgentTarget.value);
                    gameEntity.RemoveNavAgentTarget();
                }
                else
                {
                    // With no nav target, the charge steers the agent to the config's target
                    // entity, or to the monster's own spot if there is none.
                    if(component.config.targetEntity != null)
                    {
                        NavMeshHelper.SetDestination(gameEntity, component.config.targetEntity.transform.value.position);
                    }
                    else
                    {
                        NavMeshHelper.SetDestination(gameEntity, gameEntity.transform.value.position);
                    }

                    gameEntity.navMeshAgent.value.enabled = false;
                    gameEntity.navMeshAgent.value.enabled = true;
                    gameEntity.navMeshAgent.value.updatePosition = true;
                    // Movement and attacking are unlocked so the agent can chase at chasingSpeed,
                    // scaled by the entity speed modifier.
                    gameEntity.animationFlags.value &= ~(AnimationFlags.CannotMove | AnimationFlags.CannotAttack);
                    gameEntity.navMeshAgent.value.speed = component.config.chasingSpeed * GameplayHelper.GetEntitySpeedModifier(gameEntity);
                    if (component.config.overrideAcceleration)
                    {
                        gameEntity.navMeshAgent.value.acceleration = component.config.accelerationSpeedOverride;
                    }
                    gameEntity.isChargingAttack = true;
                }
            }

            // Attack events are built from a pooled AttackEventInfo and DamageMultiplier taken
            // from GenericPoolHandler.
            if (component.config.meleeAttackType != MeleeAttackType.CHARGE)
            {
                var newComponent = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AttackEventInfo>();
                newComponent.Init(gameEntity);
                newComponent.hitbox = component.config.hitbox;
                newComponent.attackLayerMask = Constants.LayerMask.EnemyAttackables;
                var stats = gameEntity.combatAgent.value.stats;
                var multiplier = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<DamageMultiplier>();
                newComponent.attackInfo.eventElementalType = GameplayHelper.ConvertFromUnitConfig(component.config.attackElement);
                // The multiplier lands in the first argument for PHYSICAL attacks and the second
                // for other elements. For example, 1.5 gives Init(1.5, 0, 0) for PHYSICAL and
                // Init(0, 1.5, 0) otherwise.
                if (component.config.attackElement == Elemental.PHYSICAL)
                {
                    multiplier.Init(component.config.attackMultiplier, 0, 0);
                }
                else
                {
                    multiplier.Init(0, component.config.attackMultiplier, 0);
                }

                newComponent.attackInfo.multipliers.Add(multiplier);
                newComponent.attackInfo.sourceStats = gameEntity.combatAgent.value.stats;
                // Modifiers are copied as they stand at the moment of the hit.
                newComponent.attackInfo.modifiers.Copy(gameEntity.combatAgent.value.modifiers);
                newComponent.effects.RegisterEffects(component.config.effects);
                // The filled event is handed to the combat context.
                Contexts.sharedInstance.combat.CreateAttackEvent(newComponent);
            }
        }
        else
        {
            // This branch sets no hitbox, unlike the MELEE branch. Otherwise it builds the
            // same pooled attack event.
            var newComponent = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AttackEventInfo>();
            newComponent.Init(gameEntity);
            newComponent.attackLayerMask = Constants.LayerMask.EnemyAttackables;
            var stats = gameEntity.combatAgent.value.stats;
            var multiplier = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<DamageMultiplier>();
            newComponent.attackInfo.eventElementalType = GameplayHelper.ConvertFromUnitConfig(component.config.attackElement);
            if (component.config.attackElement == Elemental.PHYSICAL)
            {
                multiplier.Init(component.config.attackMultiplier, 0, 0);
            }
            else
            {
                multiplier.Init(0, component.config.attackMultiplier, 0);
            }

            newComponent.attackInfo.multipliers.Add(multiplier);
            newComponent.attackInfo.sourceStats = gameEntity.combatAgent.value.stats;
            newComponent.attackInfo.modifiers.Copy(gameEntity.combatAgent.value.modifiers);
            newComponent.effects.RegisterEffects(component.config.effects);
            Contexts.sharedInstance.combat.CreateAttackEvent(newComponent);
        }
    }

    /// <summary>
    /// This event is when the unit has died.
    /// </summary>
    public void StartDiePhase()
    {
    }

    public void Die_StartTint(string hexCode)
    {
    }

    public void Die_EndTint()
    {
    }

    /// <summary>
    /// Returns without tinting if no GameEntity is linked to this object.
    /// </summary>
    public void TintUnit(TinterTintInfo tintInfo)
    {
        if (!UnityEntitasHelper.GetSpecificEntity(gameObject, out GameEntity gameEntity))
        {
            return;
        }

        // ADD tints are also recorded as attackTint. OnStateExit of the attack state then removes
        // that colour with a REMOVE tint over 0.15s.
        if (tintInfo.tintType == TintType.ADD)
        {
            gameEntity.ReplaceAttackTint(tintInfo.color);
        }

        UnitTintHandler.ApplyTint(gameEntity, tintInfo.tintType, tintInfo.color, tintInfo.duration);
    }

    /// <summary>
    /// Accepts any string ColorUtility.TryParseHtmlString can parse and silently ignores the rest.
    /// It uses the SpriteRendererTinter on this object or a parent.
    /// </summary>
    public void Debug_SetColor(string hex)
    {
        if (ColorUtility.TryParseHtmlString(hex, out Color color))
        {
            GetComponentInParent<SpriteRendererTinter>().ApplyTintImmediate(color);
        }
    }

    public void Do_Footstep()
    {
        Contexts contexts = Contexts.sharedInstance;

        // Footsteps stay silent while the input state is UI. In every other state they play.
        if (contexts.input.GetCurrentInputState() == InputState.UI) 
        {
            return;
        }

        GameEntity gameEntity = (GameEntity)gameObject.GetEntityLink().entity;
        
        if(gameEntity == null)
        {
            return;
        }

        if (!contexts.world.hasCurrentZone)
        {
            return;
        }

        // Caves and Ruins use the dungeon set, Castle and Tavern use the wood set, and every other
        // zone uses grass.
        bool isDungeon = contexts.world.currentZone.zone == ZoneType.Caves || contexts.world.currentZone.zone == ZoneType.Ruins;
        bool isWood = contexts.world.currentZone.zone == ZoneType.Castle || contexts.world.currentZone.zone == ZoneType.Tavern;

        AudioConfig audioConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig;
        SoundData footstep = isDungeon ? audioConfig.dungeonEnemiesFootstep : isWood ? audioConfig.woodEnemiesFootstep : audioConfig.grassEnemiesFootstep;

        // The sound plays at the monster's current position.
        contexts.audio.PlaySound(footstep, gameEntity.transform.value.position);
    }

    /// <summary>
    /// Uses the same zone-to-sound mapping as Do_Footstep, but plays in every input state.
    /// </summary>
    public void Do_Landing()
    {
        Contexts contexts = Contexts.sharedInstance;
        GameEntity gameEntity = (GameEntity)gameObject.GetEntityLink().entity;
        
        if (!contexts.world.hasCurrentZone)
        {
            return;
        }

        bool isDungeon = contexts.world.currentZone.zone == ZoneType.Caves || contexts.world.currentZone.zone == ZoneType.Ruins;
        bool isWood = contexts.world.currentZone.zone == ZoneType.Castle || contexts.world.currentZone.zone == ZoneType.Tavern;

        AudioConfig audioConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig;
        SoundData landing = isDungeon ? audioConfig.dungeonEnemiesLanding : isWood ? audioConfig.woodEnemiesLanding : audioConfig.grassEnemiesLanding;

        contexts.audio.PlaySound(landing, gameEntity.transform.value.position);
    }
}

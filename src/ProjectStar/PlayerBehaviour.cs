/*
 * Sets up and tears down a player character's Entitas entity from its Unity object. Link fills the
 * entity with movement, rendering, combat, mana, gun, equipment and map components. It also hooks
 * the mana and ammo gauges to handlers that turn each change into an entity update or a combat
 * event, and announces the player with an event entity. OnEnable equips starting items and applies
 * the current level, and OnDisable announces removal. A delayed start coroutine can force
 * controller assignment or fall back to single-player mode in developer mode; the remaining
 * methods show, hide or fade the shadow and water reflection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Entitas;
using Entitas.Unity;

using System;
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine.Serialization;

namespace ProjectStar
{
	public class PlayerBehaviour : EntitasMono<GameEntity, GameContext>, IPoolable
    {
        public Relay onReturnToPoolRelay => _onReturnToPoolRelay;
        Relay _onReturnToPoolRelay = new Relay();

        public CharacterController characterController;
        public Transform renderTransform;
        public Animator animator;
        public SpriteRendererTinter tinter;
        
        public Collider hitboxCollider;
        public Collider lootCollectorCollider;
        public Collider magnetCollectorCollider;

        public GameObject catWaterReflection;
        public GameObject catShadow;

        /// <summary>
        /// After OnDisable, only the front sprite set is left active.
        /// </summary>
        [SerializeField] GameObject frontFacingSprites;
        [SerializeField] GameObject backFacingSprites;

        FiringPoint firingPoint;
        Transform vfxSpawnPoint;

        /// <summary>
        /// Player ID 0 gets the Player1 map icon and any other value gets Player2. Only ID 1 is
        /// acted on by the developer-mode branch in AssignPlayers.
        /// </summary>
        public int playerID;
        
#region Pool Management
        
        /// <summary>
        /// Reads the linked entity after base.OnEnable, then equips starting equipment and
        /// recalculates combat stats from it. It then applies the game-state level to this player,
        /// passing the group of all entities with a PlayerId.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            
            GameEntity player = GetLinkedEntity();
            
            // Equip Starting Items
            EquipmentHelper.EquipPlayerStartEquipment(player, true);
            CombatHelper.UpdatePlayerCombatAgentStats(player);

            GameStateHelper.LevelUp(Contexts.sharedInstance.gameState,
                Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId), Contexts.sharedInstance.gameState.level.value,
                true, player.playerId.value, false);
        }
        
        /// <summary>
        /// Announces removal through a PlayerRemovedEvent entity and returns the renderer to
        /// front-facing. It then tells each self-contained VFX under this object to finish its
        /// death animation.
        /// </summary>
        void OnDisable()
        {
            // Trigger player removed from game
            var playerRemoved = Contexts.sharedInstance.game.CreateEntity();
            playerRemoved.AddPlayerRemovedEvent(GetLinkedEntity());
        
            // Reset Changes to Renderer
            frontFacingSprites.SetActive(true);
            backFacingSprites.SetActive(false);
            
            // Trigger Death Effect Anims
            var attachedVfx = GetComponentsInChildren<SelfContainedVfxBehaviour>();
            foreach (var self in attachedVfx)
            {
                if (self != null)
                    self.OnFinishDeathAnim();
            }
        }

#endregion

#region Entity

        /// <summary>
        /// Attaches the player's components to the entity. Every component is added with Add rather
        /// than Replace, so Link expects an entity that does not yet have them.
        /// </summary>
        protected override void Link(GameEntity e)
        {
            e.AddPlayerId(playerID);

            e.isPlayerControlled = true;
            e.isPlayerCharacter = true;
            e.isInactive = false;

            e.AddPosition( Vector3.zero );
            e.AddDirection( Vector3.right );

            e.AddFacing(Vector3.right, true, false);
            e.AddMoveSpeed(0);
            e.AddArtPrefabReference(GetComponentInChildren<ArtPrefabReference>());
            e.AddVFXSpawnpoint(GetComponentInChildren<ArtPrefabReference>().VFXSpawnPoint);

            var maxMoveSpeed = AddressableSingletonScriptableObject<GameConfig>.Instance.player.maxMoveSpeed;
            // All three max move speed values start at the configured player maximum.
            e.AddMaxMoveSpeed(maxMoveSpeed, maxMoveSpeed, maxMoveSpeed);
            e.AddCharacterController( characterController );
            e.AddTransform( transform );
            e.AddRenderTransform(renderTransform, renderTransform.transform.localScale);
            e.AddAnimator(animator);
            e.AddAnimationFlags(AnimationFlags.None);
            e.AddRendererTinter(tinter);

            // Entity Water set
            e.isinWater = false;

            // Wall Colliders
            e.AddWallColliders(new List<Collider>());
            
            // PlayerWallCollision is added only when missing, so linking again does not stack
            // copies.
            if(gameObject.GetComponent<PlayerWallCollision>() == null)
            {
                gameObject.AddComponent<PlayerWallCollision>();
            }
            
            // CombatAgent
            var combatAgent = new CombatAgent();
            // Base stats use the level-1 config values; the second argument, commented as starting
            // health, is fixed at 100.
            combatAgent.Init(
                AddressableSingletonScriptableObject<GameConfig>.Instance.player.health.GetStatValue(1),
                100, // Starting Health
                AddressableSingletonScriptableObject<GameConfig>.Instance.player.strength.GetStatValue(1),
                AddressableSingletonScriptableObject<GameConfig>.Instance.player.def.GetStatValue(1),
                AddressableSingletonScriptableObject<GameConfig>.Instance.player.magic.GetStatValue(1)
            );
            
            e.isRevivable = true;
            e.AddCombatAgent(combatAgent);

            e.AddFiringPoint(firingPoint);
            
            e.AddOnHitIFrameData(AddressableSingletonScriptableObject<GameConfig>.Instance.player.onHitIFrameDuration);

            e.AddEquipmentEffects(new EquipmentEffects());

            // The mana gauge is built from the configured max mana, and OnManaChanged is attached
            // before UpdatePlayerMaxMana runs.
            e.AddMana(new ValueGauge(AddressableSingletonScriptableObject<GameConfig>.Instance.player.maxMana));
            ((RelayBase<Action<int, int>>) e.mana.value.onValueChangedEvent).AddListener(OnManaChanged, false);
            GameStateHelper.UpdatePlayerMaxMana(e);

            e.AddSpellTracker(new Dictionary<SpellLevelConfig, List<GameEntity>>());

            // The ammo gauge starts at 1 of 1. Its relay is emptied before OnGunAmmoChanged is
            // added, so this handler is the gauge's only listener.
            e.AddGunAmmo(new ValueGauge(max:1, curr:1), 1);
            ((RelayBase<Action<int, int>>) e.gunAmmo.value.onValueChangedEvent).RemoveAll(true, true);
            ((RelayBase<Action<int, int>>) e.gunAmmo.value.onValueChangedEvent).AddListener(OnGunAmmoChanged, false);

            e.AddGunReloadTimer(0,0,0, GunReloadStatus.none, null, 0, 0);
            e.AddGunReloadProgress(0);

            e.AddGunReload(0,0,0);
            
            e.AddRollCount(0);
            e.AddDashAttackUnlockedCounter(0);

            e.AddTimedBuff(new List<CombatTimedBuff>(), new Relay<BuffEventType>());

            e.AddInteractLookAt(null, null, AddressableSingletonScriptableObject<GameConfig>.Instance.player.interactionConeOfSightAngle, new List<Transform>());

            e.AddDestinationRelay(new Relay());

            e.AddEquippedItems(new EquippedItems());
            e.AddMagicMirrorEquippedItems(new MagicMirrorEquippedItems());

            // The second value is the count of trinket slot level thresholds in the config.
            e.AddPlayerStat(0, AddressableSingletonScriptableObject<GameConfig>.Instance.player.trinketSlotsLevelThreshold.Count);
            e.AddAdvancedStatModifiers(combatAgent.advancedStats);
            
            e.AddAttachedVfxTracker(new Dictionary<string, GameObject>());
            
            e.AddCollatedAoeAttacks(new Dictionary<DealCollatedAoeDamageEffect, int>());

            e.AddEquippedSpells(e, new EquippedSpells());

            e.AddTeleportCallback(new Relay());
            
            MapIconType mapIconType = playerID == 0 ? MapIconType.Player1 : MapIconType.Player2;
            e.AddMapIconDisplayLink(mapIconType, e);

            // Announces the new player with a separate event entity that holds a reference to this
            // one.
            var playerAdded = Contexts.sharedInstance.game.CreateEntity();
            playerAdded.AddPlayerAddedEvent(e);

            // Links the animator, hitbox and loot collector objects to the same entity so they can
            // be traced back to this player.
            animator.gameObject.Link(e);
            hitboxCollider.gameObject.Link(e);
            lootCollectorCollider.gameObject.Link(e);

            if (e.transform.value.TryGetComponent(out CharacterSkin characterSkin)) characterSkin.CacheDefaultSheatheRotations();

            // Gender 
            e.ReplaceCharacterGender(CharacterGender.FEMALE);
        }

#endregion
        
#region Unity MonoBehaviour

        private void Start()
        {
            StartCoroutine(AssignPlayers());
        }

        /// <summary>
        /// Waits half a second, then acts only in developer mode, only for player ID 1, and only
        /// when fewer than two controllers are present. In two-player start mode it forces
        /// controller assignment. Otherwise it removes this player from the camera target group,
        /// switches to single-player mode and disables the player. In every other case it does
        /// nothing.
        /// </summary>
        private IEnumerator AssignPlayers()
        {
            yield return new WaitForSeconds(0.5f);
            // 2P mode - assign controller 1 -> player 1, controller 2 -> player 2
            if (AddressableSingletonScriptableObject<GameConfig>.Instance.development.enableDeveloperMode
                && AddressableSingletonScriptableObject<GameConfig>.Instance.development.startInP2Mode
                && this.playerID == 1
                && ControllerManager.Instance.playerNum < 2)
            {
                ControllerManager.Instance.ForceControllerAssignment();
            }
            else if (AddressableSingletonScriptableObject<GameConfig>.Instance.development.enableDeveloperMode
                     && !AddressableSingletonScriptableObject<GameConfig>.Instance.development.startInP2Mode
                     && this.playerID == 1
                     && ControllerManager.Instance.playerNum < 2)
            {
                // The target group is looked up among the children of the main camera's parent; if
                // none is found the removal is skipped.
                CinemachineTargetGroup targetGroup = Contexts.sharedInstance.view.mainCameraEntity.camera.value.transform.parent.GetComponentInChildren<CinemachineTargetGroup>();

                if (targetGroup)
                {
                    targetGroup.RemoveMember(transform);
                }

                ControllerManager.Instance.EnableSinglePlayerMode();

                DisablePlayer();
            }
        }
        
        /// <summary>
        /// Mirrors each ammo change into UpdatedGunAmmo with the gauge's current maximum. For
        /// example, a shot taking ammo from 1 to 0 with max 1 stores 1, 0 and 1.
        /// </summary>
        private void OnGunAmmoChanged(int prevValue, int newValue)
        {
            GameEntity e = GetLinkedEntity();

            int maxValue = e.gunAmmo.value.maxValue;
            e.ReplaceUpdatedGunAmmo(prevValue, newValue, maxValue);
        }

        /// <summary>
        /// Each mana change becomes an updated-mana event in the combat context, carrying the
        /// player and the old and new values.
        /// </summary>
        private void OnManaChanged(int prevValue, int newValue)
        {
            GameEntity e = GetLinkedEntity();
            Contexts.sharedInstance.combat.CreateUpdatedManaEvent(e, prevValue, newValue);
        }
        
        /// <summary>
        /// Fetches the entity before unlinking the player object and its linked children. It then
        /// marks the entity inactive, removes its transform if present and flags it destroyed.
        /// Finally it deactivates the game object, which also runs OnDisable.
        /// </summary>
        public void DisablePlayer()
        {
            GameEntity player = GetLinkedEntity();
            
            this.gameObject.Unlink();
            animator.gameObject.Unlink();
            hitboxCollider.gameObject.Unlink();
            lootCollectorCollider.gameObject.Unlink();
            player.isInactive = true;

            if (player.hasTransform)
            {
                player.RemoveTransform();
            }

            player.isDestroyed = true;

            this.gameObject.SetActive(false);
        }

        protected override void OnDestroy()
        {
            GameEntity linkedEntity = GetLinkedEntity();
            
            base.OnDestroy();
        }

        public void ToggleCatWaterReflection(bool value)
        {
            catWaterReflection.gameObject.SetActive(value);
        }

        public void ShowCatShadow()
        {
            if (catShadow != null)
            {
                catShadow.gameObject.SetActive(true);
            }
        }

        public void ToggleCatShadowAndReflection(bool toggleOn)
        {
            catShadow.gameObject.SetActive(toggleOn);
            ToggleCatWaterReflection(toggleOn);
        }

        /// <summary>
        /// Flips the shadow and the reflection separately, each from its own current state, so if
        /// they differ they stay out of step.
        /// </summary>
        public void ToggleCatShadowAndReflection()
        {
            if (catShadow != null)
            {
                catShadow.gameObject.SetActive(!catShadow.gameObject.activeInHierarchy);
            }

            ToggleCatWaterReflection(!catWaterReflection.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// The tween id includes playerID, so one player's fade is not killed by the other's. Any
        /// running fade for this player is killed first, and all fades are joined so they run
        /// together over fadeDuration.
        /// </summary>
        public void FadeOutCatShadowAndReflection(float fadeDuration = 0.5f)
        {
            string id = "PlayerShadowReflectionTween" + playerID;
            DOTween.Kill(id);

            Sequence sequence = DOTween.Sequence();
            sequence.SetId(id);

            foreach (SpriteRenderer sr in catShadow.GetComponentsInChildren<SpriteRenderer>())
            {
                sequence.Join(sr.DOFade(0, fadeDuration));
            }

            foreach (SpriteRenderer sr in catWaterReflection.GetComponentsInChildren<SpriteRenderer>())
            {
                sequence.Join(sr.DOFade(0, fadeDuration));
            }
        }

        /// <summary>
        /// Kills the fade tween first so it cannot keep lowering alpha, then sets alpha back to 1
        /// while keeping each sprite's colour.
        /// </summary>
        public void ResetCatShadowAndReflectionAlpha()
        {
            string id = "PlayerShadowReflectionTween" + playerID;
            DOTween.Kill(id);

            foreach (SpriteRenderer sr in catShadow.GetComponentsInChildren<SpriteRenderer>())
            {
                var srColour = sr.color;
                srColour.a = 1;
                sr.color = srColour;
            }

            foreach (SpriteRenderer sr in catWaterReflection.GetComponentsInChildren<SpriteRenderer>())
            {
                var srColour = sr.color;
                srColour.a = 1;
                sr.color = srColour;
            }
        }

        #endregion
    }
}

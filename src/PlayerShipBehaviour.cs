/*
 * Sets up and drives the player's ship as an interactable object. Link builds the ship's game
 * entity from scene references and config: movement, tilt and cannon state, a combat agent whose
 * health changes raise a global flag, a special ammo gauge and an aim-assist capsule. It starts
 * the entity inactive and revivable, then links the animator and hitbox objects to it.
 * RefreshGunAmmoCapacity rebuilds the ammo gauge and rewires its listener. OnInteract raises a
 * ship-enter event for an unblocked interactor. Enabling and disabling the component toggle ship
 * UI.
 */
using Cinemachine;
using DG.Tweening;
using Entitas.Unity;
using Gardaro;
using Sigtrap.Relays;
using System.Collections.Generic;
using UnityEngine;
using ProjectStar;

public class PlayerShipBehaviour : InteractableBehaviour
{
    #region Attributes
    public Animator animator;
    public CharacterController characterController;
    public GameObject shipModel;
    public Cloth shipSail;
    public Collider hitboxCollider;
    public GameObject shipCannonObj;
    public GameObject shipEnginePoint;
    public FiringPoint firingPoint;
    public Collider lootCollectorCollider;
    public Collider lootMagnet;
    public MeshRendererTinter tinter;
    public GameObject foam;
    public GameObject shadow;
    public ParticleSystem waterRipplesParticles;

    [Header("[ Ship Interior Portals ] ")]
    public DynamicPortalID ShipPortal;
    public PortalID ShipInteriorPortal;

    /// <summary>
    /// For CanEnterShipInterior to return true, every entry must validate; an empty list allows
    /// entry.
    /// </summary>
    public List<BaseInteractionCondition> enterShipInteriorConditions = new List<BaseInteractionCondition>();

    public ParticleSystem killedParticles;
    /// <summary>
    /// Dispatched with the interacting entity right after OnInteract creates a ship-enter event.
    /// </summary>
    public Relay<GameEntity> onShipEnterEvent = new Relay<GameEntity>();
    #endregion

    #region Lifecycle
    private void Start()
    {
        // The lookup runs only when no tinter is assigned, and the warning is logged only if it
        // found one.
        if (tinter == null && TryGetComponent(out tinter))
        {
            Debug.LogWarning("Mesh Renderer Tinter has been automatically set for " + gameObject.name + ". Set it in the inspector for slightly better performance!");
        }

        // Kill particles start hidden; ToggleKillParticlesVisibility turns them on.
        killedParticles.gameObject.SetActive(false);

        GunReloadHandler.ForceReload(GetLinkedEntity());
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // UI is left alone while the application quits.
        if (!QuitUtility.isQuitting)
        {
            GameplayHelper.HideAllPlayerShipUI();
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Particles are cleared only for a living ship, so a killed ship keeps its effect when
        // re-enabled.
        if (!GetLinkedEntity().isKilled)
        {
            killedParticles.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
        }

        // Ship UI is shown on enable only when health is at the warning level.
        if (GameplayHelper.IsPlayerShipAtWarningHealthLevel())
        {
            GameplayHelper.ShowAllPlayerShipUI();
        }
        
        AddShipBlueprintSystem.ReloadAllShipBlueprints();
    }
    #endregion

    #region Public
    protected override void Link(GameEntity e)
    {
        base.Link(e);

        // The player id reference is fixed at 0.
        e.AddPlayerIdReference(0);

        e.AddAnimator(animator);

        e.AddGraphicObjContainer(shipModel);
        // Starts with an empty list of player entities.
        e.AddPlayerReference(new List<GameEntity>());
        e.AddFoam(foam);
        e.AddShadow(shadow);
        e.AddWaterRipplesParticles(waterRipplesParticles);

        if (tinter != null)
        {
            e.AddRendererTinter(tinter);
        }

        e.AddCharacterController(characterController);

        // No animation flags are set at link time.
        e.AddAnimationFlags(AnimationFlags.None);

        e.AddTilt(0.0f, 0.0f);
        e.AddTiltSpeed(0.0f, 0.0f);

        e.AddDirection(Vector3.zero);
        e.AddTurnSpeed(0.0f, 0.0f);

        // Movement
        e.AddMoveSpeed(0.0f);
        e.AddShipConfig(
            AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig);

        // Move Speed
        float ship_MoveSpeed_Runt = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.shipMaxMoveSpeed;
        // The same config max fills all three max speed values. Example: a config max of 10 gives
        // 10, 10, 10, and the sail ratio on the next step is 1 / 10 = 0.1.
        e.AddMaxMoveSpeed(ship_MoveSpeed_Runt, ship_MoveSpeed_Runt, ship_MoveSpeed_Runt);

        // Flags
        e.isPlayerControlled = true;
        e.isPlayerShip = true;
        e.isShip = true;

        // Sail
        e.AddShipSailInfo(shipSail, shipSail.randomAcceleration, 1 / (ship_MoveSpeed_Runt));

        ShipConfig shipConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig;

        // Cannon
        e.AddShipCannon(shipCannonObj);
        e.AddShipCannonRotationDelta(0f);

        // Weapon cooldown
        e.AddCannonCooldown(0f, 0f, shipConfig.regularAmmoCooldown, shipConfig.specialAmmoCooldown);

        // Firing point reference
        e.AddFiringPoint(firingPoint);

        // Loot Magnet
        e.AddLootMagnet(lootMagnet);

        // NavMeshAgent
        e.AddNavMeshAgent(GetComponentInChildren<UnityEngine.AI.NavMeshAgent>());

        // Add Ship Cannon Config
        ShipCannonAttackConfig cannonAttackConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.basicShipAttack.GetConfigAtLevel(1) as ShipCannonAttackConfig;
        // The level-1 config of the basic ship attack is used; the as cast yields null if that
        // config is another type.
        e.AddShipCannonAttackConfig(cannonAttackConfig);

        // Reload ship special ammo count (doing this here to avoid the component being null) 
        RefreshGunAmmoCapacity(shipConfig.specialAmmoCapcity, true);

        // Health stat - not used by combat agent
        PlayerConfig playerConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.player;
        // Falls back to level 1 when the game state has no level, so health and strength use the
        // first level's values.
        int level = Contexts.sharedInstance.gameState.hasLevel ? Contexts.sharedInstance.gameState.level.value : 1; // if level is null - default to 1

        CombatAgent combatAgent = new CombatAgent();
        // Health and strength come from the player config's stat values at that level; the other
        // three arguments are zero.
        combatAgent.Init(playerConfig.shipHealth.GetStatValue(level), 0, playerConfig.shipStrength.GetStatValue(level), 0, 0);
        e.AddCombatAgent(combatAgent);

        // Every health change only sets the game-wide flag in OnShipHealthUpdated.
        combatAgent.health.onValueChangedEvent.AddListener(OnShipHealthUpdated);

        // Seeded with the agent's current health, with the full int range as its other two
        // arguments.
        e.AddHealthStat(IntStatPool.DefaultPool.Get(combatAgent.health.currValue, int.MinValue, int.MaxValue));

        // Aim assist current value
        e.AddVelocityBuffer(Vector3.zero);

        // Spawning: start the ship inactive
        e.isInactive = true;

        // Requires hitboxCollider to be a CapsuleCollider; see CalculateCapsule.
        CalculateCapsule(e);

        e.isRevivable = true;
        // The revive callback relay starts with no listeners.
        e.AddOnReviveCallback(new Sigtrap.Relays.Relay());

        e.AddShipFeedbackState(ShipFeedbackState.None);

        // Linking both child objects lets their animator state behaviours and collisions resolve
        // this same entity through GetEntityLink.
        animator.gameObject.Link(e);
        hitboxCollider.gameObject.Link(e);

        // There should be no active status effects on the player's ship when it spawns in. Clear out the default callbacks that will trigger status effects on player ship despawn/spawn
        GetLinkedEntity().combatAgent.value.combatRelays.postprocessingTargetedEvents.RemoveAll(true, true);

        // Map Icon
        e.AddMapIconDisplayLink(MapIconType.PlayerShip, e);

        e.ReplaceShipBlueprintEffects(new ShipBlueprintEffects());
        e.AddAdvancedStatModifiers(combatAgent.advancedStats);

        // Records the model transform together with its local scale at link time.
        e.AddRenderTransform(shipModel.transform, shipModel.transform.localScale);
    }

    public void ToggleKillParticlesVisibility(bool value)
    {
        killedParticles.gameObject.SetActive(value);
    }
    #endregion

    /// <summary>
    /// Rebuilds the special ammo gauge with a new capacity. If a gauge exists, its current ammo and
    /// reload progress are kept; otherwise ammo starts full and progress at zero. Example: 7 rounds
    /// with capacity lowered to 5 gives 5 of 5 when clamping, and 7 of 5 without.
    /// </summary>
    public void RefreshGunAmmoCapacity(int capacity, bool clampCurrAmmoCount)
    {
        GameEntity e = GetLinkedEntity();

        int currAmmoCount = capacity;
        float progress = 0.0f;

        if (e.hasGunAmmo)
        {
            currAmmoCount = e.gunAmmo.value.currValue;

            if (clampCurrAmmoCount)
            {
                currAmmoCount = Mathf.Clamp(currAmmoCount, 0, capacity);
            }

            progress = e.gunReloadProgress.progress;
        }

        e.ReplaceGunAmmo(new ValueGauge(currAmmoCount, capacity), 0);
        // Listeners are cleared before adding OnSpecialAmmoChanged, so the handler is registered
        // once on this gauge.
        e.gunAmmo.value.onValueChangedEvent.RemoveAll(true, true);
        e.gunAmmo.value.onValueChangedEvent.AddListener(OnSpecialAmmoChanged);

        e.ReplaceGunReloadProgress(progress);
    }

    protected override WorldUIButton.ButtonIcon GetTriggerableInteractableType()
    {
        return WorldUIButton.ButtonIcon.Ship;
    }

    void OnShipHealthUpdated(int prev, int curr)
    {
        // Only raises the game-wide flag; the previous and current values are ignored.
        Contexts.sharedInstance.game.isPlayerShipHealthUpdatedEvent = true;
    }

    void OnSpecialAmmoChanged(int prevValue, int newValue)
    {
        GameEntity e = GetLinkedEntity();

        int max = e.gunAmmo.value.maxValue;

        // Publishes the old value, new value and gauge maximum as an updated-ammo component.
        e.ReplaceUpdatedGunAmmo(prevValue, newValue, max);
    }

    #region Aim Assist
    /// <summary>
    /// Computes the end-sphere centres of the capsule hitbox along its axis, for aim assist.
    /// Example: height 4, radius 1, direction 1 (Y) gives h = 1, so center is c.center − (0,1,0)
    /// and head is c.center + (0,1,0).
    /// </summary>
    private void CalculateCapsule(GameEntity e)
    {
        CapsuleCollider c = hitboxCollider as CapsuleCollider;
        // direction is 0, 1 or 2 for X, Y or Z, so the indexer sets only that component to 1.
        Vector3 axis = new Vector3 { [c.direction] = 1 };

        float h = (c.height / 2.0f - c.radius);
        Vector3 center = c.center - (axis * h);
        Vector3 head = c.center + (axis * h);

        e.AddCapsule(center, head);
    }
    #endregion

    /// <summary>
    /// Only an interactor not blocked from entering creates the event, which pairs the interactor
    /// with this ship's entity, and then notifies listeners.
    /// </summary>
    public override void OnInteract(GameEntity e)
    {
        GameEntity player = GetLinkedEntity();
        if (!e.isShipEnterBlocked)
        {
            Contexts.sharedInstance.game.CreateShipEnterEvent(e, player);
            onShipEnterEvent.Dispatch(e);
        }
    }

    public bool CanEnterShipInterior()
    {
        // Returns false at the first condition that fails to validate.
        foreach (BaseInteractionCondition condition in enterShipInteriorConditions)
        {
            if (!condition.Validate(this, null))
            {
                return false;
            }
        }
        return true;
    }
}

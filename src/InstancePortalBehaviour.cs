/*
 * Portal interactable that queues a scene-change command toward its destination portal. If it is
 * an exit portal, the target is the last used portal recorded in the save slot. Interaction needs
 * the optional key in save data and a destination, on top of the base conditions. Awake pushes
 * this component's spawn settings into the portal data. Linking hides the interaction detector
 * when there is no destination and registers overworld portals for map icons, except the game
 * start portal.
 */
using Cinemachine;
using Gardaro;
using UnityEngine;
using ProjectStar;

public class InstancePortalBehaviour : InteractableBehaviour
{
    [Space]
    [Tooltip("Current portal info")]
    public PortalID              portal;

    [Space]
    [Tooltip("destination portal info")]
    public PortalID              destinationPortal;
    [Tooltip("if true, this will ignore destination portals but instead exit via last triggered portal")]
    public bool                  isExitPortal;
    public MapIconType           mapIconType = MapIconType.Dungeon;
    public KeyData               requiredKey;

    [Header("[ Player Spawn Info ]")]
    [Tooltip("how far away spawn is from the portal")]
    [Range(0, 30)]
    public float                 spawnRadius;

    [Tooltip("how apart or wide the angle between the spawned items")]
    [Range(10, 180)]
    public int                   spawnAngle;

    [Tooltip("This shifts the pivot of the whole spawn cone, also the direction of exit")]
    [Range(0, 360)]
    public float                 spawnPivotAngle;

    [Tooltip("if true, even if in 1 player context, players will always spawn at the spawn spheres point instead of the middle")]
    public bool                  adhereToSpawnPtSinglePlayerSpawn;

    [Tooltip("This affects the facing of P1 cat")]
    public Facing                P1FacingDir;

    [Tooltip("This affects the facing of P2 cat")]
    public Facing                P2FacingDir;

    /// <summary>
    /// Recomputed from the portal data on every read, not cached here.
    /// </summary>
    public Vector3               p1Pos { get => RespawnPlayersOrientationHelper.CalculateP1SpawnPos(portal, this.adhereToSpawnPtSinglePlayerSpawn); }

    public Vector3               p2Pos { get => RespawnPlayersOrientationHelper.CalculateP2SpawnPos(portal); }


    protected override void Awake()
    {
        base.Awake();
        UpdatePortalSpawnInfo();
    }

    public override bool CanInteract(Contexts contexts, out BaseInteractionCondition failedCondition)
    {
        failedCondition = null;
        if (requiredKey != null)
        {
            if (SaveGameKeyData.currSaveFileInstance.ContainsKey(requiredKey) == false)
            {
                // A missing key denies interaction without a failed condition, so callers get no
                // deny condition to report.
                failedCondition = null;
                return false;
            }
        }

        // Checked before the base conditions, so a portal without a destination fails even when
        // every InteractableCondition passes.
        if (destinationPortal == null)
        {
            return false;
        }

        return base.CanInteract(contexts, out failedCondition);
    }

    public override void OnInteract(GameEntity e)
    {
        // While any cutscene owner is set, the interaction is only flagged as successful and no
        // scene change is queued.
        if(Contexts.sharedInstance.game.cutsceneOwner.value != null)
        {
            FlagSuccessfulInteraction();
            return;
        }

        Debug.Log("[Instance Portal] --- OnInteract");
        
        // The pending-command check stops a second scene change from being queued while one is
        // outstanding. In that case only success is flagged.
        if (destinationPortal && destinationPortal.GetSceneData() && !Contexts.sharedInstance.framework.hasChangeSceneCommand)
        {
            AddressableSingletonScriptableObject<InstancePortalDatabase>.Instance.TryGetValue(SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot.lastUsedPortalId, out var lastPortalID);

            // Exit portals fall back to destinationPortal when the last used portal lookup gives
            // null.
            PortalID targetPortal = isExitPortal && lastPortalID != null? lastPortalID : this.destinationPortal;

            FrameworkEntity cmdEnt                 = Contexts.sharedInstance.framework.CreateEntity();
            ChangeSceneInfo changeSceneInfo        = new ChangeSceneInfo();
            changeSceneInfo.currPortal             = portal;
            changeSceneInfo.targetPortal           = targetPortal;
            changeSceneInfo.currSceneData          = portal.GetSceneData();
            changeSceneInfo.targetSceneData        = targetPortal.GetSceneData();
            changeSceneInfo.transitIntro           = portal.customEnterTransition;
            // The outro transition always comes from destinationPortal, even when targetPortal is
            // the last used portal.
            changeSceneInfo.transitOutro           = destinationPortal.customExitTransition;
            changeSceneInfo.autoSaveInstancePortal = this;
            
            // Play a sound that is delayed a little bit when the player is entering this portal
            AudioContextExtensions.PlaySoundDelayedAction(
                Contexts.sharedInstance.audio, 
                portal.transitionalSound, 
                e != null ? e.transform.value.position : transform.position, 
                portal.transitionalSoundDelay, 
                float.PositiveInfinity);
            
            // Claiming cutscene ownership makes further interactions take the early return above
            // until the value is cleared.
            Contexts.sharedInstance.game.cutsceneOwner.value = this.gameObject;
            
            cmdEnt.ReplaceChangeSceneCommand(changeSceneInfo);
        }

        FlagSuccessfulInteraction();
    }

    protected override void Link(GameEntity e)
    {
        base.Link(e);

        // check if has destination
        // if not, lets provide some fallback defaults
        if (destinationPortal == null)
        {
            // With no destination, the detector is disabled and deactivated, so the portal offers
            // no interaction.
            InteractableDetectorBehaviour interactableDetector =
                GetComponentInChildren<InteractableDetectorBehaviour>();

            if (interactableDetector)
            {
                interactableDetector.enabled = false;
                interactableDetector.gameObject.SetActive(false);
            }
        }

        // Only overworld portals that are not the configured game start portal get a map icon and
        // an instance portal component.
        if (portal.GetSceneData().isOverworld && portal != AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.defaultGameStartPortal)
        {
            e.AddMapIconDisplayLink(mapIconType, e);
            e.AddInstancePortal(this);
        }
    }
    
    protected override WorldUIButton.ButtonIcon GetTriggerableInteractableType()
    {
        return WorldUIButton.ButtonIcon.Cave;
    }

    public void UpdatePortalSpawnInfo()
    {
        // Guarded because portal may be unassigned.
        if (portal) portal.SetSpawnInfo(this);
    }
}

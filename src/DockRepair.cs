/*
 * Runs a repair dock that heals player ships inside its repair trigger and hides for a while after
 * being hit. Link gives the entity a healer, a timer, an empty player list and a map icon;
 * OnEnable spawns a revive beacon sized to the repair radius, and OnDisable marks that beacon
 * destroyed. Ships entering the repair trigger get InHealRegion pointing at this dock, and
 * Deactivate removes it from every entity in the region. A hit sets the downtime, resets
 * interactivity and deactivates the dock. OnInteractivityPostDowntimeReactivated calls Activate,
 * which stays hidden while any listed player character is in combat mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProjectStar;
using UnityEngine;

public class DockRepair : InteractableBehaviour, IInteractableListener
{
    public Animator animator;

    /// <summary>
    /// Returned by GetDowntimeDuration; it stays zero until the first hit sets it to hideDownTime.
    /// </summary>
    private float downtime;

    public DestructibleBehaviour destructible;
    public SphereCollider        repairTriggerCollider;
    public SphereCollider        dangerTriggerCollider;

    public float    hideDownTime = 1.5f;

    /// <summary>
    /// Height used for every world dialogue line the dock shows.
    /// </summary>
    private const float dockRepairSpeakerDialogueHeight = 1.8f;

    protected override void Awake()
    {
        base.Awake();

        // Every hit on the dock's destructible reaches OnHit here, after the destructible's own
        // tint and shake listeners that were added in its Awake.
        destructible.OnHit.AddListener((DestructibleOnHitInfo onHitData) => {OnHit(onHitData);});
    }

    protected override void Link(GameEntity entity)
    {
        base.Link(entity);

        entity.AddDockRepair(this);
        entity.AddTimer(0);

        // additional behaviors
        entity.AddRendererTinter(GetComponent<SpriteRendererTinter>());

        var dockRepairConfig = GameConfig.Instance.dockRepairConfig;
        entity.AddHealer(dockRepairConfig.repairTickHealFactor, 0, dockRepairConfig.repairTickInterval, false);

        // Holds the player characters currently inside the source trigger; OnSourceTriggerEnter
        // and OnSourceTriggerExit keep it up to date, and Activate reads it.
        entity.AddPlayerReference(new List<GameEntity>());

        entity.AddMapIconDisplayLink(MapIconType.DockRepair, entity);
    }

    protected override WorldUIButton.ButtonIcon GetTriggerableInteractableType()
    {
        return WorldUIButton.ButtonIcon.Inspect;
    }

    private void CreateBeacon()
    {
        var entity = GetLinkedEntity();

        var go = GameObjectManager.Instance.Spawn("ReviveBeacon");
        var ge = go.GetSpecificEntity<GameEntity>();
        var beacon = go.GetComponent<ReviveBeaconBehaviour>();
        // The beacon follows the dock with zero offset and stores the dock entity, which is the
        // key OnDisable uses to find it again.
        ge.AddPositionAttach(entity.transform.value, Vector3.zero);
        ge.AddDockRepairBeacon(entity, beacon);
        // The beacon starts hidden, and its colliders are switched off below, so at spawn it has
        // no visuals or collisions.
        beacon.displayRoot.SetActive(false);

        // The scale is 90% of the repair trigger radius; for example, a radius of 2 gives a
        // uniform scale of 1.8.
        var rScale = 0.9f * repairTriggerCollider.radius;
        go.transform.localScale = new Vector3(rScale, rScale, rScale);

        var colliders = go.GetComponentsInChildren<Collider>();
        foreach (var col in colliders)
        {
            col.enabled = false;
        }
    }

    #region Dialogue
    [Header("Reaction Dialogue")]
    public List<Line> hitReactTable = new List<Line>();
    public List<Line> inDangerReactTable = new List<Line>();
    public List<Line> shipFullyHealedDialogue = new List<Line>();
    public List<Line> repairCompleteDialogue = new List<Line>();
    public List<Line> repairInProgressDialogue = new List<Line>();
    #endregion

    #region Mono Events
    protected override void OnEnable()
    {
        base.OnEnable();

        // Every enable spawns a new beacon, and OnDisable destroys the one tied to this dock
        // entity, so the two stay paired.
        CreateBeacon();
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        var entity = GetLinkedEntity();
        var contexts = Contexts.sharedInstance;
        // Finds the beacon through the dock entity that CreateBeacon passed to
        // AddDockRepairBeacon.
        contexts.game.GetEntityWithDockRepairBeacon(entity).isDestroyed = true;
    }
    #endregion


    #region Destructible Hooks
    private void OnHit(DestructibleOnHitInfo onHitData)
    {
        this.gameObject.GetSpecificEntity<GameEntity>().ReplaceTint(GameConfig.Instance.hitTintColorConfig.tintType,
                                                                HitTintElementDatabase.Instance.defaultTint, 0.2f);

        // increment hp -- this will endlessly heal the dock
        onHitData.target.health.value++;

        // After any hit the dock hides for hideDownTime seconds (1.5 by default), and
        // interactivity is flagged and reset before Deactivate runs.
        downtime = hideDownTime;
        FlagSuccessfulInteraction();
        ResetInteractivity();
        Deactivate();

        float baseDialogueheight = dockRepairSpeakerDialogueHeight;
        Contexts.sharedInstance.gUI.ShowWorldDialogueRandom(hitReactTable, 1f, gameObject, baseDialogueheight);
    }
    #endregion

    #region Deactivation
    #region Animation Parameters
    private static int showAnimHash = Animator.StringToHash("Show");
    private static int hideAnimHash = Animator.StringToHash("Hide");
    private static int isHealingAnimHash = Animator.StringToHash("IsHealing");
    #endregion

    /// <summary>
    /// Runs once downtime ends; Activate can still refuse to show the dock.
    /// </summary>
    protected override void OnInteractivityPostDowntimeReactivated()
    {
        Activate();
    }

    public override float GetDowntimeDuration()
    {
        return downtime;
    }

    public void Activate()
    {
        var linkedEntity = GetLinkedEntity();
        // The dock stays hidden while any player character inside the source trigger is in combat
        // mode.
        if (linkedEntity.playerReference.players.Find((item) => { return item.isInCombatMode; }) != null)
        {
            return;
        }
        // The old flag is read before it is cleared, so Show fires only on a real change from
        // inactive to active.
        bool isInactive = GetLinkedEntity().isInactive;
        GetLinkedEntity().isInactive = false;
        repairTriggerCollider.enabled = true;
        if (isInactive)
        {
            animator.SetTrigger(showAnimHash);
        }
    }

    public void Deactivate()
    {
        // The guard makes repeated calls harmless, so Hide fires once per active period.
        if (!GetLinkedEntity().isInactive)
        {
            animator.SetTrigger(hideAnimHash);

            GetLinkedEntity().isInactive = true;
            repairTriggerCollider.enabled = false;

            // stop any animation if it's still there
            StopHealingAnim();

            var entity = GetLinkedEntity();
            var contexts = Contexts.sharedInstance;

            // stop heals for all potential heal source
            if(entity.hasHealer)
            {
                // The entities are copied first because removing InHealRegion updates the index
                // the set comes from, which would change it during iteration.
                List<GameEntity> targets = new List<GameEntity>();
                foreach (GameEntity healTarget in contexts.game.GetEntitiesWithInHealRegion(entity))
                {
                    targets.Add(healTarget);
                }

                for (int i = targets.Count - 1; i >= 0; i--)
                {
                    targets[i].RemoveInHealRegion();
                }
            }
        }
    }
    #endregion

    #region Damage animation/Heal animation
    public void PlayHealingAnim()
    {
        // only show dialogue when it's pure idle
        if (!animator.GetBool(isHealingAnimHash))
        {
            float baseDialogueheight = dockRepairSpeakerDialogueHeight;
            Contexts.sharedInstance.gUI.ShowWorldDialogueRandom(repairInProgressDialogue, 1f, gameObject, baseDialogueheight);
        }
        // The bool is set after the check, so the in-progress line shows only on the first call of
        // a healing run.
        animator.SetBool(isHealingAnimHash, true);
    }

    public void StopHealingAnim()
    {
        // The completion check must run before the bool is cleared, because the check returns
        // early once IsHealing is false.
        CheckForAllRepairCompleteDialogue();
        animator.SetBool(isHealingAnimHash, false);
    }

    void CheckForAllRepairCompleteDialogue()
    {
        if (!animator.GetBool(isHealingAnimHash))
        {
            return;
        }
        bool isComplete = true;
        var beaconsHealingDock = Contexts.sharedInstance.game.GetEntitiesWithInHealRegion(GetLinkedEntity());
        foreach(var beaconEntity in beaconsHealingDock)
        {
            // Any entity in the region with a combat agent whose health is not maxed blocks
            // completion; entities without a combat agent don't.
            if(beaconEntity.hasCombatAgent && !beaconEntity.combatAgent.value.health.valueIsMaxed)
            {
                isComplete = false;
            }
        }
        // At least one entity must be in the region, so an empty region never shows the completion
        // line.
        if(isComplete && beaconsHealingDock.Count > 0)
        {
            float baseDialogueheight = dockRepairSpeakerDialogueHeight;
            Contexts.sharedInstance.gUI.ShowWorldDialogueRandom(repairCompleteDialogue, 1f, gameObject, baseDialogueheight);
        }
    }
    #endregion

    #region Trigger

    public override void OnTriggerEnterTriggered(Collider other)
    {
        // A hidden dock ignores ships entering its repair trigger.
        if (GetLinkedEntity().isInactive)
            return;

        var entity = other.gameObject.GetSpecificEntity<GameEntity>();
        if (entity != null && entity.isPlayerShip)
        {
            // Replace is used so a ship already tagged with another healer is switched to this
            // dock.
            entity.ReplaceInHealRegion(gameObject.GetSpecificEntity<GameEntity>());
            if(entity.hasCombatAgent && entity.combatAgent.value.health.valueIsMaxed)
            {
                float baseDialogueheight = dockRepairSpeakerDialogueHeight;
                Contexts.sharedInstance.gUI.ShowWorldDialogueRandom(shipFullyHealedDialogue, 1f, gameObject, baseDialogueheight);
            }
        }
    }

	public override void OnTriggerExitTriggered(Collider other)
	{
		var entity = other.gameObject.GetSpecificEntity<GameEntity>();
		// The region is cleared only if it points at this dock, so leaving one dock doesn't cancel
		// healing from another.
		if (entity != null && entity.isPlayerShip && entity.hasInHealRegion && entity.inHealRegion.healer == GetLinkedEntity())
        {
            StopHealingAnim();
            entity.RemoveInHealRegion();
        }
	}

	// trigger action
	public void OnSourceTriggerEnter(InteractableBehaviour source, Collider other)
    {
        var entity = other.gameObject.GetSpecificEntity<GameEntity>();
        if(entity != null && entity.isPlayerCharacter)
        {
            var dockEntity = GetLinkedEntity();
            // The Contains check stops a player from being listed twice and stops the update event
            // from firing again on re-entry.
            if(!dockEntity.playerReference.players.Contains(entity))
            {   
                dockEntity.playerReference.players.Add(entity);
                // The event is raised on a newly created entity that carries the dock entity.
                Contexts.sharedInstance.game.CreateEntity().ReplaceDockRepairOccupantsUpdatedEvent(dockEntity);
            }
        }

        if (entity != null && entity.isPlayerShip)
        {
            // Ships inside the source trigger are only marked as potential heal targets; actual
            // healing starts through the repair trigger.
            entity.ReplaceInPotentialHealRegion(GetLinkedEntity());
        }
    }

    public void OnSourceTriggerExit(InteractableBehaviour source, Collider other)
    {
        var entity = other.gameObject.GetSpecificEntity<GameEntity>();
        if (entity != null && entity.isPlayerCharacter)
        {
            var dockEntity = GetLinkedEntity();
            // The removal and the update event happen even if the player was not in the list.
            dockEntity.playerReference.players.Remove(entity);
            Contexts.sharedInstance.game.CreateEntity().ReplaceDockRepairOccupantsUpdatedEvent(dockEntity);
        }

        // Like the repair-trigger exit, this clears the region only when it belongs to this dock.
        if (entity != null && entity.isPlayerShip && entity.hasInPotentialHealRegion && entity.inPotentialHealRegion.healer == GetLinkedEntity())
        {
            entity.RemoveInPotentialHealRegion();
        }
    }

    public void OnSourceInteractTriggered(InteractableBehaviour source) { }
    #endregion
}

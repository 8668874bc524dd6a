using ProjectStar;
using Sigtrap.Relays;
using System;
using UnityEngine;
using UnityEngine.UI;

public sealed partial class GUIEntity : Entitas.Entity, ICombatLogEntity, IDestroyedEntity, IGameEntityIdEntity, IInactiveEntity, IPositionAttachEntity, ITimerEntity {

    /// <summary>
    /// Accessors for each component follow one pattern. The getter casts whatever sits at the
    /// component's lookup index, and Entitas throws when nothing is there, so check the matching
    /// has-property first. Each GUIComponentsLookup index must stay paired with exactly one
    /// component type, because the casts and the pool reuse both depend on it.
    /// </summary>
    public ProjectStar.AttachedCombatAgentComponent attachedCombatAgent { get { return (ProjectStar.AttachedCombatAgentComponent)GetComponent(GUIComponentsLookup.AttachedCombatAgent); } }

    /// <summary>
    /// Reads the slot only and raises no event. This is the guard to use before the getter or
    /// Remove.
    /// </summary>
    public bool hasAttachedCombatAgent { get { return HasComponent(GUIComponentsLookup.AttachedCombatAgent); } }

    /// <summary>
    /// Add throws if the entity already has this component, and also if the entity is no longer
    /// enabled. Use Replace when the component may already be present.
    /// </summary>
    public void AddAttachedCombatAgent(CombatAgent newValue) {
        var index = GUIComponentsLookup.AttachedCombatAgent;
        // CreateComponent pops an earlier instance from this index's pool when there is one and
        // constructs a new one only otherwise. The object can therefore arrive still holding a
        // previous owner's value.
        var component = (ProjectStar.AttachedCombatAgentComponent)CreateComponent(index, typeof(ProjectStar.AttachedCombatAgentComponent));
        // The value is written before AddComponent because adding raises OnComponentAdded, and
        // groups and reactive collectors read the component at that moment. Setting it afterwards
        // would expose the pooled leftover to them.
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace adds the component when it is absent and swaps it when present, so it never throws
    /// for a missing component. A fresh instance is filled rather than the current one edited,
    /// because an in-place edit raises no event.
    /// </summary>
    public void ReplaceAttachedCombatAgent(CombatAgent newValue) {
        var index = GUIComponentsLookup.AttachedCombatAgent;
        var component = (ProjectStar.AttachedCombatAgentComponent)CreateComponent(index, typeof(ProjectStar.AttachedCombatAgentComponent));
        component.value = newValue;
        // OnComponentReplaced fires even when the new value equals the old one, and the displaced
        // instance returns to the pool. An unchanged value still counts as a change for reactive
        // systems.
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws when the component is absent. The removed instance returns to the pool with its value
    /// still set until it is next reused.
    /// </summary>
    public void RemoveAttachedCombatAgent() {
        RemoveComponent(GUIComponentsLookup.AttachedCombatAgent);
    }

    public ProjectStar.AttachOwnerEntityComponent attachOwnerEntity { get { return (ProjectStar.AttachOwnerEntityComponent)GetComponent(GUIComponentsLookup.AttachOwnerEntity); } }

    public bool hasAttachOwnerEntity { get { return HasComponent(GUIComponentsLookup.AttachOwnerEntity); } }

    /// <summary>
    /// Holding a GameEntity here does not retain it. Once that entity is destroyed and reused by
    /// its context, the reference can point at an unrelated entity.
    /// </summary>
    public void AddAttachOwnerEntity(GameEntity newValue) {
        var index = GUIComponentsLookup.AttachOwnerEntity;
        var component = (ProjectStar.AttachOwnerEntityComponent)CreateComponent(index, typeof(ProjectStar.AttachOwnerEntityComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with a different owner only swaps the reference; the previous GameEntity is left
    /// untouched.
    /// </summary>
    public void ReplaceAttachOwnerEntity(GameEntity newValue) {
        var index = GUIComponentsLookup.AttachOwnerEntity;
        var component = (ProjectStar.AttachOwnerEntityComponent)CreateComponent(index, typeof(ProjectStar.AttachOwnerEntityComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAttachOwnerEntity() {
        RemoveComponent(GUIComponentsLookup.AttachOwnerEntity);
    }

    /// <summary>
    /// Serves every entity when this index's pool is empty. It is handed out by reference, so any
    /// state put on it would be shared by every entity carrying the flag. Removing the flag pushes
    /// it into the pool, from which it can be popped again.
    /// </summary>
    static readonly ProjectStar.AttackTellCanvasComponent attackTellCanvasComponent = new ProjectStar.AttackTellCanvasComponent();

    /// <summary>
    /// Boolean view of a tag component: true means the component is present.
    /// </summary>
    public bool isAttackTellCanvas {
        get { return HasComponent(GUIComponentsLookup.AttackTellCanvas); }
        set {
            // The equality check makes repeated sets a no-op. Without it, setting true twice would
            // call AddComponent on a present component and throw, and setting false twice would
            // call RemoveComponent on a missing one and throw. A no-op set raises no event.
            if (value != isAttackTellCanvas) {
                var index = GUIComponentsLookup.AttackTellCanvas;
                if (value) {
                    // Prefers a pooled instance and falls back to the shared static one, so
                    // turning the flag on never allocates.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : attackTellCanvasComponent;

                    // Adding raises OnComponentAdded, so groups that match this flag gain the
                    // entity at this point.
                    AddComponent(index, component);
                } else {
                    // Removal returns the instance to this index's pool, which may be the shared
                    // static one.
                    RemoveComponent(index);
                }
            }
        }
    }

    public ProjectStar.ButtonHeldFillComponent buttonHeldFill { get { return (ProjectStar.ButtonHeldFillComponent)GetComponent(GUIComponentsLookup.ButtonHeldFill); } }

    public bool hasButtonHeldFill { get { return HasComponent(GUIComponentsLookup.ButtonHeldFill); } }

    /// <summary>
    /// Both fields are assigned on every call because a pooled instance may still carry an old
    /// targetUI or buttonTriggerID. A field added to this component must also be set here and in
    /// Replace, or the stale value survives.
    /// </summary>
    public void AddButtonHeldFill(GameObject newTargetUI, int newButtonTriggerID) {
        var index = GUIComponentsLookup.ButtonHeldFill;
        var component = (ProjectStar.ButtonHeldFillComponent)CreateComponent(index, typeof(ProjectStar.ButtonHeldFillComponent));
        // The GameObject is kept by reference. If it is destroyed, the reference stays set but
        // compares equal to null under Unity's equality, so readers must test it.
        component.targetUI = newTargetUI;
        component.buttonTriggerID = newButtonTriggerID;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both arguments are required. Replace cannot change one field and keep the other.
    /// </summary>
    public void ReplaceButtonHeldFill(GameObject newTargetUI, int newButtonTriggerID) {
        var index = GUIComponentsLookup.ButtonHeldFill;
        var component = (ProjectStar.ButtonHeldFillComponent)CreateComponent(index, typeof(ProjectStar.ButtonHeldFillComponent));
        component.targetUI = newTargetUI;
        component.buttonTriggerID = newButtonTriggerID;
        ReplaceComponent(index, component);
    }

    public void RemoveButtonHeldFill() {
        RemoveComponent(GUIComponentsLookup.ButtonHeldFill);
    }

    public CallToActionPreorderPanelComponent callToActionPreorderPanel { get { return (CallToActionPreorderPanelComponent)GetComponent(GUIComponentsLookup.CallToActionPreorderPanel); } }

    public bool hasCallToActionPreorderPanel { get { return HasComponent(GUIComponentsLookup.CallToActionPreorderPanel); } }

    /// <summary>
    /// Only one preorder panel component fits on an entity, so a second controller needs its own
    /// entity.
    /// </summary>
    public void AddCallToActionPreorderPanel(UICallToActionScreenController newValue) {
        var index = GUIComponentsLookup.CallToActionPreorderPanel;
        var component = (CallToActionPreorderPanelComponent)CreateComponent(index, typeof(CallToActionPreorderPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCallToActionPreorderPanel(UICallToActionScreenController newValue) {
        var index = GUIComponentsLookup.CallToActionPreorderPanel;
        var component = (CallToActionPreorderPanelComponent)CreateComponent(index, typeof(CallToActionPreorderPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCallToActionPreorderPanel() {
        RemoveComponent(GUIComponentsLookup.CallToActionPreorderPanel);
    }

    public ProjectStar.CameraPresetScaleDisplayRootComponent cameraPresetScaleDisplayRoot { get { return (ProjectStar.CameraPresetScaleDisplayRootComponent)GetComponent(GUIComponentsLookup.CameraPresetScaleDisplayRoot); } }

    public bool hasCameraPresetScaleDisplayRoot { get { return HasComponent(GUIComponentsLookup.CameraPresetScaleDisplayRoot); } }

    /// <summary>
    /// The Transform is held by reference. A destroyed Transform still sits here and compares equal
    /// to null under Unity's equality.
    /// </summary>
    public void AddCameraPresetScaleDisplayRoot(Transform newValue) {
        var index = GUIComponentsLookup.CameraPresetScaleDisplayRoot;
        var component = (ProjectStar.CameraPresetScaleDisplayRootComponent)CreateComponent(index, typeof(ProjectStar.CameraPresetScaleDisplayRootComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCameraPresetScaleDisplayRoot(Transform newValue) {
        var index = GUIComponentsLookup.CameraPresetScaleDisplayRoot;
        var component = (ProjectStar.CameraPresetScaleDisplayRootComponent)CreateComponent(index, typeof(ProjectStar.CameraPresetScaleDisplayRootComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCameraPresetScaleDisplayRoot() {
        RemoveComponent(GUIComponentsLookup.CameraPresetScaleDisplayRoot);
    }

    public ProjectStar.CanvasComponent canvas { get { return (ProjectStar.CanvasComponent)GetComponent(GUIComponentsLookup.Canvas); } }

    public bool hasCanvas { get { return HasComponent(GUIComponentsLookup.Canvas); } }

    /// <summary>
    /// Holds a Unity Canvas by reference. A destroyed canvas leaves a reference that compares equal
    /// to null.
    /// </summary>
    public void AddCanvas(Canvas newValue) {
        var index = GUIComponentsLookup.Canvas;
        var component = (ProjectStar.CanvasComponent)CreateComponent(index, typeof(ProjectStar.CanvasComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swapping in another Canvas does not disable or destroy the previous one; only the reference
    /// changes.
    /// </summary>
    public void ReplaceCanvas(Canvas newValue) {
        var index = GUIComponentsLookup.Canvas;
        var component = (ProjectStar.CanvasComponent)CreateComponent(index, typeof(ProjectStar.CanvasComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCanvas() {
        RemoveComponent(GUIComponentsLookup.Canvas);
    }

    public ProjectStar.ChestTitlePanelComponent chestTitlePanel { get { return (ProjectStar.ChestTitlePanelComponent)GetComponent(GUIComponentsLookup.ChestTitlePanel); } }

    public bool hasChestTitlePanel { get { return HasComponent(GUIComponentsLookup.ChestTitlePanel); } }

    /// <summary>
    /// One title panel per entity; adding a second one throws, and Replace swaps it.
    /// </summary>
    public void AddChestTitlePanel(ChestTitlePanel newValue) {
        var index = GUIComponentsLookup.ChestTitlePanel;
        var component = (ProjectStar.ChestTitlePanelComponent)CreateComponent(index, typeof(ProjectStar.ChestTitlePanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceChestTitlePanel(ChestTitlePanel newValue) {
        var index = GUIComponentsLookup.ChestTitlePanel;
        var component = (ProjectStar.ChestTitlePanelComponent)CreateComponent(index, typeof(ProjectStar.ChestTitlePanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveChestTitlePanel() {
        RemoveComponent(GUIComponentsLookup.ChestTitlePanel);
    }

    public CombatLogComponent combatLog { get { return (CombatLogComponent)GetComponent(GUIComponentsLookup.CombatLog); } }

    public bool hasCombatLog { get { return HasComponent(GUIComponentsLookup.CombatLog); } }

    /// <summary>
    /// Implements the member expected by ICombatLogEntity. The log object is stored by reference,
    /// so mutations to it raise no entity event.
    /// </summary>
    public void AddCombatLog(CombatLog newValue) {
        var index = GUIComponentsLookup.CombatLog;
        var component = (CombatLogComponent)CreateComponent(index, typeof(CombatLogComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCombatLog(CombatLog newValue) {
        var index = GUIComponentsLookup.CombatLog;
        var component = (CombatLogComponent)CreateComponent(index, typeof(CombatLogComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCombatLog() {
        RemoveComponent(GUIComponentsLookup.CombatLog);
    }

    public ConfirmationPanelComponent confirmationPanel { get { return (ConfirmationPanelComponent)GetComponent(GUIComponentsLookup.ConfirmationPanel); } }

    public bool hasConfirmationPanel { get { return HasComponent(GUIComponentsLookup.ConfirmationPanel); } }

    /// <summary>
    /// Replace is the way to point at another panel without the exception Add raises on a present
    /// component.
    /// </summary>
    public void AddConfirmationPanel(ConfirmationPanel newValue) {
        var index = GUIComponentsLookup.ConfirmationPanel;
        var component = (ConfirmationPanelComponent)CreateComponent(index, typeof(ConfirmationPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceConfirmationPanel(ConfirmationPanel newValue) {
        var index = GUIComponentsLookup.ConfirmationPanel;
        var component = (ConfirmationPanelComponent)CreateComponent(index, typeof(ConfirmationPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveConfirmationPanel() {
        RemoveComponent(GUIComponentsLookup.ConfirmationPanel);
    }

    public ProjectStar.CreditsPanelComponent creditsPanel { get { return (ProjectStar.CreditsPanelComponent)GetComponent(GUIComponentsLookup.CreditsPanel); } }

    public bool hasCreditsPanel { get { return HasComponent(GUIComponentsLookup.CreditsPanel); } }

    /// <summary>
    /// Uses the same panel type as LanguagePanel but sits at a separate index, so an entity may
    /// carry both without one affecting the other.
    /// </summary>
    public void AddCreditsPanel(LanguageControllerPanel newValue) {
        var index = GUIComponentsLookup.CreditsPanel;
        var component = (ProjectStar.CreditsPanelComponent)CreateComponent(index, typeof(ProjectStar.CreditsPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCreditsPanel(LanguageControllerPanel newValue) {
        var index = GUIComponentsLookup.CreditsPanel;
        var component = (ProjectStar.CreditsPanelComponent)CreateComponent(index, typeof(ProjectStar.CreditsPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCreditsPanel() {
        RemoveComponent(GUIComponentsLookup.CreditsPanel);
    }

    public ProjectStar.CrystalUIComponent crystalUI { get { return (ProjectStar.CrystalUIComponent)GetComponent(GUIComponentsLookup.CrystalUI); } }

    public bool hasCrystalUI { get { return HasComponent(GUIComponentsLookup.CrystalUI); } }

    /// <summary>
    /// The behaviour is kept by reference; removing the component does not destroy it.
    /// </summary>
    public void AddCrystalUI(CrystalUIBehaviour newValue) {
        var index = GUIComponentsLookup.CrystalUI;
        var component = (ProjectStar.CrystalUIComponent)CreateComponent(index, typeof(ProjectStar.CrystalUIComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCrystalUI(CrystalUIBehaviour newValue) {
        var index = GUIComponentsLookup.CrystalUI;
        var component = (ProjectStar.CrystalUIComponent)CreateComponent(index, typeof(ProjectStar.CrystalUIComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCrystalUI() {
        RemoveComponent(GUIComponentsLookup.CrystalUI);
    }

    public ProjectStar.DenyInteractionUIComponent denyInteractionUI { get { return (ProjectStar.DenyInteractionUIComponent)GetComponent(GUIComponentsLookup.DenyInteractionUI); } }

    public bool hasDenyInteractionUI { get { return HasComponent(GUIComponentsLookup.DenyInteractionUI); } }

    /// <summary>
    /// Only a reference is stored; the component does nothing to the behaviour's state.
    /// </summary>
    public void AddDenyInteractionUI(DenyInteractionUIBehaviour newValue) {
        var index = GUIComponentsLookup.DenyInteractionUI;
        var component = (ProjectStar.DenyInteractionUIComponent)CreateComponent(index, typeof(ProjectStar.DenyInteractionUIComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDenyInteractionUI(DenyInteractionUIBehaviour newValue) {
        var index = GUIComponentsLookup.DenyInteractionUI;
        var component = (ProjectStar.DenyInteractionUIComponent)CreateComponent(index, typeof(ProjectStar.DenyInteractionUIComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDenyInteractionUI() {
        RemoveComponent(GUIComponentsLookup.DenyInteractionUI);
    }

    /// <summary>
    /// The same shared instance may sit on many entities at once.
    /// </summary>
    static readonly ProjectStar.DestroyedComponent destroyedComponent = new ProjectStar.DestroyedComponent();

    /// <summary>
    /// Setting this flag only adds a tag component. It does not call Destroy, and the entity stays
    /// enabled until it is destroyed separately.
    /// </summary>
    public bool isDestroyed {
        get { return HasComponent(GUIComponentsLookup.Destroyed); }
        set {
            // Guards against the Add/Remove exceptions when the value is unchanged. A second true
            // raises no new event.
            if (value != isDestroyed) {
                var index = GUIComponentsLookup.Destroyed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : destroyedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Holds a DialogueChoiceType value; any value of that type is accepted without checks.
    /// </summary>
    public ProjectStar.DialogueChoiceComponent dialogueChoice { get { return (ProjectStar.DialogueChoiceComponent)GetComponent(GUIComponentsLookup.DialogueChoice); } }

    public bool hasDialogueChoice { get { return HasComponent(GUIComponentsLookup.DialogueChoice); } }

    /// <summary>
    /// Add throws when a choice is already recorded, so a changed choice goes through Replace.
    /// </summary>
    public void AddDialogueChoice(DialogueChoiceType newValue) {
        var index = GUIComponentsLookup.DialogueChoice;
        var component = (ProjectStar.DialogueChoiceComponent)CreateComponent(index, typeof(ProjectStar.DialogueChoiceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDialogueChoice(DialogueChoiceType newValue) {
        var index = GUIComponentsLookup.DialogueChoice;
        var component = (ProjectStar.DialogueChoiceComponent)CreateComponent(index, typeof(ProjectStar.DialogueChoiceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDialogueChoice() {
        RemoveComponent(GUIComponentsLookup.DialogueChoice);
    }

    public ProjectStar.DungeonCompletePanelComponent dungeonCompletePanel { get { return (ProjectStar.DungeonCompletePanelComponent)GetComponent(GUIComponentsLookup.DungeonCompletePanel); } }

    public bool hasDungeonCompletePanel { get { return HasComponent(GUIComponentsLookup.DungeonCompletePanel); } }

    /// <summary>
    /// Removing the component leaves the panel itself untouched.
    /// </summary>
    public void AddDungeonCompletePanel(DungeonCompletePanel newValue) {
        var index = GUIComponentsLookup.DungeonCompletePanel;
        var component = (ProjectStar.DungeonCompletePanelComponent)CreateComponent(index, typeof(ProjectStar.DungeonCompletePanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDungeonCompletePanel(DungeonCompletePanel newValue) {
        var index = GUIComponentsLookup.DungeonCompletePanel;
        var component = (ProjectStar.DungeonCompletePanelComponent)CreateComponent(index, typeof(ProjectStar.DungeonCompletePanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDungeonCompletePanel() {
        RemoveComponent(GUIComponentsLookup.DungeonCompletePanel);
    }

    public EndGameSplashPanelComponent endGameSplashPanel { get { return (EndGameSplashPanelComponent)GetComponent(GUIComponentsLookup.EndGameSplashPanel); } }

    public bool hasEndGameSplashPanel { get { return HasComponent(GUIComponentsLookup.EndGameSplashPanel); } }

    /// <summary>
    /// Kept by reference; a later Replace with the same panel still raises a replace event.
    /// </summary>
    public void AddEndGameSplashPanel(EndGameSplashPanel newValue) {
        var index = GUIComponentsLookup.EndGameSplashPanel;
        var component = (EndGameSplashPanelComponent)CreateComponent(index, typeof(EndGameSplashPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEndGameSplashPanel(EndGameSplashPanel newValue) {
        var index = GUIComponentsLookup.EndGameSplashPanel;
        var component = (EndGameSplashPanelComponent)CreateComponent(index, typeof(EndGameSplashPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEndGameSplashPanel() {
        RemoveComponent(GUIComponentsLookup.EndGameSplashPanel);
    }

    public EquipmentAwardPanelComponent equipmentAwardPanel { get { return (EquipmentAwardPanelComponent)GetComponent(GUIComponentsLookup.EquipmentAwardPanel); } }

    public bool hasEquipmentAwardPanel { get { return HasComponent(GUIComponentsLookup.EquipmentAwardPanel); } }

    /// <summary>
    /// Single-reference component; the pool reuse rule above applies.
    /// </summary>
    public void AddEquipmentAwardPanel(EquipmentAwardPanel newValue) {
        var index = GUIComponentsLookup.EquipmentAwardPanel;
        var component = (EquipmentAwardPanelComponent)CreateComponent(index, typeof(EquipmentAwardPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEquipmentAwardPanel(EquipmentAwardPanel newValue) {
        var index = GUIComponentsLookup.EquipmentAwardPanel;
        var component = (EquipmentAwardPanelComponent)CreateComponent(index, typeof(EquipmentAwardPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquipmentAwardPanel() {
        RemoveComponent(GUIComponentsLookup.EquipmentAwardPanel);
    }

    public ProjectStar.ExpBarUIComponent expBarUI { get { return (ProjectStar.ExpBarUIComponent)GetComponent(GUIComponentsLookup.ExpBarUI); } }

    public bool hasExpBarUI { get { return HasComponent(GUIComponentsLookup.ExpBarUI); } }

    /// <summary>
    /// Stores the exp bar behaviour by reference; the bar's own state changes raise no entity
    /// event.
    /// </summary>
    public void AddExpBarUI(ExpBarUIBehaviour newValue) {
        var index = GUIComponentsLookup.ExpBarUI;
        var component = (ProjectStar.ExpBarUIComponent)CreateComponent(index, typeof(ProjectStar.ExpBarUIComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceExpBarUI(ExpBarUIBehaviour newValue) {
        var index = GUIComponentsLookup.ExpBarUI;
        var component = (ProjectStar.ExpBarUIComponent)CreateComponent(index, typeof(ProjectStar.ExpBarUIComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveExpBarUI() {
        RemoveComponent(GUIComponentsLookup.ExpBarUI);
    }

    public FullScreenDialogueFocusPanelComponent fullScreenDialogueFocusPanel { get { return (FullScreenDialogueFocusPanelComponent)GetComponent(GUIComponentsLookup.FullScreenDialogueFocusPanel); } }

    public bool hasFullScreenDialogueFocusPanel { get { return HasComponent(GUIComponentsLookup.FullScreenDialogueFocusPanel); } }

    /// <summary>
    /// One focus panel per entity; a second one needs Replace or another entity.
    /// </summary>
    public void AddFullScreenDialogueFocusPanel(FullScreenDialogueFocusPanel newValue) {
        var index = GUIComponentsLookup.FullScreenDialogueFocusPanel;
        var component = (FullScreenDialogueFocusPanelComponent)CreateComponent(index, typeof(FullScreenDialogueFocusPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFullScreenDialogueFocusPanel(FullScreenDialogueFocusPanel newValue) {
        var index = GUIComponentsLookup.FullScreenDialogueFocusPanel;
        var component = (FullScreenDialogueFocusPanelComponent)CreateComponent(index, typeof(FullScreenDialogueFocusPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFullScreenDialogueFocusPanel() {
        RemoveComponent(GUIComponentsLookup.FullScreenDialogueFocusPanel);
    }

    public FullScreenImageSplashPanelComponent fullScreenImageSplashPanel { get { return (FullScreenImageSplashPanelComponent)GetComponent(GUIComponentsLookup.FullScreenImageSplashPanel); } }

    public bool hasFullScreenImageSplashPanel { get { return HasComponent(GUIComponentsLookup.FullScreenImageSplashPanel); } }

    /// <summary>
    /// The component holds the panel reference only and has no display state.
    /// </summary>
    public void AddFullScreenImageSplashPanel(FullScreenImageSplashPanel newValue) {
        var index = GUIComponentsLookup.FullScreenImageSplashPanel;
        var component = (FullScreenImageSplashPanelComponent)CreateComponent(index, typeof(FullScreenImageSplashPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFullScreenImageSplashPanel(FullScreenImageSplashPanel newValue) {
        var index = GUIComponentsLookup.FullScreenImageSplashPanel;
        var component = (FullScreenImageSplashPanelComponent)CreateComponent(index, typeof(FullScreenImageSplashPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFullScreenImageSplashPanel() {
        RemoveComponent(GUIComponentsLookup.FullScreenImageSplashPanel);
    }

    public FullScreenTextSplashPanelComponent fullScreenTextSplashPanel { get { return (FullScreenTextSplashPanelComponent)GetComponent(GUIComponentsLookup.FullScreenTextSplashPanel); } }

    public bool hasFullScreenTextSplashPanel { get { return HasComponent(GUIComponentsLookup.FullScreenTextSplashPanel); } }

    /// <summary>
    /// Same single-value pattern; Remove throws when absent.
    /// </summary>
    public void AddFullScreenTextSplashPanel(FullScreenTextSplashPanel newValue) {
        var index = GUIComponentsLookup.FullScreenTextSplashPanel;
        var component = (FullScreenTextSplashPanelComponent)CreateComponent(index, typeof(FullScreenTextSplashPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFullScreenTextSplashPanel(FullScreenTextSplashPanel newValue) {
        var index = GUIComponentsLookup.FullScreenTextSplashPanel;
        var component = (FullScreenTextSplashPanelComponent)CreateComponent(index, typeof(FullScreenTextSplashPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFullScreenTextSplashPanel() {
        RemoveComponent(GUIComponentsLookup.FullScreenTextSplashPanel);
    }

    /// <summary>
    /// Backs IGameEntityIdEntity. Any int is accepted, and nothing here keeps it unique, so two GUI
    /// entities can carry the same id.
    /// </summary>
    public ProjectStar.GameEntityIdComponent gameEntityId { get { return (ProjectStar.GameEntityIdComponent)GetComponent(GUIComponentsLookup.GameEntityId); } }

    public bool hasGameEntityId { get { return HasComponent(GUIComponentsLookup.GameEntityId); } }

    public void AddGameEntityId(int newValue) {
        var index = GUIComponentsLookup.GameEntityId;
        var component = (ProjectStar.GameEntityIdComponent)CreateComponent(index, typeof(ProjectStar.GameEntityIdComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing the id goes through Replace, which raises a replace event even when the id is
    /// unchanged.
    /// </summary>
    public void ReplaceGameEntityId(int newValue) {
        var index = GUIComponentsLookup.GameEntityId;
        var component = (ProjectStar.GameEntityIdComponent)CreateComponent(index, typeof(ProjectStar.GameEntityIdComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameEntityId() {
        RemoveComponent(GUIComponentsLookup.GameEntityId);
    }

    public ProjectStar.GameEntityRefComponent gameEntityRef { get { return (ProjectStar.GameEntityRefComponent)GetComponent(GUIComponentsLookup.GameEntityRef); } }

    public bool hasGameEntityRef { get { return HasComponent(GUIComponentsLookup.GameEntityRef); } }

    /// <summary>
    /// The stored GameEntity is not retained by this reference. After that entity is destroyed and
    /// reused, the link can refer to a different one.
    /// </summary>
    public void AddGameEntityRef(GameEntity newValue) {
        var index = GUIComponentsLookup.GameEntityRef;
        var component = (ProjectStar.GameEntityRefComponent)CreateComponent(index, typeof(ProjectStar.GameEntityRefComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameEntityRef(GameEntity newValue) {
        var index = GUIComponentsLookup.GameEntityRef;
        var component = (ProjectStar.GameEntityRefComponent)CreateComponent(index, typeof(ProjectStar.GameEntityRefComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameEntityRef() {
        RemoveComponent(GUIComponentsLookup.GameEntityRef);
    }

    public GameOverPanelComponent gameOverPanel { get { return (GameOverPanelComponent)GetComponent(GUIComponentsLookup.GameOverPanel); } }

    public bool hasGameOverPanel { get { return HasComponent(GUIComponentsLookup.GameOverPanel); } }

    /// <summary>
    /// Holds the game-over panel reference; there is no null check, so a null value is stored as
    /// given.
    /// </summary>
    public void AddGameOverPanel(GameOverPanel newValue) {
        var index = GUIComponentsLookup.GameOverPanel;
        var component = (GameOverPanelComponent)CreateComponent(index, typeof(GameOverPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameOverPanel(GameOverPanel newValue) {
        var index = GUIComponentsLookup.GameOverPanel;
        var component = (GameOverPanelComponent)CreateComponent(index, typeof(GameOverPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameOverPanel() {
        RemoveComponent(GUIComponentsLookup.GameOverPanel);
    }

    public ProjectStar.GoldUIComponent goldUI { get { return (ProjectStar.GoldUIComponent)GetComponent(GUIComponentsLookup.GoldUI); } }

    public bool hasGoldUI { get { return HasComponent(GUIComponentsLookup.GoldUI); } }

    /// <summary>
    /// Behaviour reference only; removing the component leaves the gold UI in place.
    /// </summary>
    public void AddGoldUI(GoldUIBehaviour newValue) {
        var index = GUIComponentsLookup.GoldUI;
        var component = (ProjectStar.GoldUIComponent)CreateComponent(index, typeof(ProjectStar.GoldUIComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGoldUI(GoldUIBehaviour newValue) {
        var index = GUIComponentsLookup.GoldUI;
        var component = (ProjectStar.GoldUIComponent)CreateComponent(index, typeof(ProjectStar.GoldUIComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGoldUI() {
        RemoveComponent(GUIComponentsLookup.GoldUI);
    }

    public GUIDestroyedListenerComponent gUIDestroyedListener { get { return (GUIDestroyedListenerComponent)GetComponent(GUIComponentsLookup.GUIDestroyedListener); } }

    public bool hasGUIDestroyedListener { get { return HasComponent(GUIComponentsLookup.GUIDestroyedListener); } }

    /// <summary>
    /// The list is stored by reference, not copied. Later edits made through the caller's list
    /// reach this component without raising any event.
    /// </summary>
    public void AddGUIDestroyedListener(System.Collections.Generic.List<IGUIDestroyedListener> newValue) {
        var index = GUIComponentsLookup.GUIDestroyedListener;
        var component = (GUIDestroyedListenerComponent)CreateComponent(index, typeof(GUIDestroyedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGUIDestroyedListener(System.Collections.Generic.List<IGUIDestroyedListener> newValue) {
        var index = GUIComponentsLookup.GUIDestroyedListener;
        var component = (GUIDestroyedListenerComponent)CreateComponent(index, typeof(GUIDestroyedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGUIDestroyedListener() {
        RemoveComponent(GUIComponentsLookup.GUIDestroyedListener);
    }

    /// <summary>
    /// Adds one listener and creates the component on first use. The list is changed in place and
    /// then passed to Replace, because changing the list alone raises no event. Replace also covers
    /// first use, since it adds the component when it is missing. List.Add keeps duplicates, so a
    /// listener registered twice is stored twice.
    /// </summary>
    public void AddGUIDestroyedListener(IGUIDestroyedListener value) {
        // When the component exists, its own list is reused rather than copied. Any other holder
        // of that list reference sees the new entry immediately.
        var listeners = hasGUIDestroyedListener
            ? gUIDestroyedListener.value
            : new System.Collections.Generic.List<IGUIDestroyedListener>();
        listeners.Add(value);
        // The new component wraps the same list object. The displaced component goes back to the
        // pool and still points at this list until its value is next overwritten.
        ReplaceGUIDestroyedListener(listeners);
    }

    /// <summary>
    /// Requires the listener component to be present. The getter throws when it is absent, so guard
    /// with hasGUIDestroyedListener. List.Remove drops only the first matching entry and ignores a
    /// listener that is not in the list; the component is still replaced or removed, so observers
    /// get an event either way.
    /// </summary>
    public void RemoveGUIDestroyedListener(IGUIDestroyedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = gUIDestroyedListener.value;
        listeners.Remove(value);
        // Example: with listeners A and B and the default flag, removing A leaves one entry and
        // replaces the component. Removing B then empties the list and removes the component. The
        // next AddGUIDestroyedListener therefore starts from a new list. Passing false keeps an
        // empty component, so the entity stays in groups that match it.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGUIDestroyedListener();
        } else {
            ReplaceGUIDestroyedListener(listeners);
        }
    }

    /// <summary>
    /// Getter throws when absent; check hasGunAmmoUI first.
    /// </summary>
    public ProjectStar.GunAmmoUIComponent gunAmmoUI { get { return (ProjectStar.GunAmmoUIComponent)GetComponent(GUIComponentsLookup.GunAmmoUI); } }

    public bool hasGunAmmoUI { get { return HasComponent(GUIComponentsLookup.GunAmmoUI); } }

    /// <summary>
    /// The parameter order (value, owner) differs from the assignment order, which does not matter
    /// since both are set before AddComponent. gunOwner is not retained by this reference.
    /// </summary>
    public void AddGunAmmoUI(GunAmmoUI newValue, GameEntity newGunOwner) {
        var index = GUIComponentsLookup.GunAmmoUI;
        var component = (ProjectStar.GunAmmoUIComponent)CreateComponent(index, typeof(ProjectStar.GunAmmoUIComponent));
        component.gunOwner = newGunOwner;
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both fields are rewritten each time, so a replace that keeps the same UI must still pass the
    /// owner.
    /// </summary>
    public void ReplaceGunAmmoUI(GunAmmoUI newValue, GameEntity newGunOwner) {
        var index = GUIComponentsLookup.GunAmmoUI;
        var component = (ProjectStar.GunAmmoUIComponent)CreateComponent(index, typeof(ProjectStar.GunAmmoUIComponent));
        component.gunOwner = newGunOwner;
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGunAmmoUI() {
        RemoveComponent(GUIComponentsLookup.GunAmmoUI);
    }

    /// <summary>
    /// Shared tag instance used when the pool is empty; it must carry no per-entity state.
    /// </summary>
    static readonly ProjectStar.HasOverlappingNavigationTrackersComponent hasOverlappingNavigationTrackersComponent = new ProjectStar.HasOverlappingNavigationTrackersComponent();

    /// <summary>
    /// A repeated set is ignored, so toggling to the current value raises no event.
    /// </summary>
    public bool isHasOverlappingNavigationTrackers {
        get { return HasComponent(GUIComponentsLookup.HasOverlappingNavigationTrackers); }
        set {
            if (value != isHasOverlappingNavigationTrackers) {
                var index = GUIComponentsLookup.HasOverlappingNavigationTrackers;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : hasOverlappingNavigationTrackersComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared fallback instance for the health-bar canvas tag.
    /// </summary>
    static readonly ProjectStar.HealthBarCanvasComponent healthBarCanvasComponent = new ProjectStar.HealthBarCanvasComponent();

    /// <summary>
    /// Only presence matters here. Setting true on an entity that already has the tag does nothing.
    /// </summary>
    public bool isHealthBarCanvas {
        get { return HasComponent(GUIComponentsLookup.HealthBarCanvas); }
        set {
            if (value != isHealthBarCanvas) {
                var index = GUIComponentsLookup.HealthBarCanvas;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : healthBarCanvasComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The view type is qualified with the namespace, while ReviveBar uses the unqualified
    /// HealthBarView; both refer to whatever type resolves there.
    /// </summary>
    public ProjectStar.HealthBarViewComponent healthBarView { get { return (ProjectStar.HealthBarViewComponent)GetComponent(GUIComponentsLookup.HealthBarView); } }

    public bool hasHealthBarView { get { return HasComponent(GUIComponentsLookup.HealthBarView); } }

    /// <summary>
    /// Only a reference is stored; the view keeps its own state.
    /// </summary>
    public void AddHealthBarView(ProjectStar.HealthBarView newValue) {
        var index = GUIComponentsLookup.HealthBarView;
        var component = (ProjectStar.HealthBarViewComponent)CreateComponent(index, typeof(ProjectStar.HealthBarViewComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceHealthBarView(ProjectStar.HealthBarView newValue) {
        var index = GUIComponentsLookup.HealthBarView;
        var component = (ProjectStar.HealthBarViewComponent)CreateComponent(index, typeof(ProjectStar.HealthBarViewComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveHealthBarView() {
        RemoveComponent(GUIComponentsLookup.HealthBarView);
    }

    /// <summary>
    /// One instance is shared across all entities tagged this way.
    /// </summary>
    static readonly HideMessagePromptComponent hideMessagePromptComponent = new HideMessagePromptComponent();

    /// <summary>
    /// Setting true while already true is silent, so a second hide request before the first is
    /// cleared raises no event.
    /// </summary>
    public bool isHideMessagePrompt {
        get { return HasComponent(GUIComponentsLookup.HideMessagePrompt); }
        set {
            if (value != isHideMessagePrompt) {
                var index = GUIComponentsLookup.HideMessagePrompt;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : hideMessagePromptComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared fallback for the inactive tag.
    /// </summary>
    static readonly InactiveComponent inactiveComponent = new InactiveComponent();

    /// <summary>
    /// Adds or removes a tag only. Nothing here disables the entity or any GameObject.
    /// </summary>
    public bool isInactive {
        get { return HasComponent(GUIComponentsLookup.Inactive); }
        set {
            if (value != isInactive) {
                var index = GUIComponentsLookup.Inactive;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : inactiveComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// One progress panel reference per entity.
    /// </summary>
    public InfinityTowerProgressPanelComponent infinityTowerProgressPanel { get { return (InfinityTowerProgressPanelComponent)GetComponent(GUIComponentsLookup.InfinityTowerProgressPanel); } }

    public bool hasInfinityTowerProgressPanel { get { return HasComponent(GUIComponentsLookup.InfinityTowerProgressPanel); } }

    public void AddInfinityTowerProgressPanel(InfinityTowerProgressPanel newValue) {
        var index = GUIComponentsLookup.InfinityTowerProgressPanel;
        var component = (InfinityTowerProgressPanelComponent)CreateComponent(index, typeof(InfinityTowerProgressPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInfinityTowerProgressPanel(InfinityTowerProgressPanel newValue) {
        var index = GUIComponentsLookup.InfinityTowerProgressPanel;
        var component = (InfinityTowerProgressPanelComponent)CreateComponent(index, typeof(InfinityTowerProgressPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInfinityTowerProgressPanel() {
        RemoveComponent(GUIComponentsLookup.InfinityTowerProgressPanel);
    }

    /// <summary>
    /// Stored by reference; a null panel is accepted.
    /// </summary>
    public InstanceTitlePanelComponent instanceTitlePanel { get { return (InstanceTitlePanelComponent)GetComponent(GUIComponentsLookup.InstanceTitlePanel); } }

    public bool hasInstanceTitlePanel { get { return HasComponent(GUIComponentsLookup.InstanceTitlePanel); } }

    public void AddInstanceTitlePanel(InstanceTitlePanel newValue) {
        var index = GUIComponentsLookup.InstanceTitlePanel;
        var component = (InstanceTitlePanelComponent)CreateComponent(index, typeof(InstanceTitlePanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInstanceTitlePanel(InstanceTitlePanel newValue) {
        var index = GUIComponentsLookup.InstanceTitlePanel;
        var component = (InstanceTitlePanelComponent)CreateComponent(index, typeof(InstanceTitlePanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInstanceTitlePanel() {
        RemoveComponent(GUIComponentsLookup.InstanceTitlePanel);
    }

    public ProjectStar.InventoryItemPreviewStateComponent inventoryItemPreviewState { get { return (ProjectStar.InventoryItemPreviewStateComponent)GetComponent(GUIComponentsLookup.InventoryItemPreviewState); } }

    public bool hasInventoryItemPreviewState { get { return HasComponent(GUIComponentsLookup.InventoryItemPreviewState); } }

    /// <summary>
    /// tabType and subCategoryTabType share the GenericTabType type, so swapped arguments compile
    /// silently. GUID is stored as given, including null.
    /// </summary>
    public void AddInventoryItemPreviewState(GenericTabType newTabType, GenericTabType newSubCategoryTabType, string newGUID) {
        var index = GUIComponentsLookup.InventoryItemPreviewState;
        var component = (ProjectStar.InventoryItemPreviewStateComponent)CreateComponent(index, typeof(ProjectStar.InventoryItemPreviewStateComponent));
        component.tabType = newTabType;
        component.subCategoryTabType = newSubCategoryTabType;
        component.GUID = newGUID;
        AddComponent(index, component);
    }

    /// <summary>
    /// All three fields are rewritten on every replace, so a pooled instance never keeps an old
    /// GUID.
    /// </summary>
    public void ReplaceInventoryItemPreviewState(GenericTabType newTabType, GenericTabType newSubCategoryTabType, string newGUID) {
        var index = GUIComponentsLookup.InventoryItemPreviewState;
        var component = (ProjectStar.InventoryItemPreviewStateComponent)CreateComponent(index, typeof(ProjectStar.InventoryItemPreviewStateComponent));
        component.tabType = newTabType;
        component.subCategoryTabType = newSubCategoryTabType;
        component.GUID = newGUID;
        ReplaceComponent(index, component);
    }

    public void RemoveInventoryItemPreviewState() {
        RemoveComponent(GUIComponentsLookup.InventoryItemPreviewState);
    }

    public InventoryPanelComponent inventoryPanel { get { return (InventoryPanelComponent)GetComponent(GUIComponentsLookup.InventoryPanel); } }

    public bool hasInventoryPanel { get { return HasComponent(GUIComponentsLookup.InventoryPanel); } }

    /// <summary>
    /// Holds the inventory panel; Add throws if one is already present.
    /// </summary>
    public void AddInventoryPanel(UIInventoryPanel newValue) {
        var index = GUIComponentsLookup.InventoryPanel;
        var component = (InventoryPanelComponent)CreateComponent(index, typeof(InventoryPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInventoryPanel(UIInventoryPanel newValue) {
        var index = GUIComponentsLookup.InventoryPanel;
        var component = (InventoryPanelComponent)CreateComponent(index, typeof(InventoryPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInventoryPanel() {
        RemoveComponent(GUIComponentsLookup.InventoryPanel);
    }

    public ProjectStar.InventoryPickupUIControllerComponent inventoryPickupUIController { get { return (ProjectStar.InventoryPickupUIControllerComponent)GetComponent(GUIComponentsLookup.InventoryPickupUIController); } }

    public bool hasInventoryPickupUIController { get { return HasComponent(GUIComponentsLookup.InventoryPickupUIController); } }

    /// <summary>
    /// The controller is stored by reference; removing the component does not disable it.
    /// </summary>
    public void AddInventoryPickupUIController(InventoryPickupUIController newValue) {
        var index = GUIComponentsLookup.InventoryPickupUIController;
        var component = (ProjectStar.InventoryPickupUIControllerComponent)CreateComponent(index, typeof(ProjectStar.InventoryPickupUIControllerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInventoryPickupUIController(InventoryPickupUIController newValue) {
        var index = GUIComponentsLookup.InventoryPickupUIController;
        var component = (ProjectStar.InventoryPickupUIControllerComponent)CreateComponent(index, typeof(ProjectStar.InventoryPickupUIControllerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInventoryPickupUIController() {
        RemoveComponent(GUIComponentsLookup.InventoryPickupUIController);
    }

    public ProjectStar.InventoryUserComponent inventoryUser { get { return (ProjectStar.InventoryUserComponent)GetComponent(GUIComponentsLookup.InventoryUser); } }

    public bool hasInventoryUser { get { return HasComponent(GUIComponentsLookup.InventoryUser); } }

    /// <summary>
    /// playerID is stored without range checks; a negative id is accepted.
    /// </summary>
    public void AddInventoryUser(int newPlayerID) {
        var index = GUIComponentsLookup.InventoryUser;
        var component = (ProjectStar.InventoryUserComponent)CreateComponent(index, typeof(ProjectStar.InventoryUserComponent));
        component.playerID = newPlayerID;
        AddComponent(index, component);
    }

    public void ReplaceInventoryUser(int newPlayerID) {
        var index = GUIComponentsLookup.InventoryUser;
        var component = (ProjectStar.InventoryUserComponent)CreateComponent(index, typeof(ProjectStar.InventoryUserComponent));
        component.playerID = newPlayerID;
        ReplaceComponent(index, component);
    }

    public void RemoveInventoryUser() {
        RemoveComponent(GUIComponentsLookup.InventoryUser);
    }

    public ProjectStar.LanguagePanelComponent languagePanel { get { return (ProjectStar.LanguagePanelComponent)GetComponent(GUIComponentsLookup.LanguagePanel); } }

    public bool hasLanguagePanel { get { return HasComponent(GUIComponentsLookup.LanguagePanel); } }

    /// <summary>
    /// Shares its value type with CreditsPanel but uses its own index, so the two never overwrite
    /// each other.
    /// </summary>
    public void AddLanguagePanel(LanguageControllerPanel newValue) {
        var index = GUIComponentsLookup.LanguagePanel;
        var component = (ProjectStar.LanguagePanelComponent)CreateComponent(index, typeof(ProjectStar.LanguagePanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceLanguagePanel(LanguageControllerPanel newValue) {
        var index = GUIComponentsLookup.LanguagePanel;
        var component = (ProjectStar.LanguagePanelComponent)CreateComponent(index, typeof(ProjectStar.LanguagePanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLanguagePanel() {
        RemoveComponent(GUIComponentsLookup.LanguagePanel);
    }

    public ProjectStar.LastSelectedUIButtonInfoComponent lastSelectedUIButtonInfo { get { return (ProjectStar.LastSelectedUIButtonInfoComponent)GetComponent(GUIComponentsLookup.LastSelectedUIButtonInfo); } }

    public bool hasLastSelectedUIButtonInfo { get { return HasComponent(GUIComponentsLookup.LastSelectedUIButtonInfo); } }

    /// <summary>
    /// Both fields are assigned on each call so a pooled instance cannot keep a previous player's
    /// button.
    /// </summary>
    public void AddLastSelectedUIButtonInfo(int newPlayerID, UIButton newValue) {
        var index = GUIComponentsLookup.LastSelectedUIButtonInfo;
        var component = (ProjectStar.LastSelectedUIButtonInfoComponent)CreateComponent(index, typeof(ProjectStar.LastSelectedUIButtonInfoComponent));
        component.playerID = newPlayerID;
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing the button for one player overwrites the single stored pair; one entity holds at
    /// most one player's last selection.
    /// </summary>
    public void ReplaceLastSelectedUIButtonInfo(int newPlayerID, UIButton newValue) {
        var index = GUIComponentsLookup.LastSelectedUIButtonInfo;
        var component = (ProjectStar.LastSelectedUIButtonInfoComponent)CreateComponent(index, typeof(ProjectStar.LastSelectedUIButtonInfoComponent));
        component.playerID = newPlayerID;
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLastSelectedUIButtonInfo() {
        RemoveComponent(GUIComponentsLookup.LastSelectedUIButtonInfo);
    }

    public LevelUpPanelComponent levelUpPanel { get { return (LevelUpPanelComponent)GetComponent(GUIComponentsLookup.LevelUpPanel); } }

    public bool hasLevelUpPanel { get { return HasComponent(GUIComponentsLookup.LevelUpPanel); } }

    /// <summary>
    /// Single panel reference; the standard Add/Replace rules apply.
    /// </summary>
    public void AddLevelUpPanel(LevelUpPanel newValue) {
        var index = GUIComponentsLookup.LevelUpPanel;
        var component = (LevelUpPanelComponent)CreateComponent(index, typeof(LevelUpPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceLevelUpPanel(LevelUpPanel newValue) {
        var index = GUIComponentsLookup.LevelUpPanel;
        var component = (LevelUpPanelComponent)CreateComponent(index, typeof(LevelUpPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLevelUpPanel() {
        RemoveComponent(GUIComponentsLookup.LevelUpPanel);
    }

    /// <summary>
    /// Shared tag instance; it may be pooled and reused after removal.
    /// </summary>
    static readonly ProjectStar.LevelUpWorldUISplashComponent levelUpWorldUISplashComponent = new ProjectStar.LevelUpWorldUISplashComponent();

    /// <summary>
    /// Setting true twice before clearing yields a single add event, so a second splash request in
    /// that window is not seen as new.
    /// </summary>
    public bool isLevelUpWorldUISplash {
        get { return HasComponent(GUIComponentsLookup.LevelUpWorldUISplash); }
        set {
            if (value != isLevelUpWorldUISplash) {
                var index = GUIComponentsLookup.LevelUpWorldUISplash;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : levelUpWorldUISplashComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public ProjectStar.MapIconCanvasComponent mapIconCanvas { get { return (ProjectStar.MapIconCanvasComponent)GetComponent(GUIComponentsLookup.MapIconCanvas); } }

    public bool hasMapIconCanvas { get { return HasComponent(GUIComponentsLookup.MapIconCanvas); } }

    /// <summary>
    /// canvas and canvasScaler are stored independently, and nothing ties the scaler to that
    /// canvas. Both are Unity objects that compare equal to null once destroyed.
    /// </summary>
    public void AddMapIconCanvas(Canvas newCanvas, CanvasScaler newCanvasScaler) {
        var index = GUIComponentsLookup.MapIconCanvas;
        var component = (ProjectStar.MapIconCanvasComponent)CreateComponent(index, typeof(ProjectStar.MapIconCanvasComponent));
        component.canvas = newCanvas;
        component.canvasScaler = newCanvasScaler;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both references must be supplied on every replace.
    /// </summary>
    public void ReplaceMapIconCanvas(Canvas newCanvas, CanvasScaler newCanvasScaler) {
        var index = GUIComponentsLookup.MapIconCanvas;
        var component = (ProjectStar.MapIconCanvasComponent)CreateComponent(index, typeof(ProjectStar.MapIconCanvasComponent));
        component.canvas = newCanvas;
        component.canvasScaler = newCanvasScaler;
        ReplaceComponent(index, component);
    }

    public void RemoveMapIconCanvas() {
        RemoveComponent(GUIComponentsLookup.MapIconCanvas);
    }

    public ProjectStar.MapIconComponent mapIcon { get { return (ProjectStar.MapIconComponent)GetComponent(GUIComponentsLookup.MapIcon); } }

    public bool hasMapIcon { get { return HasComponent(GUIComponentsLookup.MapIcon); } }

    /// <summary>
    /// Four fields are set before AddComponent, so observers of the add see the icon, its type, the
    /// world link and the collider together. worldEntityLink is not retained by this reference, and
    /// the Collider compares equal to null once destroyed.
    /// </summary>
    public void AddMapIcon(MapIcon newValue, MapIconType newMapIconType, GameEntity newWorldEntityLink, Collider newWorldCollider) {
        var index = GUIComponentsLookup.MapIcon;
        var component = (ProjectStar.MapIconComponent)CreateComponent(index, typeof(ProjectStar.MapIconComponent));
        component.mapIconType = newMapIconType;
        component.worldCollider = newWorldCollider;
        component.value = newValue;
        component.worldEntityLink = newWorldEntityLink;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every field is rewritten; a pooled instance keeps nothing from an earlier icon.
    /// </summary>
    public void ReplaceMapIcon(MapIcon newValue, MapIconType newMapIconType, GameEntity newWorldEntityLink, Collider newWorldCollider) {
        var index = GUIComponentsLookup.MapIcon;
        var component = (ProjectStar.MapIconComponent)CreateComponent(index, typeof(ProjectStar.MapIconComponent));
        component.mapIconType = newMapIconType;
        component.worldCollider = newWorldCollider;
        component.value = newValue;
        component.worldEntityLink = newWorldEntityLink;
        ReplaceComponent(index, component);
    }

    public void RemoveMapIcon() {
        RemoveComponent(GUIComponentsLookup.MapIcon);
    }

    /// <summary>
    /// Shared instance for the controller-detected tag.
    /// </summary>
    static readonly ProjectStar.MapInteractionControllerDetectedComponent mapInteractionControllerDetectedComponent = new ProjectStar.MapInteractionControllerDetectedComponent();

    /// <summary>
    /// A no-op when the value matches the current presence, which avoids the Add/Remove exceptions.
    /// </summary>
    public bool isMapInteractionControllerDetected {
        get { return HasComponent(GUIComponentsLookup.MapInteractionControllerDetected); }
        set {
            if (value != isMapInteractionControllerDetected) {
                var index = GUIComponentsLookup.MapInteractionControllerDetected;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : mapInteractionControllerDetectedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public ProjectStar.MapInteractionModeComponent mapInteractionMode { get { return (ProjectStar.MapInteractionModeComponent)GetComponent(GUIComponentsLookup.MapInteractionMode); } }

    public bool hasMapInteractionMode { get { return HasComponent(GUIComponentsLookup.MapInteractionMode); } }

    /// <summary>
    /// Any MapInteractionMode value is accepted; changing mode through Replace raises an event even
    /// when the mode is unchanged.
    /// </summary>
    public void AddMapInteractionMode(MapInteractionMode newValue) {
        var index = GUIComponentsLookup.MapInteractionMode;
        var component = (ProjectStar.MapInteractionModeComponent)CreateComponent(index, typeof(ProjectStar.MapInteractionModeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMapInteractionMode(MapInteractionMode newValue) {
        var index = GUIComponentsLookup.MapInteractionMode;
        var component = (ProjectStar.MapInteractionModeComponent)CreateComponent(index, typeof(ProjectStar.MapInteractionModeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMapInteractionMode() {
        RemoveComponent(GUIComponentsLookup.MapInteractionMode);
    }

    public MapMarkerWorldScreenEdgeIndicatorComponent mapMarkerWorldScreenEdgeIndicator { get { return (MapMarkerWorldScreenEdgeIndicatorComponent)GetComponent(GUIComponentsLookup.MapMarkerWorldScreenEdgeIndicator); } }

    public bool hasMapMarkerWorldScreenEdgeIndicator { get { return HasComponent(GUIComponentsLookup.MapMarkerWorldScreenEdgeIndicator); } }

    /// <summary>
    /// Holds the edge indicator reference; the parameter type is MapScreenEdgeIndicator, not the
    /// component's own name.
    /// </summary>
    public void AddMapMarkerWorldScreenEdgeIndicator(MapScreenEdgeIndicator newValue) {
        var index = GUIComponentsLookup.MapMarkerWorldScreenEdgeIndicator;
        var component = (MapMarkerWorldScreenEdgeIndicatorComponent)CreateComponent(index, typeof(MapMarkerWorldScreenEdgeIndicatorComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMapMarkerWorldScreenEdgeIndicator(MapScreenEdgeIndicator newValue) {
        var index = GUIComponentsLookup.MapMarkerWorldScreenEdgeIndicator;
        var component = (MapMarkerWorldScreenEdgeIndicatorComponent)CreateComponent(index, typeof(MapMarkerWorldScreenEdgeIndicatorComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMapMarkerWorldScreenEdgeIndicator() {
        RemoveComponent(GUIComponentsLookup.MapMarkerWorldScreenEdgeIndicator);
    }

    public ProjectStar.MapPanelComponent mapPanel { get { return (ProjectStar.MapPanelComponent)GetComponent(GUIComponentsLookup.MapPanel); } }

    public bool hasMapPanel { get { return HasComponent(GUIComponentsLookup.MapPanel); } }

    /// <summary>
    /// One map panel reference per entity.
    /// </summary>
    public void AddMapPanel(MapPanel newValue) {
        var index = GUIComponentsLookup.MapPanel;
        var component = (ProjectStar.MapPanelComponent)CreateComponent(index, typeof(ProjectStar.MapPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMapPanel(MapPanel newValue) {
        var index = GUIComponentsLookup.MapPanel;
        var component = (ProjectStar.MapPanelComponent)CreateComponent(index, typeof(ProjectStar.MapPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMapPanel() {
        RemoveComponent(GUIComponentsLookup.MapPanel);
    }

    /// <summary>
    /// Shared fallback instance; it can be on several entities at once.
    /// </summary>
    static readonly ProjectStar.MapPanelInteractableFocusZoneTouchActiveComponent mapPanelInteractableFocusZoneTouchActiveComponent = new ProjectStar.MapPanelInteractableFocusZoneTouchActiveComponent();

    /// <summary>
    /// Each real change raises exactly one added or removed event; a repeated value raises none.
    /// </summary>
    public bool isMapPanelInteractableFocusZoneTouchActive {
        get { return HasComponent(GUIComponentsLookup.MapPanelInteractableFocusZoneTouchActive); }
        set {
            if (value != isMapPanelInteractableFocusZoneTouchActive) {
                var index = GUIComponentsLookup.MapPanelInteractableFocusZoneTouchActive;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : mapPanelInteractableFocusZoneTouchActiveComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public ProjectStar.MapUICenterCrosshairComponent mapUICenterCrosshair { get { return (ProjectStar.MapUICenterCrosshairComponent)GetComponent(GUIComponentsLookup.MapUICenterCrosshair); } }

    public bool hasMapUICenterCrosshair { get { return HasComponent(GUIComponentsLookup.MapUICenterCrosshair); } }

    /// <summary>
    /// Crosshair reference only; removal does not hide it.
    /// </summary>
    public void AddMapUICenterCrosshair(MapUICenterCrosshair newValue) {
        var index = GUIComponentsLookup.MapUICenterCrosshair;
        var component = (ProjectStar.MapUICenterCrosshairComponent)CreateComponent(index, typeof(ProjectStar.MapUICenterCrosshairComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMapUICenterCrosshair(MapUICenterCrosshair newValue) {
        var index = GUIComponentsLookup.MapUICenterCrosshair;
        var component = (ProjectStar.MapUICenterCrosshairComponent)CreateComponent(index, typeof(ProjectStar.MapUICenterCrosshairComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMapUICenterCrosshair() {
        RemoveComponent(GUIComponentsLookup.MapUICenterCrosshair);
    }

    /// <summary>
    /// Shared tag instance for the restoring-confiner flag.
    /// </summary>
    static readonly ProjectStar.MapUIRestoringConfinerComponent mapUIRestoringConfinerComponent = new ProjectStar.MapUIRestoringConfinerComponent();

    /// <summary>
    /// Turning it off removes the component and returns the instance to the pool. Turning it off
    /// again does nothing.
    /// </summary>
    public bool isMapUIRestoringConfiner {
        get { return HasComponent(GUIComponentsLookup.MapUIRestoringConfiner); }
        set {
            if (value != isMapUIRestoringConfiner) {
                var index = GUIComponentsLookup.MapUIRestoringConfiner;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : mapUIRestoringConfinerComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public MessagePanelComponent messagePanel { get { return (MessagePanelComponent)GetComponent(GUIComponentsLookup.MessagePanel); } }

    public bool hasMessagePanel { get { return HasComponent(GUIComponentsLookup.MessagePanel); } }

    /// <summary>
    /// Single-value panel component.
    /// </summary>
    public void AddMessagePanel(MessagePanel newValue) {
        var index = GUIComponentsLookup.MessagePanel;
        var component = (MessagePanelComponent)CreateComponent(index, typeof(MessagePanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMessagePanel(MessagePanel newValue) {
        var index = GUIComponentsLookup.MessagePanel;
        var component = (MessagePanelComponent)CreateComponent(index, typeof(MessagePanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMessagePanel() {
        RemoveComponent(GUIComponentsLookup.MessagePanel);
    }

    public ProjectStar.MessagePanelPromptPlayersConnectionStateComponent messagePanelPromptPlayersConnectionState { get { return (ProjectStar.MessagePanelPromptPlayersConnectionStateComponent)GetComponent(GUIComponentsLookup.MessagePanelPromptPlayersConnectionState); } }

    public bool hasMessagePanelPromptPlayersConnectionState { get { return HasComponent(GUIComponentsLookup.MessagePanelPromptPlayersConnectionState); } }

    /// <summary>
    /// Stores the state object by reference; changes made to it directly raise no event.
    /// </summary>
    public void AddMessagePanelPromptPlayersConnectionState(MessagePanelPromptPlayersConnectionState newValue) {
        var index = GUIComponentsLookup.MessagePanelPromptPlayersConnectionState;
        var component = (ProjectStar.MessagePanelPromptPlayersConnectionStateComponent)CreateComponent(index, typeof(ProjectStar.MessagePanelPromptPlayersConnectionStateComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMessagePanelPromptPlayersConnectionState(MessagePanelPromptPlayersConnectionState newValue) {
        var index = GUIComponentsLookup.MessagePanelPromptPlayersConnectionState;
        var component = (ProjectStar.MessagePanelPromptPlayersConnectionStateComponent)CreateComponent(index, typeof(ProjectStar.MessagePanelPromptPlayersConnectionStateComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMessagePanelPromptPlayersConnectionState() {
        RemoveComponent(GUIComponentsLookup.MessagePanelPromptPlayersConnectionState);
    }

    public ProjectStar.MessagePromptComponent messagePrompt { get { return (ProjectStar.MessagePromptComponent)GetComponent(GUIComponentsLookup.MessagePrompt); } }

    public bool hasMessagePrompt { get { return HasComponent(GUIComponentsLookup.MessagePrompt); } }

    /// <summary>
    /// The message string is stored as given, and null is accepted.
    /// </summary>
    public void AddMessagePrompt(string newMessageContent) {
        var index = GUIComponentsLookup.MessagePrompt;
        var component = (ProjectStar.MessagePromptComponent)CreateComponent(index, typeof(ProjectStar.MessagePromptComponent));
        component.MessageContent = newMessageContent;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with identical text still raises a replace event.
    /// </summary>
    public void ReplaceMessagePrompt(string newMessageContent) {
        var index = GUIComponentsLookup.MessagePrompt;
        var component = (ProjectStar.MessagePromptComponent)CreateComponent(index, typeof(ProjectStar.MessagePromptComponent));
        component.MessageContent = newMessageContent;
        ReplaceComponent(index, component);
    }

    public void RemoveMessagePrompt() {
        RemoveComponent(GUIComponentsLookup.MessagePrompt);
    }

    public MouseSelectedUIButtonComponent mouseSelectedUIButton { get { return (MouseSelectedUIButtonComponent)GetComponent(GUIComponentsLookup.MouseSelectedUIButton); } }

    public bool hasMouseSelectedUIButton { get { return HasComponent(GUIComponentsLookup.MouseSelectedUIButton); } }

    /// <summary>
    /// Holds the button under the mouse. The button reference is kept even after the button object
    /// is disabled.
    /// </summary>
    public void AddMouseSelectedUIButton(UIButton newValue) {
        var index = GUIComponentsLookup.MouseSelectedUIButton;
        var component = (MouseSelectedUIButtonComponent)CreateComponent(index, typeof(MouseSelectedUIButtonComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMouseSelectedUIButton(UIButton newValue) {
        var index = GUIComponentsLookup.MouseSelectedUIButton;
        var component = (MouseSelectedUIButtonComponent)CreateComponent(index, typeof(MouseSelectedUIButtonComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMouseSelectedUIButton() {
        RemoveComponent(GUIComponentsLookup.MouseSelectedUIButton);
    }

    public OptionsPanelComponent optionsPanel { get { return (OptionsPanelComponent)GetComponent(GUIComponentsLookup.OptionsPanel); } }

    public bool hasOptionsPanel { get { return HasComponent(GUIComponentsLookup.OptionsPanel); } }

    /// <summary>
    /// Options panel reference; Add throws if one is present.
    /// </summary>
    public void AddOptionsPanel(OptionsControllerPanel newValue) {
        var index = GUIComponentsLookup.OptionsPanel;
        var component = (OptionsPanelComponent)CreateComponent(index, typeof(OptionsPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceOptionsPanel(OptionsControllerPanel newValue) {
        var index = GUIComponentsLookup.OptionsPanel;
        var component = (OptionsPanelComponent)CreateComponent(index, typeof(OptionsPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveOptionsPanel() {
        RemoveComponent(GUIComponentsLookup.OptionsPanel);
    }

    public PlayerHealthHUDComponent playerHealthHUD { get { return (PlayerHealthHUDComponent)GetComponent(GUIComponentsLookup.PlayerHealthHUD); } }

    public bool hasPlayerHealthHUD { get { return HasComponent(GUIComponentsLookup.PlayerHealthHUD); } }

    /// <summary>
    /// Health HUD reference only.
    /// </summary>
    public void AddPlayerHealthHUD(PlayerHealthHUD newValue) {
        var index = GUIComponentsLookup.PlayerHealthHUD;
        var component = (PlayerHealthHUDComponent)CreateComponent(index, typeof(PlayerHealthHUDComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayerHealthHUD(PlayerHealthHUD newValue) {
        var index = GUIComponentsLookup.PlayerHealthHUD;
        var component = (PlayerHealthHUDComponent)CreateComponent(index, typeof(PlayerHealthHUDComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerHealthHUD() {
        RemoveComponent(GUIComponentsLookup.PlayerHealthHUD);
    }

    public PlayerHUDComponent playerHUD { get { return (PlayerHUDComponent)GetComponent(GUIComponentsLookup.PlayerHUD); } }

    public bool hasPlayerHUD { get { return HasComponent(GUIComponentsLookup.PlayerHUD); } }

    /// <summary>
    /// The value type is PlayerUICanvasBehaviour even though the component is named for the HUD.
    /// </summary>
    public void AddPlayerHUD(PlayerUICanvasBehaviour newValue) {
        var index = GUIComponentsLookup.PlayerHUD;
        var component = (PlayerHUDComponent)CreateComponent(index, typeof(PlayerHUDComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayerHUD(PlayerUICanvasBehaviour newValue) {
        var index = GUIComponentsLookup.PlayerHUD;
        var component = (PlayerHUDComponent)CreateComponent(index, typeof(PlayerHUDComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerHUD() {
        RemoveComponent(GUIComponentsLookup.PlayerHUD);
    }

    /// <summary>
    /// Shared instance used whenever the pool is empty.
    /// </summary>
    static readonly PlayerIndicatorComponent playerIndicatorComponent = new PlayerIndicatorComponent();

    /// <summary>
    /// The state is the tag's presence only, so no player data travels with it.
    /// </summary>
    public bool isPlayerIndicator {
        get { return HasComponent(GUIComponentsLookup.PlayerIndicator); }
        set {
            if (value != isPlayerIndicator) {
                var index = GUIComponentsLookup.PlayerIndicator;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : playerIndicatorComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public PlayerPromptHUDComponent playerPromptHUD { get { return (PlayerPromptHUDComponent)GetComponent(GUIComponentsLookup.PlayerPromptHUD); } }

    public bool hasPlayerPromptHUD { get { return HasComponent(GUIComponentsLookup.PlayerPromptHUD); } }

    /// <summary>
    /// Prompt HUD reference; removal leaves the HUD object as is.
    /// </summary>
    public void AddPlayerPromptHUD(PlayerPromptHUD newValue) {
        var index = GUIComponentsLookup.PlayerPromptHUD;
        var component = (PlayerPromptHUDComponent)CreateComponent(index, typeof(PlayerPromptHUDComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayerPromptHUD(PlayerPromptHUD newValue) {
        var index = GUIComponentsLookup.PlayerPromptHUD;
        var component = (PlayerPromptHUDComponent)CreateComponent(index, typeof(PlayerPromptHUDComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerPromptHUD() {
        RemoveComponent(GUIComponentsLookup.PlayerPromptHUD);
    }

    public PlayerScreenEdgeIndicatorComponent playerScreenEdgeIndicator { get { return (PlayerScreenEdgeIndicatorComponent)GetComponent(GUIComponentsLookup.PlayerScreenEdgeIndicator); } }

    public bool hasPlayerScreenEdgeIndicator { get { return HasComponent(GUIComponentsLookup.PlayerScreenEdgeIndicator); } }

    /// <summary>
    /// value and OwnerPlayerID are both set each time; the owner id is not validated.
    /// </summary>
    public void AddPlayerScreenEdgeIndicator(PlayerScreenEdgeIndicator newValue, int newOwnerPlayerID) {
        var index = GUIComponentsLookup.PlayerScreenEdgeIndicator;
        var component = (PlayerScreenEdgeIndicatorComponent)CreateComponent(index, typeof(PlayerScreenEdgeIndicatorComponent));
        component.value = newValue;
        component.OwnerPlayerID = newOwnerPlayerID;
        AddComponent(index, component);
    }

    public void ReplacePlayerScreenEdgeIndicator(PlayerScreenEdgeIndicator newValue, int newOwnerPlayerID) {
        var index = GUIComponentsLookup.PlayerScreenEdgeIndicator;
        var component = (PlayerScreenEdgeIndicatorComponent)CreateComponent(index, typeof(PlayerScreenEdgeIndicatorComponent));
        component.value = newValue;
        component.OwnerPlayerID = newOwnerPlayerID;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerScreenEdgeIndicator() {
        RemoveComponent(GUIComponentsLookup.PlayerScreenEdgeIndicator);
    }

    public PlayerShipHealthUIComponent playerShipHealthUI { get { return (PlayerShipHealthUIComponent)GetComponent(GUIComponentsLookup.PlayerShipHealthUI); } }

    public bool hasPlayerShipHealthUI { get { return HasComponent(GUIComponentsLookup.PlayerShipHealthUI); } }

    /// <summary>
    /// Ship health UI reference; its own state changes raise no entity event.
    /// </summary>
    public void AddPlayerShipHealthUI(PlayerShipHealthUIBehaviour newValue) {
        var index = GUIComponentsLookup.PlayerShipHealthUI;
        var component = (PlayerShipHealthUIComponent)CreateComponent(index, typeof(PlayerShipHealthUIComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayerShipHealthUI(PlayerShipHealthUIBehaviour newValue) {
        var index = GUIComponentsLookup.PlayerShipHealthUI;
        var component = (PlayerShipHealthUIComponent)CreateComponent(index, typeof(PlayerShipHealthUIComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerShipHealthUI() {
        RemoveComponent(GUIComponentsLookup.PlayerShipHealthUI);
    }

    public PlayerUIButtonSelectConfirmComponent playerUIButtonSelectConfirm { get { return (PlayerUIButtonSelectConfirmComponent)GetComponent(GUIComponentsLookup.PlayerUIButtonSelectConfirm); } }

    public bool hasPlayerUIButtonSelectConfirm { get { return HasComponent(GUIComponentsLookup.PlayerUIButtonSelectConfirm); } }

    /// <summary>
    /// isMouseInput and denied are both bools, so swapped arguments compile silently. All four
    /// fields are set before the add so observers see a complete record.
    /// </summary>
    public void AddPlayerUIButtonSelectConfirm(int newPlayerID, UIButton newButton, bool newIsMouseInput, bool newDenied) {
        var index = GUIComponentsLookup.PlayerUIButtonSelectConfirm;
        var component = (PlayerUIButtonSelectConfirmComponent)CreateComponent(index, typeof(PlayerUIButtonSelectConfirmComponent));
        component.playerID = newPlayerID;
        component.button = newButton;
        component.isMouseInput = newIsMouseInput;
        component.denied = newDenied;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every field is rewritten, which keeps a pooled denied flag from leaking into a new confirm.
    /// </summary>
    public void ReplacePlayerUIButtonSelectConfirm(int newPlayerID, UIButton newButton, bool newIsMouseInput, bool newDenied) {
        var index = GUIComponentsLookup.PlayerUIButtonSelectConfirm;
        var component = (PlayerUIButtonSelectConfirmComponent)CreateComponent(index, typeof(PlayerUIButtonSelectConfirmComponent));
        component.playerID = newPlayerID;
        component.button = newButton;
        component.isMouseInput = newIsMouseInput;
        component.denied = newDenied;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerUIButtonSelectConfirm() {
        RemoveComponent(GUIComponentsLookup.PlayerUIButtonSelectConfirm);
    }

    public PlayerUIButtonSelectConfirmHeldComponent playerUIButtonSelectConfirmHeld { get { return (PlayerUIButtonSelectConfirmHeldComponent)GetComponent(GUIComponentsLookup.PlayerUIButtonSelectConfirmHeld); } }

    public bool hasPlayerUIButtonSelectConfirmHeld { get { return HasComponent(GUIComponentsLookup.PlayerUIButtonSelectConfirmHeld); } }

    /// <summary>
    /// playerID and button are always written together, even when only one changes.
    /// </summary>
    public void AddPlayerUIButtonSelectConfirmHeld(int newPlayerID, UIButton newButton) {
        var index = GUIComponentsLookup.PlayerUIButtonSelectConfirmHeld;
        var component = (PlayerUIButtonSelectConfirmHeldComponent)CreateComponent(index, typeof(PlayerUIButtonSelectConfirmHeldComponent));
        component.playerID = newPlayerID;
        component.button = newButton;
        AddComponent(index, component);
    }

    public void ReplacePlayerUIButtonSelectConfirmHeld(int newPlayerID, UIButton newButton) {
        var index = GUIComponentsLookup.PlayerUIButtonSelectConfirmHeld;
        var component = (PlayerUIButtonSelectConfirmHeldComponent)CreateComponent(index, typeof(PlayerUIButtonSelectConfirmHeldComponent));
        component.playerID = newPlayerID;
        component.button = newButton;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerUIButtonSelectConfirmHeld() {
        RemoveComponent(GUIComponentsLookup.PlayerUIButtonSelectConfirmHeld);
    }

    public PlayerUIButtonSelectConfirmHeldListenerComponent playerUIButtonSelectConfirmHeldListener { get { return (PlayerUIButtonSelectConfirmHeldListenerComponent)GetComponent(GUIComponentsLookup.PlayerUIButtonSelectConfirmHeldListener); } }

    public bool hasPlayerUIButtonSelectConfirmHeldListener { get { return HasComponent(GUIComponentsLookup.PlayerUIButtonSelectConfirmHeldListener); } }

    /// <summary>
    /// Stores the caller's list itself, so edits made elsewhere are visible here but notify no one.
    /// </summary>
    public void AddPlayerUIButtonSelectConfirmHeldListener(System.Collections.Generic.List<IPlayerUIButtonSelectConfirmHeldListener> newValue) {
        var index = GUIComponentsLookup.PlayerUIButtonSelectConfirmHeldListener;
        var component = (PlayerUIButtonSelectConfirmHeldListenerComponent)CreateComponent(index, typeof(PlayerUIButtonSelectConfirmHeldListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayerUIButtonSelectConfirmHeldListener(System.Collections.Generic.List<IPlayerUIButtonSelectConfirmHeldListener> newValue) {
        var index = GUIComponentsLookup.PlayerUIButtonSelectConfirmHeldListener;
        var component = (PlayerUIButtonSelectConfirmHeldListenerComponent)CreateComponent(index, typeof(PlayerUIButtonSelectConfirmHeldListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerUIButtonSelectConfirmHeldListener() {
        RemoveComponent(GUIComponentsLookup.PlayerUIButtonSelectConfirmHeldListener);
    }

    /// <summary>
    /// Uses the same add pattern as the destroyed-listener helper: the list is changed in place,
    /// then Replace announces the change. Adding a listener twice stores it twice.
    /// </summary>
    public void AddPlayerUIButtonSelectConfirmHeldListener(IPlayerUIButtonSelectConfirmHeldListener value) {
        var listeners = hasPlayerUIButtonSelectConfirmHeldListener
            ? playerUIButtonSelectConfirmHeldListener.value
            : new System.Collections.Generic.List<IPlayerUIButtonSelectConfirmHeldListener>();
        listeners.Add(value);
        ReplacePlayerUIButtonSelectConfirmHeldListener(listeners);
    }

    /// <summary>
    /// Throws when the held-confirm listener component is absent. Only the first matching entry is
    /// removed, and a listener that is not in the list leaves the list unchanged but still triggers
    /// a replace.
    /// </summary>
    public void RemovePlayerUIButtonSelectConfirmHeldListener(IPlayerUIButtonSelectConfirmHeldListener value, bool removeComponentWhenEmpty = true) {
        var listeners = playerUIButtonSelectConfirmHeldListener.value;
        listeners.Remove(value);
        // The component is removed only when the list is empty and removeComponentWhenEmpty is
        // true. Any other case replaces it, even if nothing was removed.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemovePlayerUIButtonSelectConfirmHeldListener();
        } else {
            ReplacePlayerUIButtonSelectConfirmHeldListener(listeners);
        }
    }

    public PlayerUIButtonSelectConfirmListenerComponent playerUIButtonSelectConfirmListener { get { return (PlayerUIButtonSelectConfirmListenerComponent)GetComponent(GUIComponentsLookup.PlayerUIButtonSelectConfirmListener); } }

    public bool hasPlayerUIButtonSelectConfirmListener { get { return HasComponent(GUIComponentsLookup.PlayerUIButtonSelectConfirmListener); } }

    /// <summary>
    /// Kept by reference; the component and the caller share one list.
    /// </summary>
    public void AddPlayerUIButtonSelectConfirmListener(System.Collections.Generic.List<IPlayerUIButtonSelectConfirmListener> newValue) {
        var index = GUIComponentsLookup.PlayerUIButtonSelectConfirmListener;
        var component = (PlayerUIButtonSelectConfirmListenerComponent)CreateComponent(index, typeof(PlayerUIButtonSelectConfirmListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayerUIButtonSelectConfirmListener(System.Collections.Generic.List<IPlayerUIButtonSelectConfirmListener> newValue) {
        var index = GUIComponentsLookup.PlayerUIButtonSelectConfirmListener;
        var component = (PlayerUIButtonSelectConfirmListenerComponent)CreateComponent(index, typeof(PlayerUIButtonSelectConfirmListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerUIButtonSelectConfirmListener() {
        RemoveComponent(GUIComponentsLookup.PlayerUIButtonSelectConfirmListener);
    }

    /// <summary>
    /// Reuses the stored list when present. The Replace call that follows is what makes the new
    /// listener visible to reactive systems.
    /// </summary>
    public void AddPlayerUIButtonSelectConfirmListener(IPlayerUIButtonSelectConfirmListener value) {
        var listeners = hasPlayerUIButtonSelectConfirmListener
            ? playerUIButtonSelectConfirmListener.value
            : new System.Collections.Generic.List<IPlayerUIButtonSelectConfirmListener>();
        listeners.Add(value);
        ReplacePlayerUIButtonSelectConfirmListener(listeners);
    }

    /// <summary>
    /// Needs hasPlayerUIButtonSelectConfirmListener to be true, because the getter throws
    /// otherwise. Removing a listener that was added twice leaves one copy behind.
    /// </summary>
    public void RemovePlayerUIButtonSelectConfirmListener(IPlayerUIButtonSelectConfirmListener value, bool removeComponentWhenEmpty = true) {
        var listeners = playerUIButtonSelectConfirmListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemovePlayerUIButtonSelectConfirmListener();
        } else {
            ReplacePlayerUIButtonSelectConfirmListener(listeners);
        }
    }

    public PlayerUIButtonSelectionComponent playerUIButtonSelection { get { return (PlayerUIButtonSelectionComponent)GetComponent(GUIComponentsLookup.PlayerUIButtonSelection); } }

    public bool hasPlayerUIButtonSelection { get { return HasComponent(GUIComponentsLookup.PlayerUIButtonSelection); } }

    /// <summary>
    /// Three fields are set before the add. isMouseInput defaults to nothing, so callers must pass
    /// it explicitly.
    /// </summary>
    public void AddPlayerUIButtonSelection(int newPlayerID, UIButton newButton, bool newIsMouseInput) {
        var index = GUIComponentsLookup.PlayerUIButtonSelection;
        var component = (PlayerUIButtonSelectionComponent)CreateComponent(index, typeof(PlayerUIButtonSelectionComponent));
        component.playerID = newPlayerID;
        component.button = newButton;
        component.isMouseInput = newIsMouseInput;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing raises an event on every call, including reselection of the same button.
    /// </summary>
    public void ReplacePlayerUIButtonSelection(int newPlayerID, UIButton newButton, bool newIsMouseInput) {
        var index = GUIComponentsLookup.PlayerUIButtonSelection;
        var component = (PlayerUIButtonSelectionComponent)CreateComponent(index, typeof(PlayerUIButtonSelectionComponent));
        component.playerID = newPlayerID;
        component.button = newButton;
        component.isMouseInput = newIsMouseInput;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerUIButtonSelection() {
        RemoveComponent(GUIComponentsLookup.PlayerUIButtonSelection);
    }

    public PlayerUIButtonSelectionListenerComponent playerUIButtonSelectionListener { get { return (PlayerUIButtonSelectionListenerComponent)GetComponent(GUIComponentsLookup.PlayerUIButtonSelectionListener); } }

    public bool hasPlayerUIButtonSelectionListener { get { return HasComponent(GUIComponentsLookup.PlayerUIButtonSelectionListener); } }

    /// <summary>
    /// The caller's list becomes the component's value without a copy.
    /// </summary>
    public void AddPlayerUIButtonSelectionListener(System.Collections.Generic.List<IPlayerUIButtonSelectionListener> newValue) {
        var index = GUIComponentsLookup.PlayerUIButtonSelectionListener;
        var component = (PlayerUIButtonSelectionListenerComponent)CreateComponent(index, typeof(PlayerUIButtonSelectionListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayerUIButtonSelectionListener(System.Collections.Generic.List<IPlayerUIButtonSelectionListener> newValue) {
        var index = GUIComponentsLookup.PlayerUIButtonSelectionListener;
        var component = (PlayerUIButtonSelectionListenerComponent)CreateComponent(index, typeof(PlayerUIButtonSelectionListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerUIButtonSelectionListener() {
        RemoveComponent(GUIComponentsLookup.PlayerUIButtonSelectionListener);
    }

    /// <summary>
    /// Creates the list on first use. Replace then adds the component, because none exists yet.
    /// </summary>
    public void AddPlayerUIButtonSelectionListener(IPlayerUIButtonSelectionListener value) {
        var listeners = hasPlayerUIButtonSelectionListener
            ? playerUIButtonSelectionListener.value
            : new System.Collections.Generic.List<IPlayerUIButtonSelectionListener>();
        listeners.Add(value);
        ReplacePlayerUIButtonSelectionListener(listeners);
    }

    /// <summary>
    /// Precondition: the selection listener component exists. A value that is not in the list
    /// changes nothing, but the component is still replaced.
    /// </summary>
    public void RemovePlayerUIButtonSelectionListener(IPlayerUIButtonSelectionListener value, bool removeComponentWhenEmpty = true) {
        var listeners = playerUIButtonSelectionListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemovePlayerUIButtonSelectionListener();
        } else {
            ReplacePlayerUIButtonSelectionListener(listeners);
        }
    }

    public PositionAttachComponent positionAttach { get { return (PositionAttachComponent)GetComponent(GUIComponentsLookup.PositionAttach); } }

    public bool hasPositionAttach { get { return HasComponent(GUIComponentsLookup.PositionAttach); } }

    /// <summary>
    /// Backs IPositionAttachEntity. target is a Transform reference that compares equal to null
    /// once destroyed. offset is a Vector3 struct, copied on assignment, so later changes to the
    /// caller's vector do not reach the component.
    /// </summary>
    public void AddPositionAttach(Transform newTarget, Vector3 newOffset) {
        var index = GUIComponentsLookup.PositionAttach;
        var component = (PositionAttachComponent)CreateComponent(index, typeof(PositionAttachComponent));
        component.target = newTarget;
        component.offset = newOffset;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both target and offset are rewritten; to move only the offset, pass the current target
    /// again.
    /// </summary>
    public void ReplacePositionAttach(Transform newTarget, Vector3 newOffset) {
        var index = GUIComponentsLookup.PositionAttach;
        var component = (PositionAttachComponent)CreateComponent(index, typeof(PositionAttachComponent));
        component.target = newTarget;
        component.offset = newOffset;
        ReplaceComponent(index, component);
    }

    public void RemovePositionAttach() {
        RemoveComponent(GUIComponentsLookup.PositionAttach);
    }

    public QuestCompletePanelComponent questCompletePanel { get { return (QuestCompletePanelComponent)GetComponent(GUIComponentsLookup.QuestCompletePanel); } }

    public bool hasQuestCompletePanel { get { return HasComponent(GUIComponentsLookup.QuestCompletePanel); } }

    /// <summary>
    /// Quest-complete panel reference; standard rules apply.
    /// </summary>
    public void AddQuestCompletePanel(QuestCompletePanel newValue) {
        var index = GUIComponentsLookup.QuestCompletePanel;
        var component = (QuestCompletePanelComponent)CreateComponent(index, typeof(QuestCompletePanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceQuestCompletePanel(QuestCompletePanel newValue) {
        var index = GUIComponentsLookup.QuestCompletePanel;
        var component = (QuestCompletePanelComponent)CreateComponent(index, typeof(QuestCompletePanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestCompletePanel() {
        RemoveComponent(GUIComponentsLookup.QuestCompletePanel);
    }

    public QuestItemAwardPanelComponent questItemAwardPanel { get { return (QuestItemAwardPanelComponent)GetComponent(GUIComponentsLookup.QuestItemAwardPanel); } }

    public bool hasQuestItemAwardPanel { get { return HasComponent(GUIComponentsLookup.QuestItemAwardPanel); } }

    /// <summary>
    /// Award panel reference; Remove throws when absent.
    /// </summary>
    public void AddQuestItemAwardPanel(QuestItemAwardPanel newValue) {
        var index = GUIComponentsLookup.QuestItemAwardPanel;
        var component = (QuestItemAwardPanelComponent)CreateComponent(index, typeof(QuestItemAwardPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceQuestItemAwardPanel(QuestItemAwardPanel newValue) {
        var index = GUIComponentsLookup.QuestItemAwardPanel;
        var component = (QuestItemAwardPanelComponent)CreateComponent(index, typeof(QuestItemAwardPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestItemAwardPanel() {
        RemoveComponent(GUIComponentsLookup.QuestItemAwardPanel);
    }

    public QuestTitlePanelComponent questTitlePanel { get { return (QuestTitlePanelComponent)GetComponent(GUIComponentsLookup.QuestTitlePanel); } }

    public bool hasQuestTitlePanel { get { return HasComponent(GUIComponentsLookup.QuestTitlePanel); } }

    /// <summary>
    /// Title panel reference; one per entity.
    /// </summary>
    public void AddQuestTitlePanel(QuestTitlePanel newValue) {
        var index = GUIComponentsLookup.QuestTitlePanel;
        var component = (QuestTitlePanelComponent)CreateComponent(index, typeof(QuestTitlePanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceQuestTitlePanel(QuestTitlePanel newValue) {
        var index = GUIComponentsLookup.QuestTitlePanel;
        var component = (QuestTitlePanelComponent)CreateComponent(index, typeof(QuestTitlePanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestTitlePanel() {
        RemoveComponent(GUIComponentsLookup.QuestTitlePanel);
    }

    public RectTransformComponent rectTransform { get { return (RectTransformComponent)GetComponent(GUIComponentsLookup.RectTransform); } }

    public bool hasRectTransform { get { return HasComponent(GUIComponentsLookup.RectTransform); } }

    /// <summary>
    /// RectTransform reference; it compares equal to null after its GameObject is destroyed.
    /// </summary>
    public void AddRectTransform(RectTransform newValue) {
        var index = GUIComponentsLookup.RectTransform;
        var component = (RectTransformComponent)CreateComponent(index, typeof(RectTransformComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceRectTransform(RectTransform newValue) {
        var index = GUIComponentsLookup.RectTransform;
        var component = (RectTransformComponent)CreateComponent(index, typeof(RectTransformComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRectTransform() {
        RemoveComponent(GUIComponentsLookup.RectTransform);
    }

    public ReviveBarComponent reviveBar { get { return (ReviveBarComponent)GetComponent(GUIComponentsLookup.ReviveBar); } }

    public bool hasReviveBar { get { return HasComponent(GUIComponentsLookup.ReviveBar); } }

    /// <summary>
    /// The field is named healthBarView rather than value, so code reading this component uses that
    /// name.
    /// </summary>
    public void AddReviveBar(HealthBarView newHealthBarView) {
        var index = GUIComponentsLookup.ReviveBar;
        var component = (ReviveBarComponent)CreateComponent(index, typeof(ReviveBarComponent));
        component.healthBarView = newHealthBarView;
        AddComponent(index, component);
    }

    public void ReplaceReviveBar(HealthBarView newHealthBarView) {
        var index = GUIComponentsLookup.ReviveBar;
        var component = (ReviveBarComponent)CreateComponent(index, typeof(ReviveBarComponent));
        component.healthBarView = newHealthBarView;
        ReplaceComponent(index, component);
    }

    public void RemoveReviveBar() {
        RemoveComponent(GUIComponentsLookup.ReviveBar);
    }

    public SaveLoadPanelComponent saveLoadPanel { get { return (SaveLoadPanelComponent)GetComponent(GUIComponentsLookup.SaveLoadPanel); } }

    public bool hasSaveLoadPanel { get { return HasComponent(GUIComponentsLookup.SaveLoadPanel); } }

    /// <summary>
    /// Save/load panel reference only.
    /// </summary>
    public void AddSaveLoadPanel(SaveLoadPanel newValue) {
        var index = GUIComponentsLookup.SaveLoadPanel;
        var component = (SaveLoadPanelComponent)CreateComponent(index, typeof(SaveLoadPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSaveLoadPanel(SaveLoadPanel newValue) {
        var index = GUIComponentsLookup.SaveLoadPanel;
        var component = (SaveLoadPanelComponent)CreateComponent(index, typeof(SaveLoadPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSaveLoadPanel() {
        RemoveComponent(GUIComponentsLookup.SaveLoadPanel);
    }

    public SaveMigrationMessagePanelComponent saveMigrationMessagePanel { get { return (SaveMigrationMessagePanelComponent)GetComponent(GUIComponentsLookup.SaveMigrationMessagePanel); } }

    public bool hasSaveMigrationMessagePanel { get { return HasComponent(GUIComponentsLookup.SaveMigrationMessagePanel); } }

    /// <summary>
    /// Migration message panel reference; a null value is stored as given.
    /// </summary>
    public void AddSaveMigrationMessagePanel(SaveMigrationMessagePanel newValue) {
        var index = GUIComponentsLookup.SaveMigrationMessagePanel;
        var component = (SaveMigrationMessagePanelComponent)CreateComponent(index, typeof(SaveMigrationMessagePanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSaveMigrationMessagePanel(SaveMigrationMessagePanel newValue) {
        var index = GUIComponentsLookup.SaveMigrationMessagePanel;
        var component = (SaveMigrationMessagePanelComponent)CreateComponent(index, typeof(SaveMigrationMessagePanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSaveMigrationMessagePanel() {
        RemoveComponent(GUIComponentsLookup.SaveMigrationMessagePanel);
    }

    public SaveNotifierHUDComponent saveNotifierHUD { get { return (SaveNotifierHUDComponent)GetComponent(GUIComponentsLookup.SaveNotifierHUD); } }

    public bool hasSaveNotifierHUD { get { return HasComponent(GUIComponentsLookup.SaveNotifierHUD); } }

    /// <summary>
    /// Behaviour reference; removal does not disable it.
    /// </summary>
    public void AddSaveNotifierHUD(SaveNotifierHUDBehaviour newValue) {
        var index = GUIComponentsLookup.SaveNotifierHUD;
        var component = (SaveNotifierHUDComponent)CreateComponent(index, typeof(SaveNotifierHUDComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSaveNotifierHUD(SaveNotifierHUDBehaviour newValue) {
        var index = GUIComponentsLookup.SaveNotifierHUD;
        var component = (SaveNotifierHUDComponent)CreateComponent(index, typeof(SaveNotifierHUDComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSaveNotifierHUD() {
        RemoveComponent(GUIComponentsLookup.SaveNotifierHUD);
    }

    public ScaleCacheComponent scaleCache { get { return (ScaleCacheComponent)GetComponent(GUIComponentsLookup.ScaleCache); } }

    public bool hasScaleCache { get { return HasComponent(GUIComponentsLookup.ScaleCache); } }

    /// <summary>
    /// Vector3 is a struct and is copied here, so the cached scale stays fixed even if the source
    /// vector changes.
    /// </summary>
    public void AddScaleCache(Vector3 newValue) {
        var index = GUIComponentsLookup.ScaleCache;
        var component = (ScaleCacheComponent)CreateComponent(index, typeof(ScaleCacheComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceScaleCache(Vector3 newValue) {
        var index = GUIComponentsLookup.ScaleCache;
        var component = (ScaleCacheComponent)CreateComponent(index, typeof(ScaleCacheComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveScaleCache() {
        RemoveComponent(GUIComponentsLookup.ScaleCache);
    }

    public ProjectStar.ScreenDialogueCanvasComponent screenDialogueCanvas { get { return (ProjectStar.ScreenDialogueCanvasComponent)GetComponent(GUIComponentsLookup.ScreenDialogueCanvas); } }

    public bool hasScreenDialogueCanvas { get { return HasComponent(GUIComponentsLookup.ScreenDialogueCanvas); } }

    /// <summary>
    /// Canvas reference; a destroyed canvas compares equal to null.
    /// </summary>
    public void AddScreenDialogueCanvas(Canvas newValue) {
        var index = GUIComponentsLookup.ScreenDialogueCanvas;
        var component = (ProjectStar.ScreenDialogueCanvasComponent)CreateComponent(index, typeof(ProjectStar.ScreenDialogueCanvasComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceScreenDialogueCanvas(Canvas newValue) {
        var index = GUIComponentsLookup.ScreenDialogueCanvas;
        var component = (ProjectStar.ScreenDialogueCanvasComponent)CreateComponent(index, typeof(ProjectStar.ScreenDialogueCanvasComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveScreenDialogueCanvas() {
        RemoveComponent(GUIComponentsLookup.ScreenDialogueCanvas);
    }

    /// <summary>
    /// Shared fallback instance for the screen-effect canvas tag.
    /// </summary>
    static readonly ScreenEffectCanvasComponent screenEffectCanvasComponent = new ScreenEffectCanvasComponent();

    /// <summary>
    /// Setting true when already tagged does nothing and raises no event.
    /// </summary>
    public bool isScreenEffectCanvas {
        get { return HasComponent(GUIComponentsLookup.ScreenEffectCanvas); }
        set {
            if (value != isScreenEffectCanvas) {
                var index = GUIComponentsLookup.ScreenEffectCanvas;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : screenEffectCanvasComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public SelectionConfirmHeldTickCompleteEventComponent selectionConfirmHeldTickCompleteEvent { get { return (SelectionConfirmHeldTickCompleteEventComponent)GetComponent(GUIComponentsLookup.SelectionConfirmHeldTickCompleteEvent); } }

    public bool hasSelectionConfirmHeldTickCompleteEvent { get { return HasComponent(GUIComponentsLookup.SelectionConfirmHeldTickCompleteEvent); } }

    /// <summary>
    /// The field is targetBtn; one pending tick event per entity, so a second one needs Replace.
    /// </summary>
    public void AddSelectionConfirmHeldTickCompleteEvent(UIButton newTargetBtn) {
        var index = GUIComponentsLookup.SelectionConfirmHeldTickCompleteEvent;
        var component = (SelectionConfirmHeldTickCompleteEventComponent)CreateComponent(index, typeof(SelectionConfirmHeldTickCompleteEventComponent));
        component.targetBtn = newTargetBtn;
        AddComponent(index, component);
    }

    public void ReplaceSelectionConfirmHeldTickCompleteEvent(UIButton newTargetBtn) {
        var index = GUIComponentsLookup.SelectionConfirmHeldTickCompleteEvent;
        var component = (SelectionConfirmHeldTickCompleteEventComponent)CreateComponent(index, typeof(SelectionConfirmHeldTickCompleteEventComponent));
        component.targetBtn = newTargetBtn;
        ReplaceComponent(index, component);
    }

    public void RemoveSelectionConfirmHeldTickCompleteEvent() {
        RemoveComponent(GUIComponentsLookup.SelectionConfirmHeldTickCompleteEvent);
    }

    /// <summary>
    /// Shared instance for the ship-interior prompt tag.
    /// </summary>
    static readonly ShipInteriorPromptComponent shipInteriorPromptComponent = new ShipInteriorPromptComponent();

    /// <summary>
    /// Repeated values are ignored, so the prompt tag is added at most once until cleared.
    /// </summary>
    public bool isShipInteriorPrompt {
        get { return HasComponent(GUIComponentsLookup.ShipInteriorPrompt); }
        set {
            if (value != isShipInteriorPrompt) {
                var index = GUIComponentsLookup.ShipInteriorPrompt;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : shipInteriorPromptComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared instance; like every flag here it carries no data.
    /// </summary>
    static readonly ShowPlayerShipUIEventComponent showPlayerShipUIEventComponent = new ShowPlayerShipUIEventComponent();

    /// <summary>
    /// A signal raised while the flag is already present is absorbed with no event, so it must be
    /// set false before it can fire again.
    /// </summary>
    public bool isShowPlayerShipUIEvent {
        get { return HasComponent(GUIComponentsLookup.ShowPlayerShipUIEvent); }
        set {
            if (value != isShowPlayerShipUIEvent) {
                var index = GUIComponentsLookup.ShowPlayerShipUIEvent;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : showPlayerShipUIEventComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared fallback instance for the single-player interaction tag.
    /// </summary>
    static readonly SinglePlayerUIInteractionModeComponent singlePlayerUIInteractionModeComponent = new SinglePlayerUIInteractionModeComponent();

    /// <summary>
    /// Adds or removes the tag only on a real change.
    /// </summary>
    public bool isSinglePlayerUIInteractionMode {
        get { return HasComponent(GUIComponentsLookup.SinglePlayerUIInteractionMode); }
        set {
            if (value != isSinglePlayerUIInteractionMode) {
                var index = GUIComponentsLookup.SinglePlayerUIInteractionMode;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : singlePlayerUIInteractionModeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public SplashTitleBackgroundComponent splashTitleBackground { get { return (SplashTitleBackgroundComponent)GetComponent(GUIComponentsLookup.SplashTitleBackground); } }

    public bool hasSplashTitleBackground { get { return HasComponent(GUIComponentsLookup.SplashTitleBackground); } }

    /// <summary>
    /// Holds a TitleBackgroundReference by reference.
    /// </summary>
    public void AddSplashTitleBackground(TitleBackgroundReference newValue) {
        var index = GUIComponentsLookup.SplashTitleBackground;
        var component = (SplashTitleBackgroundComponent)CreateComponent(index, typeof(SplashTitleBackgroundComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSplashTitleBackground(TitleBackgroundReference newValue) {
        var index = GUIComponentsLookup.SplashTitleBackground;
        var component = (SplashTitleBackgroundComponent)CreateComponent(index, typeof(SplashTitleBackgroundComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSplashTitleBackground() {
        RemoveComponent(GUIComponentsLookup.SplashTitleBackground);
    }

    public SystemMessagePanelComponent systemMessagePanel { get { return (SystemMessagePanelComponent)GetComponent(GUIComponentsLookup.SystemMessagePanel); } }

    public bool hasSystemMessagePanel { get { return HasComponent(GUIComponentsLookup.SystemMessagePanel); } }

    /// <summary>
    /// System message panel reference; standard Add/Replace rules apply.
    /// </summary>
    public void AddSystemMessagePanel(SystemMessagePanel newValue) {
        var index = GUIComponentsLookup.SystemMessagePanel;
        var component = (SystemMessagePanelComponent)CreateComponent(index, typeof(SystemMessagePanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSystemMessagePanel(SystemMessagePanel newValue) {
        var index = GUIComponentsLookup.SystemMessagePanel;
        var component = (SystemMessagePanelComponent)CreateComponent(index, typeof(SystemMessagePanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSystemMessagePanel() {
        RemoveComponent(GUIComponentsLookup.SystemMessagePanel);
    }

    /// <summary>
    /// Backs ITimerEntity; the getter throws when no timer is present.
    /// </summary>
    public TimerComponent timer { get { return (TimerComponent)GetComponent(GUIComponentsLookup.Timer); } }

    public bool hasTimer { get { return HasComponent(GUIComponentsLookup.Timer); } }

    /// <summary>
    /// elapsed is stored as given, with no clamping; negative values are accepted.
    /// </summary>
    public void AddTimer(float newElapsed) {
        var index = GUIComponentsLookup.Timer;
        var component = (TimerComponent)CreateComponent(index, typeof(TimerComponent));
        component.elapsed = newElapsed;
        AddComponent(index, component);
    }

    /// <summary>
    /// Per-frame replaces allocate only on the first calls: each replace pops one instance from the
    /// pool and pushes the old one back. In steady state, two instances alternate and one replace
    /// event fires per call.
    /// </summary>
    public void ReplaceTimer(float newElapsed) {
        var index = GUIComponentsLookup.Timer;
        var component = (TimerComponent)CreateComponent(index, typeof(TimerComponent));
        component.elapsed = newElapsed;
        ReplaceComponent(index, component);
    }

    public void RemoveTimer() {
        RemoveComponent(GUIComponentsLookup.Timer);
    }

    public ProjectStar.ToggleInventoryCommandComponent toggleInventoryCommand { get { return (ProjectStar.ToggleInventoryCommandComponent)GetComponent(GUIComponentsLookup.ToggleInventoryCommand); } }

    public bool hasToggleInventoryCommand { get { return HasComponent(GUIComponentsLookup.ToggleInventoryCommand); } }

    /// <summary>
    /// playerID and directTypeEntry are set together; any GenericTabType value is accepted.
    /// </summary>
    public void AddToggleInventoryCommand(int newPlayerID, GenericTabType newDirectTypeEntry) {
        var index = GUIComponentsLookup.ToggleInventoryCommand;
        var component = (ProjectStar.ToggleInventoryCommandComponent)CreateComponent(index, typeof(ProjectStar.ToggleInventoryCommandComponent));
        component.playerID = newPlayerID;
        component.directTypeEntry = newDirectTypeEntry;
        AddComponent(index, component);
    }

    public void ReplaceToggleInventoryCommand(int newPlayerID, GenericTabType newDirectTypeEntry) {
        var index = GUIComponentsLookup.ToggleInventoryCommand;
        var component = (ProjectStar.ToggleInventoryCommandComponent)CreateComponent(index, typeof(ProjectStar.ToggleInventoryCommandComponent));
        component.playerID = newPlayerID;
        component.directTypeEntry = newDirectTypeEntry;
        ReplaceComponent(index, component);
    }

    public void RemoveToggleInventoryCommand() {
        RemoveComponent(GUIComponentsLookup.ToggleInventoryCommand);
    }

    public TutorialPanelComponent tutorialPanel { get { return (TutorialPanelComponent)GetComponent(GUIComponentsLookup.TutorialPanel); } }

    public bool hasTutorialPanel { get { return HasComponent(GUIComponentsLookup.TutorialPanel); } }

    /// <summary>
    /// Tutorial panel reference only.
    /// </summary>
    public void AddTutorialPanel(TutorialPanel newValue) {
        var index = GUIComponentsLookup.TutorialPanel;
        var component = (TutorialPanelComponent)CreateComponent(index, typeof(TutorialPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTutorialPanel(TutorialPanel newValue) {
        var index = GUIComponentsLookup.TutorialPanel;
        var component = (TutorialPanelComponent)CreateComponent(index, typeof(TutorialPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTutorialPanel() {
        RemoveComponent(GUIComponentsLookup.TutorialPanel);
    }

    public UIButtonHeldConfirmedNormalizedSampleComponent uIButtonHeldConfirmedNormalizedSample { get { return (UIButtonHeldConfirmedNormalizedSampleComponent)GetComponent(GUIComponentsLookup.UIButtonHeldConfirmedNormalizedSample); } }

    public bool hasUIButtonHeldConfirmedNormalizedSample { get { return HasComponent(GUIComponentsLookup.UIButtonHeldConfirmedNormalizedSample); } }

    /// <summary>
    /// Any float is accepted; no range check happens here.
    /// </summary>
    public void AddUIButtonHeldConfirmedNormalizedSample(float newValue) {
        var index = GUIComponentsLookup.UIButtonHeldConfirmedNormalizedSample;
        var component = (UIButtonHeldConfirmedNormalizedSampleComponent)CreateComponent(index, typeof(UIButtonHeldConfirmedNormalizedSampleComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Each call raises a replace event, so sampling every frame notifies observers every frame.
    /// </summary>
    public void ReplaceUIButtonHeldConfirmedNormalizedSample(float newValue) {
        var index = GUIComponentsLookup.UIButtonHeldConfirmedNormalizedSample;
        var component = (UIButtonHeldConfirmedNormalizedSampleComponent)CreateComponent(index, typeof(UIButtonHeldConfirmedNormalizedSampleComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUIButtonHeldConfirmedNormalizedSample() {
        RemoveComponent(GUIComponentsLookup.UIButtonHeldConfirmedNormalizedSample);
    }

    public UIButtonHeldConfirmedNormalizedSampleListenerComponent uIButtonHeldConfirmedNormalizedSampleListener { get { return (UIButtonHeldConfirmedNormalizedSampleListenerComponent)GetComponent(GUIComponentsLookup.UIButtonHeldConfirmedNormalizedSampleListener); } }

    public bool hasUIButtonHeldConfirmedNormalizedSampleListener { get { return HasComponent(GUIComponentsLookup.UIButtonHeldConfirmedNormalizedSampleListener); } }

    /// <summary>
    /// Shares the caller's list; no copy is taken.
    /// </summary>
    public void AddUIButtonHeldConfirmedNormalizedSampleListener(System.Collections.Generic.List<IUIButtonHeldConfirmedNormalizedSampleListener> newValue) {
        var index = GUIComponentsLookup.UIButtonHeldConfirmedNormalizedSampleListener;
        var component = (UIButtonHeldConfirmedNormalizedSampleListenerComponent)CreateComponent(index, typeof(UIButtonHeldConfirmedNormalizedSampleListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUIButtonHeldConfirmedNormalizedSampleListener(System.Collections.Generic.List<IUIButtonHeldConfirmedNormalizedSampleListener> newValue) {
        var index = GUIComponentsLookup.UIButtonHeldConfirmedNormalizedSampleListener;
        var component = (UIButtonHeldConfirmedNormalizedSampleListenerComponent)CreateComponent(index, typeof(UIButtonHeldConfirmedNormalizedSampleListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUIButtonHeldConfirmedNormalizedSampleListener() {
        RemoveComponent(GUIComponentsLookup.UIButtonHeldConfirmedNormalizedSampleListener);
    }

    /// <summary>
    /// Appends and then replaces, so observers see one change per added listener.
    /// </summary>
    public void AddUIButtonHeldConfirmedNormalizedSampleListener(IUIButtonHeldConfirmedNormalizedSampleListener value) {
        var listeners = hasUIButtonHeldConfirmedNormalizedSampleListener
            ? uIButtonHeldConfirmedNormalizedSampleListener.value
            : new System.Collections.Generic.List<IUIButtonHeldConfirmedNormalizedSampleListener>();
        listeners.Add(value);
        ReplaceUIButtonHeldConfirmedNormalizedSampleListener(listeners);
    }

    /// <summary>
    /// Throws if no sample listener component is present. When the last entry is removed with the
    /// default flag, the component is removed as well.
    /// </summary>
    public void RemoveUIButtonHeldConfirmedNormalizedSampleListener(IUIButtonHeldConfirmedNormalizedSampleListener value, bool removeComponentWhenEmpty = true) {
        var listeners = uIButtonHeldConfirmedNormalizedSampleListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveUIButtonHeldConfirmedNormalizedSampleListener();
        } else {
            ReplaceUIButtonHeldConfirmedNormalizedSampleListener(listeners);
        }
    }

    public UIButtonLegendComponent uIButtonLegend { get { return (UIButtonLegendComponent)GetComponent(GUIComponentsLookup.UIButtonLegend); } }

    public bool hasUIButtonLegend { get { return HasComponent(GUIComponentsLookup.UIButtonLegend); } }

    /// <summary>
    /// Legend reference; removal leaves it on screen.
    /// </summary>
    public void AddUIButtonLegend(UIButtonLegend newValue) {
        var index = GUIComponentsLookup.UIButtonLegend;
        var component = (UIButtonLegendComponent)CreateComponent(index, typeof(UIButtonLegendComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUIButtonLegend(UIButtonLegend newValue) {
        var index = GUIComponentsLookup.UIButtonLegend;
        var component = (UIButtonLegendComponent)CreateComponent(index, typeof(UIButtonLegendComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUIButtonLegend() {
        RemoveComponent(GUIComponentsLookup.UIButtonLegend);
    }

    public UIButtonMouseEventsComponent uIButtonMouseEvents { get { return (UIButtonMouseEventsComponent)GetComponent(GUIComponentsLookup.UIButtonMouseEvents); } }

    public bool hasUIButtonMouseEvents { get { return HasComponent(GUIComponentsLookup.UIButtonMouseEvents); } }

    /// <summary>
    /// Stores the relay holder by reference; its relays are not touched when the component is
    /// removed.
    /// </summary>
    public void AddUIButtonMouseEvents(UIButtonMouseEventRelays newValue) {
        var index = GUIComponentsLookup.UIButtonMouseEvents;
        var component = (UIButtonMouseEventsComponent)CreateComponent(index, typeof(UIButtonMouseEventsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUIButtonMouseEvents(UIButtonMouseEventRelays newValue) {
        var index = GUIComponentsLookup.UIButtonMouseEvents;
        var component = (UIButtonMouseEventsComponent)CreateComponent(index, typeof(UIButtonMouseEventsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUIButtonMouseEvents() {
        RemoveComponent(GUIComponentsLookup.UIButtonMouseEvents);
    }

    public UICommandComponent uICommand { get { return (UICommandComponent)GetComponent(GUIComponentsLookup.UICommand); } }

    public bool hasUICommand { get { return HasComponent(GUIComponentsLookup.UICommand); } }

    /// <summary>
    /// negativeInput, isMouseInput and repeating are all bools, so argument order matters and a
    /// swap compiles. player is a GameEntity that this reference does not retain.
    /// </summary>
    public void AddUICommand(bool newNegativeInput, int newInputTypeID, GameEntity newPlayer, bool newIsMouseInput, bool newRepeating) {
        var index = GUIComponentsLookup.UICommand;
        var component = (UICommandComponent)CreateComponent(index, typeof(UICommandComponent));
        component.negativeInput = newNegativeInput;
        component.inputTypeID = newInputTypeID;
        component.player = newPlayer;
        component.isMouseInput = newIsMouseInput;
        component.repeating = newRepeating;
        AddComponent(index, component);
    }

    /// <summary>
    /// All five fields are rewritten, so no earlier command's flags survive in a pooled instance.
    /// </summary>
    public void ReplaceUICommand(bool newNegativeInput, int newInputTypeID, GameEntity newPlayer, bool newIsMouseInput, bool newRepeating) {
        var index = GUIComponentsLookup.UICommand;
        var component = (UICommandComponent)CreateComponent(index, typeof(UICommandComponent));
        component.negativeInput = newNegativeInput;
        component.inputTypeID = newInputTypeID;
        component.player = newPlayer;
        component.isMouseInput = newIsMouseInput;
        component.repeating = newRepeating;
        ReplaceComponent(index, component);
    }

    public void RemoveUICommand() {
        RemoveComponent(GUIComponentsLookup.UICommand);
    }

    public UICommandListenerComponent uICommandListener { get { return (UICommandListenerComponent)GetComponent(GUIComponentsLookup.UICommandListener); } }

    public bool hasUICommandListener { get { return HasComponent(GUIComponentsLookup.UICommandListener); } }

    /// <summary>
    /// The list is stored as given; later changes through other references stay silent.
    /// </summary>
    public void AddUICommandListener(System.Collections.Generic.List<IUICommandListener> newValue) {
        var index = GUIComponentsLookup.UICommandListener;
        var component = (UICommandListenerComponent)CreateComponent(index, typeof(UICommandListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUICommandListener(System.Collections.Generic.List<IUICommandListener> newValue) {
        var index = GUIComponentsLookup.UICommandListener;
        var component = (UICommandListenerComponent)CreateComponent(index, typeof(UICommandListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUICommandListener() {
        RemoveComponent(GUIComponentsLookup.UICommandListener);
    }

    /// <summary>
    /// Works whether or not the component exists, because Replace adds it when missing. Duplicates
    /// are kept.
    /// </summary>
    public void AddUICommandListener(IUICommandListener value) {
        var listeners = hasUICommandListener
            ? uICommandListener.value
            : new System.Collections.Generic.List<IUICommandListener>();
        listeners.Add(value);
        ReplaceUICommandListener(listeners);
    }

    /// <summary>
    /// The getter throws when no UI command listener component exists. List.Remove removes one
    /// occurrence per call.
    /// </summary>
    public void RemoveUICommandListener(IUICommandListener value, bool removeComponentWhenEmpty = true) {
        var listeners = uICommandListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveUICommandListener();
        } else {
            ReplaceUICommandListener(listeners);
        }
    }

    /// <summary>
    /// This tag type is named without the Component suffix; the instance is shared when the pool is
    /// empty.
    /// </summary>
    static readonly UICommandOwner uICommandOwnerComponent = new UICommandOwner();

    /// <summary>
    /// Guards against double add and double remove. Only real transitions raise events.
    /// </summary>
    public bool isUICommandOwner {
        get { return HasComponent(GUIComponentsLookup.UICommandOwner); }
        set {
            if (value != isUICommandOwner) {
                var index = GUIComponentsLookup.UICommandOwner;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : uICommandOwnerComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public UICommandRelayEventComponent uICommandRelayEvent { get { return (UICommandRelayEventComponent)GetComponent(GUIComponentsLookup.UICommandRelayEvent); } }

    public bool hasUICommandRelayEvent { get { return HasComponent(GUIComponentsLookup.UICommandRelayEvent); } }

    /// <summary>
    /// Relay event reference only.
    /// </summary>
    public void AddUICommandRelayEvent(UICommandRelayEvent newValue) {
        var index = GUIComponentsLookup.UICommandRelayEvent;
        var component = (UICommandRelayEventComponent)CreateComponent(index, typeof(UICommandRelayEventComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUICommandRelayEvent(UICommandRelayEvent newValue) {
        var index = GUIComponentsLookup.UICommandRelayEvent;
        var component = (UICommandRelayEventComponent)CreateComponent(index, typeof(UICommandRelayEventComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUICommandRelayEvent() {
        RemoveComponent(GUIComponentsLookup.UICommandRelayEvent);
    }

    public UICommandReleasedComponent uICommandReleased { get { return (UICommandReleasedComponent)GetComponent(GUIComponentsLookup.UICommandReleased); } }

    public bool hasUICommandReleased { get { return HasComponent(GUIComponentsLookup.UICommandReleased); } }

    /// <summary>
    /// inputTypeID is not validated. player is a plain reference and is not retained.
    /// </summary>
    public void AddUICommandReleased(int newInputTypeID, GameEntity newPlayer, bool newIsMouseInput) {
        var index = GUIComponentsLookup.UICommandReleased;
        var component = (UICommandReleasedComponent)CreateComponent(index, typeof(UICommandReleasedComponent));
        component.inputTypeID = newInputTypeID;
        component.player = newPlayer;
        component.isMouseInput = newIsMouseInput;
        AddComponent(index, component);
    }

    public void ReplaceUICommandReleased(int newInputTypeID, GameEntity newPlayer, bool newIsMouseInput) {
        var index = GUIComponentsLookup.UICommandReleased;
        var component = (UICommandReleasedComponent)CreateComponent(index, typeof(UICommandReleasedComponent));
        component.inputTypeID = newInputTypeID;
        component.player = newPlayer;
        component.isMouseInput = newIsMouseInput;
        ReplaceComponent(index, component);
    }

    public void RemoveUICommandReleased() {
        RemoveComponent(GUIComponentsLookup.UICommandReleased);
    }

    public UICommandReleasedListenerComponent uICommandReleasedListener { get { return (UICommandReleasedListenerComponent)GetComponent(GUIComponentsLookup.UICommandReleasedListener); } }

    public bool hasUICommandReleasedListener { get { return HasComponent(GUIComponentsLookup.UICommandReleasedListener); } }

    /// <summary>
    /// Stores the caller's list reference directly.
    /// </summary>
    public void AddUICommandReleasedListener(System.Collections.Generic.List<IUICommandReleasedListener> newValue) {
        var index = GUIComponentsLookup.UICommandReleasedListener;
        var component = (UICommandReleasedListenerComponent)CreateComponent(index, typeof(UICommandReleasedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUICommandReleasedListener(System.Collections.Generic.List<IUICommandReleasedListener> newValue) {
        var index = GUIComponentsLookup.UICommandReleasedListener;
        var component = (UICommandReleasedListenerComponent)CreateComponent(index, typeof(UICommandReleasedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUICommandReleasedListener() {
        RemoveComponent(GUIComponentsLookup.UICommandReleasedListener);
    }

    /// <summary>
    /// Each call mutates the shared list and raises one replace event.
    /// </summary>
    public void AddUICommandReleasedListener(IUICommandReleasedListener value) {
        var listeners = hasUICommandReleasedListener
            ? uICommandReleasedListener.value
            : new System.Collections.Generic.List<IUICommandReleasedListener>();
        listeners.Add(value);
        ReplaceUICommandReleasedListener(listeners);
    }

    /// <summary>
    /// Requires the released-listener component. An emptied list removes the component only when
    /// removeComponentWhenEmpty is true.
    /// </summary>
    public void RemoveUICommandReleasedListener(IUICommandReleasedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = uICommandReleasedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveUICommandReleasedListener();
        } else {
            ReplaceUICommandReleasedListener(listeners);
        }
    }

    public UIControllerPanelExitEventComponent uIControllerPanelExitEvent { get { return (UIControllerPanelExitEventComponent)GetComponent(GUIComponentsLookup.UIControllerPanelExitEvent); } }

    public bool hasUIControllerPanelExitEvent { get { return HasComponent(GUIComponentsLookup.UIControllerPanelExitEvent); } }

    /// <summary>
    /// The field is panel; one exit event per entity until it is removed.
    /// </summary>
    public void AddUIControllerPanelExitEvent(UIControllerPanel newPanel) {
        var index = GUIComponentsLookup.UIControllerPanelExitEvent;
        var component = (UIControllerPanelExitEventComponent)CreateComponent(index, typeof(UIControllerPanelExitEventComponent));
        component.panel = newPanel;
        AddComponent(index, component);
    }

    public void ReplaceUIControllerPanelExitEvent(UIControllerPanel newPanel) {
        var index = GUIComponentsLookup.UIControllerPanelExitEvent;
        var component = (UIControllerPanelExitEventComponent)CreateComponent(index, typeof(UIControllerPanelExitEventComponent));
        component.panel = newPanel;
        ReplaceComponent(index, component);
    }

    public void RemoveUIControllerPanelExitEvent() {
        RemoveComponent(GUIComponentsLookup.UIControllerPanelExitEvent);
    }

    /// <summary>
    /// Shared instance for the level-up event flag.
    /// </summary>
    static readonly UIEquipmentUpgradeLevelUpEventComponent uIEquipmentUpgradeLevelUpEventComponent = new UIEquipmentUpgradeLevelUpEventComponent();

    /// <summary>
    /// Setting true again before the flag is cleared raises nothing, so two level-ups in that
    /// window show up as one.
    /// </summary>
    public bool isUIEquipmentUpgradeLevelUpEvent {
        get { return HasComponent(GUIComponentsLookup.UIEquipmentUpgradeLevelUpEvent); }
        set {
            if (value != isUIEquipmentUpgradeLevelUpEvent) {
                var index = GUIComponentsLookup.UIEquipmentUpgradeLevelUpEvent;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : uIEquipmentUpgradeLevelUpEventComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared instance for the lock-break event flag.
    /// </summary>
    static readonly UIEquipmentUpgradeLockBreakLevelUpEventComponent uIEquipmentUpgradeLockBreakLevelUpEventComponent = new UIEquipmentUpgradeLockBreakLevelUpEventComponent();

    /// <summary>
    /// Same rule as the level-up flag: while present, further true sets are silent.
    /// </summary>
    public bool isUIEquipmentUpgradeLockBreakLevelUpEvent {
        get { return HasComponent(GUIComponentsLookup.UIEquipmentUpgradeLockBreakLevelUpEvent); }
        set {
            if (value != isUIEquipmentUpgradeLockBreakLevelUpEvent) {
                var index = GUIComponentsLookup.UIEquipmentUpgradeLockBreakLevelUpEvent;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : uIEquipmentUpgradeLockBreakLevelUpEventComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared fallback for the input-blocked tag.
    /// </summary>
    static readonly UIInputBlockedComponent uIInputBlockedComponent = new UIInputBlockedComponent();

    /// <summary>
    /// Independent of isUIInputMouseBlocked; setting one leaves the other unchanged.
    /// </summary>
    public bool isUIInputBlocked {
        get { return HasComponent(GUIComponentsLookup.UIInputBlocked); }
        set {
            if (value != isUIInputBlocked) {
                var index = GUIComponentsLookup.UIInputBlocked;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : uIInputBlockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared fallback for the mouse-blocked tag.
    /// </summary>
    static readonly UIInputMouseBlockedComponent uIInputMouseBlockedComponent = new UIInputMouseBlockedComponent();

    /// <summary>
    /// Separate from isUIInputBlocked, so blocking mouse input does not tag general input as
    /// blocked.
    /// </summary>
    public bool isUIInputMouseBlocked {
        get { return HasComponent(GUIComponentsLookup.UIInputMouseBlocked); }
        set {
            if (value != isUIInputMouseBlocked) {
                var index = GUIComponentsLookup.UIInputMouseBlocked;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : uIInputMouseBlockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public UIInventoryPanelCanvasComponent uIInventoryPanelCanvas { get { return (UIInventoryPanelCanvasComponent)GetComponent(GUIComponentsLookup.UIInventoryPanelCanvas); } }

    public bool hasUIInventoryPanelCanvas { get { return HasComponent(GUIComponentsLookup.UIInventoryPanelCanvas); } }

    /// <summary>
    /// Canvas reference for the inventory panel; it compares equal to null once destroyed.
    /// </summary>
    public void AddUIInventoryPanelCanvas(Canvas newValue) {
        var index = GUIComponentsLookup.UIInventoryPanelCanvas;
        var component = (UIInventoryPanelCanvasComponent)CreateComponent(index, typeof(UIInventoryPanelCanvasComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUIInventoryPanelCanvas(Canvas newValue) {
        var index = GUIComponentsLookup.UIInventoryPanelCanvas;
        var component = (UIInventoryPanelCanvasComponent)CreateComponent(index, typeof(UIInventoryPanelCanvasComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUIInventoryPanelCanvas() {
        RemoveComponent(GUIComponentsLookup.UIInventoryPanelCanvas);
    }

    public UIInventoryTabLink uIInventoryTabLink { get { return (UIInventoryTabLink)GetComponent(GUIComponentsLookup.UIInventoryTabLink); } }

    public bool hasUIInventoryTabLink { get { return HasComponent(GUIComponentsLookup.UIInventoryTabLink); } }

    /// <summary>
    /// This component type has no Component suffix; its field is tabBtn.
    /// </summary>
    public void AddUIInventoryTabLink(UITabBtn newTabBtn) {
        var index = GUIComponentsLookup.UIInventoryTabLink;
        var component = (UIInventoryTabLink)CreateComponent(index, typeof(UIInventoryTabLink));
        component.tabBtn = newTabBtn;
        AddComponent(index, component);
    }

    public void ReplaceUIInventoryTabLink(UITabBtn newTabBtn) {
        var index = GUIComponentsLookup.UIInventoryTabLink;
        var component = (UIInventoryTabLink)CreateComponent(index, typeof(UIInventoryTabLink));
        component.tabBtn = newTabBtn;
        ReplaceComponent(index, component);
    }

    public void RemoveUIInventoryTabLink() {
        RemoveComponent(GUIComponentsLookup.UIInventoryTabLink);
    }

    public UIInventoryTabLinkListenerComponent uIInventoryTabLinkListener { get { return (UIInventoryTabLinkListenerComponent)GetComponent(GUIComponentsLookup.UIInventoryTabLinkListener); } }

    public bool hasUIInventoryTabLinkListener { get { return HasComponent(GUIComponentsLookup.UIInventoryTabLinkListener); } }

    /// <summary>
    /// The list reference is kept, not copied.
    /// </summary>
    public void AddUIInventoryTabLinkListener(System.Collections.Generic.List<IUIInventoryTabLinkListener> newValue) {
        var index = GUIComponentsLookup.UIInventoryTabLinkListener;
        var component = (UIInventoryTabLinkListenerComponent)CreateComponent(index, typeof(UIInventoryTabLinkListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUIInventoryTabLinkListener(System.Collections.Generic.List<IUIInventoryTabLinkListener> newValue) {
        var index = GUIComponentsLookup.UIInventoryTabLinkListener;
        var component = (UIInventoryTabLinkListenerComponent)CreateComponent(index, typeof(UIInventoryTabLinkListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUIInventoryTabLinkListener() {
        RemoveComponent(GUIComponentsLookup.UIInventoryTabLinkListener);
    }

    /// <summary>
    /// Same pattern as the other listener helpers: append, then Replace to announce the change.
    /// </summary>
    public void AddUIInventoryTabLinkListener(IUIInventoryTabLinkListener value) {
        var listeners = hasUIInventoryTabLinkListener
            ? uIInventoryTabLinkListener.value
            : new System.Collections.Generic.List<IUIInventoryTabLinkListener>();
        listeners.Add(value);
        ReplaceUIInventoryTabLinkListener(listeners);
    }

    /// <summary>
    /// Throws when the tab-link listener component is absent. Removing an unknown listener still
    /// replaces the component.
    /// </summary>
    public void RemoveUIInventoryTabLinkListener(IUIInventoryTabLinkListener value, bool removeComponentWhenEmpty = true) {
        var listeners = uIInventoryTabLinkListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveUIInventoryTabLinkListener();
        } else {
            ReplaceUIInventoryTabLinkListener(listeners);
        }
    }

    public UIIsAnimatingPanelComponent uIIsAnimatingPanel { get { return (UIIsAnimatingPanelComponent)GetComponent(GUIComponentsLookup.UIIsAnimatingPanel); } }

    public bool hasUIIsAnimatingPanel { get { return HasComponent(GUIComponentsLookup.UIIsAnimatingPanel); } }

    /// <summary>
    /// The value type is UIInventorySubPanel; one animating panel per entity.
    /// </summary>
    public void AddUIIsAnimatingPanel(UIInventorySubPanel newValue) {
        var index = GUIComponentsLookup.UIIsAnimatingPanel;
        var component = (UIIsAnimatingPanelComponent)CreateComponent(index, typeof(UIIsAnimatingPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUIIsAnimatingPanel(UIInventorySubPanel newValue) {
        var index = GUIComponentsLookup.UIIsAnimatingPanel;
        var component = (UIIsAnimatingPanelComponent)CreateComponent(index, typeof(UIIsAnimatingPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUIIsAnimatingPanel() {
        RemoveComponent(GUIComponentsLookup.UIIsAnimatingPanel);
    }

    public UIMewGameFlagsInfoComponent uIMewGameFlagsInfo { get { return (UIMewGameFlagsInfoComponent)GetComponent(GUIComponentsLookup.UIMewGameFlagsInfo); } }

    public bool hasUIMewGameFlagsInfo { get { return HasComponent(GUIComponentsLookup.UIMewGameFlagsInfo); } }

    /// <summary>
    /// Flags info reference only.
    /// </summary>
    public void AddUIMewGameFlagsInfo(UIMewGameFlagsInfo newValue) {
        var index = GUIComponentsLookup.UIMewGameFlagsInfo;
        var component = (UIMewGameFlagsInfoComponent)CreateComponent(index, typeof(UIMewGameFlagsInfoComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUIMewGameFlagsInfo(UIMewGameFlagsInfo newValue) {
        var index = GUIComponentsLookup.UIMewGameFlagsInfo;
        var component = (UIMewGameFlagsInfoComponent)CreateComponent(index, typeof(UIMewGameFlagsInfoComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUIMewGameFlagsInfo() {
        RemoveComponent(GUIComponentsLookup.UIMewGameFlagsInfo);
    }

    public UIMewGameModifierPanelComponent uIMewGameModifierPanel { get { return (UIMewGameModifierPanelComponent)GetComponent(GUIComponentsLookup.UIMewGameModifierPanel); } }

    public bool hasUIMewGameModifierPanel { get { return HasComponent(GUIComponentsLookup.UIMewGameModifierPanel); } }

    /// <summary>
    /// Modifier panel reference; standard rules apply.
    /// </summary>
    public void AddUIMewGameModifierPanel(UIMewGameModifierPanel newValue) {
        var index = GUIComponentsLookup.UIMewGameModifierPanel;
        var component = (UIMewGameModifierPanelComponent)CreateComponent(index, typeof(UIMewGameModifierPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUIMewGameModifierPanel(UIMewGameModifierPanel newValue) {
        var index = GUIComponentsLookup.UIMewGameModifierPanel;
        var component = (UIMewGameModifierPanelComponent)CreateComponent(index, typeof(UIMewGameModifierPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUIMewGameModifierPanel() {
        RemoveComponent(GUIComponentsLookup.UIMewGameModifierPanel);
    }

    /// <summary>
    /// Shared instance for the mouse interaction tag.
    /// </summary>
    static readonly UIMouseInteractionModeComponent uIMouseInteractionModeComponent = new UIMouseInteractionModeComponent();

    /// <summary>
    /// Real transitions only, so repeated sets from input polling raise no events.
    /// </summary>
    public bool isUIMouseInteractionMode {
        get { return HasComponent(GUIComponentsLookup.UIMouseInteractionMode); }
        set {
            if (value != isUIMouseInteractionMode) {
                var index = GUIComponentsLookup.UIMouseInteractionMode;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : uIMouseInteractionModeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public UIPanelBaseViewComponent uIPanelBaseView { get { return (UIPanelBaseViewComponent)GetComponent(GUIComponentsLookup.UIPanelBaseView); } }

    public bool hasUIPanelBaseView { get { return HasComponent(GUIComponentsLookup.UIPanelBaseView); } }

    /// <summary>
    /// Base panel view reference; the type is UIPanelBase.
    /// </summary>
    public void AddUIPanelBaseView(UIPanelBase newValue) {
        var index = GUIComponentsLookup.UIPanelBaseView;
        var component = (UIPanelBaseViewComponent)CreateComponent(index, typeof(UIPanelBaseViewComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUIPanelBaseView(UIPanelBase newValue) {
        var index = GUIComponentsLookup.UIPanelBaseView;
        var component = (UIPanelBaseViewComponent)CreateComponent(index, typeof(UIPanelBaseViewComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUIPanelBaseView() {
        RemoveComponent(GUIComponentsLookup.UIPanelBaseView);
    }

    public UIPanelDisplayStatusComponent uIPanelDisplayStatus { get { return (UIPanelDisplayStatusComponent)GetComponent(GUIComponentsLookup.UIPanelDisplayStatus); } }

    public bool hasUIPanelDisplayStatus { get { return HasComponent(GUIComponentsLookup.UIPanelDisplayStatus); } }

    /// <summary>
    /// isShowing is the only field. Replacing with the same bool still raises a replace event.
    /// </summary>
    public void AddUIPanelDisplayStatus(bool newIsShowing) {
        var index = GUIComponentsLookup.UIPanelDisplayStatus;
        var component = (UIPanelDisplayStatusComponent)CreateComponent(index, typeof(UIPanelDisplayStatusComponent));
        component.isShowing = newIsShowing;
        AddComponent(index, component);
    }

    public void ReplaceUIPanelDisplayStatus(bool newIsShowing) {
        var index = GUIComponentsLookup.UIPanelDisplayStatus;
        var component = (UIPanelDisplayStatusComponent)CreateComponent(index, typeof(UIPanelDisplayStatusComponent));
        component.isShowing = newIsShowing;
        ReplaceComponent(index, component);
    }

    public void RemoveUIPanelDisplayStatus() {
        RemoveComponent(GUIComponentsLookup.UIPanelDisplayStatus);
    }

    public UIPanelDisplayStatusListenerComponent uIPanelDisplayStatusListener { get { return (UIPanelDisplayStatusListenerComponent)GetComponent(GUIComponentsLookup.UIPanelDisplayStatusListener); } }

    public bool hasUIPanelDisplayStatusListener { get { return HasComponent(GUIComponentsLookup.UIPanelDisplayStatusListener); } }

    /// <summary>
    /// The caller's list and this component share one object.
    /// </summary>
    public void AddUIPanelDisplayStatusListener(System.Collections.Generic.List<IUIPanelDisplayStatusListener> newValue) {
        var index = GUIComponentsLookup.UIPanelDisplayStatusListener;
        var component = (UIPanelDisplayStatusListenerComponent)CreateComponent(index, typeof(UIPanelDisplayStatusListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUIPanelDisplayStatusListener(System.Collections.Generic.List<IUIPanelDisplayStatusListener> newValue) {
        var index = GUIComponentsLookup.UIPanelDisplayStatusListener;
        var component = (UIPanelDisplayStatusListenerComponent)CreateComponent(index, typeof(UIPanelDisplayStatusListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUIPanelDisplayStatusListener() {
        RemoveComponent(GUIComponentsLookup.UIPanelDisplayStatusListener);
    }

    /// <summary>
    /// Creates the list on first use. A listener added twice is called from two entries.
    /// </summary>
    public void AddUIPanelDisplayStatusListener(IUIPanelDisplayStatusListener value) {
        var listeners = hasUIPanelDisplayStatusListener
            ? uIPanelDisplayStatusListener.value
            : new System.Collections.Generic.List<IUIPanelDisplayStatusListener>();
        listeners.Add(value);
        ReplaceUIPanelDisplayStatusListener(listeners);
    }

    /// <summary>
    /// Precondition: hasUIPanelDisplayStatusListener is true. With removeComponentWhenEmpty false,
    /// an empty component stays on the entity.
    /// </summary>
    public void RemoveUIPanelDisplayStatusListener(IUIPanelDisplayStatusListener value, bool removeComponentWhenEmpty = true) {
        var listeners = uIPanelDisplayStatusListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveUIPanelDisplayStatusListener();
        } else {
            ReplaceUIPanelDisplayStatusListener(listeners);
        }
    }

    public UIPanelFixedComponent uIPanelFixed { get { return (UIPanelFixedComponent)GetComponent(GUIComponentsLookup.UIPanelFixed); } }

    public bool hasUIPanelFixed { get { return HasComponent(GUIComponentsLookup.UIPanelFixed); } }

    /// <summary>
    /// panelType and panel are set together so observers never see a type paired with another
    /// panel's data.
    /// </summary>
    public void AddUIPanelFixed(UIPanelFixedType newPanelType, UIPanelFixedData newPanel) {
        var index = GUIComponentsLookup.UIPanelFixed;
        var component = (UIPanelFixedComponent)CreateComponent(index, typeof(UIPanelFixedComponent));
        component.panelType = newPanelType;
        component.panel = newPanel;
        AddComponent(index, component);
    }

    public void ReplaceUIPanelFixed(UIPanelFixedType newPanelType, UIPanelFixedData newPanel) {
        var index = GUIComponentsLookup.UIPanelFixed;
        var component = (UIPanelFixedComponent)CreateComponent(index, typeof(UIPanelFixedComponent));
        component.panelType = newPanelType;
        component.panel = newPanel;
        ReplaceComponent(index, component);
    }

    public void RemoveUIPanelFixed() {
        RemoveComponent(GUIComponentsLookup.UIPanelFixed);
    }

    public UIPanelRootCanvasComponent uIPanelRootCanvas { get { return (UIPanelRootCanvasComponent)GetComponent(GUIComponentsLookup.UIPanelRootCanvas); } }

    public bool hasUIPanelRootCanvas { get { return HasComponent(GUIComponentsLookup.UIPanelRootCanvas); } }

    /// <summary>
    /// Root canvas reference; removal does not disable the canvas.
    /// </summary>
    public void AddUIPanelRootCanvas(Canvas newValue) {
        var index = GUIComponentsLookup.UIPanelRootCanvas;
        var component = (UIPanelRootCanvasComponent)CreateComponent(index, typeof(UIPanelRootCanvasComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUIPanelRootCanvas(Canvas newValue) {
        var index = GUIComponentsLookup.UIPanelRootCanvas;
        var component = (UIPanelRootCanvasComponent)CreateComponent(index, typeof(UIPanelRootCanvasComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUIPanelRootCanvas() {
        RemoveComponent(GUIComponentsLookup.UIPanelRootCanvas);
    }

    public UIPanelShowInputStateComponent uIPanelShowInputState { get { return (UIPanelShowInputStateComponent)GetComponent(GUIComponentsLookup.UIPanelShowInputState); } }

    public bool hasUIPanelShowInputState { get { return HasComponent(GUIComponentsLookup.UIPanelShowInputState); } }

    /// <summary>
    /// state and panel are both written on every call; the panel is a UIPanelBase reference.
    /// </summary>
    public void AddUIPanelShowInputState(InputState newState, UIPanelBase newPanel) {
        var index = GUIComponentsLookup.UIPanelShowInputState;
        var component = (UIPanelShowInputStateComponent)CreateComponent(index, typeof(UIPanelShowInputStateComponent));
        component.state = newState;
        component.panel = newPanel;
        AddComponent(index, component);
    }

    public void ReplaceUIPanelShowInputState(InputState newState, UIPanelBase newPanel) {
        var index = GUIComponentsLookup.UIPanelShowInputState;
        var component = (UIPanelShowInputStateComponent)CreateComponent(index, typeof(UIPanelShowInputStateComponent));
        component.state = newState;
        component.panel = newPanel;
        ReplaceComponent(index, component);
    }

    public void RemoveUIPanelShowInputState() {
        RemoveComponent(GUIComponentsLookup.UIPanelShowInputState);
    }

    public UIPanelUnderlayMaskComponent uIPanelUnderlayMask { get { return (UIPanelUnderlayMaskComponent)GetComponent(GUIComponentsLookup.UIPanelUnderlayMask); } }

    public bool hasUIPanelUnderlayMask { get { return HasComponent(GUIComponentsLookup.UIPanelUnderlayMask); } }

    /// <summary>
    /// The field is mask; one underlay mask per entity.
    /// </summary>
    public void AddUIPanelUnderlayMask(UIPanelUnderlayMask newMask) {
        var index = GUIComponentsLookup.UIPanelUnderlayMask;
        var component = (UIPanelUnderlayMaskComponent)CreateComponent(index, typeof(UIPanelUnderlayMaskComponent));
        component.mask = newMask;
        AddComponent(index, component);
    }

    public void ReplaceUIPanelUnderlayMask(UIPanelUnderlayMask newMask) {
        var index = GUIComponentsLookup.UIPanelUnderlayMask;
        var component = (UIPanelUnderlayMaskComponent)CreateComponent(index, typeof(UIPanelUnderlayMaskComponent));
        component.mask = newMask;
        ReplaceComponent(index, component);
    }

    public void RemoveUIPanelUnderlayMask() {
        RemoveComponent(GUIComponentsLookup.UIPanelUnderlayMask);
    }

    public UIScreenStackComponent uIScreenStack { get { return (UIScreenStackComponent)GetComponent(GUIComponentsLookup.UIScreenStack); } }

    public bool hasUIScreenStack { get { return HasComponent(GUIComponentsLookup.UIScreenStack); } }

    /// <summary>
    /// Screen stack reference; changes inside the stack raise no entity event.
    /// </summary>
    public void AddUIScreenStack(UIScreenStack newValue) {
        var index = GUIComponentsLookup.UIScreenStack;
        var component = (UIScreenStackComponent)CreateComponent(index, typeof(UIScreenStackComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUIScreenStack(UIScreenStack newValue) {
        var index = GUIComponentsLookup.UIScreenStack;
        var component = (UIScreenStackComponent)CreateComponent(index, typeof(UIScreenStackComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUIScreenStack() {
        RemoveComponent(GUIComponentsLookup.UIScreenStack);
    }

    public UITabBtnComponent uITabBtn { get { return (UITabBtnComponent)GetComponent(GUIComponentsLookup.UITabBtn); } }

    public bool hasUITabBtn { get { return HasComponent(GUIComponentsLookup.UITabBtn); } }

    /// <summary>
    /// Tab button reference only.
    /// </summary>
    public void AddUITabBtn(UITabBtn newValue) {
        var index = GUIComponentsLookup.UITabBtn;
        var component = (UITabBtnComponent)CreateComponent(index, typeof(UITabBtnComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUITabBtn(UITabBtn newValue) {
        var index = GUIComponentsLookup.UITabBtn;
        var component = (UITabBtnComponent)CreateComponent(index, typeof(UITabBtnComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUITabBtn() {
        RemoveComponent(GUIComponentsLookup.UITabBtn);
    }

    public UITooltipComponent uITooltip { get { return (UITooltipComponent)GetComponent(GUIComponentsLookup.UITooltip); } }

    public bool hasUITooltip { get { return HasComponent(GUIComponentsLookup.UITooltip); } }

    /// <summary>
    /// value and playerID are set together; playerID is not validated.
    /// </summary>
    public void AddUITooltip(UITooltip newValue, int newPlayerID) {
        var index = GUIComponentsLookup.UITooltip;
        var component = (UITooltipComponent)CreateComponent(index, typeof(UITooltipComponent));
        component.value = newValue;
        component.playerID = newPlayerID;
        AddComponent(index, component);
    }

    public void ReplaceUITooltip(UITooltip newValue, int newPlayerID) {
        var index = GUIComponentsLookup.UITooltip;
        var component = (UITooltipComponent)CreateComponent(index, typeof(UITooltipComponent));
        component.value = newValue;
        component.playerID = newPlayerID;
        ReplaceComponent(index, component);
    }

    public void RemoveUITooltip() {
        RemoveComponent(GUIComponentsLookup.UITooltip);
    }

    public UpgradePanelComponent upgradePanel { get { return (UpgradePanelComponent)GetComponent(GUIComponentsLookup.UpgradePanel); } }

    public bool hasUpgradePanel { get { return HasComponent(GUIComponentsLookup.UpgradePanel); } }

    /// <summary>
    /// upgradePanelType is a nested enum of UpgradePanel; both fields are set on every call.
    /// </summary>
    public void AddUpgradePanel(UpgradePanel newValue, UpgradePanel.UpgradePanelType newUpgradePanelType) {
        var index = GUIComponentsLookup.UpgradePanel;
        var component = (UpgradePanelComponent)CreateComponent(index, typeof(UpgradePanelComponent));
        component.value = newValue;
        component.upgradePanelType = newUpgradePanelType;
        AddComponent(index, component);
    }

    public void ReplaceUpgradePanel(UpgradePanel newValue, UpgradePanel.UpgradePanelType newUpgradePanelType) {
        var index = GUIComponentsLookup.UpgradePanel;
        var component = (UpgradePanelComponent)CreateComponent(index, typeof(UpgradePanelComponent));
        component.value = newValue;
        component.upgradePanelType = newUpgradePanelType;
        ReplaceComponent(index, component);
    }

    public void RemoveUpgradePanel() {
        RemoveComponent(GUIComponentsLookup.UpgradePanel);
    }

    public VideoSubtitlesComponent videoSubtitles { get { return (VideoSubtitlesComponent)GetComponent(GUIComponentsLookup.VideoSubtitles); } }

    public bool hasVideoSubtitles { get { return HasComponent(GUIComponentsLookup.VideoSubtitles); } }

    /// <summary>
    /// Subtitles behaviour reference; removal leaves it running.
    /// </summary>
    public void AddVideoSubtitles(VideoSubtitlesBehaviour newValue) {
        var index = GUIComponentsLookup.VideoSubtitles;
        var component = (VideoSubtitlesComponent)CreateComponent(index, typeof(VideoSubtitlesComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceVideoSubtitles(VideoSubtitlesBehaviour newValue) {
        var index = GUIComponentsLookup.VideoSubtitles;
        var component = (VideoSubtitlesComponent)CreateComponent(index, typeof(VideoSubtitlesComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveVideoSubtitles() {
        RemoveComponent(GUIComponentsLookup.VideoSubtitles);
    }

    /// <summary>
    /// Shared tag instance for world anchors.
    /// </summary>
    static readonly WorldAnchorComponent worldAnchorComponent = new WorldAnchorComponent();

    /// <summary>
    /// Presence-only flag; a repeated set is ignored.
    /// </summary>
    public bool isWorldAnchor {
        get { return HasComponent(GUIComponentsLookup.WorldAnchor); }
        set {
            if (value != isWorldAnchor) {
                var index = GUIComponentsLookup.WorldAnchor;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : worldAnchorComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared instance for the camera-orientation tag.
    /// </summary>
    static readonly ProjectStar.WorldCanvasOrientateCamComponent worldCanvasOrientateCamComponent = new ProjectStar.WorldCanvasOrientateCamComponent();

    /// <summary>
    /// Setting true twice adds the tag once.
    /// </summary>
    public bool isWorldCanvasOrientateCam {
        get { return HasComponent(GUIComponentsLookup.WorldCanvasOrientateCam); }
        set {
            if (value != isWorldCanvasOrientateCam) {
                var index = GUIComponentsLookup.WorldCanvasOrientateCam;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : worldCanvasOrientateCamComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public ProjectStar.WorldDialogueCanvasComponent worldDialogueCanvas { get { return (ProjectStar.WorldDialogueCanvasComponent)GetComponent(GUIComponentsLookup.WorldDialogueCanvas); } }

    public bool hasWorldDialogueCanvas { get { return HasComponent(GUIComponentsLookup.WorldDialogueCanvas); } }

    /// <summary>
    /// Canvas reference; it compares equal to null once destroyed.
    /// </summary>
    public void AddWorldDialogueCanvas(Canvas newValue) {
        var index = GUIComponentsLookup.WorldDialogueCanvas;
        var component = (ProjectStar.WorldDialogueCanvasComponent)CreateComponent(index, typeof(ProjectStar.WorldDialogueCanvasComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWorldDialogueCanvas(Canvas newValue) {
        var index = GUIComponentsLookup.WorldDialogueCanvas;
        var component = (ProjectStar.WorldDialogueCanvasComponent)CreateComponent(index, typeof(ProjectStar.WorldDialogueCanvasComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldDialogueCanvas() {
        RemoveComponent(GUIComponentsLookup.WorldDialogueCanvas);
    }

    public WorldDialogueFocusPanelComponent worldDialogueFocusPanel { get { return (WorldDialogueFocusPanelComponent)GetComponent(GUIComponentsLookup.WorldDialogueFocusPanel); } }

    public bool hasWorldDialogueFocusPanel { get { return HasComponent(GUIComponentsLookup.WorldDialogueFocusPanel); } }

    /// <summary>
    /// Focus panel reference; standard rules apply.
    /// </summary>
    public void AddWorldDialogueFocusPanel(WorldDialogueFocusPanel newValue) {
        var index = GUIComponentsLookup.WorldDialogueFocusPanel;
        var component = (WorldDialogueFocusPanelComponent)CreateComponent(index, typeof(WorldDialogueFocusPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWorldDialogueFocusPanel(WorldDialogueFocusPanel newValue) {
        var index = GUIComponentsLookup.WorldDialogueFocusPanel;
        var component = (WorldDialogueFocusPanelComponent)CreateComponent(index, typeof(WorldDialogueFocusPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldDialogueFocusPanel() {
        RemoveComponent(GUIComponentsLookup.WorldDialogueFocusPanel);
    }

    public WorldDialogueMessageQueueComponent worldDialogueMessageQueue { get { return (WorldDialogueMessageQueueComponent)GetComponent(GUIComponentsLookup.WorldDialogueMessageQueue); } }

    public bool hasWorldDialogueMessageQueue { get { return HasComponent(GUIComponentsLookup.WorldDialogueMessageQueue); } }

    /// <summary>
    /// All four fields are set before the add. completeCallback is stored as given, including null.
    /// The delegate and anything it captures stay referenced while the component is present and
    /// afterwards in the pool, until the instance is reused.
    /// </summary>
    public void AddWorldDialogueMessageQueue(GameEntity newSpeakerEntity, WorldDialoguePanel newDialoguePanel, DialogueInfo newNextMessage, Action newCompleteCallback) {
        var index = GUIComponentsLookup.WorldDialogueMessageQueue;
        var component = (WorldDialogueMessageQueueComponent)CreateComponent(index, typeof(WorldDialogueMessageQueueComponent));
        component.speakerEntity = newSpeakerEntity;
        component.dialoguePanel = newDialoguePanel;
        component.nextMessage = newNextMessage;
        component.completeCallback = newCompleteCallback;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every field is rewritten, so a replace never runs an old callback from a pooled instance.
    /// </summary>
    public void ReplaceWorldDialogueMessageQueue(GameEntity newSpeakerEntity, WorldDialoguePanel newDialoguePanel, DialogueInfo newNextMessage, Action newCompleteCallback) {
        var index = GUIComponentsLookup.WorldDialogueMessageQueue;
        var component = (WorldDialogueMessageQueueComponent)CreateComponent(index, typeof(WorldDialogueMessageQueueComponent));
        component.speakerEntity = newSpeakerEntity;
        component.dialoguePanel = newDialoguePanel;
        component.nextMessage = newNextMessage;
        component.completeCallback = newCompleteCallback;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// The removed instance keeps its speaker, panel, message and callback references while it sits
    /// in the pool.
    /// </summary>
    public void RemoveWorldDialogueMessageQueue() {
        RemoveComponent(GUIComponentsLookup.WorldDialogueMessageQueue);
    }

    public WorldDialoguePanelComponent worldDialoguePanel { get { return (WorldDialoguePanelComponent)GetComponent(GUIComponentsLookup.WorldDialoguePanel); } }

    public bool hasWorldDialoguePanel { get { return HasComponent(GUIComponentsLookup.WorldDialoguePanel); } }

    /// <summary>
    /// Dialogue panel reference only.
    /// </summary>
    public void AddWorldDialoguePanel(WorldDialoguePanel newValue) {
        var index = GUIComponentsLookup.WorldDialoguePanel;
        var component = (WorldDialoguePanelComponent)CreateComponent(index, typeof(WorldDialoguePanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWorldDialoguePanel(WorldDialoguePanel newValue) {
        var index = GUIComponentsLookup.WorldDialoguePanel;
        var component = (WorldDialoguePanelComponent)CreateComponent(index, typeof(WorldDialoguePanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldDialoguePanel() {
        RemoveComponent(GUIComponentsLookup.WorldDialoguePanel);
    }

    public WorldEmojiPanelComponent worldEmojiPanel { get { return (WorldEmojiPanelComponent)GetComponent(GUIComponentsLookup.WorldEmojiPanel); } }

    public bool hasWorldEmojiPanel { get { return HasComponent(GUIComponentsLookup.WorldEmojiPanel); } }

    /// <summary>
    /// Emoji panel reference; a null value is accepted.
    /// </summary>
    public void AddWorldEmojiPanel(WorldEmojiPanel newValue) {
        var index = GUIComponentsLookup.WorldEmojiPanel;
        var component = (WorldEmojiPanelComponent)CreateComponent(index, typeof(WorldEmojiPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWorldEmojiPanel(WorldEmojiPanel newValue) {
        var index = GUIComponentsLookup.WorldEmojiPanel;
        var component = (WorldEmojiPanelComponent)CreateComponent(index, typeof(WorldEmojiPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldEmojiPanel() {
        RemoveComponent(GUIComponentsLookup.WorldEmojiPanel);
    }

    public WorldPuzzlePieceUIComponent worldPuzzlePieceUI { get { return (WorldPuzzlePieceUIComponent)GetComponent(GUIComponentsLookup.WorldPuzzlePieceUI); } }

    public bool hasWorldPuzzlePieceUI { get { return HasComponent(GUIComponentsLookup.WorldPuzzlePieceUI); } }

    /// <summary>
    /// Puzzle piece UI reference only.
    /// </summary>
    public void AddWorldPuzzlePieceUI(WorldPuzzlePieceUI newValue) {
        var index = GUIComponentsLookup.WorldPuzzlePieceUI;
        var component = (WorldPuzzlePieceUIComponent)CreateComponent(index, typeof(WorldPuzzlePieceUIComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWorldPuzzlePieceUI(WorldPuzzlePieceUI newValue) {
        var index = GUIComponentsLookup.WorldPuzzlePieceUI;
        var component = (WorldPuzzlePieceUIComponent)CreateComponent(index, typeof(WorldPuzzlePieceUIComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldPuzzlePieceUI() {
        RemoveComponent(GUIComponentsLookup.WorldPuzzlePieceUI);
    }

    public WorldPuzzlePieceUIOwner worldPuzzlePieceUIOwner { get { return (WorldPuzzlePieceUIOwner)GetComponent(GUIComponentsLookup.WorldPuzzlePieceUIOwner); } }

    public bool hasWorldPuzzlePieceUIOwner { get { return HasComponent(GUIComponentsLookup.WorldPuzzlePieceUIOwner); } }

    /// <summary>
    /// Both parameters are GameEntity, answer first and piece second, so swapped arguments compile
    /// silently. Neither reference retains its entity.
    /// </summary>
    public void AddWorldPuzzlePieceUIOwner(GameEntity newPuzzleAnswerEntity, GameEntity newPuzzlePieceEntity) {
        var index = GUIComponentsLookup.WorldPuzzlePieceUIOwner;
        var component = (WorldPuzzlePieceUIOwner)CreateComponent(index, typeof(WorldPuzzlePieceUIOwner));
        component.puzzleAnswerEntity = newPuzzleAnswerEntity;
        component.puzzlePieceEntity = newPuzzlePieceEntity;
        AddComponent(index, component);
    }

    public void ReplaceWorldPuzzlePieceUIOwner(GameEntity newPuzzleAnswerEntity, GameEntity newPuzzlePieceEntity) {
        var index = GUIComponentsLookup.WorldPuzzlePieceUIOwner;
        var component = (WorldPuzzlePieceUIOwner)CreateComponent(index, typeof(WorldPuzzlePieceUIOwner));
        component.puzzleAnswerEntity = newPuzzleAnswerEntity;
        component.puzzlePieceEntity = newPuzzlePieceEntity;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldPuzzlePieceUIOwner() {
        RemoveComponent(GUIComponentsLookup.WorldPuzzlePieceUIOwner);
    }

    public ProjectStar.WorldTextCanvasComponent worldTextCanvas { get { return (ProjectStar.WorldTextCanvasComponent)GetComponent(GUIComponentsLookup.WorldTextCanvas); } }

    public bool hasWorldTextCanvas { get { return HasComponent(GUIComponentsLookup.WorldTextCanvas); } }

    /// <summary>
    /// World text canvas reference; it compares equal to null once destroyed.
    /// </summary>
    public void AddWorldTextCanvas(Canvas newValue) {
        var index = GUIComponentsLookup.WorldTextCanvas;
        var component = (ProjectStar.WorldTextCanvasComponent)CreateComponent(index, typeof(ProjectStar.WorldTextCanvasComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWorldTextCanvas(Canvas newValue) {
        var index = GUIComponentsLookup.WorldTextCanvas;
        var component = (ProjectStar.WorldTextCanvasComponent)CreateComponent(index, typeof(ProjectStar.WorldTextCanvasComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldTextCanvas() {
        RemoveComponent(GUIComponentsLookup.WorldTextCanvas);
    }

    public WorldTextSplashPanelComponent worldTextSplashPanel { get { return (WorldTextSplashPanelComponent)GetComponent(GUIComponentsLookup.WorldTextSplashPanel); } }

    public bool hasWorldTextSplashPanel { get { return HasComponent(GUIComponentsLookup.WorldTextSplashPanel); } }

    /// <summary>
    /// The value type is WorldUITextSplashPanel.
    /// </summary>
    public void AddWorldTextSplashPanel(WorldUITextSplashPanel newValue) {
        var index = GUIComponentsLookup.WorldTextSplashPanel;
        var component = (WorldTextSplashPanelComponent)CreateComponent(index, typeof(WorldTextSplashPanelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWorldTextSplashPanel(WorldUITextSplashPanel newValue) {
        var index = GUIComponentsLookup.WorldTextSplashPanel;
        var component = (WorldTextSplashPanelComponent)CreateComponent(index, typeof(WorldTextSplashPanelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldTextSplashPanel() {
        RemoveComponent(GUIComponentsLookup.WorldTextSplashPanel);
    }

    public WorldUIButtonViewComponent worldUIButtonView { get { return (WorldUIButtonViewComponent)GetComponent(GUIComponentsLookup.WorldUIButtonView); } }

    public bool hasWorldUIButtonView { get { return HasComponent(GUIComponentsLookup.WorldUIButtonView); } }

    /// <summary>
    /// World button reference; removal does not destroy the button.
    /// </summary>
    public void AddWorldUIButtonView(WorldUIButton newValue) {
        var index = GUIComponentsLookup.WorldUIButtonView;
        var component = (WorldUIButtonViewComponent)CreateComponent(index, typeof(WorldUIButtonViewComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWorldUIButtonView(WorldUIButton newValue) {
        var index = GUIComponentsLookup.WorldUIButtonView;
        var component = (WorldUIButtonViewComponent)CreateComponent(index, typeof(WorldUIButtonViewComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldUIButtonView() {
        RemoveComponent(GUIComponentsLookup.WorldUIButtonView);
    }
}

using ProjectStar;
using Sigtrap.Relays;
using System;
using UnityEngine;
using UnityEngine.UI;

public sealed partial class GUIContext : Entitas.Context<GUIEntity> {

    /// <summary>
    /// Builds the GUI context with one component slot per entry in GUIComponentsLookup and creation
    /// indices starting at 0. The names and types in ContextInfo feed debugging and error text.
    /// Each entity gets a SafeAERC as its reference counter, and the last factory makes the plain
    /// GUIEntity instances that CreateEntity hands out. The lookup's count, names and types have to
    /// stay aligned, since every entity is sized from TotalComponents.
    /// </summary>
    public GUIContext()
        : base(
            GUIComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "GUI",
                GUIComponentsLookup.componentNames,
                GUIComponentsLookup.componentTypes
            ),
            (entity) => new Entitas.SafeAERC(entity),
            () => new GUIEntity()
        ) {
    }

    /// <summary>
    /// Every unique accessor in this class reads through GetGroup and GetSingleEntity, which gives
    /// null when no entity matches and throws when more than one does. Because there is at most one
    /// holder per component, each has check below can be a plain null test.
    /// </summary>
    public GUIEntity attackTellCanvasEntity { get { return GetGroup(GUIMatcher.AttackTellCanvas).GetSingleEntity(); } }

    public bool isAttackTellCanvas {
        get { return attackTellCanvasEntity != null; }
        // Acts only when the requested state differs from the current one. Assigning true twice
        // still leaves one entity, and assigning false with none present does nothing.
        set {
            var entity = attackTellCanvasEntity;
            if (value != (entity != null)) {
                if (value) {
                    // Setting true creates a new entity that carries only this flag. It never tags
                    // an entity that already exists.
                    CreateEntity().isAttackTellCanvas = true;
                } else {
                    // Setting false destroys the whole holder entity, so any other component added
                    // to that entity disappears too.
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Null when no holder exists; hasCallToActionPreorderPanel is just this null test.
    /// </summary>
    public GUIEntity callToActionPreorderPanelEntity { get { return GetGroup(GUIMatcher.CallToActionPreorderPanel).GetSingleEntity(); } }

    /// <summary>
    /// Reads through the holder without a null check. With no holder present this throws
    /// NullReferenceException, so test hasCallToActionPreorderPanel first.
    /// </summary>
    public CallToActionPreorderPanelComponent callToActionPreorderPanel { get { return callToActionPreorderPanelEntity.callToActionPreorderPanel; } }

    public bool hasCallToActionPreorderPanel { get { return callToActionPreorderPanelEntity != null; } }

    /// <summary>
    /// Creates a fresh holder entity and returns it, so the caller may attach further components to
    /// the same entity.
    /// </summary>
    public GUIEntity SetCallToActionPreorderPanel(UICallToActionScreenController newValue) {
        // A second holder would make every later GetSingleEntity call throw. A duplicate Set is
        // refused here instead, with an EntitasException that points to Replace.
        if (hasCallToActionPreorderPanel) {
            throw new Entitas.EntitasException("Could not set CallToActionPreorderPanel!\n" + this + " already has an entity with CallToActionPreorderPanelComponent!",
                "You should check if the context already has a callToActionPreorderPanelEntity before setting it or use context.ReplaceCallToActionPreorderPanel().");
        }
        // The entity is created only after the check passes, so a refused call leaves no empty
        // entity in the context.
        var entity = CreateEntity();
        entity.AddCallToActionPreorderPanel(newValue);
        return entity;
    }

    /// <summary>
    /// Creates the holder when none exists. Otherwise it swaps the value on the existing entity, so
    /// that entity and any other components on it are kept.
    /// </summary>
    public void ReplaceCallToActionPreorderPanel(UICallToActionScreenController newValue) {
        var entity = callToActionPreorderPanelEntity;
        if (entity == null) {
            entity = SetCallToActionPreorderPanel(newValue);
        } else {
            // Replacing in place keeps the same entity, whereas removing and setting again would
            // create a new one.
            entity.ReplaceCallToActionPreorderPanel(newValue);
        }
    }

    /// <summary>
    /// Precondition: a holder must exist, or the Destroy call dereferences null and throws.
    /// </summary>
    public void RemoveCallToActionPreorderPanel() {
        // Destroys the whole holder entity rather than removing one component, matching how Set
        // created an entity just for it.
        callToActionPreorderPanelEntity.Destroy();
    }

    public GUIEntity chestTitlePanelEntity { get { return GetGroup(GUIMatcher.ChestTitlePanel).GetSingleEntity(); } }

    /// <summary>
    /// Throws when no chest title panel holder exists; check hasChestTitlePanel before reading.
    /// </summary>
    public ProjectStar.ChestTitlePanelComponent chestTitlePanel { get { return chestTitlePanelEntity.chestTitlePanel; } }

    public bool hasChestTitlePanel { get { return chestTitlePanelEntity != null; } }

    /// <summary>
    /// Refuses to create a second chest title panel holder; call ReplaceChestTitlePanel to
    /// overwrite an existing one.
    /// </summary>
    public GUIEntity SetChestTitlePanel(ChestTitlePanel newValue) {
        if (hasChestTitlePanel) {
            throw new Entitas.EntitasException("Could not set ChestTitlePanel!\n" + this + " already has an entity with ChestTitlePanelComponent!",
                "You should check if the context already has a chestTitlePanelEntity before setting it or use context.ReplaceChestTitlePanel().");
        }
        var entity = CreateEntity();
        entity.AddChestTitlePanel(newValue);
        return entity;
    }

    public void ReplaceChestTitlePanel(ChestTitlePanel newValue) {
        var entity = chestTitlePanelEntity;
        if (entity == null) {
            entity = SetChestTitlePanel(newValue);
        } else {
            entity.ReplaceChestTitlePanel(newValue);
        }
    }

    /// <summary>
    /// Valid only while hasChestTitlePanel is true.
    /// </summary>
    public void RemoveChestTitlePanel() {
        chestTitlePanelEntity.Destroy();
    }

    public GUIEntity confirmationPanelEntity { get { return GetGroup(GUIMatcher.ConfirmationPanel).GetSingleEntity(); } }

    /// <summary>
    /// Reading with no confirmation panel holder throws, since the entity is null.
    /// </summary>
    public ConfirmationPanelComponent confirmationPanel { get { return confirmationPanelEntity.confirmationPanel; } }

    public bool hasConfirmationPanel { get { return confirmationPanelEntity != null; } }

    /// <summary>
    /// Throws if a confirmation panel is already registered, leaving the existing entity untouched.
    /// </summary>
    public GUIEntity SetConfirmationPanel(ConfirmationPanel newValue) {
        if (hasConfirmationPanel) {
            throw new Entitas.EntitasException("Could not set ConfirmationPanel!\n" + this + " already has an entity with ConfirmationPanelComponent!",
                "You should check if the context already has a confirmationPanelEntity before setting it or use context.ReplaceConfirmationPanel().");
        }
        var entity = CreateEntity();
        entity.AddConfirmationPanel(newValue);
        return entity;
    }

    public void ReplaceConfirmationPanel(ConfirmationPanel newValue) {
        var entity = confirmationPanelEntity;
        if (entity == null) {
            entity = SetConfirmationPanel(newValue);
        } else {
            entity.ReplaceConfirmationPanel(newValue);
        }
    }

    /// <summary>
    /// Destroying the holder also drops any other component attached to that entity.
    /// </summary>
    public void RemoveConfirmationPanel() {
        confirmationPanelEntity.Destroy();
    }

    public GUIEntity creditsPanelEntity { get { return GetGroup(GUIMatcher.CreditsPanel).GetSingleEntity(); } }

    /// <summary>
    /// Needs an existing credits panel holder, or this dereferences null.
    /// </summary>
    public ProjectStar.CreditsPanelComponent creditsPanel { get { return creditsPanelEntity.creditsPanel; } }

    public bool hasCreditsPanel { get { return creditsPanelEntity != null; } }

    /// <summary>
    /// Takes a LanguageControllerPanel, the same type LanguagePanel takes. The two are separate
    /// components, so setting one never fills or replaces the other.
    /// </summary>
    public GUIEntity SetCreditsPanel(LanguageControllerPanel newValue) {
        if (hasCreditsPanel) {
            throw new Entitas.EntitasException("Could not set CreditsPanel!\n" + this + " already has an entity with CreditsPanelComponent!",
                "You should check if the context already has a creditsPanelEntity before setting it or use context.ReplaceCreditsPanel().");
        }
        var entity = CreateEntity();
        entity.AddCreditsPanel(newValue);
        return entity;
    }

    public void ReplaceCreditsPanel(LanguageControllerPanel newValue) {
        var entity = creditsPanelEntity;
        if (entity == null) {
            entity = SetCreditsPanel(newValue);
        } else {
            entity.ReplaceCreditsPanel(newValue);
        }
    }

    /// <summary>
    /// Throws when no credits panel is registered.
    /// </summary>
    public void RemoveCreditsPanel() {
        creditsPanelEntity.Destroy();
    }

    public GUIEntity crystalUIEntity { get { return GetGroup(GUIMatcher.CrystalUI).GetSingleEntity(); } }

    /// <summary>
    /// A null holder makes this read throw; guard with hasCrystalUI.
    /// </summary>
    public ProjectStar.CrystalUIComponent crystalUI { get { return crystalUIEntity.crystalUI; } }

    public bool hasCrystalUI { get { return crystalUIEntity != null; } }

    /// <summary>
    /// Registers the crystal UI behaviour once; later updates go through ReplaceCrystalUI.
    /// </summary>
    public GUIEntity SetCrystalUI(CrystalUIBehaviour newValue) {
        if (hasCrystalUI) {
            throw new Entitas.EntitasException("Could not set CrystalUI!\n" + this + " already has an entity with CrystalUIComponent!",
                "You should check if the context already has a crystalUIEntity before setting it or use context.ReplaceCrystalUI().");
        }
        var entity = CreateEntity();
        entity.AddCrystalUI(newValue);
        return entity;
    }

    public void ReplaceCrystalUI(CrystalUIBehaviour newValue) {
        var entity = crystalUIEntity;
        if (entity == null) {
            entity = SetCrystalUI(newValue);
        } else {
            entity.ReplaceCrystalUI(newValue);
        }
    }

    /// <summary>
    /// Removes the crystal UI by destroying its entity and requires hasCrystalUI.
    /// </summary>
    public void RemoveCrystalUI() {
        crystalUIEntity.Destroy();
    }

    public GUIEntity dialogueChoiceEntity { get { return GetGroup(GUIMatcher.DialogueChoice).GetSingleEntity(); } }

    /// <summary>
    /// Throws when no choice is recorded; hasDialogueChoice tells whether one is.
    /// </summary>
    public ProjectStar.DialogueChoiceComponent dialogueChoice { get { return dialogueChoiceEntity.dialogueChoice; } }

    public bool hasDialogueChoice { get { return dialogueChoiceEntity != null; } }

    /// <summary>
    /// Only one dialogue choice may be recorded at a time, and setting another while one exists
    /// throws.
    /// </summary>
    public GUIEntity SetDialogueChoice(DialogueChoiceType newValue) {
        if (hasDialogueChoice) {
            throw new Entitas.EntitasException("Could not set DialogueChoice!\n" + this + " already has an entity with DialogueChoiceComponent!",
                "You should check if the context already has a dialogueChoiceEntity before setting it or use context.ReplaceDialogueChoice().");
        }
        var entity = CreateEntity();
        entity.AddDialogueChoice(newValue);
        return entity;
    }

    /// <summary>
    /// Overwrites the recorded choice, or records it when none exists yet.
    /// </summary>
    public void ReplaceDialogueChoice(DialogueChoiceType newValue) {
        var entity = dialogueChoiceEntity;
        if (entity == null) {
            entity = SetDialogueChoice(newValue);
        } else {
            entity.ReplaceDialogueChoice(newValue);
        }
    }

    /// <summary>
    /// Clears the recorded choice; calling it with none recorded throws.
    /// </summary>
    public void RemoveDialogueChoice() {
        dialogueChoiceEntity.Destroy();
    }

    public GUIEntity dungeonCompletePanelEntity { get { return GetGroup(GUIMatcher.DungeonCompletePanel).GetSingleEntity(); } }

    /// <summary>
    /// Guard with hasDungeonCompletePanel, because with no holder this throws.
    /// </summary>
    public ProjectStar.DungeonCompletePanelComponent dungeonCompletePanel { get { return dungeonCompletePanelEntity.dungeonCompletePanel; } }

    public bool hasDungeonCompletePanel { get { return dungeonCompletePanelEntity != null; } }

    /// <summary>
    /// Throws if the dungeon complete panel is already registered.
    /// </summary>
    public GUIEntity SetDungeonCompletePanel(DungeonCompletePanel newValue) {
        if (hasDungeonCompletePanel) {
            throw new Entitas.EntitasException("Could not set DungeonCompletePanel!\n" + this + " already has an entity with DungeonCompletePanelComponent!",
                "You should check if the context already has a dungeonCompletePanelEntity before setting it or use context.ReplaceDungeonCompletePanel().");
        }
        var entity = CreateEntity();
        entity.AddDungeonCompletePanel(newValue);
        return entity;
    }

    public void ReplaceDungeonCompletePanel(DungeonCompletePanel newValue) {
        var entity = dungeonCompletePanelEntity;
        if (entity == null) {
            entity = SetDungeonCompletePanel(newValue);
        } else {
            entity.ReplaceDungeonCompletePanel(newValue);
        }
    }

    /// <summary>
    /// Precondition: hasDungeonCompletePanel.
    /// </summary>
    public void RemoveDungeonCompletePanel() {
        dungeonCompletePanelEntity.Destroy();
    }

    public GUIEntity endGameSplashPanelEntity { get { return GetGroup(GUIMatcher.EndGameSplashPanel).GetSingleEntity(); } }

    /// <summary>
    /// Throws while no end game splash panel is registered.
    /// </summary>
    public EndGameSplashPanelComponent endGameSplashPanel { get { return endGameSplashPanelEntity.endGameSplashPanel; } }

    public bool hasEndGameSplashPanel { get { return endGameSplashPanelEntity != null; } }

    /// <summary>
    /// A second registration of the end game splash panel throws, and the first one stays in place.
    /// </summary>
    public GUIEntity SetEndGameSplashPanel(EndGameSplashPanel newValue) {
        if (hasEndGameSplashPanel) {
            throw new Entitas.EntitasException("Could not set EndGameSplashPanel!\n" + this + " already has an entity with EndGameSplashPanelComponent!",
                "You should check if the context already has a endGameSplashPanelEntity before setting it or use context.ReplaceEndGameSplashPanel().");
        }
        var entity = CreateEntity();
        entity.AddEndGameSplashPanel(newValue);
        return entity;
    }

    public void ReplaceEndGameSplashPanel(EndGameSplashPanel newValue) {
        var entity = endGameSplashPanelEntity;
        if (entity == null) {
            entity = SetEndGameSplashPanel(newValue);
        } else {
            entity.ReplaceEndGameSplashPanel(newValue);
        }
    }

    /// <summary>
    /// Fails when called with no end game splash panel registered.
    /// </summary>
    public void RemoveEndGameSplashPanel() {
        endGameSplashPanelEntity.Destroy();
    }

    public GUIEntity equipmentAwardPanelEntity { get { return GetGroup(GUIMatcher.EquipmentAwardPanel).GetSingleEntity(); } }

    /// <summary>
    /// Requires hasEquipmentAwardPanel to be true.
    /// </summary>
    public EquipmentAwardPanelComponent equipmentAwardPanel { get { return equipmentAwardPanelEntity.equipmentAwardPanel; } }

    public bool hasEquipmentAwardPanel { get { return equipmentAwardPanelEntity != null; } }

    /// <summary>
    /// A duplicate equipment award panel registration throws EntitasException.
    /// </summary>
    public GUIEntity SetEquipmentAwardPanel(EquipmentAwardPanel newValue) {
        if (hasEquipmentAwardPanel) {
            throw new Entitas.EntitasException("Could not set EquipmentAwardPanel!\n" + this + " already has an entity with EquipmentAwardPanelComponent!",
                "You should check if the context already has a equipmentAwardPanelEntity before setting it or use context.ReplaceEquipmentAwardPanel().");
        }
        var entity = CreateEntity();
        entity.AddEquipmentAwardPanel(newValue);
        return entity;
    }

    public void ReplaceEquipmentAwardPanel(EquipmentAwardPanel newValue) {
        var entity = equipmentAwardPanelEntity;
        if (entity == null) {
            entity = SetEquipmentAwardPanel(newValue);
        } else {
            entity.ReplaceEquipmentAwardPanel(newValue);
        }
    }

    /// <summary>
    /// Destroys the equipment award panel's entity and throws when none is present.
    /// </summary>
    public void RemoveEquipmentAwardPanel() {
        equipmentAwardPanelEntity.Destroy();
    }

    public GUIEntity expBarUIEntity { get { return GetGroup(GUIMatcher.ExpBarUI).GetSingleEntity(); } }

    /// <summary>
    /// With no holder this raises a NullReferenceException.
    /// </summary>
    public ProjectStar.ExpBarUIComponent expBarUI { get { return expBarUIEntity.expBarUI; } }

    public bool hasExpBarUI { get { return expBarUIEntity != null; } }

    /// <summary>
    /// The exp bar behaviour may be registered once; use ReplaceExpBarUI after that.
    /// </summary>
    public GUIEntity SetExpBarUI(ExpBarUIBehaviour newValue) {
        if (hasExpBarUI) {
            throw new Entitas.EntitasException("Could not set ExpBarUI!\n" + this + " already has an entity with ExpBarUIComponent!",
                "You should check if the context already has a expBarUIEntity before setting it or use context.ReplaceExpBarUI().");
        }
        var entity = CreateEntity();
        entity.AddExpBarUI(newValue);
        return entity;
    }

    public void ReplaceExpBarUI(ExpBarUIBehaviour newValue) {
        var entity = expBarUIEntity;
        if (entity == null) {
            entity = SetExpBarUI(newValue);
        } else {
            entity.ReplaceExpBarUI(newValue);
        }
    }

    /// <summary>
    /// Needs hasExpBarUI.
    /// </summary>
    public void RemoveExpBarUI() {
        expBarUIEntity.Destroy();
    }

    public GUIEntity fullScreenDialogueFocusPanelEntity { get { return GetGroup(GUIMatcher.FullScreenDialogueFocusPanel).GetSingleEntity(); } }

    /// <summary>
    /// Check hasFullScreenDialogueFocusPanel before reading.
    /// </summary>
    public FullScreenDialogueFocusPanelComponent fullScreenDialogueFocusPanel { get { return fullScreenDialogueFocusPanelEntity.fullScreenDialogueFocusPanel; } }

    public bool hasFullScreenDialogueFocusPanel { get { return fullScreenDialogueFocusPanelEntity != null; } }

    /// <summary>
    /// Refused while a focus panel is registered.
    /// </summary>
    public GUIEntity SetFullScreenDialogueFocusPanel(FullScreenDialogueFocusPanel newValue) {
        if (hasFullScreenDialogueFocusPanel) {
            throw new Entitas.EntitasException("Could not set FullScreenDialogueFocusPanel!\n" + this + " already has an entity with FullScreenDialogueFocusPanelComponent!",
                "You should check if the context already has a fullScreenDialogueFocusPanelEntity before setting it or use context.ReplaceFullScreenDialogueFocusPanel().");
        }
        var entity = CreateEntity();
        entity.AddFullScreenDialogueFocusPanel(newValue);
        return entity;
    }

    public void ReplaceFullScreenDialogueFocusPanel(FullScreenDialogueFocusPanel newValue) {
        var entity = fullScreenDialogueFocusPanelEntity;
        if (entity == null) {
            entity = SetFullScreenDialogueFocusPanel(newValue);
        } else {
            entity.ReplaceFullScreenDialogueFocusPanel(newValue);
        }
    }

    /// <summary>
    /// Throws when the focus panel is absent.
    /// </summary>
    public void RemoveFullScreenDialogueFocusPanel() {
        fullScreenDialogueFocusPanelEntity.Destroy();
    }

    public GUIEntity fullScreenImageSplashPanelEntity { get { return GetGroup(GUIMatcher.FullScreenImageSplashPanel).GetSingleEntity(); } }

    /// <summary>
    /// Reading with no image splash panel registered throws.
    /// </summary>
    public FullScreenImageSplashPanelComponent fullScreenImageSplashPanel { get { return fullScreenImageSplashPanelEntity.fullScreenImageSplashPanel; } }

    public bool hasFullScreenImageSplashPanel { get { return fullScreenImageSplashPanelEntity != null; } }

    /// <summary>
    /// Image and text splash panels are separate components, so each has its own single holder.
    /// </summary>
    public GUIEntity SetFullScreenImageSplashPanel(FullScreenImageSplashPanel newValue) {
        if (hasFullScreenImageSplashPanel) {
            throw new Entitas.EntitasException("Could not set FullScreenImageSplashPanel!\n" + this + " already has an entity with FullScreenImageSplashPanelComponent!",
                "You should check if the context already has a fullScreenImageSplashPanelEntity before setting it or use context.ReplaceFullScreenImageSplashPanel().");
        }
        var entity = CreateEntity();
        entity.AddFullScreenImageSplashPanel(newValue);
        return entity;
    }

    public void ReplaceFullScreenImageSplashPanel(FullScreenImageSplashPanel newValue) {
        var entity = fullScreenImageSplashPanelEntity;
        if (entity == null) {
            entity = SetFullScreenImageSplashPanel(newValue);
        } else {
            entity.ReplaceFullScreenImageSplashPanel(newValue);
        }
    }

    /// <summary>
    /// Destroys the image splash panel holder and requires one to exist.
    /// </summary>
    public void RemoveFullScreenImageSplashPanel() {
        fullScreenImageSplashPanelEntity.Destroy();
    }

    public GUIEntity fullScreenTextSplashPanelEntity { get { return GetGroup(GUIMatcher.FullScreenTextSplashPanel).GetSingleEntity(); } }

    /// <summary>
    /// Reading with no text splash panel registered throws.
    /// </summary>
    public FullScreenTextSplashPanelComponent fullScreenTextSplashPanel { get { return fullScreenTextSplashPanelEntity.fullScreenTextSplashPanel; } }

    public bool hasFullScreenTextSplashPanel { get { return fullScreenTextSplashPanelEntity != null; } }

    /// <summary>
    /// Throws if a text splash panel is already registered, whatever the state of the image splash
    /// panel.
    /// </summary>
    public GUIEntity SetFullScreenTextSplashPanel(FullScreenTextSplashPanel newValue) {
        if (hasFullScreenTextSplashPanel) {
            throw new Entitas.EntitasException("Could not set FullScreenTextSplashPanel!\n" + this + " already has an entity with FullScreenTextSplashPanelComponent!",
                "You should check if the context already has a fullScreenTextSplashPanelEntity before setting it or use context.ReplaceFullScreenTextSplashPanel().");
        }
        var entity = CreateEntity();
        entity.AddFullScreenTextSplashPanel(newValue);
        return entity;
    }

    public void ReplaceFullScreenTextSplashPanel(FullScreenTextSplashPanel newValue) {
        var entity = fullScreenTextSplashPanelEntity;
        if (entity == null) {
            entity = SetFullScreenTextSplashPanel(newValue);
        } else {
            entity.ReplaceFullScreenTextSplashPanel(newValue);
        }
    }

    /// <summary>
    /// Requires hasFullScreenTextSplashPanel.
    /// </summary>
    public void RemoveFullScreenTextSplashPanel() {
        fullScreenTextSplashPanelEntity.Destroy();
    }

    public GUIEntity gameOverPanelEntity { get { return GetGroup(GUIMatcher.GameOverPanel).GetSingleEntity(); } }

    /// <summary>
    /// Throws when the game over panel is not registered.
    /// </summary>
    public GameOverPanelComponent gameOverPanel { get { return gameOverPanelEntity.gameOverPanel; } }

    public bool hasGameOverPanel { get { return gameOverPanelEntity != null; } }

    /// <summary>
    /// Refuses a second game over panel.
    /// </summary>
    public GUIEntity SetGameOverPanel(GameOverPanel newValue) {
        if (hasGameOverPanel) {
            throw new Entitas.EntitasException("Could not set GameOverPanel!\n" + this + " already has an entity with GameOverPanelComponent!",
                "You should check if the context already has a gameOverPanelEntity before setting it or use context.ReplaceGameOverPanel().");
        }
        var entity = CreateEntity();
        entity.AddGameOverPanel(newValue);
        return entity;
    }

    public void ReplaceGameOverPanel(GameOverPanel newValue) {
        var entity = gameOverPanelEntity;
        if (entity == null) {
            entity = SetGameOverPanel(newValue);
        } else {
            entity.ReplaceGameOverPanel(newValue);
        }
    }

    /// <summary>
    /// Destroys the game over panel holder; with none present this throws.
    /// </summary>
    public void RemoveGameOverPanel() {
        gameOverPanelEntity.Destroy();
    }

    public GUIEntity goldUIEntity { get { return GetGroup(GUIMatcher.GoldUI).GetSingleEntity(); } }

    /// <summary>
    /// Guard with hasGoldUI, because no holder means a null dereference.
    /// </summary>
    public ProjectStar.GoldUIComponent goldUI { get { return goldUIEntity.goldUI; } }

    public bool hasGoldUI { get { return goldUIEntity != null; } }

    /// <summary>
    /// Registers the gold UI once; another Set while one exists throws.
    /// </summary>
    public GUIEntity SetGoldUI(GoldUIBehaviour newValue) {
        if (hasGoldUI) {
            throw new Entitas.EntitasException("Could not set GoldUI!\n" + this + " already has an entity with GoldUIComponent!",
                "You should check if the context already has a goldUIEntity before setting it or use context.ReplaceGoldUI().");
        }
        var entity = CreateEntity();
        entity.AddGoldUI(newValue);
        return entity;
    }

    public void ReplaceGoldUI(GoldUIBehaviour newValue) {
        var entity = goldUIEntity;
        if (entity == null) {
            entity = SetGoldUI(newValue);
        } else {
            entity.ReplaceGoldUI(newValue);
        }
    }

    /// <summary>
    /// Valid only while hasGoldUI is true.
    /// </summary>
    public void RemoveGoldUI() {
        goldUIEntity.Destroy();
    }

    /// <summary>
    /// The property below is named isHasOverlappingNavigationTrackers; it is true when a holder
    /// entity with this flag exists.
    /// </summary>
    public GUIEntity hasOverlappingNavigationTrackersEntity { get { return GetGroup(GUIMatcher.HasOverlappingNavigationTrackers).GetSingleEntity(); } }

    public bool isHasOverlappingNavigationTrackers {
        get { return hasOverlappingNavigationTrackersEntity != null; }
        set {
            var entity = hasOverlappingNavigationTrackersEntity;
            // Only a change of state creates or destroys the holder entity.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isHasOverlappingNavigationTrackers = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    public GUIEntity healthBarCanvasEntity { get { return GetGroup(GUIMatcher.HealthBarCanvas).GetSingleEntity(); } }

    public bool isHealthBarCanvas {
        get { return healthBarCanvasEntity != null; }
        set {
            var entity = healthBarCanvasEntity;
            // Assigning the current state is a no-op, so repeated assignments never stack
            // entities.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isHealthBarCanvas = true;
                } else {
                    // Clearing destroys the holder entity that was created when the flag was set.
                    entity.Destroy();
                }
            }
        }
    }

    public GUIEntity infinityTowerProgressPanelEntity { get { return GetGroup(GUIMatcher.InfinityTowerProgressPanel).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered infinity tower progress panel.
    /// </summary>
    public InfinityTowerProgressPanelComponent infinityTowerProgressPanel { get { return infinityTowerProgressPanelEntity.infinityTowerProgressPanel; } }

    public bool hasInfinityTowerProgressPanel { get { return infinityTowerProgressPanelEntity != null; } }

    /// <summary>
    /// A duplicate registration throws; ReplaceInfinityTowerProgressPanel overwrites instead.
    /// </summary>
    public GUIEntity SetInfinityTowerProgressPanel(InfinityTowerProgressPanel newValue) {
        if (hasInfinityTowerProgressPanel) {
            throw new Entitas.EntitasException("Could not set InfinityTowerProgressPanel!\n" + this + " already has an entity with InfinityTowerProgressPanelComponent!",
                "You should check if the context already has a infinityTowerProgressPanelEntity before setting it or use context.ReplaceInfinityTowerProgressPanel().");
        }
        var entity = CreateEntity();
        entity.AddInfinityTowerProgressPanel(newValue);
        return entity;
    }

    public void ReplaceInfinityTowerProgressPanel(InfinityTowerProgressPanel newValue) {
        var entity = infinityTowerProgressPanelEntity;
        if (entity == null) {
            entity = SetInfinityTowerProgressPanel(newValue);
        } else {
            entity.ReplaceInfinityTowerProgressPanel(newValue);
        }
    }

    /// <summary>
    /// Requires hasInfinityTowerProgressPanel.
    /// </summary>
    public void RemoveInfinityTowerProgressPanel() {
        infinityTowerProgressPanelEntity.Destroy();
    }

    public GUIEntity instanceTitlePanelEntity { get { return GetGroup(GUIMatcher.InstanceTitlePanel).GetSingleEntity(); } }

    /// <summary>
    /// A null holder makes this throw; check hasInstanceTitlePanel.
    /// </summary>
    public InstanceTitlePanelComponent instanceTitlePanel { get { return instanceTitlePanelEntity.instanceTitlePanel; } }

    public bool hasInstanceTitlePanel { get { return instanceTitlePanelEntity != null; } }

    /// <summary>
    /// Instance and chest title panels are separate components, each with its own uniqueness check.
    /// </summary>
    public GUIEntity SetInstanceTitlePanel(InstanceTitlePanel newValue) {
        if (hasInstanceTitlePanel) {
            throw new Entitas.EntitasException("Could not set InstanceTitlePanel!\n" + this + " already has an entity with InstanceTitlePanelComponent!",
                "You should check if the context already has a instanceTitlePanelEntity before setting it or use context.ReplaceInstanceTitlePanel().");
        }
        var entity = CreateEntity();
        entity.AddInstanceTitlePanel(newValue);
        return entity;
    }

    public void ReplaceInstanceTitlePanel(InstanceTitlePanel newValue) {
        var entity = instanceTitlePanelEntity;
        if (entity == null) {
            entity = SetInstanceTitlePanel(newValue);
        } else {
            entity.ReplaceInstanceTitlePanel(newValue);
        }
    }

    /// <summary>
    /// Throws when no instance title panel is registered.
    /// </summary>
    public void RemoveInstanceTitlePanel() {
        instanceTitlePanelEntity.Destroy();
    }

    public GUIEntity inventoryPanelEntity { get { return GetGroup(GUIMatcher.InventoryPanel).GetSingleEntity(); } }

    /// <summary>
    /// Throws when no inventory panel is registered.
    /// </summary>
    public InventoryPanelComponent inventoryPanel { get { return inventoryPanelEntity.inventoryPanel; } }

    public bool hasInventoryPanel { get { return inventoryPanelEntity != null; } }

    /// <summary>
    /// Takes a UIInventoryPanel; a second registration throws.
    /// </summary>
    public GUIEntity SetInventoryPanel(UIInventoryPanel newValue) {
        if (hasInventoryPanel) {
            throw new Entitas.EntitasException("Could not set InventoryPanel!\n" + this + " already has an entity with InventoryPanelComponent!",
                "You should check if the context already has a inventoryPanelEntity before setting it or use context.ReplaceInventoryPanel().");
        }
        var entity = CreateEntity();
        entity.AddInventoryPanel(newValue);
        return entity;
    }

    public void ReplaceInventoryPanel(UIInventoryPanel newValue) {
        var entity = inventoryPanelEntity;
        if (entity == null) {
            entity = SetInventoryPanel(newValue);
        } else {
            entity.ReplaceInventoryPanel(newValue);
        }
    }

    /// <summary>
    /// Needs hasInventoryPanel.
    /// </summary>
    public void RemoveInventoryPanel() {
        inventoryPanelEntity.Destroy();
    }

    public GUIEntity inventoryPickupUIControllerEntity { get { return GetGroup(GUIMatcher.InventoryPickupUIController).GetSingleEntity(); } }

    /// <summary>
    /// Guard with hasInventoryPickupUIController.
    /// </summary>
    public ProjectStar.InventoryPickupUIControllerComponent inventoryPickupUIController { get { return inventoryPickupUIControllerEntity.inventoryPickupUIController; } }

    public bool hasInventoryPickupUIController { get { return inventoryPickupUIControllerEntity != null; } }

    /// <summary>
    /// Only one pickup controller may be registered in the context.
    /// </summary>
    public GUIEntity SetInventoryPickupUIController(InventoryPickupUIController newValue) {
        if (hasInventoryPickupUIController) {
            throw new Entitas.EntitasException("Could not set InventoryPickupUIController!\n" + this + " already has an entity with InventoryPickupUIControllerComponent!",
                "You should check if the context already has a inventoryPickupUIControllerEntity before setting it or use context.ReplaceInventoryPickupUIController().");
        }
        var entity = CreateEntity();
        entity.AddInventoryPickupUIController(newValue);
        return entity;
    }

    public void ReplaceInventoryPickupUIController(InventoryPickupUIController newValue) {
        var entity = inventoryPickupUIControllerEntity;
        if (entity == null) {
            entity = SetInventoryPickupUIController(newValue);
        } else {
            entity.ReplaceInventoryPickupUIController(newValue);
        }
    }

    /// <summary>
    /// Throws if the pickup controller is absent.
    /// </summary>
    public void RemoveInventoryPickupUIController() {
        inventoryPickupUIControllerEntity.Destroy();
    }

    public GUIEntity inventoryUserEntity { get { return GetGroup(GUIMatcher.InventoryUser).GetSingleEntity(); } }

    /// <summary>
    /// Throws when no inventory user is recorded.
    /// </summary>
    public ProjectStar.InventoryUserComponent inventoryUser { get { return inventoryUserEntity.inventoryUser; } }

    public bool hasInventoryUser { get { return inventoryUserEntity != null; } }

    /// <summary>
    /// Stores one player ID for the whole context, so only one inventory user can be recorded at a
    /// time. A second Set throws, even for a different ID.
    /// </summary>
    public GUIEntity SetInventoryUser(int newPlayerID) {
        if (hasInventoryUser) {
            throw new Entitas.EntitasException("Could not set InventoryUser!\n" + this + " already has an entity with InventoryUserComponent!",
                "You should check if the context already has a inventoryUserEntity before setting it or use context.ReplaceInventoryUser().");
        }
        var entity = CreateEntity();
        entity.AddInventoryUser(newPlayerID);
        return entity;
    }

    /// <summary>
    /// Switches the recorded user to newPlayerID, creating the holder first if no user is recorded.
    /// </summary>
    public void ReplaceInventoryUser(int newPlayerID) {
        var entity = inventoryUserEntity;
        if (entity == null) {
            entity = SetInventoryUser(newPlayerID);
        } else {
            entity.ReplaceInventoryUser(newPlayerID);
        }
    }

    /// <summary>
    /// Clearing with no user recorded throws.
    /// </summary>
    public void RemoveInventoryUser() {
        inventoryUserEntity.Destroy();
    }

    public GUIEntity languagePanelEntity { get { return GetGroup(GUIMatcher.LanguagePanel).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered language panel.
    /// </summary>
    public ProjectStar.LanguagePanelComponent languagePanel { get { return languagePanelEntity.languagePanel; } }

    public bool hasLanguagePanel { get { return languagePanelEntity != null; } }

    /// <summary>
    /// Uses the same LanguageControllerPanel type as SetCreditsPanel but a separate component and
    /// holder, so the two can point at different panels.
    /// </summary>
    public GUIEntity SetLanguagePanel(LanguageControllerPanel newValue) {
        if (hasLanguagePanel) {
            throw new Entitas.EntitasException("Could not set LanguagePanel!\n" + this + " already has an entity with LanguagePanelComponent!",
                "You should check if the context already has a languagePanelEntity before setting it or use context.ReplaceLanguagePanel().");
        }
        var entity = CreateEntity();
        entity.AddLanguagePanel(newValue);
        return entity;
    }

    public void ReplaceLanguagePanel(LanguageControllerPanel newValue) {
        var entity = languagePanelEntity;
        if (entity == null) {
            entity = SetLanguagePanel(newValue);
        } else {
            entity.ReplaceLanguagePanel(newValue);
        }
    }

    /// <summary>
    /// Requires hasLanguagePanel and leaves the credits panel unaffected.
    /// </summary>
    public void RemoveLanguagePanel() {
        languagePanelEntity.Destroy();
    }

    public GUIEntity lastSelectedUIButtonInfoEntity { get { return GetGroup(GUIMatcher.LastSelectedUIButtonInfo).GetSingleEntity(); } }

    /// <summary>
    /// Throws when nothing has been recorded yet.
    /// </summary>
    public ProjectStar.LastSelectedUIButtonInfoComponent lastSelectedUIButtonInfo { get { return lastSelectedUIButtonInfoEntity.lastSelectedUIButtonInfo; } }

    public bool hasLastSelectedUIButtonInfo { get { return lastSelectedUIButtonInfoEntity != null; } }

    /// <summary>
    /// Records the player ID and the button as one pair in a single entity for the whole context. A
    /// second Set throws, even for a different player.
    /// </summary>
    public GUIEntity SetLastSelectedUIButtonInfo(int newPlayerID, UIButton newValue) {
        if (hasLastSelectedUIButtonInfo) {
            throw new Entitas.EntitasException("Could not set LastSelectedUIButtonInfo!\n" + this + " already has an entity with LastSelectedUIButtonInfoComponent!",
                "You should check if the context already has a lastSelectedUIButtonInfoEntity before setting it or use context.ReplaceLastSelectedUIButtonInfo().");
        }
        var entity = CreateEntity();
        entity.AddLastSelectedUIButtonInfo(newPlayerID, newValue);
        return entity;
    }

    /// <summary>
    /// Overwrites player ID and button together, so changing only the button still needs the
    /// current player ID passed again.
    /// </summary>
    public void ReplaceLastSelectedUIButtonInfo(int newPlayerID, UIButton newValue) {
        var entity = lastSelectedUIButtonInfoEntity;
        if (entity == null) {
            entity = SetLastSelectedUIButtonInfo(newPlayerID, newValue);
        } else {
            entity.ReplaceLastSelectedUIButtonInfo(newPlayerID, newValue);
        }
    }

    /// <summary>
    /// Requires hasLastSelectedUIButtonInfo.
    /// </summary>
    public void RemoveLastSelectedUIButtonInfo() {
        lastSelectedUIButtonInfoEntity.Destroy();
    }

    public GUIEntity levelUpPanelEntity { get { return GetGroup(GUIMatcher.LevelUpPanel).GetSingleEntity(); } }

    /// <summary>
    /// Requires a registered level up panel.
    /// </summary>
    public LevelUpPanelComponent levelUpPanel { get { return levelUpPanelEntity.levelUpPanel; } }

    public bool hasLevelUpPanel { get { return levelUpPanelEntity != null; } }

    /// <summary>
    /// Refuses a second level up panel.
    /// </summary>
    public GUIEntity SetLevelUpPanel(LevelUpPanel newValue) {
        if (hasLevelUpPanel) {
            throw new Entitas.EntitasException("Could not set LevelUpPanel!\n" + this + " already has an entity with LevelUpPanelComponent!",
                "You should check if the context already has a levelUpPanelEntity before setting it or use context.ReplaceLevelUpPanel().");
        }
        var entity = CreateEntity();
        entity.AddLevelUpPanel(newValue);
        return entity;
    }

    public void ReplaceLevelUpPanel(LevelUpPanel newValue) {
        var entity = levelUpPanelEntity;
        if (entity == null) {
            entity = SetLevelUpPanel(newValue);
        } else {
            entity.ReplaceLevelUpPanel(newValue);
        }
    }

    /// <summary>
    /// Throws when the level up panel is absent.
    /// </summary>
    public void RemoveLevelUpPanel() {
        levelUpPanelEntity.Destroy();
    }

    public GUIEntity mapIconCanvasEntity { get { return GetGroup(GUIMatcher.MapIconCanvas).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered map icon canvas.
    /// </summary>
    public ProjectStar.MapIconCanvasComponent mapIconCanvas { get { return mapIconCanvasEntity.mapIconCanvas; } }

    public bool hasMapIconCanvas { get { return mapIconCanvasEntity != null; } }

    /// <summary>
    /// Canvas and scaler are stored together on one component, so both must be supplied on every
    /// Set and Replace. There is no way here to change only the scaler.
    /// </summary>
    public GUIEntity SetMapIconCanvas(Canvas newCanvas, CanvasScaler newCanvasScaler) {
        if (hasMapIconCanvas) {
            throw new Entitas.EntitasException("Could not set MapIconCanvas!\n" + this + " already has an entity with MapIconCanvasComponent!",
                "You should check if the context already has a mapIconCanvasEntity before setting it or use context.ReplaceMapIconCanvas().");
        }
        var entity = CreateEntity();
        entity.AddMapIconCanvas(newCanvas, newCanvasScaler);
        return entity;
    }

    /// <summary>
    /// Replaces canvas and scaler as a pair. Passing the current canvas again keeps it while the
    /// scaler changes.
    /// </summary>
    public void ReplaceMapIconCanvas(Canvas newCanvas, CanvasScaler newCanvasScaler) {
        var entity = mapIconCanvasEntity;
        if (entity == null) {
            entity = SetMapIconCanvas(newCanvas, newCanvasScaler);
        } else {
            entity.ReplaceMapIconCanvas(newCanvas, newCanvasScaler);
        }
    }

    /// <summary>
    /// Requires hasMapIconCanvas.
    /// </summary>
    public void RemoveMapIconCanvas() {
        mapIconCanvasEntity.Destroy();
    }

    public GUIEntity mapInteractionControllerDetectedEntity { get { return GetGroup(GUIMatcher.MapInteractionControllerDetected).GetSingleEntity(); } }

    public bool isMapInteractionControllerDetected {
        get { return mapInteractionControllerDetectedEntity != null; }
        set {
            var entity = mapInteractionControllerDetectedEntity;
            // Assigning the current value leaves the holder entity as it is.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isMapInteractionControllerDetected = true;
                } else {
                    // Clearing destroys the detection holder entity.
                    entity.Destroy();
                }
            }
        }
    }

    public GUIEntity mapInteractionModeEntity { get { return GetGroup(GUIMatcher.MapInteractionMode).GetSingleEntity(); } }

    /// <summary>
    /// Throws when no interaction mode is recorded.
    /// </summary>
    public ProjectStar.MapInteractionModeComponent mapInteractionMode { get { return mapInteractionModeEntity.mapInteractionMode; } }

    public bool hasMapInteractionMode { get { return mapInteractionModeEntity != null; } }

    /// <summary>
    /// Only one map interaction mode is held, and setting another while one exists throws.
    /// </summary>
    public GUIEntity SetMapInteractionMode(MapInteractionMode newValue) {
        if (hasMapInteractionMode) {
            throw new Entitas.EntitasException("Could not set MapInteractionMode!\n" + this + " already has an entity with MapInteractionModeComponent!",
                "You should check if the context already has a mapInteractionModeEntity before setting it or use context.ReplaceMapInteractionMode().");
        }
        var entity = CreateEntity();
        entity.AddMapInteractionMode(newValue);
        return entity;
    }

    /// <summary>
    /// Switches the current mode in place, or records the first one.
    /// </summary>
    public void ReplaceMapInteractionMode(MapInteractionMode newValue) {
        var entity = mapInteractionModeEntity;
        if (entity == null) {
            entity = SetMapInteractionMode(newValue);
        } else {
            entity.ReplaceMapInteractionMode(newValue);
        }
    }

    /// <summary>
    /// Clearing the mode with none recorded throws.
    /// </summary>
    public void RemoveMapInteractionMode() {
        mapInteractionModeEntity.Destroy();
    }

    public GUIEntity mapMarkerWorldScreenEdgeIndicatorEntity { get { return GetGroup(GUIMatcher.MapMarkerWorldScreenEdgeIndicator).GetSingleEntity(); } }

    /// <summary>
    /// Throws when no edge indicator is registered.
    /// </summary>
    public MapMarkerWorldScreenEdgeIndicatorComponent mapMarkerWorldScreenEdgeIndicator { get { return mapMarkerWorldScreenEdgeIndicatorEntity.mapMarkerWorldScreenEdgeIndicator; } }

    public bool hasMapMarkerWorldScreenEdgeIndicator { get { return mapMarkerWorldScreenEdgeIndicatorEntity != null; } }

    /// <summary>
    /// Takes a MapScreenEdgeIndicator; a duplicate registration throws.
    /// </summary>
    public GUIEntity SetMapMarkerWorldScreenEdgeIndicator(MapScreenEdgeIndicator newValue) {
        if (hasMapMarkerWorldScreenEdgeIndicator) {
            throw new Entitas.EntitasException("Could not set MapMarkerWorldScreenEdgeIndicator!\n" + this + " already has an entity with MapMarkerWorldScreenEdgeIndicatorComponent!",
                "You should check if the context already has a mapMarkerWorldScreenEdgeIndicatorEntity before setting it or use context.ReplaceMapMarkerWorldScreenEdgeIndicator().");
        }
        var entity = CreateEntity();
        entity.AddMapMarkerWorldScreenEdgeIndicator(newValue);
        return entity;
    }

    public void ReplaceMapMarkerWorldScreenEdgeIndicator(MapScreenEdgeIndicator newValue) {
        var entity = mapMarkerWorldScreenEdgeIndicatorEntity;
        if (entity == null) {
            entity = SetMapMarkerWorldScreenEdgeIndicator(newValue);
        } else {
            entity.ReplaceMapMarkerWorldScreenEdgeIndicator(newValue);
        }
    }

    /// <summary>
    /// Requires hasMapMarkerWorldScreenEdgeIndicator.
    /// </summary>
    public void RemoveMapMarkerWorldScreenEdgeIndicator() {
        mapMarkerWorldScreenEdgeIndicatorEntity.Destroy();
    }

    public GUIEntity mapPanelEntity { get { return GetGroup(GUIMatcher.MapPanel).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered map panel.
    /// </summary>
    public ProjectStar.MapPanelComponent mapPanel { get { return mapPanelEntity.mapPanel; } }

    public bool hasMapPanel { get { return mapPanelEntity != null; } }

    /// <summary>
    /// Refuses a second map panel.
    /// </summary>
    public GUIEntity SetMapPanel(MapPanel newValue) {
        if (hasMapPanel) {
            throw new Entitas.EntitasException("Could not set MapPanel!\n" + this + " already has an entity with MapPanelComponent!",
                "You should check if the context already has a mapPanelEntity before setting it or use context.ReplaceMapPanel().");
        }
        var entity = CreateEntity();
        entity.AddMapPanel(newValue);
        return entity;
    }

    public void ReplaceMapPanel(MapPanel newValue) {
        var entity = mapPanelEntity;
        if (entity == null) {
            entity = SetMapPanel(newValue);
        } else {
            entity.ReplaceMapPanel(newValue);
        }
    }

    /// <summary>
    /// Requires hasMapPanel.
    /// </summary>
    public void RemoveMapPanel() {
        mapPanelEntity.Destroy();
    }

    public GUIEntity mapPanelInteractableFocusZoneTouchActiveEntity { get { return GetGroup(GUIMatcher.MapPanelInteractableFocusZoneTouchActive).GetSingleEntity(); } }

    public bool isMapPanelInteractableFocusZoneTouchActive {
        get { return mapPanelInteractableFocusZoneTouchActiveEntity != null; }
        set {
            var entity = mapPanelInteractableFocusZoneTouchActiveEntity;
            // The flag changes only on a transition, and redundant assignments are ignored.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isMapPanelInteractableFocusZoneTouchActive = true;
                } else {
                    // Clearing the touch-active flag destroys its holder entity.
                    entity.Destroy();
                }
            }
        }
    }

    public GUIEntity mapUICenterCrosshairEntity { get { return GetGroup(GUIMatcher.MapUICenterCrosshair).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered crosshair.
    /// </summary>
    public ProjectStar.MapUICenterCrosshairComponent mapUICenterCrosshair { get { return mapUICenterCrosshairEntity.mapUICenterCrosshair; } }

    public bool hasMapUICenterCrosshair { get { return mapUICenterCrosshairEntity != null; } }

    /// <summary>
    /// Refuses a second crosshair.
    /// </summary>
    public GUIEntity SetMapUICenterCrosshair(MapUICenterCrosshair newValue) {
        if (hasMapUICenterCrosshair) {
            throw new Entitas.EntitasException("Could not set MapUICenterCrosshair!\n" + this + " already has an entity with MapUICenterCrosshairComponent!",
                "You should check if the context already has a mapUICenterCrosshairEntity before setting it or use context.ReplaceMapUICenterCrosshair().");
        }
        var entity = CreateEntity();
        entity.AddMapUICenterCrosshair(newValue);
        return entity;
    }

    public void ReplaceMapUICenterCrosshair(MapUICenterCrosshair newValue) {
        var entity = mapUICenterCrosshairEntity;
        if (entity == null) {
            entity = SetMapUICenterCrosshair(newValue);
        } else {
            entity.ReplaceMapUICenterCrosshair(newValue);
        }
    }

    /// <summary>
    /// Requires hasMapUICenterCrosshair.
    /// </summary>
    public void RemoveMapUICenterCrosshair() {
        mapUICenterCrosshairEntity.Destroy();
    }

    public GUIEntity mapUIRestoringConfinerEntity { get { return GetGroup(GUIMatcher.MapUIRestoringConfiner).GetSingleEntity(); } }

    public bool isMapUIRestoringConfiner {
        get { return mapUIRestoringConfinerEntity != null; }
        set {
            var entity = mapUIRestoringConfinerEntity;
            // Only a transition creates or destroys the restoring confiner holder.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isMapUIRestoringConfiner = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    public GUIEntity messagePanelEntity { get { return GetGroup(GUIMatcher.MessagePanel).GetSingleEntity(); } }

    /// <summary>
    /// Throws when no message panel is registered.
    /// </summary>
    public MessagePanelComponent messagePanel { get { return messagePanelEntity.messagePanel; } }

    public bool hasMessagePanel { get { return messagePanelEntity != null; } }

    /// <summary>
    /// The message panel and the system message panel are separate components, each with one
    /// holder.
    /// </summary>
    public GUIEntity SetMessagePanel(MessagePanel newValue) {
        if (hasMessagePanel) {
            throw new Entitas.EntitasException("Could not set MessagePanel!\n" + this + " already has an entity with MessagePanelComponent!",
                "You should check if the context already has a messagePanelEntity before setting it or use context.ReplaceMessagePanel().");
        }
        var entity = CreateEntity();
        entity.AddMessagePanel(newValue);
        return entity;
    }

    public void ReplaceMessagePanel(MessagePanel newValue) {
        var entity = messagePanelEntity;
        if (entity == null) {
            entity = SetMessagePanel(newValue);
        } else {
            entity.ReplaceMessagePanel(newValue);
        }
    }

    /// <summary>
    /// Requires hasMessagePanel.
    /// </summary>
    public void RemoveMessagePanel() {
        messagePanelEntity.Destroy();
    }

    public GUIEntity messagePanelPromptPlayersConnectionStateEntity { get { return GetGroup(GUIMatcher.MessagePanelPromptPlayersConnectionState).GetSingleEntity(); } }

    /// <summary>
    /// Throws when no connection state prompt is registered.
    /// </summary>
    public ProjectStar.MessagePanelPromptPlayersConnectionStateComponent messagePanelPromptPlayersConnectionState { get { return messagePanelPromptPlayersConnectionStateEntity.messagePanelPromptPlayersConnectionState; } }

    public bool hasMessagePanelPromptPlayersConnectionState { get { return messagePanelPromptPlayersConnectionStateEntity != null; } }

    /// <summary>
    /// Refuses a second connection state prompt.
    /// </summary>
    public GUIEntity SetMessagePanelPromptPlayersConnectionState(MessagePanelPromptPlayersConnectionState newValue) {
        if (hasMessagePanelPromptPlayersConnectionState) {
            throw new Entitas.EntitasException("Could not set MessagePanelPromptPlayersConnectionState!\n" + this + " already has an entity with MessagePanelPromptPlayersConnectionStateComponent!",
                "You should check if the context already has a messagePanelPromptPlayersConnectionStateEntity before setting it or use context.ReplaceMessagePanelPromptPlayersConnectionState().");
        }
        var entity = CreateEntity();
        entity.AddMessagePanelPromptPlayersConnectionState(newValue);
        return entity;
    }

    public void ReplaceMessagePanelPromptPlayersConnectionState(MessagePanelPromptPlayersConnectionState newValue) {
        var entity = messagePanelPromptPlayersConnectionStateEntity;
        if (entity == null) {
            entity = SetMessagePanelPromptPlayersConnectionState(newValue);
        } else {
            entity.ReplaceMessagePanelPromptPlayersConnectionState(newValue);
        }
    }

    /// <summary>
    /// Requires hasMessagePanelPromptPlayersConnectionState.
    /// </summary>
    public void RemoveMessagePanelPromptPlayersConnectionState() {
        messagePanelPromptPlayersConnectionStateEntity.Destroy();
    }

    public GUIEntity mouseSelectedUIButtonEntity { get { return GetGroup(GUIMatcher.MouseSelectedUIButton).GetSingleEntity(); } }

    /// <summary>
    /// Throws when no button is recorded as mouse selected.
    /// </summary>
    public MouseSelectedUIButtonComponent mouseSelectedUIButton { get { return mouseSelectedUIButtonEntity.mouseSelectedUIButton; } }

    public bool hasMouseSelectedUIButton { get { return mouseSelectedUIButtonEntity != null; } }

    /// <summary>
    /// Records one mouse-selected button for the whole context; a second Set throws.
    /// </summary>
    public GUIEntity SetMouseSelectedUIButton(UIButton newValue) {
        if (hasMouseSelectedUIButton) {
            throw new Entitas.EntitasException("Could not set MouseSelectedUIButton!\n" + this + " already has an entity with MouseSelectedUIButtonComponent!",
                "You should check if the context already has a mouseSelectedUIButtonEntity before setting it or use context.ReplaceMouseSelectedUIButton().");
        }
        var entity = CreateEntity();
        entity.AddMouseSelectedUIButton(newValue);
        return entity;
    }

    /// <summary>
    /// Moves the mouse selection to newValue, or records it when none exists.
    /// </summary>
    public void ReplaceMouseSelectedUIButton(UIButton newValue) {
        var entity = mouseSelectedUIButtonEntity;
        if (entity == null) {
            entity = SetMouseSelectedUIButton(newValue);
        } else {
            entity.ReplaceMouseSelectedUIButton(newValue);
        }
    }

    /// <summary>
    /// Clearing with nothing selected throws.
    /// </summary>
    public void RemoveMouseSelectedUIButton() {
        mouseSelectedUIButtonEntity.Destroy();
    }

    public GUIEntity optionsPanelEntity { get { return GetGroup(GUIMatcher.OptionsPanel).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered options panel.
    /// </summary>
    public OptionsPanelComponent optionsPanel { get { return optionsPanelEntity.optionsPanel; } }

    public bool hasOptionsPanel { get { return optionsPanelEntity != null; } }

    /// <summary>
    /// Takes an OptionsControllerPanel; a second registration throws.
    /// </summary>
    public GUIEntity SetOptionsPanel(OptionsControllerPanel newValue) {
        if (hasOptionsPanel) {
            throw new Entitas.EntitasException("Could not set OptionsPanel!\n" + this + " already has an entity with OptionsPanelComponent!",
                "You should check if the context already has a optionsPanelEntity before setting it or use context.ReplaceOptionsPanel().");
        }
        var entity = CreateEntity();
        entity.AddOptionsPanel(newValue);
        return entity;
    }

    public void ReplaceOptionsPanel(OptionsControllerPanel newValue) {
        var entity = optionsPanelEntity;
        if (entity == null) {
            entity = SetOptionsPanel(newValue);
        } else {
            entity.ReplaceOptionsPanel(newValue);
        }
    }

    /// <summary>
    /// Requires hasOptionsPanel.
    /// </summary>
    public void RemoveOptionsPanel() {
        optionsPanelEntity.Destroy();
    }

    public GUIEntity playerHUDEntity { get { return GetGroup(GUIMatcher.PlayerHUD).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered player HUD.
    /// </summary>
    public PlayerHUDComponent playerHUD { get { return playerHUDEntity.playerHUD; } }

    public bool hasPlayerHUD { get { return playerHUDEntity != null; } }

    /// <summary>
    /// Allows one player HUD per context; a second Set throws.
    /// </summary>
    public GUIEntity SetPlayerHUD(PlayerUICanvasBehaviour newValue) {
        if (hasPlayerHUD) {
            throw new Entitas.EntitasException("Could not set PlayerHUD!\n" + this + " already has an entity with PlayerHUDComponent!",
                "You should check if the context already has a playerHUDEntity before setting it or use context.ReplacePlayerHUD().");
        }
        var entity = CreateEntity();
        entity.AddPlayerHUD(newValue);
        return entity;
    }

    public void ReplacePlayerHUD(PlayerUICanvasBehaviour newValue) {
        var entity = playerHUDEntity;
        if (entity == null) {
            entity = SetPlayerHUD(newValue);
        } else {
            entity.ReplacePlayerHUD(newValue);
        }
    }

    /// <summary>
    /// Requires hasPlayerHUD.
    /// </summary>
    public void RemovePlayerHUD() {
        playerHUDEntity.Destroy();
    }

    public GUIEntity playerPromptHUDEntity { get { return GetGroup(GUIMatcher.PlayerPromptHUD).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered prompt HUD.
    /// </summary>
    public PlayerPromptHUDComponent playerPromptHUD { get { return playerPromptHUDEntity.playerPromptHUD; } }

    public bool hasPlayerPromptHUD { get { return playerPromptHUDEntity != null; } }

    /// <summary>
    /// Separate from the player HUD, with its own single holder.
    /// </summary>
    public GUIEntity SetPlayerPromptHUD(PlayerPromptHUD newValue) {
        if (hasPlayerPromptHUD) {
            throw new Entitas.EntitasException("Could not set PlayerPromptHUD!\n" + this + " already has an entity with PlayerPromptHUDComponent!",
                "You should check if the context already has a playerPromptHUDEntity before setting it or use context.ReplacePlayerPromptHUD().");
        }
        var entity = CreateEntity();
        entity.AddPlayerPromptHUD(newValue);
        return entity;
    }

    public void ReplacePlayerPromptHUD(PlayerPromptHUD newValue) {
        var entity = playerPromptHUDEntity;
        if (entity == null) {
            entity = SetPlayerPromptHUD(newValue);
        } else {
            entity.ReplacePlayerPromptHUD(newValue);
        }
    }

    /// <summary>
    /// Requires hasPlayerPromptHUD.
    /// </summary>
    public void RemovePlayerPromptHUD() {
        playerPromptHUDEntity.Destroy();
    }

    public GUIEntity playerShipHealthUIEntity { get { return GetGroup(GUIMatcher.PlayerShipHealthUI).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered ship health UI.
    /// </summary>
    public PlayerShipHealthUIComponent playerShipHealthUI { get { return playerShipHealthUIEntity.playerShipHealthUI; } }

    public bool hasPlayerShipHealthUI { get { return playerShipHealthUIEntity != null; } }

    /// <summary>
    /// Refuses a second ship health UI.
    /// </summary>
    public GUIEntity SetPlayerShipHealthUI(PlayerShipHealthUIBehaviour newValue) {
        if (hasPlayerShipHealthUI) {
            throw new Entitas.EntitasException("Could not set PlayerShipHealthUI!\n" + this + " already has an entity with PlayerShipHealthUIComponent!",
                "You should check if the context already has a playerShipHealthUIEntity before setting it or use context.ReplacePlayerShipHealthUI().");
        }
        var entity = CreateEntity();
        entity.AddPlayerShipHealthUI(newValue);
        return entity;
    }

    public void ReplacePlayerShipHealthUI(PlayerShipHealthUIBehaviour newValue) {
        var entity = playerShipHealthUIEntity;
        if (entity == null) {
            entity = SetPlayerShipHealthUI(newValue);
        } else {
            entity.ReplacePlayerShipHealthUI(newValue);
        }
    }

    /// <summary>
    /// Requires hasPlayerShipHealthUI.
    /// </summary>
    public void RemovePlayerShipHealthUI() {
        playerShipHealthUIEntity.Destroy();
    }

    public GUIEntity questCompletePanelEntity { get { return GetGroup(GUIMatcher.QuestCompletePanel).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered quest complete panel.
    /// </summary>
    public QuestCompletePanelComponent questCompletePanel { get { return questCompletePanelEntity.questCompletePanel; } }

    public bool hasQuestCompletePanel { get { return questCompletePanelEntity != null; } }

    /// <summary>
    /// Refuses a second quest complete panel.
    /// </summary>
    public GUIEntity SetQuestCompletePanel(QuestCompletePanel newValue) {
        if (hasQuestCompletePanel) {
            throw new Entitas.EntitasException("Could not set QuestCompletePanel!\n" + this + " already has an entity with QuestCompletePanelComponent!",
                "You should check if the context already has a questCompletePanelEntity before setting it or use context.ReplaceQuestCompletePanel().");
        }
        var entity = CreateEntity();
        entity.AddQuestCompletePanel(newValue);
        return entity;
    }

    public void ReplaceQuestCompletePanel(QuestCompletePanel newValue) {
        var entity = questCompletePanelEntity;
        if (entity == null) {
            entity = SetQuestCompletePanel(newValue);
        } else {
            entity.ReplaceQuestCompletePanel(newValue);
        }
    }

    /// <summary>
    /// Requires hasQuestCompletePanel.
    /// </summary>
    public void RemoveQuestCompletePanel() {
        questCompletePanelEntity.Destroy();
    }

    public GUIEntity questItemAwardPanelEntity { get { return GetGroup(GUIMatcher.QuestItemAwardPanel).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered quest item award panel.
    /// </summary>
    public QuestItemAwardPanelComponent questItemAwardPanel { get { return questItemAwardPanelEntity.questItemAwardPanel; } }

    public bool hasQuestItemAwardPanel { get { return questItemAwardPanelEntity != null; } }

    /// <summary>
    /// Distinct from the equipment award panel, and each has its own uniqueness check.
    /// </summary>
    public GUIEntity SetQuestItemAwardPanel(QuestItemAwardPanel newValue) {
        if (hasQuestItemAwardPanel) {
            throw new Entitas.EntitasException("Could not set QuestItemAwardPanel!\n" + this + " already has an entity with QuestItemAwardPanelComponent!",
                "You should check if the context already has a questItemAwardPanelEntity before setting it or use context.ReplaceQuestItemAwardPanel().");
        }
        var entity = CreateEntity();
        entity.AddQuestItemAwardPanel(newValue);
        return entity;
    }

    public void ReplaceQuestItemAwardPanel(QuestItemAwardPanel newValue) {
        var entity = questItemAwardPanelEntity;
        if (entity == null) {
            entity = SetQuestItemAwardPanel(newValue);
        } else {
            entity.ReplaceQuestItemAwardPanel(newValue);
        }
    }

    /// <summary>
    /// Requires hasQuestItemAwardPanel.
    /// </summary>
    public void RemoveQuestItemAwardPanel() {
        questItemAwardPanelEntity.Destroy();
    }

    public GUIEntity questTitlePanelEntity { get { return GetGroup(GUIMatcher.QuestTitlePanel).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered quest title panel.
    /// </summary>
    public QuestTitlePanelComponent questTitlePanel { get { return questTitlePanelEntity.questTitlePanel; } }

    public bool hasQuestTitlePanel { get { return questTitlePanelEntity != null; } }

    /// <summary>
    /// Refuses a second quest title panel.
    /// </summary>
    public GUIEntity SetQuestTitlePanel(QuestTitlePanel newValue) {
        if (hasQuestTitlePanel) {
            throw new Entitas.EntitasException("Could not set QuestTitlePanel!\n" + this + " already has an entity with QuestTitlePanelComponent!",
                "You should check if the context already has a questTitlePanelEntity before setting it or use context.ReplaceQuestTitlePanel().");
        }
        var entity = CreateEntity();
        entity.AddQuestTitlePanel(newValue);
        return entity;
    }

    public void ReplaceQuestTitlePanel(QuestTitlePanel newValue) {
        var entity = questTitlePanelEntity;
        if (entity == null) {
            entity = SetQuestTitlePanel(newValue);
        } else {
            entity.ReplaceQuestTitlePanel(newValue);
        }
    }

    /// <summary>
    /// Requires hasQuestTitlePanel.
    /// </summary>
    public void RemoveQuestTitlePanel() {
        questTitlePanelEntity.Destroy();
    }

    public GUIEntity saveLoadPanelEntity { get { return GetGroup(GUIMatcher.SaveLoadPanel).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered save and load panel.
    /// </summary>
    public SaveLoadPanelComponent saveLoadPanel { get { return saveLoadPanelEntity.saveLoadPanel; } }

    public bool hasSaveLoadPanel { get { return saveLoadPanelEntity != null; } }

    /// <summary>
    /// Refuses a second save and load panel.
    /// </summary>
    public GUIEntity SetSaveLoadPanel(SaveLoadPanel newValue) {
        if (hasSaveLoadPanel) {
            throw new Entitas.EntitasException("Could not set SaveLoadPanel!\n" + this + " already has an entity with SaveLoadPanelComponent!",
                "You should check if the context already has a saveLoadPanelEntity before setting it or use context.ReplaceSaveLoadPanel().");
        }
        var entity = CreateEntity();
        entity.AddSaveLoadPanel(newValue);
        return entity;
    }

    public void ReplaceSaveLoadPanel(SaveLoadPanel newValue) {
        var entity = saveLoadPanelEntity;
        if (entity == null) {
            entity = SetSaveLoadPanel(newValue);
        } else {
            entity.ReplaceSaveLoadPanel(newValue);
        }
    }

    /// <summary>
    /// Requires hasSaveLoadPanel.
    /// </summary>
    public void RemoveSaveLoadPanel() {
        saveLoadPanelEntity.Destroy();
    }

    public GUIEntity saveMigrationMessagePanelEntity { get { return GetGroup(GUIMatcher.SaveMigrationMessagePanel).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered migration message panel.
    /// </summary>
    public SaveMigrationMessagePanelComponent saveMigrationMessagePanel { get { return saveMigrationMessagePanelEntity.saveMigrationMessagePanel; } }

    public bool hasSaveMigrationMessagePanel { get { return saveMigrationMessagePanelEntity != null; } }

    /// <summary>
    /// Separate from the plain message panel, with its own single holder.
    /// </summary>
    public GUIEntity SetSaveMigrationMessagePanel(SaveMigrationMessagePanel newValue) {
        if (hasSaveMigrationMessagePanel) {
            throw new Entitas.EntitasException("Could not set SaveMigrationMessagePanel!\n" + this + " already has an entity with SaveMigrationMessagePanelComponent!",
                "You should check if the context already has a saveMigrationMessagePanelEntity before setting it or use context.ReplaceSaveMigrationMessagePanel().");
        }
        var entity = CreateEntity();
        entity.AddSaveMigrationMessagePanel(newValue);
        return entity;
    }

    public void ReplaceSaveMigrationMessagePanel(SaveMigrationMessagePanel newValue) {
        var entity = saveMigrationMessagePanelEntity;
        if (entity == null) {
            entity = SetSaveMigrationMessagePanel(newValue);
        } else {
            entity.ReplaceSaveMigrationMessagePanel(newValue);
        }
    }

    /// <summary>
    /// Requires hasSaveMigrationMessagePanel.
    /// </summary>
    public void RemoveSaveMigrationMessagePanel() {
        saveMigrationMessagePanelEntity.Destroy();
    }

    public GUIEntity saveNotifierHUDEntity { get { return GetGroup(GUIMatcher.SaveNotifierHUD).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered save notifier.
    /// </summary>
    public SaveNotifierHUDComponent saveNotifierHUD { get { return saveNotifierHUDEntity.saveNotifierHUD; } }

    public bool hasSaveNotifierHUD { get { return saveNotifierHUDEntity != null; } }

    /// <summary>
    /// Refuses a second save notifier behaviour.
    /// </summary>
    public GUIEntity SetSaveNotifierHUD(SaveNotifierHUDBehaviour newValue) {
        if (hasSaveNotifierHUD) {
            throw new Entitas.EntitasException("Could not set SaveNotifierHUD!\n" + this + " already has an entity with SaveNotifierHUDComponent!",
                "You should check if the context already has a saveNotifierHUDEntity before setting it or use context.ReplaceSaveNotifierHUD().");
        }
        var entity = CreateEntity();
        entity.AddSaveNotifierHUD(newValue);
        return entity;
    }

    public void ReplaceSaveNotifierHUD(SaveNotifierHUDBehaviour newValue) {
        var entity = saveNotifierHUDEntity;
        if (entity == null) {
            entity = SetSaveNotifierHUD(newValue);
        } else {
            entity.ReplaceSaveNotifierHUD(newValue);
        }
    }

    /// <summary>
    /// Requires hasSaveNotifierHUD.
    /// </summary>
    public void RemoveSaveNotifierHUD() {
        saveNotifierHUDEntity.Destroy();
    }

    public GUIEntity screenDialogueCanvasEntity { get { return GetGroup(GUIMatcher.ScreenDialogueCanvas).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered screen dialogue canvas.
    /// </summary>
    public ProjectStar.ScreenDialogueCanvasComponent screenDialogueCanvas { get { return screenDialogueCanvasEntity.screenDialogueCanvas; } }

    public bool hasScreenDialogueCanvas { get { return screenDialogueCanvasEntity != null; } }

    /// <summary>
    /// One of several unique slots that hold a plain Canvas. ScreenDialogueCanvas,
    /// UIInventoryPanelCanvas, UIPanelRootCanvas, WorldDialogueCanvas and WorldTextCanvas each keep
    /// their own holder entity, so replacing one leaves the others alone.
    /// </summary>
    public GUIEntity SetScreenDialogueCanvas(Canvas newValue) {
        if (hasScreenDialogueCanvas) {
            throw new Entitas.EntitasException("Could not set ScreenDialogueCanvas!\n" + this + " already has an entity with ScreenDialogueCanvasComponent!",
                "You should check if the context already has a screenDialogueCanvasEntity before setting it or use context.ReplaceScreenDialogueCanvas().");
        }
        var entity = CreateEntity();
        entity.AddScreenDialogueCanvas(newValue);
        return entity;
    }

    public void ReplaceScreenDialogueCanvas(Canvas newValue) {
        var entity = screenDialogueCanvasEntity;
        if (entity == null) {
            entity = SetScreenDialogueCanvas(newValue);
        } else {
            entity.ReplaceScreenDialogueCanvas(newValue);
        }
    }

    /// <summary>
    /// Requires hasScreenDialogueCanvas.
    /// </summary>
    public void RemoveScreenDialogueCanvas() {
        screenDialogueCanvasEntity.Destroy();
    }

    public GUIEntity screenEffectCanvasEntity { get { return GetGroup(GUIMatcher.ScreenEffectCanvas).GetSingleEntity(); } }

    public bool isScreenEffectCanvas {
        get { return screenEffectCanvasEntity != null; }
        set {
            var entity = screenEffectCanvasEntity;
            // Redundant assignments leave the screen effect holder unchanged.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isScreenEffectCanvas = true;
                } else {
                    // Clearing destroys the screen effect holder entity.
                    entity.Destroy();
                }
            }
        }
    }

    public GUIEntity selectionConfirmHeldTickCompleteEventEntity { get { return GetGroup(GUIMatcher.SelectionConfirmHeldTickCompleteEvent).GetSingleEntity(); } }

    /// <summary>
    /// Throws when no tick-complete event is present.
    /// </summary>
    public SelectionConfirmHeldTickCompleteEventComponent selectionConfirmHeldTickCompleteEvent { get { return selectionConfirmHeldTickCompleteEventEntity.selectionConfirmHeldTickCompleteEvent; } }

    public bool hasSelectionConfirmHeldTickCompleteEvent { get { return selectionConfirmHeldTickCompleteEventEntity != null; } }

    /// <summary>
    /// Only one tick-complete event may be present. Set throws while a previous one still exists,
    /// so remove or replace it first.
    /// </summary>
    public GUIEntity SetSelectionConfirmHeldTickCompleteEvent(UIButton newTargetBtn) {
        if (hasSelectionConfirmHeldTickCompleteEvent) {
            throw new Entitas.EntitasException("Could not set SelectionConfirmHeldTickCompleteEvent!\n" + this + " already has an entity with SelectionConfirmHeldTickCompleteEventComponent!",
                "You should check if the context already has a selectionConfirmHeldTickCompleteEventEntity before setting it or use context.ReplaceSelectionConfirmHeldTickCompleteEvent().");
        }
        var entity = CreateEntity();
        entity.AddSelectionConfirmHeldTickCompleteEvent(newTargetBtn);
        return entity;
    }

    /// <summary>
    /// Retargets the present event to newTargetBtn, or creates it when none exists.
    /// </summary>
    public void ReplaceSelectionConfirmHeldTickCompleteEvent(UIButton newTargetBtn) {
        var entity = selectionConfirmHeldTickCompleteEventEntity;
        if (entity == null) {
            entity = SetSelectionConfirmHeldTickCompleteEvent(newTargetBtn);
        } else {
            entity.ReplaceSelectionConfirmHeldTickCompleteEvent(newTargetBtn);
        }
    }

    /// <summary>
    /// Clearing with no event present throws.
    /// </summary>
    public void RemoveSelectionConfirmHeldTickCompleteEvent() {
        selectionConfirmHeldTickCompleteEventEntity.Destroy();
    }

    public GUIEntity shipInteriorPromptEntity { get { return GetGroup(GUIMatcher.ShipInteriorPrompt).GetSingleEntity(); } }

    public bool isShipInteriorPrompt {
        get { return shipInteriorPromptEntity != null; }
        set {
            var entity = shipInteriorPromptEntity;
            // The ship interior prompt holder is only created or destroyed on a change of state.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isShipInteriorPrompt = true;
                } else {
                    // Clearing the prompt destroys its dedicated entity.
                    entity.Destroy();
                }
            }
        }
    }

    public GUIEntity showPlayerShipUIEventEntity { get { return GetGroup(GUIMatcher.ShowPlayerShipUIEvent).GetSingleEntity(); } }

    public bool isShowPlayerShipUIEvent {
        get { return showPlayerShipUIEventEntity != null; }
        set {
            var entity = showPlayerShipUIEventEntity;
            // Raising this event again while its entity exists does nothing, so two raises before
            // it is cleared leave a single entity.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isShowPlayerShipUIEvent = true;
                } else {
                    // Clearing destroys the event entity; with none present the setter does
                    // nothing.
                    entity.Destroy();
                }
            }
        }
    }

    public GUIEntity singlePlayerUIInteractionModeEntity { get { return GetGroup(GUIMatcher.SinglePlayerUIInteractionMode).GetSingleEntity(); } }

    public bool isSinglePlayerUIInteractionMode {
        get { return singlePlayerUIInteractionModeEntity != null; }
        set {
            var entity = singlePlayerUIInteractionModeEntity;
            // A true assignment while the mode is already on adds no entity.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isSinglePlayerUIInteractionMode = true;
                } else {
                    // Turning the mode off destroys its holder entity.
                    entity.Destroy();
                }
            }
        }
    }

    public GUIEntity splashTitleBackgroundEntity { get { return GetGroup(GUIMatcher.SplashTitleBackground).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered title background.
    /// </summary>
    public SplashTitleBackgroundComponent splashTitleBackground { get { return splashTitleBackgroundEntity.splashTitleBackground; } }

    public bool hasSplashTitleBackground { get { return splashTitleBackgroundEntity != null; } }

    /// <summary>
    /// Takes a TitleBackgroundReference; a second Set throws.
    /// </summary>
    public GUIEntity SetSplashTitleBackground(TitleBackgroundReference newValue) {
        if (hasSplashTitleBackground) {
            throw new Entitas.EntitasException("Could not set SplashTitleBackground!\n" + this + " already has an entity with SplashTitleBackgroundComponent!",
                "You should check if the context already has a splashTitleBackgroundEntity before setting it or use context.ReplaceSplashTitleBackground().");
        }
        var entity = CreateEntity();
        entity.AddSplashTitleBackground(newValue);
        return entity;
    }

    public void ReplaceSplashTitleBackground(TitleBackgroundReference newValue) {
        var entity = splashTitleBackgroundEntity;
        if (entity == null) {
            entity = SetSplashTitleBackground(newValue);
        } else {
            entity.ReplaceSplashTitleBackground(newValue);
        }
    }

    /// <summary>
    /// Requires hasSplashTitleBackground.
    /// </summary>
    public void RemoveSplashTitleBackground() {
        splashTitleBackgroundEntity.Destroy();
    }

    public GUIEntity systemMessagePanelEntity { get { return GetGroup(GUIMatcher.SystemMessagePanel).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered system message panel.
    /// </summary>
    public SystemMessagePanelComponent systemMessagePanel { get { return systemMessagePanelEntity.systemMessagePanel; } }

    public bool hasSystemMessagePanel { get { return systemMessagePanelEntity != null; } }

    /// <summary>
    /// Refuses a second system message panel.
    /// </summary>
    public GUIEntity SetSystemMessagePanel(SystemMessagePanel newValue) {
        if (hasSystemMessagePanel) {
            throw new Entitas.EntitasException("Could not set SystemMessagePanel!\n" + this + " already has an entity with SystemMessagePanelComponent!",
                "You should check if the context already has a systemMessagePanelEntity before setting it or use context.ReplaceSystemMessagePanel().");
        }
        var entity = CreateEntity();
        entity.AddSystemMessagePanel(newValue);
        return entity;
    }

    public void ReplaceSystemMessagePanel(SystemMessagePanel newValue) {
        var entity = systemMessagePanelEntity;
        if (entity == null) {
            entity = SetSystemMessagePanel(newValue);
        } else {
            entity.ReplaceSystemMessagePanel(newValue);
        }
    }

    /// <summary>
    /// Requires hasSystemMessagePanel.
    /// </summary>
    public void RemoveSystemMessagePanel() {
        systemMessagePanelEntity.Destroy();
    }

    public GUIEntity toggleInventoryCommandEntity { get { return GetGroup(GUIMatcher.ToggleInventoryCommand).GetSingleEntity(); } }

    /// <summary>
    /// Throws when no toggle command is present.
    /// </summary>
    public ProjectStar.ToggleInventoryCommandComponent toggleInventoryCommand { get { return toggleInventoryCommandEntity.toggleInventoryCommand; } }

    public bool hasToggleInventoryCommand { get { return toggleInventoryCommandEntity != null; } }

    /// <summary>
    /// Player ID and tab type form one command, and only one such command can exist in the context
    /// until it is removed.
    /// </summary>
    public GUIEntity SetToggleInventoryCommand(int newPlayerID, GenericTabType newDirectTypeEntry) {
        if (hasToggleInventoryCommand) {
            throw new Entitas.EntitasException("Could not set ToggleInventoryCommand!\n" + this + " already has an entity with ToggleInventoryCommandComponent!",
                "You should check if the context already has a toggleInventoryCommandEntity before setting it or use context.ReplaceToggleInventoryCommand().");
        }
        var entity = CreateEntity();
        entity.AddToggleInventoryCommand(newPlayerID, newDirectTypeEntry);
        return entity;
    }

    /// <summary>
    /// Overwrites the current command's player and tab together, or creates the command if none
    /// exists.
    /// </summary>
    public void ReplaceToggleInventoryCommand(int newPlayerID, GenericTabType newDirectTypeEntry) {
        var entity = toggleInventoryCommandEntity;
        if (entity == null) {
            entity = SetToggleInventoryCommand(newPlayerID, newDirectTypeEntry);
        } else {
            entity.ReplaceToggleInventoryCommand(newPlayerID, newDirectTypeEntry);
        }
    }

    /// <summary>
    /// Removing with no command present throws.
    /// </summary>
    public void RemoveToggleInventoryCommand() {
        toggleInventoryCommandEntity.Destroy();
    }

    public GUIEntity tutorialPanelEntity { get { return GetGroup(GUIMatcher.TutorialPanel).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered tutorial panel.
    /// </summary>
    public TutorialPanelComponent tutorialPanel { get { return tutorialPanelEntity.tutorialPanel; } }

    public bool hasTutorialPanel { get { return tutorialPanelEntity != null; } }

    /// <summary>
    /// Refuses a second tutorial panel.
    /// </summary>
    public GUIEntity SetTutorialPanel(TutorialPanel newValue) {
        if (hasTutorialPanel) {
            throw new Entitas.EntitasException("Could not set TutorialPanel!\n" + this + " already has an entity with TutorialPanelComponent!",
                "You should check if the context already has a tutorialPanelEntity before setting it or use context.ReplaceTutorialPanel().");
        }
        var entity = CreateEntity();
        entity.AddTutorialPanel(newValue);
        return entity;
    }

    public void ReplaceTutorialPanel(TutorialPanel newValue) {
        var entity = tutorialPanelEntity;
        if (entity == null) {
            entity = SetTutorialPanel(newValue);
        } else {
            entity.ReplaceTutorialPanel(newValue);
        }
    }

    /// <summary>
    /// Requires hasTutorialPanel.
    /// </summary>
    public void RemoveTutorialPanel() {
        tutorialPanelEntity.Destroy();
    }

    public GUIEntity uIButtonHeldConfirmedNormalizedSampleEntity { get { return GetGroup(GUIMatcher.UIButtonHeldConfirmedNormalizedSample).GetSingleEntity(); } }

    /// <summary>
    /// Throws when no sample is held.
    /// </summary>
    public UIButtonHeldConfirmedNormalizedSampleComponent uIButtonHeldConfirmedNormalizedSample { get { return uIButtonHeldConfirmedNormalizedSampleEntity.uIButtonHeldConfirmedNormalizedSample; } }

    public bool hasUIButtonHeldConfirmedNormalizedSample { get { return uIButtonHeldConfirmedNormalizedSampleEntity != null; } }

    /// <summary>
    /// The float is stored as given; nothing here clamps it to any range.
    /// </summary>
    public GUIEntity SetUIButtonHeldConfirmedNormalizedSample(float newValue) {
        if (hasUIButtonHeldConfirmedNormalizedSample) {
            throw new Entitas.EntitasException("Could not set UIButtonHeldConfirmedNormalizedSample!\n" + this + " already has an entity with UIButtonHeldConfirmedNormalizedSampleComponent!",
                "You should check if the context already has a uIButtonHeldConfirmedNormalizedSampleEntity before setting it or use context.ReplaceUIButtonHeldConfirmedNormalizedSample().");
        }
        var entity = CreateEntity();
        entity.AddUIButtonHeldConfirmedNormalizedSample(newValue);
        return entity;
    }

    /// <summary>
    /// Each new sample overwrites the previous one on the same holder entity rather than adding
    /// another entity.
    /// </summary>
    public void ReplaceUIButtonHeldConfirmedNormalizedSample(float newValue) {
        var entity = uIButtonHeldConfirmedNormalizedSampleEntity;
        if (entity == null) {
            entity = SetUIButtonHeldConfirmedNormalizedSample(newValue);
        } else {
            entity.ReplaceUIButtonHeldConfirmedNormalizedSample(newValue);
        }
    }

    /// <summary>
    /// Clearing with no sample held throws.
    /// </summary>
    public void RemoveUIButtonHeldConfirmedNormalizedSample() {
        uIButtonHeldConfirmedNormalizedSampleEntity.Destroy();
    }

    public GUIEntity uIButtonMouseEventsEntity { get { return GetGroup(GUIMatcher.UIButtonMouseEvents).GetSingleEntity(); } }

    /// <summary>
    /// Throws without registered mouse event relays.
    /// </summary>
    public UIButtonMouseEventsComponent uIButtonMouseEvents { get { return uIButtonMouseEventsEntity.uIButtonMouseEvents; } }

    public bool hasUIButtonMouseEvents { get { return uIButtonMouseEventsEntity != null; } }

    /// <summary>
    /// Takes UIButtonMouseEventRelays; a second registration throws.
    /// </summary>
    public GUIEntity SetUIButtonMouseEvents(UIButtonMouseEventRelays newValue) {
        if (hasUIButtonMouseEvents) {
            throw new Entitas.EntitasException("Could not set UIButtonMouseEvents!\n" + this + " already has an entity with UIButtonMouseEventsComponent!",
                "You should check if the context already has a uIButtonMouseEventsEntity before setting it or use context.ReplaceUIButtonMouseEvents().");
        }
        var entity = CreateEntity();
        entity.AddUIButtonMouseEvents(newValue);
        return entity;
    }

    public void ReplaceUIButtonMouseEvents(UIButtonMouseEventRelays newValue) {
        var entity = uIButtonMouseEventsEntity;
        if (entity == null) {
            entity = SetUIButtonMouseEvents(newValue);
        } else {
            entity.ReplaceUIButtonMouseEvents(newValue);
        }
    }

    /// <summary>
    /// Requires hasUIButtonMouseEvents.
    /// </summary>
    public void RemoveUIButtonMouseEvents() {
        uIButtonMouseEventsEntity.Destroy();
    }

    public GUIEntity uICommandOwnerEntity { get { return GetGroup(GUIMatcher.UICommandOwner).GetSingleEntity(); } }

    public bool isUICommandOwner {
        get { return uICommandOwnerEntity != null; }
        set {
            var entity = uICommandOwnerEntity;
            // The owner holder is touched only when the state actually changes.
            if (value != (entity != null)) {
                if (value) {
                    // A true assignment creates a dedicated entity that carries only the owner
                    // flag.
                    CreateEntity().isUICommandOwner = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    public GUIEntity uICommandRelayEventEntity { get { return GetGroup(GUIMatcher.UICommandRelayEvent).GetSingleEntity(); } }

    /// <summary>
    /// Throws when no relay event is present.
    /// </summary>
    public UICommandRelayEventComponent uICommandRelayEvent { get { return uICommandRelayEventEntity.uICommandRelayEvent; } }

    public bool hasUICommandRelayEvent { get { return uICommandRelayEventEntity != null; } }

    /// <summary>
    /// Only one relay event may exist; a second Set throws.
    /// </summary>
    public GUIEntity SetUICommandRelayEvent(UICommandRelayEvent newValue) {
        if (hasUICommandRelayEvent) {
            throw new Entitas.EntitasException("Could not set UICommandRelayEvent!\n" + this + " already has an entity with UICommandRelayEventComponent!",
                "You should check if the context already has a uICommandRelayEventEntity before setting it or use context.ReplaceUICommandRelayEvent().");
        }
        var entity = CreateEntity();
        entity.AddUICommandRelayEvent(newValue);
        return entity;
    }

    public void ReplaceUICommandRelayEvent(UICommandRelayEvent newValue) {
        var entity = uICommandRelayEventEntity;
        if (entity == null) {
            entity = SetUICommandRelayEvent(newValue);
        } else {
            entity.ReplaceUICommandRelayEvent(newValue);
        }
    }

    /// <summary>
    /// Requires hasUICommandRelayEvent.
    /// </summary>
    public void RemoveUICommandRelayEvent() {
        uICommandRelayEventEntity.Destroy();
    }

    public GUIEntity uIControllerPanelExitEventEntity { get { return GetGroup(GUIMatcher.UIControllerPanelExitEvent).GetSingleEntity(); } }

    /// <summary>
    /// Throws when no exit event is present.
    /// </summary>
    public UIControllerPanelExitEventComponent uIControllerPanelExitEvent { get { return uIControllerPanelExitEventEntity.uIControllerPanelExitEvent; } }

    public bool hasUIControllerPanelExitEvent { get { return uIControllerPanelExitEventEntity != null; } }

    /// <summary>
    /// Records the exiting panel; a second Set throws while one is still recorded.
    /// </summary>
    public GUIEntity SetUIControllerPanelExitEvent(UIControllerPanel newPanel) {
        if (hasUIControllerPanelExitEvent) {
            throw new Entitas.EntitasException("Could not set UIControllerPanelExitEvent!\n" + this + " already has an entity with UIControllerPanelExitEventComponent!",
                "You should check if the context already has a uIControllerPanelExitEventEntity before setting it or use context.ReplaceUIControllerPanelExitEvent().");
        }
        var entity = CreateEntity();
        entity.AddUIControllerPanelExitEvent(newPanel);
        return entity;
    }

    /// <summary>
    /// Points the recorded exit event at newPanel, or creates it.
    /// </summary>
    public void ReplaceUIControllerPanelExitEvent(UIControllerPanel newPanel) {
        var entity = uIControllerPanelExitEventEntity;
        if (entity == null) {
            entity = SetUIControllerPanelExitEvent(newPanel);
        } else {
            entity.ReplaceUIControllerPanelExitEvent(newPanel);
        }
    }

    /// <summary>
    /// Requires hasUIControllerPanelExitEvent.
    /// </summary>
    public void RemoveUIControllerPanelExitEvent() {
        uIControllerPanelExitEventEntity.Destroy();
    }

    public GUIEntity uIEquipmentUpgradeLevelUpEventEntity { get { return GetGroup(GUIMatcher.UIEquipmentUpgradeLevelUpEvent).GetSingleEntity(); } }

    public bool isUIEquipmentUpgradeLevelUpEvent {
        get { return uIEquipmentUpgradeLevelUpEventEntity != null; }
        set {
            var entity = uIEquipmentUpgradeLevelUpEventEntity;
            // A second true before the flag is cleared is ignored, so repeated level-up raises
            // collapse into one entity.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isUIEquipmentUpgradeLevelUpEvent = true;
                } else {
                    // Clearing destroys the level-up event entity.
                    entity.Destroy();
                }
            }
        }
    }

    public GUIEntity uIEquipmentUpgradeLockBreakLevelUpEventEntity { get { return GetGroup(GUIMatcher.UIEquipmentUpgradeLockBreakLevelUpEvent).GetSingleEntity(); } }

    public bool isUIEquipmentUpgradeLockBreakLevelUpEvent {
        get { return uIEquipmentUpgradeLockBreakLevelUpEventEntity != null; }
        set {
            var entity = uIEquipmentUpgradeLockBreakLevelUpEventEntity;
            // Tracked separately from isUIEquipmentUpgradeLevelUpEvent, so the two can be set at
            // the same time.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isUIEquipmentUpgradeLockBreakLevelUpEvent = true;
                } else {
                    // Clearing destroys only the lock break event entity.
                    entity.Destroy();
                }
            }
        }
    }

    public GUIEntity uIInputBlockedEntity { get { return GetGroup(GUIMatcher.UIInputBlocked).GetSingleEntity(); } }

    public bool isUIInputBlocked {
        get { return uIInputBlockedEntity != null; }
        set {
            var entity = uIInputBlockedEntity;
            // Independent of isUIInputMouseBlocked, since each flag has its own holder entity.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isUIInputBlocked = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    public GUIEntity uIInputMouseBlockedEntity { get { return GetGroup(GUIMatcher.UIInputMouseBlocked).GetSingleEntity(); } }

    public bool isUIInputMouseBlocked {
        get { return uIInputMouseBlockedEntity != null; }
        set {
            var entity = uIInputMouseBlockedEntity;
            // Separate from isUIInputBlocked, so clearing one leaves the other set.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isUIInputMouseBlocked = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    public GUIEntity uIInventoryPanelCanvasEntity { get { return GetGroup(GUIMatcher.UIInventoryPanelCanvas).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered inventory panel canvas.
    /// </summary>
    public UIInventoryPanelCanvasComponent uIInventoryPanelCanvas { get { return uIInventoryPanelCanvasEntity.uIInventoryPanelCanvas; } }

    public bool hasUIInventoryPanelCanvas { get { return uIInventoryPanelCanvasEntity != null; } }

    /// <summary>
    /// Stores a Canvas in its own slot, independent of the other canvas components even when the
    /// same Canvas is passed.
    /// </summary>
    public GUIEntity SetUIInventoryPanelCanvas(Canvas newValue) {
        if (hasUIInventoryPanelCanvas) {
            throw new Entitas.EntitasException("Could not set UIInventoryPanelCanvas!\n" + this + " already has an entity with UIInventoryPanelCanvasComponent!",
                "You should check if the context already has a uIInventoryPanelCanvasEntity before setting it or use context.ReplaceUIInventoryPanelCanvas().");
        }
        var entity = CreateEntity();
        entity.AddUIInventoryPanelCanvas(newValue);
        return entity;
    }

    public void ReplaceUIInventoryPanelCanvas(Canvas newValue) {
        var entity = uIInventoryPanelCanvasEntity;
        if (entity == null) {
            entity = SetUIInventoryPanelCanvas(newValue);
        } else {
            entity.ReplaceUIInventoryPanelCanvas(newValue);
        }
    }

    /// <summary>
    /// Requires hasUIInventoryPanelCanvas.
    /// </summary>
    public void RemoveUIInventoryPanelCanvas() {
        uIInventoryPanelCanvasEntity.Destroy();
    }

    public GUIEntity uIInventoryTabLinkEntity { get { return GetGroup(GUIMatcher.UIInventoryTabLink).GetSingleEntity(); } }

    /// <summary>
    /// The component type here is UIInventoryTabLink itself, not a name ending in Component, so
    /// this getter returns that type directly.
    /// </summary>
    public UIInventoryTabLink uIInventoryTabLink { get { return uIInventoryTabLinkEntity.uIInventoryTabLink; } }

    public bool hasUIInventoryTabLink { get { return uIInventoryTabLinkEntity != null; } }

    /// <summary>
    /// Takes the tab button and rejects a second link. The error text names UIInventoryTabLink,
    /// which is the component type itself.
    /// </summary>
    public GUIEntity SetUIInventoryTabLink(UITabBtn newTabBtn) {
        if (hasUIInventoryTabLink) {
            throw new Entitas.EntitasException("Could not set UIInventoryTabLink!\n" + this + " already has an entity with UIInventoryTabLink!",
                "You should check if the context already has a uIInventoryTabLinkEntity before setting it or use context.ReplaceUIInventoryTabLink().");
        }
        var entity = CreateEntity();
        entity.AddUIInventoryTabLink(newTabBtn);
        return entity;
    }

    public void ReplaceUIInventoryTabLink(UITabBtn newTabBtn) {
        var entity = uIInventoryTabLinkEntity;
        if (entity == null) {
            entity = SetUIInventoryTabLink(newTabBtn);
        } else {
            entity.ReplaceUIInventoryTabLink(newTabBtn);
        }
    }

    /// <summary>
    /// Requires hasUIInventoryTabLink.
    /// </summary>
    public void RemoveUIInventoryTabLink() {
        uIInventoryTabLinkEntity.Destroy();
    }

    public GUIEntity uIMewGameFlagsInfoEntity { get { return GetGroup(GUIMatcher.UIMewGameFlagsInfo).GetSingleEntity(); } }

    /// <summary>
    /// Throws without registered flags info.
    /// </summary>
    public UIMewGameFlagsInfoComponent uIMewGameFlagsInfo { get { return uIMewGameFlagsInfoEntity.uIMewGameFlagsInfo; } }

    public bool hasUIMewGameFlagsInfo { get { return uIMewGameFlagsInfoEntity != null; } }

    /// <summary>
    /// Refuses a second UIMewGameFlagsInfo.
    /// </summary>
    public GUIEntity SetUIMewGameFlagsInfo(UIMewGameFlagsInfo newValue) {
        if (hasUIMewGameFlagsInfo) {
            throw new Entitas.EntitasException("Could not set UIMewGameFlagsInfo!\n" + this + " already has an entity with UIMewGameFlagsInfoComponent!",
                "You should check if the context already has a uIMewGameFlagsInfoEntity before setting it or use context.ReplaceUIMewGameFlagsInfo().");
        }
        var entity = CreateEntity();
        entity.AddUIMewGameFlagsInfo(newValue);
        return entity;
    }

    public void ReplaceUIMewGameFlagsInfo(UIMewGameFlagsInfo newValue) {
        var entity = uIMewGameFlagsInfoEntity;
        if (entity == null) {
            entity = SetUIMewGameFlagsInfo(newValue);
        } else {
            entity.ReplaceUIMewGameFlagsInfo(newValue);
        }
    }

    /// <summary>
    /// Requires hasUIMewGameFlagsInfo.
    /// </summary>
    public void RemoveUIMewGameFlagsInfo() {
        uIMewGameFlagsInfoEntity.Destroy();
    }

    public GUIEntity uIMewGameModifierPanelEntity { get { return GetGroup(GUIMatcher.UIMewGameModifierPanel).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered modifier panel.
    /// </summary>
    public UIMewGameModifierPanelComponent uIMewGameModifierPanel { get { return uIMewGameModifierPanelEntity.uIMewGameModifierPanel; } }

    public bool hasUIMewGameModifierPanel { get { return uIMewGameModifierPanelEntity != null; } }

    /// <summary>
    /// Refuses a second UIMewGameModifierPanel.
    /// </summary>
    public GUIEntity SetUIMewGameModifierPanel(UIMewGameModifierPanel newValue) {
        if (hasUIMewGameModifierPanel) {
            throw new Entitas.EntitasException("Could not set UIMewGameModifierPanel!\n" + this + " already has an entity with UIMewGameModifierPanelComponent!",
                "You should check if the context already has a uIMewGameModifierPanelEntity before setting it or use context.ReplaceUIMewGameModifierPanel().");
        }
        var entity = CreateEntity();
        entity.AddUIMewGameModifierPanel(newValue);
        return entity;
    }

    public void ReplaceUIMewGameModifierPanel(UIMewGameModifierPanel newValue) {
        var entity = uIMewGameModifierPanelEntity;
        if (entity == null) {
            entity = SetUIMewGameModifierPanel(newValue);
        } else {
            entity.ReplaceUIMewGameModifierPanel(newValue);
        }
    }

    /// <summary>
    /// Requires hasUIMewGameModifierPanel.
    /// </summary>
    public void RemoveUIMewGameModifierPanel() {
        uIMewGameModifierPanelEntity.Destroy();
    }

    public GUIEntity uIMouseInteractionModeEntity { get { return GetGroup(GUIMatcher.UIMouseInteractionMode).GetSingleEntity(); } }

    public bool isUIMouseInteractionMode {
        get { return uIMouseInteractionModeEntity != null; }
        set {
            var entity = uIMouseInteractionModeEntity;
            // Only a transition creates or destroys the mouse interaction holder.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isUIMouseInteractionMode = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    public GUIEntity uIPanelRootCanvasEntity { get { return GetGroup(GUIMatcher.UIPanelRootCanvas).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered root panel canvas.
    /// </summary>
    public UIPanelRootCanvasComponent uIPanelRootCanvas { get { return uIPanelRootCanvasEntity.uIPanelRootCanvas; } }

    public bool hasUIPanelRootCanvas { get { return uIPanelRootCanvasEntity != null; } }

    /// <summary>
    /// A second SetUIPanelRootCanvas throws rather than swapping canvases; ReplaceUIPanelRootCanvas
    /// does the swap.
    /// </summary>
    public GUIEntity SetUIPanelRootCanvas(Canvas newValue) {
        if (hasUIPanelRootCanvas) {
            throw new Entitas.EntitasException("Could not set UIPanelRootCanvas!\n" + this + " already has an entity with UIPanelRootCanvasComponent!",
                "You should check if the context already has a uIPanelRootCanvasEntity before setting it or use context.ReplaceUIPanelRootCanvas().");
        }
        var entity = CreateEntity();
        entity.AddUIPanelRootCanvas(newValue);
        return entity;
    }

    public void ReplaceUIPanelRootCanvas(Canvas newValue) {
        var entity = uIPanelRootCanvasEntity;
        if (entity == null) {
            entity = SetUIPanelRootCanvas(newValue);
        } else {
            entity.ReplaceUIPanelRootCanvas(newValue);
        }
    }

    /// <summary>
    /// Requires hasUIPanelRootCanvas.
    /// </summary>
    public void RemoveUIPanelRootCanvas() {
        uIPanelRootCanvasEntity.Destroy();
    }

    public GUIEntity uIPanelUnderlayMaskEntity { get { return GetGroup(GUIMatcher.UIPanelUnderlayMask).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered underlay mask.
    /// </summary>
    public UIPanelUnderlayMaskComponent uIPanelUnderlayMask { get { return uIPanelUnderlayMaskEntity.uIPanelUnderlayMask; } }

    public bool hasUIPanelUnderlayMask { get { return uIPanelUnderlayMaskEntity != null; } }

    /// <summary>
    /// Takes newMask; a second registration throws.
    /// </summary>
    public GUIEntity SetUIPanelUnderlayMask(UIPanelUnderlayMask newMask) {
        if (hasUIPanelUnderlayMask) {
            throw new Entitas.EntitasException("Could not set UIPanelUnderlayMask!\n" + this + " already has an entity with UIPanelUnderlayMaskComponent!",
                "You should check if the context already has a uIPanelUnderlayMaskEntity before setting it or use context.ReplaceUIPanelUnderlayMask().");
        }
        var entity = CreateEntity();
        entity.AddUIPanelUnderlayMask(newMask);
        return entity;
    }

    public void ReplaceUIPanelUnderlayMask(UIPanelUnderlayMask newMask) {
        var entity = uIPanelUnderlayMaskEntity;
        if (entity == null) {
            entity = SetUIPanelUnderlayMask(newMask);
        } else {
            entity.ReplaceUIPanelUnderlayMask(newMask);
        }
    }

    /// <summary>
    /// Requires hasUIPanelUnderlayMask.
    /// </summary>
    public void RemoveUIPanelUnderlayMask() {
        uIPanelUnderlayMaskEntity.Destroy();
    }

    public GUIEntity uIScreenStackEntity { get { return GetGroup(GUIMatcher.UIScreenStack).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered screen stack.
    /// </summary>
    public UIScreenStackComponent uIScreenStack { get { return uIScreenStackEntity.uIScreenStack; } }

    public bool hasUIScreenStack { get { return uIScreenStackEntity != null; } }

    /// <summary>
    /// Allows one UIScreenStack per context; a second Set throws.
    /// </summary>
    public GUIEntity SetUIScreenStack(UIScreenStack newValue) {
        if (hasUIScreenStack) {
            throw new Entitas.EntitasException("Could not set UIScreenStack!\n" + this + " already has an entity with UIScreenStackComponent!",
                "You should check if the context already has a uIScreenStackEntity before setting it or use context.ReplaceUIScreenStack().");
        }
        var entity = CreateEntity();
        entity.AddUIScreenStack(newValue);
        return entity;
    }

    public void ReplaceUIScreenStack(UIScreenStack newValue) {
        var entity = uIScreenStackEntity;
        if (entity == null) {
            entity = SetUIScreenStack(newValue);
        } else {
            entity.ReplaceUIScreenStack(newValue);
        }
    }

    /// <summary>
    /// Requires hasUIScreenStack.
    /// </summary>
    public void RemoveUIScreenStack() {
        uIScreenStackEntity.Destroy();
    }

    public GUIEntity videoSubtitlesEntity { get { return GetGroup(GUIMatcher.VideoSubtitles).GetSingleEntity(); } }

    /// <summary>
    /// Throws without registered video subtitles.
    /// </summary>
    public VideoSubtitlesComponent videoSubtitles { get { return videoSubtitlesEntity.videoSubtitles; } }

    public bool hasVideoSubtitles { get { return videoSubtitlesEntity != null; } }

    /// <summary>
    /// Refuses a second subtitles behaviour.
    /// </summary>
    public GUIEntity SetVideoSubtitles(VideoSubtitlesBehaviour newValue) {
        if (hasVideoSubtitles) {
            throw new Entitas.EntitasException("Could not set VideoSubtitles!\n" + this + " already has an entity with VideoSubtitlesComponent!",
                "You should check if the context already has a videoSubtitlesEntity before setting it or use context.ReplaceVideoSubtitles().");
        }
        var entity = CreateEntity();
        entity.AddVideoSubtitles(newValue);
        return entity;
    }

    public void ReplaceVideoSubtitles(VideoSubtitlesBehaviour newValue) {
        var entity = videoSubtitlesEntity;
        if (entity == null) {
            entity = SetVideoSubtitles(newValue);
        } else {
            entity.ReplaceVideoSubtitles(newValue);
        }
    }

    /// <summary>
    /// Requires hasVideoSubtitles.
    /// </summary>
    public void RemoveVideoSubtitles() {
        videoSubtitlesEntity.Destroy();
    }

    public GUIEntity worldAnchorEntity { get { return GetGroup(GUIMatcher.WorldAnchor).GetSingleEntity(); } }

    public bool isWorldAnchor {
        get { return worldAnchorEntity != null; }
        set {
            var entity = worldAnchorEntity;
            // The anchor holder changes only when the requested state differs.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isWorldAnchor = true;
                } else {
                    // Clearing destroys the anchor's holder entity.
                    entity.Destroy();
                }
            }
        }
    }

    public GUIEntity worldDialogueCanvasEntity { get { return GetGroup(GUIMatcher.WorldDialogueCanvas).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered world dialogue canvas.
    /// </summary>
    public ProjectStar.WorldDialogueCanvasComponent worldDialogueCanvas { get { return worldDialogueCanvasEntity.worldDialogueCanvas; } }

    public bool hasWorldDialogueCanvas { get { return worldDialogueCanvasEntity != null; } }

    /// <summary>
    /// Kept apart from the screen dialogue canvas, with its own uniqueness check.
    /// </summary>
    public GUIEntity SetWorldDialogueCanvas(Canvas newValue) {
        if (hasWorldDialogueCanvas) {
            throw new Entitas.EntitasException("Could not set WorldDialogueCanvas!\n" + this + " already has an entity with WorldDialogueCanvasComponent!",
                "You should check if the context already has a worldDialogueCanvasEntity before setting it or use context.ReplaceWorldDialogueCanvas().");
        }
        var entity = CreateEntity();
        entity.AddWorldDialogueCanvas(newValue);
        return entity;
    }

    public void ReplaceWorldDialogueCanvas(Canvas newValue) {
        var entity = worldDialogueCanvasEntity;
        if (entity == null) {
            entity = SetWorldDialogueCanvas(newValue);
        } else {
            entity.ReplaceWorldDialogueCanvas(newValue);
        }
    }

    /// <summary>
    /// Requires hasWorldDialogueCanvas.
    /// </summary>
    public void RemoveWorldDialogueCanvas() {
        worldDialogueCanvasEntity.Destroy();
    }

    public GUIEntity worldTextCanvasEntity { get { return GetGroup(GUIMatcher.WorldTextCanvas).GetSingleEntity(); } }

    /// <summary>
    /// Throws without a registered world text canvas.
    /// </summary>
    public ProjectStar.WorldTextCanvasComponent worldTextCanvas { get { return worldTextCanvasEntity.worldTextCanvas; } }

    public bool hasWorldTextCanvas { get { return worldTextCanvasEntity != null; } }

    /// <summary>
    /// Same Canvas type as WorldDialogueCanvas but a distinct component, so both can be set at
    /// once.
    /// </summary>
    public GUIEntity SetWorldTextCanvas(Canvas newValue) {
        if (hasWorldTextCanvas) {
            throw new Entitas.EntitasException("Could not set WorldTextCanvas!\n" + this + " already has an entity with WorldTextCanvasComponent!",
                "You should check if the context already has a worldTextCanvasEntity before setting it or use context.ReplaceWorldTextCanvas().");
        }
        var entity = CreateEntity();
        entity.AddWorldTextCanvas(newValue);
        return entity;
    }

    public void ReplaceWorldTextCanvas(Canvas newValue) {
        var entity = worldTextCanvasEntity;
        if (entity == null) {
            entity = SetWorldTextCanvas(newValue);
        } else {
            entity.ReplaceWorldTextCanvas(newValue);
        }
    }

    /// <summary>
    /// Requires hasWorldTextCanvas.
    /// </summary>
    public void RemoveWorldTextCanvas() {
        worldTextCanvasEntity.Destroy();
    }
}

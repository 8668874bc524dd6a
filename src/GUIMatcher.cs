public sealed partial class GUIMatcher {

    /// <summary>
    /// An entity matches when it carries every component whose index is listed. The indices are
    /// GUIComponentsLookup values.
    /// </summary>
    public static Entitas.IAllOfMatcher<GUIEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<GUIEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers, such as the cached properties below, into one all-of matcher.
    /// </summary>
    public static Entitas.IAllOfMatcher<GUIEntity> AllOf(params Entitas.IMatcher<GUIEntity>[] matchers) {
          return Entitas.Matcher<GUIEntity>.AllOf(matchers);
    }

    /// <summary>
    /// An entity matches when it carries at least one of the listed component indices.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GUIEntity> AnyOf(params int[] indices) {
          return Entitas.Matcher<GUIEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Combines existing matchers into one any-of matcher.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GUIEntity> AnyOf(params Entitas.IMatcher<GUIEntity>[] matchers) {
          return Entitas.Matcher<GUIEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// Stays null until the property below is first read. After that it holds the matcher that
    /// every caller shares.
    /// </summary>
    static Entitas.IMatcher<GUIEntity> _matcherAttachedCombatAgent;

    /// <summary>
    /// This is the pattern every property below repeats with its own lookup index. Build the
    /// matcher once, attach the component names, then cache it. Because the instance is shared, any
    /// change made to it through one caller is seen by all callers.
    /// </summary>
    public static Entitas.IMatcher<GUIEntity> AttachedCombatAgent {
        get {
            // The null check is what makes this lazy. Nothing is built until the first read, and
            // that read pays the construction cost once.
            if (_matcherAttachedCombatAgent == null) {
                // The cast is needed because componentNames lives on the concrete Matcher class,
                // not on the interface that AllOf returns. If the factory ever returned a
                // different implementation, this cast would throw InvalidCastException.
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.AttachedCombatAgent);
                // With names attached, the matcher prints component names instead of bare integer
                // indices when converted to a string. The names array must be ordered by the same
                // index constants as GUIComponentsLookup, or the printed names will not match the
                // components.
                matcher.componentNames = GUIComponentsLookup.componentNames;
                // The field is assigned only after the names are set, so no reader ever receives a
                // matcher that has no names attached.
                _matcherAttachedCombatAgent = matcher;
            }

            return _matcherAttachedCombatAgent;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherAttachOwnerEntity;

    public static Entitas.IMatcher<GUIEntity> AttachOwnerEntity {
        get {
            if (_matcherAttachOwnerEntity == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.AttachOwnerEntity);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherAttachOwnerEntity = matcher;
            }

            return _matcherAttachOwnerEntity;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherAttackTellCanvas;

    public static Entitas.IMatcher<GUIEntity> AttackTellCanvas {
        get {
            if (_matcherAttackTellCanvas == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.AttackTellCanvas);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherAttackTellCanvas = matcher;
            }

            return _matcherAttackTellCanvas;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherButtonHeldFill;

    public static Entitas.IMatcher<GUIEntity> ButtonHeldFill {
        get {
            if (_matcherButtonHeldFill == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.ButtonHeldFill);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherButtonHeldFill = matcher;
            }

            return _matcherButtonHeldFill;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherCallToActionPreorderPanel;

    public static Entitas.IMatcher<GUIEntity> CallToActionPreorderPanel {
        get {
            if (_matcherCallToActionPreorderPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.CallToActionPreorderPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherCallToActionPreorderPanel = matcher;
            }

            return _matcherCallToActionPreorderPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherCameraPresetScaleDisplayRoot;

    public static Entitas.IMatcher<GUIEntity> CameraPresetScaleDisplayRoot {
        get {
            if (_matcherCameraPresetScaleDisplayRoot == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.CameraPresetScaleDisplayRoot);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherCameraPresetScaleDisplayRoot = matcher;
            }

            return _matcherCameraPresetScaleDisplayRoot;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherCanvas;

    public static Entitas.IMatcher<GUIEntity> Canvas {
        get {
            if (_matcherCanvas == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.Canvas);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherCanvas = matcher;
            }

            return _matcherCanvas;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherChestTitlePanel;

    public static Entitas.IMatcher<GUIEntity> ChestTitlePanel {
        get {
            if (_matcherChestTitlePanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.ChestTitlePanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherChestTitlePanel = matcher;
            }

            return _matcherChestTitlePanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherCombatLog;

    public static Entitas.IMatcher<GUIEntity> CombatLog {
        get {
            if (_matcherCombatLog == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.CombatLog);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherCombatLog = matcher;
            }

            return _matcherCombatLog;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherConfirmationPanel;

    public static Entitas.IMatcher<GUIEntity> ConfirmationPanel {
        get {
            if (_matcherConfirmationPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.ConfirmationPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherConfirmationPanel = matcher;
            }

            return _matcherConfirmationPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherCreditsPanel;

    public static Entitas.IMatcher<GUIEntity> CreditsPanel {
        get {
            if (_matcherCreditsPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.CreditsPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherCreditsPanel = matcher;
            }

            return _matcherCreditsPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherCrystalUI;

    public static Entitas.IMatcher<GUIEntity> CrystalUI {
        get {
            if (_matcherCrystalUI == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.CrystalUI);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherCrystalUI = matcher;
            }

            return _matcherCrystalUI;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherDenyInteractionUI;

    public static Entitas.IMatcher<GUIEntity> DenyInteractionUI {
        get {
            if (_matcherDenyInteractionUI == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.DenyInteractionUI);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherDenyInteractionUI = matcher;
            }

            return _matcherDenyInteractionUI;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherDestroyed;

    public static Entitas.IMatcher<GUIEntity> Destroyed {
        get {
            if (_matcherDestroyed == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.Destroyed);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherDestroyed = matcher;
            }

            return _matcherDestroyed;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherDialogueChoice;

    public static Entitas.IMatcher<GUIEntity> DialogueChoice {
        get {
            if (_matcherDialogueChoice == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.DialogueChoice);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherDialogueChoice = matcher;
            }

            return _matcherDialogueChoice;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherDungeonCompletePanel;

    public static Entitas.IMatcher<GUIEntity> DungeonCompletePanel {
        get {
            if (_matcherDungeonCompletePanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.DungeonCompletePanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherDungeonCompletePanel = matcher;
            }

            return _matcherDungeonCompletePanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherEndGameSplashPanel;

    public static Entitas.IMatcher<GUIEntity> EndGameSplashPanel {
        get {
            if (_matcherEndGameSplashPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.EndGameSplashPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherEndGameSplashPanel = matcher;
            }

            return _matcherEndGameSplashPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherEquipmentAwardPanel;

    public static Entitas.IMatcher<GUIEntity> EquipmentAwardPanel {
        get {
            if (_matcherEquipmentAwardPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.EquipmentAwardPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherEquipmentAwardPanel = matcher;
            }

            return _matcherEquipmentAwardPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherExpBarUI;

    public static Entitas.IMatcher<GUIEntity> ExpBarUI {
        get {
            if (_matcherExpBarUI == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.ExpBarUI);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherExpBarUI = matcher;
            }

            return _matcherExpBarUI;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherFullScreenDialogueFocusPanel;

    public static Entitas.IMatcher<GUIEntity> FullScreenDialogueFocusPanel {
        get {
            if (_matcherFullScreenDialogueFocusPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.FullScreenDialogueFocusPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherFullScreenDialogueFocusPanel = matcher;
            }

            return _matcherFullScreenDialogueFocusPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherFullScreenImageSplashPanel;

    public static Entitas.IMatcher<GUIEntity> FullScreenImageSplashPanel {
        get {
            if (_matcherFullScreenImageSplashPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.FullScreenImageSplashPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherFullScreenImageSplashPanel = matcher;
            }

            return _matcherFullScreenImageSplashPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherFullScreenTextSplashPanel;

    public static Entitas.IMatcher<GUIEntity> FullScreenTextSplashPanel {
        get {
            if (_matcherFullScreenTextSplashPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.FullScreenTextSplashPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherFullScreenTextSplashPanel = matcher;
            }

            return _matcherFullScreenTextSplashPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherGameEntityId;

    public static Entitas.IMatcher<GUIEntity> GameEntityId {
        get {
            if (_matcherGameEntityId == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.GameEntityId);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherGameEntityId = matcher;
            }

            return _matcherGameEntityId;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherGameEntityRef;

    public static Entitas.IMatcher<GUIEntity> GameEntityRef {
        get {
            if (_matcherGameEntityRef == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.GameEntityRef);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherGameEntityRef = matcher;
            }

            return _matcherGameEntityRef;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherGameOverPanel;

    public static Entitas.IMatcher<GUIEntity> GameOverPanel {
        get {
            if (_matcherGameOverPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.GameOverPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherGameOverPanel = matcher;
            }

            return _matcherGameOverPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherGoldUI;

    public static Entitas.IMatcher<GUIEntity> GoldUI {
        get {
            if (_matcherGoldUI == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.GoldUI);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherGoldUI = matcher;
            }

            return _matcherGoldUI;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherGUIDestroyedListener;

    public static Entitas.IMatcher<GUIEntity> GUIDestroyedListener {
        get {
            if (_matcherGUIDestroyedListener == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.GUIDestroyedListener);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherGUIDestroyedListener = matcher;
            }

            return _matcherGUIDestroyedListener;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherGunAmmoUI;

    public static Entitas.IMatcher<GUIEntity> GunAmmoUI {
        get {
            if (_matcherGunAmmoUI == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.GunAmmoUI);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherGunAmmoUI = matcher;
            }

            return _matcherGunAmmoUI;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherHasOverlappingNavigationTrackers;

    public static Entitas.IMatcher<GUIEntity> HasOverlappingNavigationTrackers {
        get {
            if (_matcherHasOverlappingNavigationTrackers == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.HasOverlappingNavigationTrackers);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherHasOverlappingNavigationTrackers = matcher;
            }

            return _matcherHasOverlappingNavigationTrackers;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherHealthBarCanvas;

    public static Entitas.IMatcher<GUIEntity> HealthBarCanvas {
        get {
            if (_matcherHealthBarCanvas == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.HealthBarCanvas);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherHealthBarCanvas = matcher;
            }

            return _matcherHealthBarCanvas;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherHealthBarView;

    public static Entitas.IMatcher<GUIEntity> HealthBarView {
        get {
            if (_matcherHealthBarView == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.HealthBarView);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherHealthBarView = matcher;
            }

            return _matcherHealthBarView;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherHideMessagePrompt;

    public static Entitas.IMatcher<GUIEntity> HideMessagePrompt {
        get {
            if (_matcherHideMessagePrompt == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.HideMessagePrompt);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherHideMessagePrompt = matcher;
            }

            return _matcherHideMessagePrompt;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherInactive;

    public static Entitas.IMatcher<GUIEntity> Inactive {
        get {
            if (_matcherInactive == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.Inactive);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherInactive = matcher;
            }

            return _matcherInactive;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherInfinityTowerProgressPanel;

    public static Entitas.IMatcher<GUIEntity> InfinityTowerProgressPanel {
        get {
            if (_matcherInfinityTowerProgressPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.InfinityTowerProgressPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherInfinityTowerProgressPanel = matcher;
            }

            return _matcherInfinityTowerProgressPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherInstanceTitlePanel;

    public static Entitas.IMatcher<GUIEntity> InstanceTitlePanel {
        get {
            if (_matcherInstanceTitlePanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.InstanceTitlePanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherInstanceTitlePanel = matcher;
            }

            return _matcherInstanceTitlePanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherInventoryItemPreviewState;

    public static Entitas.IMatcher<GUIEntity> InventoryItemPreviewState {
        get {
            if (_matcherInventoryItemPreviewState == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.InventoryItemPreviewState);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherInventoryItemPreviewState = matcher;
            }

            return _matcherInventoryItemPreviewState;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherInventoryPanel;

    public static Entitas.IMatcher<GUIEntity> InventoryPanel {
        get {
            if (_matcherInventoryPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.InventoryPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherInventoryPanel = matcher;
            }

            return _matcherInventoryPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherInventoryPickupUIController;

    public static Entitas.IMatcher<GUIEntity> InventoryPickupUIController {
        get {
            if (_matcherInventoryPickupUIController == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.InventoryPickupUIController);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherInventoryPickupUIController = matcher;
            }

            return _matcherInventoryPickupUIController;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherInventoryUser;

    public static Entitas.IMatcher<GUIEntity> InventoryUser {
        get {
            if (_matcherInventoryUser == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.InventoryUser);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherInventoryUser = matcher;
            }

            return _matcherInventoryUser;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherLanguagePanel;

    public static Entitas.IMatcher<GUIEntity> LanguagePanel {
        get {
            if (_matcherLanguagePanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.LanguagePanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherLanguagePanel = matcher;
            }

            return _matcherLanguagePanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherLastSelectedUIButtonInfo;

    public static Entitas.IMatcher<GUIEntity> LastSelectedUIButtonInfo {
        get {
            if (_matcherLastSelectedUIButtonInfo == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.LastSelectedUIButtonInfo);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherLastSelectedUIButtonInfo = matcher;
            }

            return _matcherLastSelectedUIButtonInfo;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherLevelUpPanel;

    public static Entitas.IMatcher<GUIEntity> LevelUpPanel {
        get {
            if (_matcherLevelUpPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.LevelUpPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherLevelUpPanel = matcher;
            }

            return _matcherLevelUpPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherLevelUpWorldUISplash;

    public static Entitas.IMatcher<GUIEntity> LevelUpWorldUISplash {
        get {
            if (_matcherLevelUpWorldUISplash == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.LevelUpWorldUISplash);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherLevelUpWorldUISplash = matcher;
            }

            return _matcherLevelUpWorldUISplash;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherMapIconCanvas;

    public static Entitas.IMatcher<GUIEntity> MapIconCanvas {
        get {
            if (_matcherMapIconCanvas == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.MapIconCanvas);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherMapIconCanvas = matcher;
            }

            return _matcherMapIconCanvas;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherMapIcon;

    public static Entitas.IMatcher<GUIEntity> MapIcon {
        get {
            if (_matcherMapIcon == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.MapIcon);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherMapIcon = matcher;
            }

            return _matcherMapIcon;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherMapInteractionControllerDetected;

    public static Entitas.IMatcher<GUIEntity> MapInteractionControllerDetected {
        get {
            if (_matcherMapInteractionControllerDetected == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.MapInteractionControllerDetected);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherMapInteractionControllerDetected = matcher;
            }

            return _matcherMapInteractionControllerDetected;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherMapInteractionMode;

    public static Entitas.IMatcher<GUIEntity> MapInteractionMode {
        get {
            if (_matcherMapInteractionMode == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.MapInteractionMode);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherMapInteractionMode = matcher;
            }

            return _matcherMapInteractionMode;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherMapMarkerWorldScreenEdgeIndicator;

    public static Entitas.IMatcher<GUIEntity> MapMarkerWorldScreenEdgeIndicator {
        get {
            if (_matcherMapMarkerWorldScreenEdgeIndicator == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.MapMarkerWorldScreenEdgeIndicator);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherMapMarkerWorldScreenEdgeIndicator = matcher;
            }

            return _matcherMapMarkerWorldScreenEdgeIndicator;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherMapPanel;

    public static Entitas.IMatcher<GUIEntity> MapPanel {
        get {
            if (_matcherMapPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.MapPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherMapPanel = matcher;
            }

            return _matcherMapPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherMapPanelInteractableFocusZoneTouchActive;

    public static Entitas.IMatcher<GUIEntity> MapPanelInteractableFocusZoneTouchActive {
        get {
            if (_matcherMapPanelInteractableFocusZoneTouchActive == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.MapPanelInteractableFocusZoneTouchActive);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherMapPanelInteractableFocusZoneTouchActive = matcher;
            }

            return _matcherMapPanelInteractableFocusZoneTouchActive;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherMapUICenterCrosshair;

    public static Entitas.IMatcher<GUIEntity> MapUICenterCrosshair {
        get {
            if (_matcherMapUICenterCrosshair == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.MapUICenterCrosshair);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherMapUICenterCrosshair = matcher;
            }

            return _matcherMapUICenterCrosshair;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherMapUIRestoringConfiner;

    public static Entitas.IMatcher<GUIEntity> MapUIRestoringConfiner {
        get {
            if (_matcherMapUIRestoringConfiner == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.MapUIRestoringConfiner);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherMapUIRestoringConfiner = matcher;
            }

            return _matcherMapUIRestoringConfiner;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherMessagePanel;

    public static Entitas.IMatcher<GUIEntity> MessagePanel {
        get {
            if (_matcherMessagePanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.MessagePanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherMessagePanel = matcher;
            }

            return _matcherMessagePanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherMessagePanelPromptPlayersConnectionState;

    public static Entitas.IMatcher<GUIEntity> MessagePanelPromptPlayersConnectionState {
        get {
            if (_matcherMessagePanelPromptPlayersConnectionState == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.MessagePanelPromptPlayersConnectionState);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherMessagePanelPromptPlayersConnectionState = matcher;
            }

            return _matcherMessagePanelPromptPlayersConnectionState;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherMessagePrompt;

    public static Entitas.IMatcher<GUIEntity> MessagePrompt {
        get {
            if (_matcherMessagePrompt == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.MessagePrompt);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherMessagePrompt = matcher;
            }

            return _matcherMessagePrompt;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherMouseSelectedUIButton;

    public static Entitas.IMatcher<GUIEntity> MouseSelectedUIButton {
        get {
            if (_matcherMouseSelectedUIButton == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.MouseSelectedUIButton);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherMouseSelectedUIButton = matcher;
            }

            return _matcherMouseSelectedUIButton;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherOptionsPanel;

    public static Entitas.IMatcher<GUIEntity> OptionsPanel {
        get {
            if (_matcherOptionsPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.OptionsPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherOptionsPanel = matcher;
            }

            return _matcherOptionsPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherPlayerHealthHUD;

    public static Entitas.IMatcher<GUIEntity> PlayerHealthHUD {
        get {
            if (_matcherPlayerHealthHUD == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.PlayerHealthHUD);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherPlayerHealthHUD = matcher;
            }

            return _matcherPlayerHealthHUD;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherPlayerHUD;

    public static Entitas.IMatcher<GUIEntity> PlayerHUD {
        get {
            if (_matcherPlayerHUD == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.PlayerHUD);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherPlayerHUD = matcher;
            }

            return _matcherPlayerHUD;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherPlayerIndicator;

    public static Entitas.IMatcher<GUIEntity> PlayerIndicator {
        get {
            if (_matcherPlayerIndicator == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.PlayerIndicator);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherPlayerIndicator = matcher;
            }

            return _matcherPlayerIndicator;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherPlayerPromptHUD;

    public static Entitas.IMatcher<GUIEntity> PlayerPromptHUD {
        get {
            if (_matcherPlayerPromptHUD == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.PlayerPromptHUD);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherPlayerPromptHUD = matcher;
            }

            return _matcherPlayerPromptHUD;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherPlayerScreenEdgeIndicator;

    public static Entitas.IMatcher<GUIEntity> PlayerScreenEdgeIndicator {
        get {
            if (_matcherPlayerScreenEdgeIndicator == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.PlayerScreenEdgeIndicator);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherPlayerScreenEdgeIndicator = matcher;
            }

            return _matcherPlayerScreenEdgeIndicator;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherPlayerShipHealthUI;

    public static Entitas.IMatcher<GUIEntity> PlayerShipHealthUI {
        get {
            if (_matcherPlayerShipHealthUI == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.PlayerShipHealthUI);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherPlayerShipHealthUI = matcher;
            }

            return _matcherPlayerShipHealthUI;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherPlayerUIButtonSelectConfirm;

    public static Entitas.IMatcher<GUIEntity> PlayerUIButtonSelectConfirm {
        get {
            if (_matcherPlayerUIButtonSelectConfirm == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.PlayerUIButtonSelectConfirm);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherPlayerUIButtonSelectConfirm = matcher;
            }

            return _matcherPlayerUIButtonSelectConfirm;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherPlayerUIButtonSelectConfirmHeld;

    public static Entitas.IMatcher<GUIEntity> PlayerUIButtonSelectConfirmHeld {
        get {
            if (_matcherPlayerUIButtonSelectConfirmHeld == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.PlayerUIButtonSelectConfirmHeld);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherPlayerUIButtonSelectConfirmHeld = matcher;
            }

            return _matcherPlayerUIButtonSelectConfirmHeld;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherPlayerUIButtonSelectConfirmHeldListener;

    public static Entitas.IMatcher<GUIEntity> PlayerUIButtonSelectConfirmHeldListener {
        get {
            if (_matcherPlayerUIButtonSelectConfirmHeldListener == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.PlayerUIButtonSelectConfirmHeldListener);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherPlayerUIButtonSelectConfirmHeldListener = matcher;
            }

            return _matcherPlayerUIButtonSelectConfirmHeldListener;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherPlayerUIButtonSelectConfirmListener;

    public static Entitas.IMatcher<GUIEntity> PlayerUIButtonSelectConfirmListener {
        get {
            if (_matcherPlayerUIButtonSelectConfirmListener == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.PlayerUIButtonSelectConfirmListener);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherPlayerUIButtonSelectConfirmListener = matcher;
            }

            return _matcherPlayerUIButtonSelectConfirmListener;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherPlayerUIButtonSelection;

    public static Entitas.IMatcher<GUIEntity> PlayerUIButtonSelection {
        get {
            if (_matcherPlayerUIButtonSelection == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.PlayerUIButtonSelection);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherPlayerUIButtonSelection = matcher;
            }

            return _matcherPlayerUIButtonSelection;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherPlayerUIButtonSelectionListener;

    public static Entitas.IMatcher<GUIEntity> PlayerUIButtonSelectionListener {
        get {
            if (_matcherPlayerUIButtonSelectionListener == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.PlayerUIButtonSelectionListener);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherPlayerUIButtonSelectionListener = matcher;
            }

            return _matcherPlayerUIButtonSelectionListener;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherPositionAttach;

    public static Entitas.IMatcher<GUIEntity> PositionAttach {
        get {
            if (_matcherPositionAttach == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.PositionAttach);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherPositionAttach = matcher;
            }

            return _matcherPositionAttach;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherQuestCompletePanel;

    public static Entitas.IMatcher<GUIEntity> QuestCompletePanel {
        get {
            if (_matcherQuestCompletePanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.QuestCompletePanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherQuestCompletePanel = matcher;
            }

            return _matcherQuestCompletePanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherQuestItemAwardPanel;

    public static Entitas.IMatcher<GUIEntity> QuestItemAwardPanel {
        get {
            if (_matcherQuestItemAwardPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.QuestItemAwardPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherQuestItemAwardPanel = matcher;
            }

            return _matcherQuestItemAwardPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherQuestTitlePanel;

    public static Entitas.IMatcher<GUIEntity> QuestTitlePanel {
        get {
            if (_matcherQuestTitlePanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.QuestTitlePanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherQuestTitlePanel = matcher;
            }

            return _matcherQuestTitlePanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherRectTransform;

    public static Entitas.IMatcher<GUIEntity> RectTransform {
        get {
            if (_matcherRectTransform == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.RectTransform);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherRectTransform = matcher;
            }

            return _matcherRectTransform;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherReviveBar;

    public static Entitas.IMatcher<GUIEntity> ReviveBar {
        get {
            if (_matcherReviveBar == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.ReviveBar);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherReviveBar = matcher;
            }

            return _matcherReviveBar;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherSaveLoadPanel;

    public static Entitas.IMatcher<GUIEntity> SaveLoadPanel {
        get {
            if (_matcherSaveLoadPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.SaveLoadPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherSaveLoadPanel = matcher;
            }

            return _matcherSaveLoadPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherSaveMigrationMessagePanel;

    public static Entitas.IMatcher<GUIEntity> SaveMigrationMessagePanel {
        get {
            if (_matcherSaveMigrationMessagePanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.SaveMigrationMessagePanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherSaveMigrationMessagePanel = matcher;
            }

            return _matcherSaveMigrationMessagePanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherSaveNotifierHUD;

    public static Entitas.IMatcher<GUIEntity> SaveNotifierHUD {
        get {
            if (_matcherSaveNotifierHUD == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.SaveNotifierHUD);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherSaveNotifierHUD = matcher;
            }

            return _matcherSaveNotifierHUD;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherScaleCache;

    public static Entitas.IMatcher<GUIEntity> ScaleCache {
        get {
            if (_matcherScaleCache == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.ScaleCache);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherScaleCache = matcher;
            }

            return _matcherScaleCache;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherScreenDialogueCanvas;

    public static Entitas.IMatcher<GUIEntity> ScreenDialogueCanvas {
        get {
            if (_matcherScreenDialogueCanvas == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.ScreenDialogueCanvas);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherScreenDialogueCanvas = matcher;
            }

            return _matcherScreenDialogueCanvas;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherScreenEffectCanvas;

    public static Entitas.IMatcher<GUIEntity> ScreenEffectCanvas {
        get {
            if (_matcherScreenEffectCanvas == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.ScreenEffectCanvas);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherScreenEffectCanvas = matcher;
            }

            return _matcherScreenEffectCanvas;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherSelectionConfirmHeldTickCompleteEvent;

    public static Entitas.IMatcher<GUIEntity> SelectionConfirmHeldTickCompleteEvent {
        get {
            if (_matcherSelectionConfirmHeldTickCompleteEvent == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.SelectionConfirmHeldTickCompleteEvent);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherSelectionConfirmHeldTickCompleteEvent = matcher;
            }

            return _matcherSelectionConfirmHeldTickCompleteEvent;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherShipInteriorPrompt;

    public static Entitas.IMatcher<GUIEntity> ShipInteriorPrompt {
        get {
            if (_matcherShipInteriorPrompt == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.ShipInteriorPrompt);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherShipInteriorPrompt = matcher;
            }

            return _matcherShipInteriorPrompt;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherShowPlayerShipUIEvent;

    public static Entitas.IMatcher<GUIEntity> ShowPlayerShipUIEvent {
        get {
            if (_matcherShowPlayerShipUIEvent == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.ShowPlayerShipUIEvent);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherShowPlayerShipUIEvent = matcher;
            }

            return _matcherShowPlayerShipUIEvent;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherSinglePlayerUIInteractionMode;

    public static Entitas.IMatcher<GUIEntity> SinglePlayerUIInteractionMode {
        get {
            if (_matcherSinglePlayerUIInteractionMode == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.SinglePlayerUIInteractionMode);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherSinglePlayerUIInteractionMode = matcher;
            }

            return _matcherSinglePlayerUIInteractionMode;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherSplashTitleBackground;

    public static Entitas.IMatcher<GUIEntity> SplashTitleBackground {
        get {
            if (_matcherSplashTitleBackground == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.SplashTitleBackground);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherSplashTitleBackground = matcher;
            }

            return _matcherSplashTitleBackground;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherSystemMessagePanel;

    public static Entitas.IMatcher<GUIEntity> SystemMessagePanel {
        get {
            if (_matcherSystemMessagePanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.SystemMessagePanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherSystemMessagePanel = matcher;
            }

            return _matcherSystemMessagePanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherTimer;

    public static Entitas.IMatcher<GUIEntity> Timer {
        get {
            if (_matcherTimer == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.Timer);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherTimer = matcher;
            }

            return _matcherTimer;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherToggleInventoryCommand;

    public static Entitas.IMatcher<GUIEntity> ToggleInventoryCommand {
        get {
            if (_matcherToggleInventoryCommand == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.ToggleInventoryCommand);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherToggleInventoryCommand = matcher;
            }

            return _matcherToggleInventoryCommand;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherTutorialPanel;

    public static Entitas.IMatcher<GUIEntity> TutorialPanel {
        get {
            if (_matcherTutorialPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.TutorialPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherTutorialPanel = matcher;
            }

            return _matcherTutorialPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIButtonHeldConfirmedNormalizedSample;

    public static Entitas.IMatcher<GUIEntity> UIButtonHeldConfirmedNormalizedSample {
        get {
            if (_matcherUIButtonHeldConfirmedNormalizedSample == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIButtonHeldConfirmedNormalizedSample);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIButtonHeldConfirmedNormalizedSample = matcher;
            }

            return _matcherUIButtonHeldConfirmedNormalizedSample;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIButtonHeldConfirmedNormalizedSampleListener;

    public static Entitas.IMatcher<GUIEntity> UIButtonHeldConfirmedNormalizedSampleListener {
        get {
            if (_matcherUIButtonHeldConfirmedNormalizedSampleListener == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIButtonHeldConfirmedNormalizedSampleListener);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIButtonHeldConfirmedNormalizedSampleListener = matcher;
            }

            return _matcherUIButtonHeldConfirmedNormalizedSampleListener;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIButtonLegend;

    public static Entitas.IMatcher<GUIEntity> UIButtonLegend {
        get {
            if (_matcherUIButtonLegend == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIButtonLegend);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIButtonLegend = matcher;
            }

            return _matcherUIButtonLegend;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIButtonMouseEvents;

    public static Entitas.IMatcher<GUIEntity> UIButtonMouseEvents {
        get {
            if (_matcherUIButtonMouseEvents == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIButtonMouseEvents);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIButtonMouseEvents = matcher;
            }

            return _matcherUIButtonMouseEvents;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUICommand;

    public static Entitas.IMatcher<GUIEntity> UICommand {
        get {
            if (_matcherUICommand == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UICommand);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUICommand = matcher;
            }

            return _matcherUICommand;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUICommandListener;

    public static Entitas.IMatcher<GUIEntity> UICommandListener {
        get {
            if (_matcherUICommandListener == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UICommandListener);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUICommandListener = matcher;
            }

            return _matcherUICommandListener;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUICommandOwner;

    public static Entitas.IMatcher<GUIEntity> UICommandOwner {
        get {
            if (_matcherUICommandOwner == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UICommandOwner);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUICommandOwner = matcher;
            }

            return _matcherUICommandOwner;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUICommandRelayEvent;

    public static Entitas.IMatcher<GUIEntity> UICommandRelayEvent {
        get {
            if (_matcherUICommandRelayEvent == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UICommandRelayEvent);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUICommandRelayEvent = matcher;
            }

            return _matcherUICommandRelayEvent;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUICommandReleased;

    public static Entitas.IMatcher<GUIEntity> UICommandReleased {
        get {
            if (_matcherUICommandReleased == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UICommandReleased);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUICommandReleased = matcher;
            }

            return _matcherUICommandReleased;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUICommandReleasedListener;

    public static Entitas.IMatcher<GUIEntity> UICommandReleasedListener {
        get {
            if (_matcherUICommandReleasedListener == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UICommandReleasedListener);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUICommandReleasedListener = matcher;
            }

            return _matcherUICommandReleasedListener;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIControllerPanelExitEvent;

    public static Entitas.IMatcher<GUIEntity> UIControllerPanelExitEvent {
        get {
            if (_matcherUIControllerPanelExitEvent == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIControllerPanelExitEvent);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIControllerPanelExitEvent = matcher;
            }

            return _matcherUIControllerPanelExitEvent;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIEquipmentUpgradeLevelUpEvent;

    public static Entitas.IMatcher<GUIEntity> UIEquipmentUpgradeLevelUpEvent {
        get {
            if (_matcherUIEquipmentUpgradeLevelUpEvent == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIEquipmentUpgradeLevelUpEvent);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIEquipmentUpgradeLevelUpEvent = matcher;
            }

            return _matcherUIEquipmentUpgradeLevelUpEvent;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIEquipmentUpgradeLockBreakLevelUpEvent;

    public static Entitas.IMatcher<GUIEntity> UIEquipmentUpgradeLockBreakLevelUpEvent {
        get {
            if (_matcherUIEquipmentUpgradeLockBreakLevelUpEvent == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIEquipmentUpgradeLockBreakLevelUpEvent);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIEquipmentUpgradeLockBreakLevelUpEvent = matcher;
            }

            return _matcherUIEquipmentUpgradeLockBreakLevelUpEvent;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIInputBlocked;

    public static Entitas.IMatcher<GUIEntity> UIInputBlocked {
        get {
            if (_matcherUIInputBlocked == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIInputBlocked);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIInputBlocked = matcher;
            }

            return _matcherUIInputBlocked;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIInputMouseBlocked;

    public static Entitas.IMatcher<GUIEntity> UIInputMouseBlocked {
        get {
            if (_matcherUIInputMouseBlocked == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIInputMouseBlocked);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIInputMouseBlocked = matcher;
            }

            return _matcherUIInputMouseBlocked;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIInventoryPanelCanvas;

    public static Entitas.IMatcher<GUIEntity> UIInventoryPanelCanvas {
        get {
            if (_matcherUIInventoryPanelCanvas == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIInventoryPanelCanvas);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIInventoryPanelCanvas = matcher;
            }

            return _matcherUIInventoryPanelCanvas;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIInventoryTabLink;

    public static Entitas.IMatcher<GUIEntity> UIInventoryTabLink {
        get {
            if (_matcherUIInventoryTabLink == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIInventoryTabLink);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIInventoryTabLink = matcher;
            }

            return _matcherUIInventoryTabLink;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIInventoryTabLinkListener;

    public static Entitas.IMatcher<GUIEntity> UIInventoryTabLinkListener {
        get {
            if (_matcherUIInventoryTabLinkListener == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIInventoryTabLinkListener);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIInventoryTabLinkListener = matcher;
            }

            return _matcherUIInventoryTabLinkListener;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIIsAnimatingPanel;

    public static Entitas.IMatcher<GUIEntity> UIIsAnimatingPanel {
        get {
            if (_matcherUIIsAnimatingPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIIsAnimatingPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIIsAnimatingPanel = matcher;
            }

            return _matcherUIIsAnimatingPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIMewGameFlagsInfo;

    public static Entitas.IMatcher<GUIEntity> UIMewGameFlagsInfo {
        get {
            if (_matcherUIMewGameFlagsInfo == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIMewGameFlagsInfo);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIMewGameFlagsInfo = matcher;
            }

            return _matcherUIMewGameFlagsInfo;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIMewGameModifierPanel;

    public static Entitas.IMatcher<GUIEntity> UIMewGameModifierPanel {
        get {
            if (_matcherUIMewGameModifierPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIMewGameModifierPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIMewGameModifierPanel = matcher;
            }

            return _matcherUIMewGameModifierPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIMouseInteractionMode;

    public static Entitas.IMatcher<GUIEntity> UIMouseInteractionMode {
        get {
            if (_matcherUIMouseInteractionMode == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIMouseInteractionMode);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIMouseInteractionMode = matcher;
            }

            return _matcherUIMouseInteractionMode;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIPanelBaseView;

    public static Entitas.IMatcher<GUIEntity> UIPanelBaseView {
        get {
            if (_matcherUIPanelBaseView == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIPanelBaseView);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIPanelBaseView = matcher;
            }

            return _matcherUIPanelBaseView;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIPanelDisplayStatus;

    public static Entitas.IMatcher<GUIEntity> UIPanelDisplayStatus {
        get {
            if (_matcherUIPanelDisplayStatus == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIPanelDisplayStatus);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIPanelDisplayStatus = matcher;
            }

            return _matcherUIPanelDisplayStatus;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIPanelDisplayStatusListener;

    public static Entitas.IMatcher<GUIEntity> UIPanelDisplayStatusListener {
        get {
            if (_matcherUIPanelDisplayStatusListener == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIPanelDisplayStatusListener);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIPanelDisplayStatusListener = matcher;
            }

            return _matcherUIPanelDisplayStatusListener;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIPanelFixed;

    public static Entitas.IMatcher<GUIEntity> UIPanelFixed {
        get {
            if (_matcherUIPanelFixed == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIPanelFixed);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIPanelFixed = matcher;
            }

            return _matcherUIPanelFixed;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIPanelRootCanvas;

    public static Entitas.IMatcher<GUIEntity> UIPanelRootCanvas {
        get {
            if (_matcherUIPanelRootCanvas == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIPanelRootCanvas);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIPanelRootCanvas = matcher;
            }

            return _matcherUIPanelRootCanvas;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIPanelShowInputState;

    public static Entitas.IMatcher<GUIEntity> UIPanelShowInputState {
        get {
            if (_matcherUIPanelShowInputState == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIPanelShowInputState);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIPanelShowInputState = matcher;
            }

            return _matcherUIPanelShowInputState;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIPanelUnderlayMask;

    public static Entitas.IMatcher<GUIEntity> UIPanelUnderlayMask {
        get {
            if (_matcherUIPanelUnderlayMask == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIPanelUnderlayMask);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIPanelUnderlayMask = matcher;
            }

            return _matcherUIPanelUnderlayMask;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUIScreenStack;

    public static Entitas.IMatcher<GUIEntity> UIScreenStack {
        get {
            if (_matcherUIScreenStack == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UIScreenStack);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUIScreenStack = matcher;
            }

            return _matcherUIScreenStack;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUITabBtn;

    public static Entitas.IMatcher<GUIEntity> UITabBtn {
        get {
            if (_matcherUITabBtn == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UITabBtn);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUITabBtn = matcher;
            }

            return _matcherUITabBtn;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUITooltip;

    public static Entitas.IMatcher<GUIEntity> UITooltip {
        get {
            if (_matcherUITooltip == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UITooltip);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUITooltip = matcher;
            }

            return _matcherUITooltip;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherUpgradePanel;

    public static Entitas.IMatcher<GUIEntity> UpgradePanel {
        get {
            if (_matcherUpgradePanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.UpgradePanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherUpgradePanel = matcher;
            }

            return _matcherUpgradePanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherVideoSubtitles;

    public static Entitas.IMatcher<GUIEntity> VideoSubtitles {
        get {
            if (_matcherVideoSubtitles == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.VideoSubtitles);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherVideoSubtitles = matcher;
            }

            return _matcherVideoSubtitles;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherWorldAnchor;

    public static Entitas.IMatcher<GUIEntity> WorldAnchor {
        get {
            if (_matcherWorldAnchor == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.WorldAnchor);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherWorldAnchor = matcher;
            }

            return _matcherWorldAnchor;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherWorldCanvasOrientateCam;

    public static Entitas.IMatcher<GUIEntity> WorldCanvasOrientateCam {
        get {
            if (_matcherWorldCanvasOrientateCam == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.WorldCanvasOrientateCam);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherWorldCanvasOrientateCam = matcher;
            }

            return _matcherWorldCanvasOrientateCam;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherWorldDialogueCanvas;

    public static Entitas.IMatcher<GUIEntity> WorldDialogueCanvas {
        get {
            if (_matcherWorldDialogueCanvas == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.WorldDialogueCanvas);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherWorldDialogueCanvas = matcher;
            }

            return _matcherWorldDialogueCanvas;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherWorldDialogueFocusPanel;

    public static Entitas.IMatcher<GUIEntity> WorldDialogueFocusPanel {
        get {
            if (_matcherWorldDialogueFocusPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.WorldDialogueFocusPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherWorldDialogueFocusPanel = matcher;
            }

            return _matcherWorldDialogueFocusPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherWorldDialogueMessageQueue;

    public static Entitas.IMatcher<GUIEntity> WorldDialogueMessageQueue {
        get {
            if (_matcherWorldDialogueMessageQueue == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.WorldDialogueMessageQueue);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherWorldDialogueMessageQueue = matcher;
            }

            return _matcherWorldDialogueMessageQueue;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherWorldDialoguePanel;

    public static Entitas.IMatcher<GUIEntity> WorldDialoguePanel {
        get {
            if (_matcherWorldDialoguePanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.WorldDialoguePanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherWorldDialoguePanel = matcher;
            }

            return _matcherWorldDialoguePanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherWorldEmojiPanel;

    public static Entitas.IMatcher<GUIEntity> WorldEmojiPanel {
        get {
            if (_matcherWorldEmojiPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.WorldEmojiPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherWorldEmojiPanel = matcher;
            }

            return _matcherWorldEmojiPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherWorldPuzzlePieceUI;

    public static Entitas.IMatcher<GUIEntity> WorldPuzzlePieceUI {
        get {
            if (_matcherWorldPuzzlePieceUI == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.WorldPuzzlePieceUI);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherWorldPuzzlePieceUI = matcher;
            }

            return _matcherWorldPuzzlePieceUI;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherWorldPuzzlePieceUIOwner;

    public static Entitas.IMatcher<GUIEntity> WorldPuzzlePieceUIOwner {
        get {
            if (_matcherWorldPuzzlePieceUIOwner == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.WorldPuzzlePieceUIOwner);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherWorldPuzzlePieceUIOwner = matcher;
            }

            return _matcherWorldPuzzlePieceUIOwner;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherWorldTextCanvas;

    public static Entitas.IMatcher<GUIEntity> WorldTextCanvas {
        get {
            if (_matcherWorldTextCanvas == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.WorldTextCanvas);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherWorldTextCanvas = matcher;
            }

            return _matcherWorldTextCanvas;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherWorldTextSplashPanel;

    public static Entitas.IMatcher<GUIEntity> WorldTextSplashPanel {
        get {
            if (_matcherWorldTextSplashPanel == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.WorldTextSplashPanel);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherWorldTextSplashPanel = matcher;
            }

            return _matcherWorldTextSplashPanel;
        }
    }

    static Entitas.IMatcher<GUIEntity> _matcherWorldUIButtonView;

    public static Entitas.IMatcher<GUIEntity> WorldUIButtonView {
        get {
            if (_matcherWorldUIButtonView == null) {
                var matcher = (Entitas.Matcher<GUIEntity>)Entitas.Matcher<GUIEntity>.AllOf(GUIComponentsLookup.WorldUIButtonView);
                matcher.componentNames = GUIComponentsLookup.componentNames;
                _matcherWorldUIButtonView = matcher;
            }

            return _matcherWorldUIButtonView;
        }
    }
}

/*
 * Assigns each GUI component type a fixed integer index from 0 to 135 and records, in two parallel
 * arrays, the readable name and the System.Type found at that index. For example, Destroyed = 13
 * resolves to componentNames[13] = "Destroyed" and componentTypes[13] =
 * typeof(DestroyedComponent). The constants, both arrays and TotalComponents form one table, and
 * it stays valid only while they are edited together. Inserting a component means shifting every
 * later constant by one, putting its name and type at the same position in both arrays, and
 * raising TotalComponents. Nothing in this class checks that they still agree.
 */
using ProjectStar;
/// <summary>
/// Every member is a compile-time constant or a static readonly array, so all callers share one
/// table; readonly fixes the array references but not their elements.
/// </summary>
public static class GUIComponentsLookup {

    /// <summary>
    /// Indices start at 0 and rise by exactly one per constant with no gaps, so each value doubles
    /// as a position in componentNames and componentTypes; AttachedCombatAgent therefore pairs with
    /// the first element of each array.
    /// </summary>
    public const int AttachedCombatAgent = 0;
    public const int AttachOwnerEntity = 1;
    public const int AttackTellCanvas = 2;
    public const int ButtonHeldFill = 3;
    public const int CallToActionPreorderPanel = 4;
    public const int CameraPresetScaleDisplayRoot = 5;
    public const int Canvas = 6;
    public const int ChestTitlePanel = 7;
    public const int CombatLog = 8;
    public const int ConfirmationPanel = 9;
    public const int CreditsPanel = 10;
    public const int CrystalUI = 11;
    public const int DenyInteractionUI = 12;
    /// <summary>
    /// Index 13 pairs with "Destroyed" and typeof(DestroyedComponent); DestroyDestroyedGUISystem
    /// builds its group from GUIMatcher.Destroyed and destroys every entity in it at cleanup.
    /// </summary>
    public const int Destroyed = 13;
    public const int DialogueChoice = 14;
    public const int DungeonCompletePanel = 15;
    public const int EndGameSplashPanel = 16;
    public const int EquipmentAwardPanel = 17;
    public const int ExpBarUI = 18;
    public const int FullScreenDialogueFocusPanel = 19;
    public const int FullScreenImageSplashPanel = 20;
    public const int FullScreenTextSplashPanel = 21;
    public const int GameEntityId = 22;
    public const int GameEntityRef = 23;
    public const int GameOverPanel = 24;
    public const int GoldUI = 25;
    /// <summary>
    /// Entries follow the component type names compared with case ignored: GUIDestroyedListener at
    /// 26 comes after GoldUI at 25 because "gu" follows "go", although a case-sensitive ordinal
    /// comparison would put the capital U first. A new component placed by this rule shifts every
    /// constant after it.
    /// </summary>
    public const int GUIDestroyedListener = 26;
    public const int GunAmmoUI = 27;
    public const int HasOverlappingNavigationTrackers = 28;
    public const int HealthBarCanvas = 29;
    public const int HealthBarView = 30;
    public const int HideMessagePrompt = 31;
    public const int Inactive = 32;
    public const int InfinityTowerProgressPanel = 33;
    public const int InstanceTitlePanel = 34;
    public const int InventoryItemPreviewState = 35;
    public const int InventoryPanel = 36;
    public const int InventoryPickupUIController = 37;
    public const int InventoryUser = 38;
    public const int LanguagePanel = 39;
    public const int LastSelectedUIButtonInfo = 40;
    public const int LevelUpPanel = 41;
    public const int LevelUpWorldUISplash = 42;
    public const int MapIconCanvas = 43;
    /// <summary>
    /// MapIcon follows MapIconCanvas because the comparison uses the full type names,
    /// MapIconCanvasComponent against MapIconComponent, where "Ca" precedes "Co"; sorting by the
    /// shorter names shown here would have swapped indices 43 and 44.
    /// </summary>
    public const int MapIcon = 44;
    public const int MapInteractionControllerDetected = 45;
    public const int MapInteractionMode = 46;
    public const int MapMarkerWorldScreenEdgeIndicator = 47;
    public const int MapPanel = 48;
    public const int MapPanelInteractableFocusZoneTouchActive = 49;
    public const int MapUICenterCrosshair = 50;
    public const int MapUIRestoringConfiner = 51;
    public const int MessagePanel = 52;
    public const int MessagePanelPromptPlayersConnectionState = 53;
    public const int MessagePrompt = 54;
    public const int MouseSelectedUIButton = 55;
    public const int OptionsPanel = 56;
    public const int PlayerHealthHUD = 57;
    public const int PlayerHUD = 58;
    public const int PlayerIndicator = 59;
    public const int PlayerPromptHUD = 60;
    public const int PlayerScreenEdgeIndicator = 61;
    public const int PlayerShipHealthUI = 62;
    public const int PlayerUIButtonSelectConfirm = 63;
    public const int PlayerUIButtonSelectConfirmHeld = 64;
    public const int PlayerUIButtonSelectConfirmHeldListener = 65;
    /// <summary>
    /// PlayerUIButtonSelectConfirmListener is at 66, after the Held pair at 64 and 65, because
    /// "Held" sorts before "Listener"; so a listener is not always next to the component it is
    /// named after.
    /// </summary>
    public const int PlayerUIButtonSelectConfirmListener = 66;
    public const int PlayerUIButtonSelection = 67;
    public const int PlayerUIButtonSelectionListener = 68;
    public const int PositionAttach = 69;
    public const int QuestCompletePanel = 70;
    public const int QuestItemAwardPanel = 71;
    public const int QuestTitlePanel = 72;
    public const int RectTransform = 73;
    public const int ReviveBar = 74;
    public const int SaveLoadPanel = 75;
    public const int SaveMigrationMessagePanel = 76;
    public const int SaveNotifierHUD = 77;
    public const int ScaleCache = 78;
    public const int ScreenDialogueCanvas = 79;
    public const int ScreenEffectCanvas = 80;
    public const int SelectionConfirmHeldTickCompleteEvent = 81;
    public const int ShipInteriorPrompt = 82;
    public const int ShowPlayerShipUIEvent = 83;
    public const int SinglePlayerUIInteractionMode = 84;
    public const int SplashTitleBackground = 85;
    public const int SystemMessagePanel = 86;
    public const int Timer = 87;
    public const int ToggleInventoryCommand = 88;
    public const int TutorialPanel = 89;
    public const int UIButtonHeldConfirmedNormalizedSample = 90;
    public const int UIButtonHeldConfirmedNormalizedSampleListener = 91;
    public const int UIButtonLegend = 92;
    public const int UIButtonMouseEvents = 93;
    public const int UICommand = 94;
    public const int UICommandListener = 95;
    /// <summary>
    /// Index 96 is one of three entries whose type has no Component suffix
    /// (typeof(UICommandOwner)), so here the name equals the type name exactly; everywhere else the
    /// name is the type name with Component dropped.
    /// </summary>
    public const int UICommandOwner = 96;
    public const int UICommandRelayEvent = 97;
    /// <summary>
    /// Index 98; RemoveUICommandReleasedGUISystem strips this component from every entity holding
    /// it, so on any entity it lasts at most until that system's next Cleanup.
    /// </summary>
    public const int UICommandReleased = 98;
    public const int UICommandReleasedListener = 99;
    public const int UIControllerPanelExitEvent = 100;
    public const int UIEquipmentUpgradeLevelUpEvent = 101;
    public const int UIEquipmentUpgradeLockBreakLevelUpEvent = 102;
    public const int UIInputBlocked = 103;
    public const int UIInputMouseBlocked = 104;
    public const int UIInventoryPanelCanvas = 105;
    /// <summary>
    /// This is the second type without the suffix: componentTypes[106] is
    /// typeof(UIInventoryTabLink), while its listener at 107 keeps the usual
    /// UIInventoryTabLinkListenerComponent form.
    /// </summary>
    public const int UIInventoryTabLink = 106;
    public const int UIInventoryTabLinkListener = 107;
    public const int UIIsAnimatingPanel = 108;
    /// <summary>
    /// With case ignored, the two "UIMew" entries at 109 and 110 come before "UIMouse" at 111,
    /// since e sorts before o.
    /// </summary>
    public const int UIMewGameFlagsInfo = 109;
    public const int UIMewGameModifierPanel = 110;
    public const int UIMouseInteractionMode = 111;
    public const int UIPanelBaseView = 112;
    public const int UIPanelDisplayStatus = 113;
    public const int UIPanelDisplayStatusListener = 114;
    public const int UIPanelFixed = 115;
    public const int UIPanelRootCanvas = 116;
    public const int UIPanelShowInputState = 117;
    public const int UIPanelUnderlayMask = 118;
    public const int UIScreenStack = 119;
    public const int UITabBtn = 120;
    public const int UITooltip = 121;
    public const int UpgradePanel = 122;
    public const int VideoSubtitles = 123;
    public const int WorldAnchor = 124;
    public const int WorldCanvasOrientateCam = 125;
    public const int WorldDialogueCanvas = 126;
    public const int WorldDialogueFocusPanel = 127;
    public const int WorldDialogueMessageQueue = 128;
    public const int WorldDialoguePanel = 129;
    public const int WorldEmojiPanel = 130;
    public const int WorldPuzzlePieceUI = 131;
    /// <summary>
    /// This is the third suffix-less type, at 132; its name ends in Owner rather than Component,
    /// and it still sorts after WorldPuzzlePieceUIComponent at 131 because C comes before O.
    /// </summary>
    public const int WorldPuzzlePieceUIOwner = 132;
    public const int WorldTextCanvas = 133;
    public const int WorldTextSplashPanel = 134;
    /// <summary>
    /// This is the highest index, 135, which is TotalComponents minus one; a component appended
    /// after it would take 136 and raise TotalComponents to 137.
    /// </summary>
    public const int WorldUIButtonView = 135;

    /// <summary>
    /// Equals the number of constants above and the length of each array, 136, so every valid index
    /// i satisfies 0 &lt;= i &lt; TotalComponents. It must be changed whenever a component is added
    /// or removed, or it will disagree with both arrays.
    /// </summary>
    public const int TotalComponents = 136;

    /// <summary>
    /// Readable names indexed by the constants above: componentNames[i] spells the identifier of
    /// the constant whose value is i, so componentNames[98] is "UICommandReleased". Each string is
    /// also the component's type name with any trailing Component removed. The field is readonly
    /// but its elements are not, and every reader sees this one shared array, so changing an
    /// element changes the lookup everywhere.
    /// </summary>
    public static readonly string[] componentNames = {
        "AttachedCombatAgent",
        "AttachOwnerEntity",
        "AttackTellCanvas",
        "ButtonHeldFill",
        "CallToActionPreorderPanel",
        "CameraPresetScaleDisplayRoot",
        "Canvas",
        "ChestTitlePanel",
        "CombatLog",
        "ConfirmationPanel",
        "CreditsPanel",
        "CrystalUI",
        "DenyInteractionUI",
        "Destroyed",
        "DialogueChoice",
        "DungeonCompletePanel",
        "EndGameSplashPanel",
        "EquipmentAwardPanel",
        "ExpBarUI",
        "FullScreenDialogueFocusPanel",
        "FullScreenImageSplashPanel",
        "FullScreenTextSplashPanel",
        "GameEntityId",
        "GameEntityRef",
        "GameOverPanel",
        "GoldUI",
        "GUIDestroyedListener",
        "GunAmmoUI",
        "HasOverlappingNavigationTrackers",
        "HealthBarCanvas",
        "HealthBarView",
        "HideMessagePrompt",
        "Inactive",
        "InfinityTowerProgressPanel",
        "InstanceTitlePanel",
        "InventoryItemPreviewState",
        "InventoryPanel",
        "InventoryPickupUIController",
        "InventoryUser",
        "LanguagePanel",
        "LastSelectedUIButtonInfo",
        "LevelUpPanel",
        "LevelUpWorldUISplash",
        "MapIconCanvas",
        "MapIcon",
        "MapInteractionControllerDetected",
        "MapInteractionMode",
        "MapMarkerWorldScreenEdgeIndicator",
        "MapPanel",
        "MapPanelInteractableFocusZoneTouchActive",
        "MapUICenterCrosshair",
        "MapUIRestoringConfiner",
        "MessagePanel",
        "MessagePanelPromptPlayersConnectionState",
        "MessagePrompt",
        "MouseSelectedUIButton",
        "OptionsPanel",
        "PlayerHealthHUD",
        "PlayerHUD",
        "PlayerIndicator",
        "PlayerPromptHUD",
        "PlayerScreenEdgeIndicator",
        "PlayerShipHealthUI",
        "PlayerUIButtonSelectConfirm",
        "PlayerUIButtonSelectConfirmHeld",
        "PlayerUIButtonSelectConfirmHeldListener",
        "PlayerUIButtonSelectConfirmListener",
        "PlayerUIButtonSelection",
        "PlayerUIButtonSelectionListener",
        "PositionAttach",
        "QuestCompletePanel",
        "QuestItemAwardPanel",
        "QuestTitlePanel",
        "RectTransform",
        "ReviveBar",
        "SaveLoadPanel",
        "SaveMigrationMessagePanel",
        "SaveNotifierHUD",
        "ScaleCache",
        "ScreenDialogueCanvas",
        "ScreenEffectCanvas",
        "SelectionConfirmHeldTickCompleteEvent",
        "ShipInteriorPrompt",
        "ShowPlayerShipUIEvent",
        "SinglePlayerUIInteractionMode",
        "SplashTitleBackground",
        "SystemMessagePanel",
        "Timer",
        "ToggleInventoryCommand",
        "TutorialPanel",
        "UIButtonHeldConfirmedNormalizedSample",
        "UIButtonHeldConfirmedNormalizedSampleListener",
        "UIButtonLegend",
        "UIButtonMouseEvents",
        "UICommand",
        "UICommandListener",
        "UICommandOwner",
        "UICommandRelayEvent",
        "UICommandReleased",
        "UICommandReleasedListener",
        "UIControllerPanelExitEvent",
        "UIEquipmentUpgradeLevelUpEvent",
        "UIEquipmentUpgradeLockBreakLevelUpEvent",
        "UIInputBlocked",
        "UIInputMouseBlocked",
        "UIInventoryPanelCanvas",
        "UIInventoryTabLink",
        "UIInventoryTabLinkListener",
        "UIIsAnimatingPanel",
        "UIMewGameFlagsInfo",
        "UIMewGameModifierPanel",
        "UIMouseInteractionMode",
        "UIPanelBaseView",
        "UIPanelDisplayStatus",
        "UIPanelDisplayStatusListener",
        "UIPanelFixed",
        "UIPanelRootCanvas",
        "UIPanelShowInputState",
        "UIPanelUnderlayMask",
        "UIScreenStack",
        "UITabBtn",
        "UITooltip",
        "UpgradePanel",
        "VideoSubtitles",
        "WorldAnchor",
        "WorldCanvasOrientateCam",
        "WorldDialogueCanvas",
        "WorldDialogueFocusPanel",
        "WorldDialogueMessageQueue",
        "WorldDialoguePanel",
        "WorldEmojiPanel",
        "WorldPuzzlePieceUI",
        "WorldPuzzlePieceUIOwner",
        "WorldTextCanvas",
        "WorldTextSplashPanel",
        "WorldUIButtonView"
    };

    /// <summary>
    /// Types are in the same order as componentNames, so componentTypes[i] and componentNames[i]
    /// describe the same component; at index 44, for instance, the pair is "MapIcon" and
    /// typeof(MapIconComponent). Reordering one array without the other would attach the wrong type
    /// to a name and index, and both arrays must keep exactly TotalComponents entries.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(AttachedCombatAgentComponent),
        typeof(AttachOwnerEntityComponent),
        typeof(AttackTellCanvasComponent),
        typeof(ButtonHeldFillComponent),
        typeof(CallToActionPreorderPanelComponent),
        typeof(CameraPresetScaleDisplayRootComponent),
        typeof(CanvasComponent),
        typeof(ChestTitlePanelComponent),
        typeof(CombatLogComponent),
        typeof(ConfirmationPanelComponent),
        typeof(CreditsPanelComponent),
        typeof(CrystalUIComponent),
        typeof(DenyInteractionUIComponent),
        typeof(DestroyedComponent),
        typeof(DialogueChoiceComponent),
        typeof(DungeonCompletePanelComponent),
        typeof(EndGameSplashPanelComponent),
        typeof(EquipmentAwardPanelComponent),
        typeof(ExpBarUIComponent),
        typeof(FullScreenDialogueFocusPanelComponent),
        typeof(FullScreenImageSplashPanelComponent),
        typeof(FullScreenTextSplashPanelComponent),
        typeof(GameEntityIdComponent),
        typeof(GameEntityRefComponent),
        typeof(GameOverPanelComponent),
        typeof(GoldUIComponent),
        typeof(GUIDestroyedListenerComponent),
        typeof(GunAmmoUIComponent),
        typeof(HasOverlappingNavigationTrackersComponent),
        typeof(HealthBarCanvasComponent),
        typeof(HealthBarViewComponent),
        typeof(HideMessagePromptComponent),
        typeof(InactiveComponent),
        typeof(InfinityTowerProgressPanelComponent),
        typeof(InstanceTitlePanelComponent),
        typeof(InventoryItemPreviewStateComponent),
        typeof(InventoryPanelComponent),
        typeof(InventoryPickupUIControllerComponent),
        typeof(InventoryUserComponent),
        typeof(LanguagePanelComponent),
        typeof(LastSelectedUIButtonInfoComponent),
        typeof(LevelUpPanelComponent),
        typeof(LevelUpWorldUISplashComponent),
        typeof(MapIconCanvasComponent),
        typeof(MapIconComponent),
        typeof(MapInteractionControllerDetectedComponent),
        typeof(MapInteractionModeComponent),
        typeof(MapMarkerWorldScreenEdgeIndicatorComponent),
        typeof(MapPanelComponent),
        typeof(MapPanelInteractableFocusZoneTouchActiveComponent),
        typeof(MapUICenterCrosshairComponent),
        typeof(MapUIRestoringConfinerComponent),
        typeof(MessagePanelComponent),
        typeof(MessagePanelPromptPlayersConnectionStateComponent),
        typeof(MessagePromptComponent),
        typeof(MouseSelectedUIButtonComponent),
        typeof(OptionsPanelComponent),
        typeof(PlayerHealthHUDComponent),
        typeof(PlayerHUDComponent),
        typeof(PlayerIndicatorComponent),
        typeof(PlayerPromptHUDComponent),
        typeof(PlayerScreenEdgeIndicatorComponent),
        typeof(PlayerShipHealthUIComponent),
        typeof(PlayerUIButtonSelectConfirmComponent),
        typeof(PlayerUIButtonSelectConfirmHeldComponent),
        typeof(PlayerUIButtonSelectConfirmHeldListenerComponent),
        typeof(PlayerUIButtonSelectConfirmListenerComponent),
        typeof(PlayerUIButtonSelectionComponent),
        typeof(PlayerUIButtonSelectionListenerComponent),
        typeof(PositionAttachComponent),
        typeof(QuestCompletePanelComponent),
        typeof(QuestItemAwardPanelComponent),
        typeof(QuestTitlePanelComponent),
        typeof(RectTransformComponent),
        typeof(ReviveBarComponent),
        typeof(SaveLoadPanelComponent),
        typeof(SaveMigrationMessagePanelComponent),
        typeof(SaveNotifierHUDComponent),
        typeof(ScaleCacheComponent),
        typeof(ScreenDialogueCanvasComponent),
        typeof(ScreenEffectCanvasComponent),
        typeof(SelectionConfirmHeldTickCompleteEventComponent),
        typeof(ShipInteriorPromptComponent),
        typeof(ShowPlayerShipUIEventComponent),
        typeof(SinglePlayerUIInteractionModeComponent),
        typeof(SplashTitleBackgroundComponent),
        typeof(SystemMessagePanelComponent),
        typeof(TimerComponent),
        typeof(ToggleInventoryCommandComponent),
        typeof(TutorialPanelComponent),
        typeof(UIButtonHeldConfirmedNormalizedSampleComponent),
        typeof(UIButtonHeldConfirmedNormalizedSampleListenerComponent),
        typeof(UIButtonLegendComponent),
        typeof(UIButtonMouseEventsComponent),
        typeof(UICommandComponent),
        typeof(UICommandListenerComponent),
        typeof(UICommandOwner),
        typeof(UICommandRelayEventComponent),
        typeof(UICommandReleasedComponent),
        typeof(UICommandReleasedListenerComponent),
        typeof(UIControllerPanelExitEventComponent),
        typeof(UIEquipmentUpgradeLevelUpEventComponent),
        typeof(UIEquipmentUpgradeLockBreakLevelUpEventComponent),
        typeof(UIInputBlockedComponent),
        typeof(UIInputMouseBlockedComponent),
        typeof(UIInventoryPanelCanvasComponent),
        typeof(UIInventoryTabLink),
        typeof(UIInventoryTabLinkListenerComponent),
        typeof(UIIsAnimatingPanelComponent),
        typeof(UIMewGameFlagsInfoComponent),
        typeof(UIMewGameModifierPanelComponent),
        typeof(UIMouseInteractionModeComponent),
        typeof(UIPanelBaseViewComponent),
        typeof(UIPanelDisplayStatusComponent),
        typeof(UIPanelDisplayStatusListenerComponent),
        typeof(UIPanelFixedComponent),
        typeof(UIPanelRootCanvasComponent),
        typeof(UIPanelShowInputStateComponent),
        typeof(UIPanelUnderlayMaskComponent),
        typeof(UIScreenStackComponent),
        typeof(UITabBtnComponent),
        typeof(UITooltipComponent),
        typeof(UpgradePanelComponent),
        typeof(VideoSubtitlesComponent),
        typeof(WorldAnchorComponent),
        typeof(WorldCanvasOrientateCamComponent),
        typeof(WorldDialogueCanvasComponent),
        typeof(WorldDialogueFocusPanelComponent),
        typeof(WorldDialogueMessageQueueComponent),
        typeof(WorldDialoguePanelComponent),
        typeof(WorldEmojiPanelComponent),
        typeof(WorldPuzzlePieceUIComponent),
        typeof(WorldPuzzlePieceUIOwner),
        typeof(WorldTextCanvasComponent),
        typeof(WorldTextSplashPanelComponent),
        typeof(WorldUIButtonViewComponent)
    };
}

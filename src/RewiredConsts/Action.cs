namespace RewiredConsts {
    /// <summary>
    /// Input action ids, one per action the game reads; the Rewired input setup uses the same ids.
    /// The ids that the code also reads as numbers keep those numbers: 0 and 1 the move axes
    /// (RewiredEmitInputSystem), 14 UI select and 15 UI backtrack, 16 interact (InteractableBehaviour,
    /// ProcessShipInteractCommand), 19, 30, 31 and 32 the spell slots (EquippedSpells), 26 and 27
    /// horizontal and vertical UI navigation (CustomUINavigationTracker), 33 and 34 the tab quick keys
    /// (UITabController), 37 and 69 the save slot swap and 76 its delete (SaveLoadPanel), 40 the
    /// inventory and 70 the map screen, 43 their UI counterpart (KeybindConfig, EquipmentAwardPanel),
    /// 60 and 61 camera pitch and yaw, 64 and 65 the dialogue choices (WorldDialogueFocusPanel),
    /// 68 the map panel (ProcessInputActions), 72 cut-scene skip
    /// (CutSceneFastForwardHandler), 73 video skip (VideoSkipHandler), 74 and 78 the system message's
    /// cancel and confirm (SystemMessagePanel).
    /// </summary>
    public static partial class Action {
        public const int Move_Horizontal = 0;
        public const int Move_Vertical = 1;
        public const int BasicAttack = 2;
        public const int Roll = 3;
        public const int SwapWeapon = 4;
        public const int UI_Navigation_Mode_Toggle = 5;
        public const int CharacterScreen = 10;
        public const int UI_Click = 12;
        public const int Confirm = 14;
        public const int Interact_Cancel = 15;
        public const int Interact = 16;
        public const int UI_Navigation_MapZoom = 17;
        public const int Spell01 = 19;
        public const int UI_Navigation_Mode_HorzPanCamera = 26;
        public const int UI_Navigation_Mode_VertPanCamera = 27;
        public const int Spell02 = 30;
        public const int Spell03 = 31;
        public const int Spell04 = 32;
        public const int UI_TabLeft = 33;
        public const int UI_TabRight = 34;
        public const int InventoryScreen = 40;
        public const int UI_ToggleInventoryMenu = 43;
        public const int Camera_Pitch = 60;
        public const int Camera_Yaw = 61;
        public const int DialogueChoice_0 = 64;
        public const int DialogueChoice_1 = 65;
        public const int MapPanel = 68;
        public const int MapScreen = 70;
        public const int SkipCutScene = 72;
        public const int SkipVideo = 73;
        public const int System_Cancel = 74;
        public const int UI_Delete = 76;
        public const int System_Confirm = 78;
    }
}

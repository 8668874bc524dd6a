namespace RewiredConsts {
    /// <summary>
    /// Input action ids, one per action the game reads; the Rewired input setup uses the same ids.
    /// The ids that the code also reads as numbers keep those numbers: 0 and 1 are the move axes
    /// (RewiredEmitInputSystem), 14 UI select and 15 UI backtrack, 26 and 27 horizontal and
    /// vertical UI navigation (CustomUINavigationTracker), 60 and 61 camera pitch and yaw, 64 and 65
    /// the dialogue choices (WorldDialogueFocusPanel).
    /// </summary>
    public static partial class Action {
        public const int BasicAttack = 2;
        public const int Roll = 3;
        public const int SwapWeapon = 4;
        public const int Interact = 5;
        public const int Interact_Cancel = 15;
        public const int Confirm = 14;
        public const int Spell01 = 6;
        public const int Spell02 = 7;
        public const int Spell03 = 8;
        public const int Spell04 = 9;
        public const int CharacterScreen = 10;
        public const int InventoryScreen = 11;
        public const int UI_Click = 12;
        public const int UI_ToggleInventoryMenu = 13;
        public const int UI_Navigation_Mode_Toggle = 16;
        public const int UI_Navigation_Mode_HorzPanCamera = 26;
        public const int UI_Navigation_Mode_VertPanCamera = 27;
        public const int UI_Navigation_MapZoom = 17;
    }
}

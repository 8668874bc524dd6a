namespace RewiredConsts {
    /// <summary>
    /// Input action ids, one per action the game reads; the Rewired input setup uses the same ids.
    /// </summary>
    public static partial class Action {
        public const int BasicAttack = 0;
        public const int Roll = 1;
        public const int SwapWeapon = 2;
        public const int Interact = 3;
        public const int Interact_Cancel = 4;
        public const int Confirm = 5;
        public const int Spell01 = 6;
        public const int Spell02 = 7;
        public const int Spell03 = 8;
        public const int Spell04 = 9;
        public const int CharacterScreen = 10;
        public const int InventoryScreen = 11;
        public const int UI_Click = 12;
        public const int UI_ToggleInventoryMenu = 13;
        public const int UI_Navigation_Mode_Toggle = 14;
        public const int UI_Navigation_Mode_HorzPanCamera = 15;
        public const int UI_Navigation_Mode_VertPanCamera = 16;
        public const int UI_Navigation_MapZoom = 17;
    }
}

/*
 * Carries a serialisable snapshot of a UI element's layout, covering its anchored position, anchor
 * min, max and pivot, and its sort order. Next to it are enums for menu tabs, map icons, map
 * interaction modes and game-over advice. GenericTabType counts up implicitly from Map = 0, so
 * adding a member in the middle shifts every value after it, while None stays fixed at 100.
 */
using System;
using UnityEngine;

[Serializable]
public struct OptionsAnchorInfo
{
    public Vector3 anchoredPosition;
    public Vector2 anchorMin, anchorMax, anchorPivot;
    public int sortOrder;
}

public enum GenericTabType
{
    Map = 0,
    Equipment,
    Magic,
    Options,
    
    CategoryHead,
    CategoryBody,
    CategoryWeapon_1,
    CategoryWeapon_2,
    CategoryTrinket,
    ClosePanel,

    //coop stuff
    Coop,
    //end coop specific

    QuestItem,
    Ship,
    
    KeyBinds,

    None = 100
}

[Flags]
public enum MapIconType
{
    /// <summary>
    /// Each icon type is one bit, so a mask such as Player1 | Player2 (3) can select several types
    /// at once.
    /// </summary>
    None = 0,
    Player1 = 1 << 0,
    Player2 = 1 << 1,
    Dungeon = 1 << 2,
    SaveParrot = 1 << 3,
    DockSummon = 1 << 4,
    DockRepair = 1 << 5,
    MainQuestCheckpoint = 1 << 6,
    Marker = 1 << 7,
    MapRegionInfo = 1 << 8,
    Tavern = 1 << 9,
    KiddShop = 1 << 10,
    Chest = 1 << 11,
    PlayerShip = 1 << 12,
    SideQuestCheckpoint = 1 << 13,
    MageShop = 1 << 14
}

public enum MapInteractionMode
{
    None,
    Touch,
    Controller
}

public enum GameOverSpecificAdviceType
{
    DeathLocation,
    DeathByEnemyUnit
}

[Flags]
public enum GameOverOverrideFlags
{
    None = 0,
    OUT_OF_TIME = 1 << 0,
}

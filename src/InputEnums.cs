/*
 * Enums for input: input states, the commands that change them, the input system type, and an
 * inventory command marked for the Game context as a unique component.
 */
using Entitas.CodeGeneration.Attributes;

public enum InputState
{
    None,
    World,
    UI,
    Minimap,
    System
}

public enum InputStateCommand
{
    Push,
    Pop,
    Set,
    Refresh
}

public enum InputSystemType
{
    Touch,
    Console,
    /// <summary>
    /// Cabinet builds: the cursor stays shown.
    /// </summary>
    Arcade
}

[Game]
[Unique]
public enum InventoryCommand
{
    Add,
    Remove,
    EquipItem,
    UnequipItem,
    EquipSpell,
    UnequipSpell,
    Upgrade
}

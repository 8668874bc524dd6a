/*
 * Declares Entitas components, and their attributes drive the generated code. The attributes pick
 * the Game or GameState context, make Unique components single members of their context, and add
 * per-entity change listeners through Event(Self). Experience, crystal and gold each hold a
 * ValueGauge as such a unique, observable value. Pause, co-op and in-game state live on the
 * GameState context as unique flags or flag sets.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;
using UnityEngine.Playables;
using DG.Tweening;
using ProjectStar.Data;

[GameState]
[Event (EventTarget.Self)]
[Unique]
public sealed class ExperienceComponent : IComponent
{
    public ValueGauge value;
}

[Game]
public class EquipmentComponent : IComponent
{
    public Equipment value;
}

/// <summary>
/// Has no fields, so it works as a presence flag: the context either has it or not.
/// </summary>
[GameState, Unique]
public sealed class CoOpModeComponent : IComponent
{

}

[Game]
public class EquipmentItemDataComponent : IComponent
{
    public ProjectStar.Data.EquipmentItemData value;
}

[Game]
public class ShipBlueprintItemDataComponent : IComponent
{
    public ShipBlueprintItemData value;
}

[GameState]
public class SpellItemDataComponent : IComponent
{
    public SpellLevelConfig value;
}

[GameState]
[Event (EventTarget.Self)]
[Unique]
public class CrystalComponent : IComponent
{
    public ValueGauge value;
}

[GameState, Unique, Event(EventTarget.Self)]
public sealed class GoldComponent : IComponent
{
    public ValueGauge value;
}

[GameState]
public class PauseCommandComponent : IComponent
{
    public PauseCommand command;
    public PauseFlags flags;
}

[GameState, Unique]
public sealed class PauseComponent : IComponent
{
    public PauseFlags flags;
}

[GameState]
[Unique]
public class GameJustCompletedComponent : IComponent 
{}

[GameState, Unique]
public class LastOverworldPortalLocationComponent : IComponent {
    public Vector3 value;
}

[GameState, Unique]
public class InGameComponent : IComponent {}

[GameState, Unique]
public class QuestFastForwardDataComponent : IComponent {
    /// <summary>
    /// Keyed first by quest and then by spawner, with an int stored for each spawner.
    /// </summary>
    public System.Collections.Generic.Dictionary<QuestData, System.Collections.Generic.Dictionary<UnitSpawner, int>> finishedSpawners;
}

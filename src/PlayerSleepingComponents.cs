/*
 * A sleeping flag, plus a component keyed by player entity so there is one per player.
 */
using Entitas;
using UnityEngine;
using Entitas.CodeGeneration.Attributes;

[Game]
public class PlayerSleepingComponent : IComponent { }

[Game]
public class PlayerSleepingSaveStoneComponent : IComponent {
    [PrimaryEntityIndex]
    public GameEntity player;
}

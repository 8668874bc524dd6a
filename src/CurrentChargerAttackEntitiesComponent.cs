/*
 * Game component mapping game entities to float values.
 */
using System.Collections.Generic;
using Entitas;

[Game]
public class CurrentChargerAttackEntitiesComponent : IComponent
{
    public Dictionary<GameEntity, float> dictionary;
}

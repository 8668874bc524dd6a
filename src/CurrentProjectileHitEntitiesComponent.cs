/*
 * Game component holding a list of game entities and a float list named tickTime.
 */
using System.Collections.Generic;
using Entitas;

[Game]
public class CurrentProjectileHitEntitiesComponent : IComponent
{
    public List<GameEntity> list;
    public List<float> tickTime;
}

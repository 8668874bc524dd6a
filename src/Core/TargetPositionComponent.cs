/*
 * Vector position component available to game and combat entities.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

namespace Core
{
    [Game, Combat]
    public class TargetPositionComponent : IComponent
    {
        public Vector3 value;
    }
}

/*
 * A Vector3 position component registered in the Game, Audio, View and Combat contexts.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game()]
[Audio]
[View]
[Combat]
public class PositionComponent : IComponent {
    public Vector3 value;
}

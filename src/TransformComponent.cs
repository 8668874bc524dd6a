/*
 * Component shared by the Game, Audio and Input contexts holding a Transform.
 */
using UnityEngine;
using Entitas;

[Game, Audio, Input]
public class TransformComponent : IComponent
{
    public Transform value;
}

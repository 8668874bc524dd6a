using Entitas;
using UnityEngine;

/// <summary>
/// Physics set-up at start: colliders moved through their transforms (CharacterController.Move,
/// spawns, tweens) are seen by the queries of the same frame (PhysicsUtility).
/// </summary>
public class InitializePhysics : IInitializeSystem
{
    public InitializePhysics(Contexts contexts)
    {
    }

    public void Initialize()
    {
        Physics.autoSyncTransforms = true;
    }
}

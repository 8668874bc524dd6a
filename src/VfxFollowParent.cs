/*
 * Game component VFXFollowParent holding a reference object, spawn position, source entity,
 * behaviour, and a flag with distance for offsetting along local forward.
 */
using UnityEngine;
using Entitas;
using ProjectStar;

[Game]
public class VFXFollowParent : IComponent
{
    public GameObject refObj;
    public VFXSpawnPosition spawnPosition;
    public GameEntity source;
    public VFXBehaviour behaviour;
    public bool offsetByLocalForward;
    public float localDirectionOffsetDistance;
}

/*
 * Per-spawner relays for spawn completion (which passes the spawned GameObjects), wave clear,
 * despawn completion and kill checks.
 */
using System.Collections.Generic;
using Dalnorio.Attributes;
using Entitas;
using Sigtrap.Relays;
using UnityEngine;

[World()]
public class SpawnerCallbackComponent : IComponent
{
    public Relay<List<GameObject>> OnSpawnComplete;
    public Relay OnWaveClear;
    public Relay OnDespawnComplete;

    public Relay CheckAllKilled;
    public Relay OnAllKilled;

}

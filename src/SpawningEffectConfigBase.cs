/*
 * Base for effect configs that spawn objects at a position for an attack and report how many they
 * spawn.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class SpawningEffectConfigBase : EffectConfigBase
{
    public abstract IEnumerable<GameObject> Spawn(Vector3 pos, AttackEventInfo attack);

    public abstract int spawnCount { get; }
}

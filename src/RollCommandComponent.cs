/*
 * Game component carrying a roll direction, elapsed and lifetime times, and a processed flag.
 */
using UnityEngine;
using Entitas;

[Game]
public class RollCommandComponent : IComponent
{
    public Vector3 direction;

    public float elapsed;
    public float lifetime;

    public bool processed;
}

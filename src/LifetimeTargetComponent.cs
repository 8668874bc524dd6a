using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class LifetimeTargetComponent : IComponent {
    /// <summary>
    /// PrimaryEntityIndex lets the entity be found from the GameObject; one entity per object.
    /// </summary>
    [PrimaryEntityIndex] //* necessary for destroying during collision detection
    public GameObject value;
    public float flickerElapsed;
    /// <summary>
    /// Flicker timing; elapsed wraps at interval.
    /// </summary>
    public float flickerInterval;
}

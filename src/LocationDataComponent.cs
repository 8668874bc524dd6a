/*
 * A world location plus LocationData as a primary index key, so one entity per LocationData.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class LocationDataComponent : IComponent {
    public Vector3 location;
    [PrimaryEntityIndex]
    public LocationData locationData;
}

/*
 * Two Game components: a world map marker behaviour, and an int index that maps one-to-one onto
 * entities.
 */
using Entitas;
using UnityEngine;
using Entitas.CodeGeneration.Attributes;

[Game]
public class MapMarkerWorldComponent : IComponent { 
    public MapMarkerWorldBehaviour value;
}

[Game]
public class MapMarkerWorldIndexComponent : IComponent {
    [PrimaryEntityIndex]
    public int index;
}

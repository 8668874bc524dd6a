/*
 * World component holding an ordered list of GameObjects on an entity.
 */
using System.Collections.Generic;
using Dalnorio.Attributes;
using Entitas;
using UnityEngine;

[World()]
public class WaypointComponent : IComponent
{
    public List<GameObject> value;
}

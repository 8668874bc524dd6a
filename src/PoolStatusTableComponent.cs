/*
 * Unique table mapping GameObjects to booleans; the dictionary initializer runs only when the
 * object is constructed.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;
using UnityEngine;

[Game, Unique]
public class PoolStatusTableComponent : IComponent {
    public Dictionary<GameObject, bool> value = new Dictionary<GameObject, bool>();
}

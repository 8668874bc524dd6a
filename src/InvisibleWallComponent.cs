/*
 * Unique Game component holding one GameObject; at most one entity carries it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
[Unique]
public class InvisibleWallComponent : IComponent {
    public GameObject value;
}

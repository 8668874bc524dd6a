/*
 * Attaches a RectTransform to a GUI entity; many entities may hold one.
 */
using UnityEngine;
using Entitas.CodeGeneration.Attributes;
using Entitas;

[GUI]
public class RectTransformComponent : IComponent
{
    public RectTransform value;
}

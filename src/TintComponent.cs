/*
 * Entitas component with a tint type, colour and duration; it declares no context attribute.
 */
using UnityEngine;
using Entitas;

public class TintComponent : IComponent
{
    public TintType tintType;

    public Color color;
    public float duration;
}

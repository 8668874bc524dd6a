/*
 * Game component holding a parent Transform in its value field.
 */
using UnityEngine;
using Entitas;

[Game]
public class WorldUIButtonAttachParentComponent : IComponent
{
    public Transform value;
}

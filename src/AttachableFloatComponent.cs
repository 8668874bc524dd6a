/*
 * Game component referencing a Unity GameObject in its attachableFloat field.
 */
using UnityEngine;

using Entitas;

[Game]
public class AttachableFloatComponent : IComponent
{
	public GameObject attachableFloat;
}

/*
 * Game component holding a reference to a Unity CharacterController.
 */
using UnityEngine;
using Entitas;

[Game]
public class CharacterControllerComponent : IComponent
{
	public CharacterController value;
}

/*
 * Stores a Unity Camera reference on an entity in the view context.
 */
using Entitas;
using UnityEngine;

[View]
public class CameraComponent : IComponent
{
    public Camera value;
}

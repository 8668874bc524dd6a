/*
 * Stores a CinemachineVirtualCamera reference on an entity in the view context.
 */
using Cinemachine;
using Entitas;

using UnityEngine;

[View]
public class VirtualCameraComponent : IComponent
{
    public CinemachineVirtualCamera value;  
}

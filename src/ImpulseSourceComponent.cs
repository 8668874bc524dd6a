/*
 * Stores a CinemachineImpulseSource reference on an entity in the view context.
 */
using Cinemachine;
using Entitas;

using UnityEngine;

[View]
public class ImpulseSourceComponent : IComponent
{
    public CinemachineImpulseSource value;
}

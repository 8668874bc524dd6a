/*
 * Stores one Vector3 per Game entity; no normalisation is applied here.
 */
using Entitas;
using UnityEngine;

[Game]
public class InitialDirectionComponent : IComponent {
    public Vector3 value;
}

/*
 * Fieldless Game flag; Entitas generates a boolean accessor for it.
 */
using Entitas;
using UnityEngine;

[Game]
public class PlayerControlledComponent : IComponent {}

/*
 * Flag component in the Game context with no fields.
 */
using UnityEngine;
using Entitas;

[Game]
public class ShipComponent : IComponent {}

/*
 * Fieldless Game flag; presence on an entity is its whole state.
 */
using Entitas;
using UnityEngine;

[Game]
public class inWaterComponent : IComponent { }

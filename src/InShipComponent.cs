/*
 * Fieldless Game flag marking entities; it holds no values.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class InShipComponent : IComponent { }

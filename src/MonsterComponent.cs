/*
 * Fieldless Game flag with no data, set or cleared through its generated property.
 */
using Entitas;
using UnityEngine;
using Entitas.CodeGeneration.Attributes;

[Game]
public class MonsterComponent : IComponent {}

/*
 * Fieldless Game flag component; its presence alone carries the signal.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class CollectibleMagnetEventComponent : IComponent
{
}

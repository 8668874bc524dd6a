using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;
//----------------------------------------------------------------------
[Game]
public class LootDropEventComponent : IComponent
{
}

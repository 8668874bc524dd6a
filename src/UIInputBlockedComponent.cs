/*
 * Empty unique GUI flag component; at most one entity carries it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[GUI]
[Unique]
public class UIInputBlockedComponent : IComponent
{
}

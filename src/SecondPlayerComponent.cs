/*
 * Unique Game component, so the context holds one GameObject reference.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class SecondPlayerComponent : IComponent
{
    public GameObject value;
}

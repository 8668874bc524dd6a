/*
 * Unique Game component holding one GameObject reference for the whole context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game, Unique]
public class CutsceneOwnerComponent : IComponent
{
	public GameObject value;
}

/*
 * Holds the one CameraRootBehaviour of the view context; Unique allows only a single such entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gardaro;
using RewiredConsts;
using UnityEngine;

[View, Unique]
public class CameraRootComponent : IComponent
{
	public CameraRootBehaviour value;
}

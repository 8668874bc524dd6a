/*
 * Unique Game component holding a set of Vector3Int cells; adding a duplicate cell has no effect.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

[Game, Unique]
public class TerrainExploredCellsTableComponent : IComponent
{
	public HashSet<Vector3Int> value;
}

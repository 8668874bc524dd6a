/*
 * World component pairing a UnitSpawner with a spawn count and a timer.
 */
using Entitas;
using UnityEngine;

[Dalnorio.Attributes.World]
public class UnitSpawnerComponent : IComponent 
{
	public UnitSpawner spawner;
	public int spawnCount;
	public float spawnTimer;
}

/*
 * World component listing an entity's enemy GameObjects, which ActiveQuestSpawners walks through.
 */
using System.Collections.Generic;
using Dalnorio.Attributes;
using Entitas;
using UnityEngine;

[World()]
public class SpawnedEnemiesComponent : IComponent
{
    public List<GameObject> value;
}

/*
 * Serializable group of spawners for one difficulty tier. The label is only for display and is not
 * saved, and the count mirrors the list.
 */
using System.Collections.Generic;
using Gardaro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Events;
using Entitas;
using DG.Tweening;

[System.Serializable]
public class TavernTalesDifficultyBatch
{
    [System.NonSerialized]
    public string difficultyLevelLabel;

    public List<TavernTalesSpawnerData> spawners = new List<TavernTalesSpawnerData>();
    public int numOfSpawners => spawners.Count;
}

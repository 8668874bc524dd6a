/*
 * Four Game components for monster detection: a behaviour link indexed one entity per behaviour,
 * detection settings (target unit, required count, radius, duration), a requestor GameObject, and
 * result sets.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;
using System.Collections.Generic;

[Game]
public class MonsterDetectorComponent : IComponent {
    [PrimaryEntityIndex]
    public MonsterDetectorBehaviour value;
}

[Game]
public class MonsterDetectorInfoComponent : IComponent {
    public UnitConfig targetUnit;
    public int requiredCount;
    public float detectionRadius;
    public float detectionDuration;
}

[Game]
public class MonsterDetectorRequestor : IComponent {
    public GameObject value;
}

[Game]
public class MonsterDetectorResultInfoComponent : IComponent {
    /// <summary>
    /// Keeping the previous set beside the current one allows the two to be compared; both start
    /// null until assigned.
    /// </summary>
    public HashSet<GameEntity> prevDetectedMonsters;
    public HashSet<GameEntity> detectedMonsters;
}

/*
 * Game component holding a GameEntity HashSet; the set starts null until assigned.
 */
using UnityEngine;
using Entitas;
using System.Collections.Generic;

[Game]
public class TriggerHashSetComponent : IComponent 
{
    public HashSet<GameEntity> hashSet;
}

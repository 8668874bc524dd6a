/*
 * Field-less World component; Entitas exposes it as an on/off flag.
 */
using Dalnorio.Attributes;
using Entitas;
using UnityEngine;

[World()]
public class QuestSpawner : IComponent
{
    
}

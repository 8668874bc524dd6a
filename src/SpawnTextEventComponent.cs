/*
 * Game component carrying a position, text and CombatTextAnimation for spawned text.
 */
using UnityEngine;
using Entitas;

[Game]
public class SpawnTextEventComponent : IComponent
{
    public Vector3 position;
    public string text;
    public CombatTextAnimation textAnimation;
}

/*
 * A scriptable asset that holds one float, levelOverride.
 */
using Gardaro;
using UnityEngine;

public class LevelOverrride : ScriptableObject
{
    public float levelOverride;
}

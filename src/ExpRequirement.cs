/*
 * Pairs a level with its experience requirement as one serializable entry.
 */
using UnityEngine;

[System.Serializable]
public struct ExpRequirement
{
    public int level;
    public int expRequirement;
}

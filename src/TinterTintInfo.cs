/*
 * Asset pairing a tint type with its colour and duration.
 */
using UnityEngine;

public class TinterTintInfo : ScriptableObject
{
    public TintType tintType;
    public Color color;
    public float duration;
}

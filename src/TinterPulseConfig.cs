/*
 * Asset holding a tint colour, a duration and a pulse count.
 */
using UnityEngine;

[System.Serializable]
public class TinterPulseConfig : ScriptableObject
{
    public Color color;
    public float duration;
    public int pulseCount;
}

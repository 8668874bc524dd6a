/*
 * Serializable durations for the end-game splash's display, intro and outro phases.
 */
using UnityEngine;

[System.Serializable]
public class EndGameSplashUIInfo
{
    public float displayDuration = 2.5f;
    public float introDuration = 1.0f;
    public float outroDuration = 1.0f;
    
}

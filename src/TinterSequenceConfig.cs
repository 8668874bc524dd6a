/*
 * Asset describing a tint that fades in, holds, then fades out, each phase with its own duration
 * and ease.
 */
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class TinterSequenceConfig : ScriptableObject
{
    public Color color;

    public float fadeInDuration = 0;
    public Ease fadeInEase;
    public float stayDuration = 0;
    public float fadeOutDuration = 0;
    public Ease fadeOutEase;

    /// <summary>
    /// Example: 0.2 in, 1 stay and 0.3 out give 1.5.
    /// </summary>
    public float GetTotalDuration()
    {
        return fadeInDuration + stayDuration + fadeOutDuration;
    }
}

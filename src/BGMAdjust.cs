/*
 * A zone adjustment that overwrites the audio settings, the listening-radius override flag and the
 * radius in the visuals data it is given.
 */
using ProjectStar;
using UnityEngine;

public class BGMAdjust : AdjustBase
{

    [Header(" [ Audio ] ")]
    public ProjectStar.AudioSettings zoneAudioSettings;
    public bool overrideListeningRadius = false;
    [Tooltip("Listening distance between source and listener for audio. Will affect the amount of spatial blend (more left/right) and volume (softer/louder) according to the distance between them.")]
    public float zoneAudioListeningRadiusOverride = 30f;

    public override void ApplyAdjustment(ref SceneZoneVisualsData inputVisualData)
    {
        Debug.Log($"Adjusting BGM");

        inputVisualData.zoneAudioSettings = zoneAudioSettings;
        inputVisualData.overrideListeningRadius = overrideListeningRadius;
        inputVisualData.zoneAudioListeningRadiusOverride = zoneAudioListeningRadiusOverride;
    }
}

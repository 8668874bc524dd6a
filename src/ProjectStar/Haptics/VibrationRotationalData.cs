using System;

namespace ProjectStar.Haptics
{
    /// <summary>
    /// Rumble of the rotating motors: strength and timing.
    /// </summary>
    [Serializable]
    public class VibrationRotationalData
    {
        public float intensity;
        public float duration;
        public float fadeInDuration;
        public float fadeOutDuration;
    }

    /// <summary>
    /// Rumble of the linear (audio-driven) motors.
    /// </summary>
    [Serializable]
    public class VibrationLinearData
    {
    }
}

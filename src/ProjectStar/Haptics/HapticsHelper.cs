using HutongGames.PlayMaker.Actions;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace ProjectStar.Haptics {
  /// <summary>
  /// Constants and lookups for audio-driven controller vibration.
  /// </summary>
  public static class HapticsHelper {
    public const int DEFAULT_VIBRATION_ID = -1;

    public const int AUDIO_SAMPLE_RATE = 48000;  // number of samples per second
    public const int AUDIO_NUM_CHANNELS = 2;  // number of audio channels
    public const uint NUM_VIBRATION_SOURCES = 32;  // The number of audio sources necessary to create sharp-sounding vibrations.

    public const int LEFT_MOTOR_INDEX = 0;  // The index into the audio sample array of the left motor.
    public const int RIGHT_MOTOR_INDEX = 1;  // The index into the audio sample array of the right motor.


    public const float FREQ_PER_VIB_UNIT = 3.5f;  // The number of audio oscillations per vibration unit.
    public const float RESONANT_FREQUENCY = 0f;  // The frequency in Hz of the vibration motors that yield the best feeling.

    /// <summary>
    /// Returns the first vibration source not playing, or null when all are busy; each entity must
    /// hold an audio source.
    /// </summary>
    public static AudioSource GetNextAvailableVibrationSource(IList<InputEntity> sources) {
      for (int i = 0; i < sources.Count; ++i) {
        AudioSource source = sources[i].audioSource.value;

        if (!source.IsInUse()) {
          return source;
        }
      }

      return null;
    }
  }
}

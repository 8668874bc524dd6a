/*
 * Serializable pair of a mixer snapshot and its blend weight, clamped to 0–1 in the inspector.
 */
using UnityEngine;
using UnityEngine.Audio;


namespace ProjectStar
{
    [System.Serializable]
    public class AudioFilterItem
    {
        public AudioMixerSnapshot snapShot;
        [Range(0, 1)] public float weight;
    }
}

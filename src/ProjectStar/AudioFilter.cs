/*
 * Turns the editor-set list of snapshot and weight pairs into the parallel snapshots and weights
 * lists, rebuilt on every validation. The default filter snapshot from the game config goes last
 * and gets whatever weight the additional filters leave.
 */
using UnityEngine;
using UnityEngine.Audio;

using System.Collections.Generic;

namespace ProjectStar
{
    [CreateAssetMenu(menuName = "Project Star/Audio/Audio Filter", fileName = "Assets/_ProjectStar/Data/Audio/Filters/NewAudioEffect")]
    [System.Serializable]
    public class AudioFilter : ScriptableObject
    {
        public float blendDuration = 0.01f;
        [HideInInspector] public List<AudioMixerSnapshot> snapshots = new List<AudioMixerSnapshot>();
        [HideInInspector] public List<float> weights = new List<float>();

        public AudioFilterItem[] additionalFilters;

        private void OnValidate()
        {
            UpdateSnapshotsAndWeights();
        }


        private void UpdateSnapshotsAndWeights()
        {
            // Starts at 1 and loses each item's weight, so weights 0.3 and 0.5 leave 0.2 for the
            // default snapshot. Weights summing above 1 leave it negative.
            float levelToBeOverridenByDefault = 1;
            snapshots.Clear();
            weights.Clear();

            foreach (AudioFilterItem afi in additionalFilters)
            {
                snapshots.Add(afi.snapShot);
                weights.Add(afi.weight);
                levelToBeOverridenByDefault -= afi.weight;
            }

            // The null check covers only audioConfig. A null config appends a null snapshot, so
            // both lists still keep equal length.
            snapshots.Add(GameConfig.Instance.audioConfig?.defaultFilter);
            weights.Add(levelToBeOverridenByDefault);
        }
    }
}

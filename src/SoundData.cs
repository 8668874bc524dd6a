/*
 * Sound asset holding weighted clip variants. Play either picks one at random in proportion to its
 * weight or takes a given index, routes the source to the mixer group and plays it. It records the
 * chosen item and index so later plays can reuse the index.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

[Serializable]
public class SoundData : ScriptableObject
{
    //---------------------------------------------
    // Outputs
    public enum OutputSpeaker
    {
        Device = 0,
        Controller = 1,
        All = 2
    }
    //---------------------------------------------

    public SoundDataItem currentSoundItem { get; set; } = null;
    public int currentSoundItemIndex { get; set; } = 0;
    public SoundDataItem[] list;
    public AudioMixerGroup audioMixerGroup = null;

    public uint maxPlayingInstances = 5;
    [NonSerialized, HideInInspector]
    public uint currPlayingInstances = 0;
    public bool isDopplerEffect = true;

    public bool isPositional;
    public bool isNotToPause;

    public OutputSpeaker outputSpeaker = OutputSpeaker.Device;


    /// <summary>
    /// Checks if clip is in list
    /// </summary>
    /// <param name="clip"></param>
    /// <returns></returns>
    public bool ContainsClip(AudioClip clip)
    {
        foreach (var soundDataItem in list)
        {
            if (soundDataItem.clip == clip) return true;
        }

        return false;
    }

    public void Play(AudioSource source)
    {
        float total = 0f;

        for (int i = 0; i < list.Length; i++)
            total += list[i].weight;

        // Weighted pick example: with weights 1 and 3, the total is 4. A roll of 2.5 exceeds 1 and
        // leaves 1.5, which falls within 3, so the second item plays.
        float rnd = UnityEngine.Random.Range(0f, total);

        for (int j = 0; j < list.Length; j++)
        {
            SoundDataItem cur_item = list[j];

            // A roll equal to an item's weight selects that item. With an empty list nothing plays
            // and the recorded item stays unchanged.
            if (rnd > cur_item.weight)
                rnd -= cur_item.weight;
            else
            {
                source.outputAudioMixerGroup = audioMixerGroup;
                currentSoundItem = cur_item;
                currentSoundItemIndex = j;
                cur_item.Play(source);
                return;
            }
        }
    }

    public void Play(AudioSource source, int specificIndex)
    {
        // The index must be within list; this overload applies no weighting.
        SoundDataItem cur_item = list[specificIndex];
        source.outputAudioMixerGroup = audioMixerGroup;
        currentSoundItem = cur_item;
        currentSoundItemIndex = specificIndex;
        cur_item.Play(source);
    }
}

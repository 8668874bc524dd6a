/*
 * A serializable bundle of four SoundData slots (hit, cast, movement, end), wrapped by a Game
 * component that holds one bundle.
 */
using Entitas;
using UnityEngine;
using System;

[System.Serializable]
public class SoundStates
{
    public SoundData hitSoundData;
    /// <summary>
    /// Unity still serializes this field; the attribute only hides it in the Inspector.
    /// </summary>
    [HideInInspector]
    public SoundData castSoundData;
    public SoundData movementSoundData;        
    public SoundData endSoundData;
}

[Game]
public class SoundStatesReferenceComponent : IComponent
{
	public SoundStates value;
}

/*
 * Keeps track of the sounds that entities have queued. EntitySoundData pairs an entity id with a
 * SoundData, and two of them compare equal by entity id alone. AudioQueuedMusic keeps one
 * CustomStack per priority and tracks the highest priority that holds entries, so Peek reads the
 * top of that stack; its Add and Remove return true when the entry to play next may have changed.
 * AudioQueuedSounds groups entries in a HashSet per sound instance id, so one entity appears at
 * most once per instance. Both implement IAudioQueue<int> and write their contents to the Unity
 * log through DebugContainer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

using Cinemachine;


using UnityEngine;

namespace ProjectStar.Audio
{
    /// <summary>
    /// Value pair of an entity id and its SoundData; the constructor's default arguments give
    /// entity id -1 and a null sound.
    /// </summary>
    public struct EntitySoundData
    {
        public int entityID;
        public SoundData sound;

        public EntitySoundData(int _entityID = -1, SoundData _sound = null)
        {
            entityID = _entityID;
            sound = _sound;
        }

        /// <summary>
        /// Equality looks only at entityID, so two entries for the same entity with different
        /// sounds count as equal.
        /// </summary>
        public static bool operator ==(EntitySoundData lhs, EntitySoundData rhs)
        {
            return lhs.entityID == rhs.entityID;
        }

        public static bool operator !=(EntitySoundData lhs, EntitySoundData rhs)
        {
            return lhs.entityID != rhs.entityID;
        }

        public override bool Equals(object obj)
        {
            return this == (EntitySoundData)obj;
        }

        /// <summary>
        /// Hashes entityID alone, matching operator ==, so HashSet lookups agree with equality.
        /// </summary>
        public override int GetHashCode()
        {
            return entityID.GetHashCode();
        }

        /// <summary>
        /// Returns the sound's name, so sound must be set before this is called.
        /// </summary>
        public override string ToString()
        {
            return sound.name;
        }
    }

    public class AudioQueuedMusic : IAudioQueue<int>
    {
        /// <summary>
        /// Maps each priority to a stack of the entries pushed at that level; a key stays only
        /// while its stack holds entries, because Remove drops emptied stacks.
        /// </summary>
        private Dictionary<int, CustomStack<EntitySoundData>> container;

        /// <summary>
        /// Largest key in container, or int.MinValue when it is empty; Add, Remove and Clear keep
        /// it in step.
        /// </summary>
        public int highestPriority { get; set; }

        /// <summary>
        /// Both count priority levels, not individual entries.
        /// </summary>
        public bool IsEmpty { get { return container.Count <= 0; } }
        public int Count { get { return container.Count; } }

        public AudioQueuedMusic()
        {
            container = new Dictionary<int, CustomStack<EntitySoundData>>();
            highestPriority = int.MinValue;
        }

        /// <summary>
        /// Pushes onto the stack for this priority, creating the stack on first use. Returns true
        /// when the priority is at or above the current highest, because the new entry is then on
        /// top of the stack Peek reads. With a highest of 5, adding at 5 or 7 returns true and
        /// adding at 3 returns false.
        /// </summary>
        public bool Add(int priority, EntitySoundData entitySound)
        {
            if (!container.TryGetValue(priority, out var sounds))
            {
                var sound = new CustomStack<EntitySoundData>();
                sound.Push(entitySound);

                container.Add(priority, sound);
            }
            else
            {
                sounds.Push(entitySound);
            }

            if (priority >= highestPriority)
            {
                highestPriority = priority;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the entry that Peek gives may have changed, and false for an unknown
        /// priority.
        /// </summary>
        public bool Remove(int priority, EntitySoundData entitySound)
        {
            if (!container.TryGetValue(priority, out var sounds))
            { return false; }

            // The top is read before popping so it can be compared with the top afterwards.
            var topStackSound = sounds.Peek();
            sounds.Pop(entitySound);

            // An emptied stack is dropped so highestPriority can fall back to the next level down.
            var entityRemoved = (sounds.Count == 0);
            if (entityRemoved)
            {
                container.Remove(priority);

                // Example: with levels {10, 3}, emptying 10 leaves {3}, so highest becomes 3 and
                // the call returns true; emptying 3 instead leaves highest at 10 and returns
                // false.
                var sortedContainer = container.OrderByDescending(x => x.Key);
                if (container.Count == 0)
                {
                    highestPriority = int.MinValue;
                    return true;
                }

                if (highestPriority != sortedContainer.First().Key)
                {
                    highestPriority = sortedContainer.First().Key;
                    return true;
                }

                return false;
            }
            else
            {
                // The stack still has entries, so a change is reported only if a different
                // SoundData is now on top than before the pop.
                EntitySoundData currentStackSound = sounds.Peek();

                return (topStackSound.sound != currentStackSound.sound);
            }
        }

        /// <summary>
        /// Ignores its argument and reads the top of the highest-priority stack; the container must
        /// not be empty, or the dictionary lookup throws KeyNotFoundException.
        /// </summary>
        public EntitySoundData Peek(int priority = 0)
        {
            return container[highestPriority].Peek();
        }

        public void Clear()
        {
            container.Clear();
            highestPriority = int.MinValue;
        }

        /// <summary>
        /// Builds one log message listing every priority level with its entries, followed by the
        /// entry that would play next.
        /// </summary>
        public void DebugContainer()
        {
            if (IsEmpty)
            {
                Debug.Log("Empty container ... no audio!");
                return;
            }

            string str = " ---------- Queued Music ---------- \n";

            str += string.Format("Queue: [ Highest Priority - {0} ]\n", highestPriority);

            foreach (KeyValuePair<int, CustomStack<EntitySoundData>> soundKeyValPair in container)
            {
                str += string.Format("\tCurrent priority: {0}\n", soundKeyValPair.Key);

                foreach (EntitySoundData eSoundData in soundKeyValPair.Value.GetInternalList())
                {
                    str += string.Format("\t\tID: {0}\n", eSoundData.entityID);
                    str += "\t\tStacked Music to play: " + eSoundData.sound.name + "\n";
                }
            }

            if (container[highestPriority] == null || container[highestPriority].GetInternalList().Count == 0)
            {
                str += string.Format("{0} exist in container, but does not have any audio to play.", highestPriority);
            }
            else if (container[highestPriority].Peek().sound == null)
            {
                str += string.Format("{0} has a null audio instance, please check the container.", highestPriority);
            }
            else
            {
                str += "Next Audio to play: " + container[highestPriority].Peek().sound.name + "\n";
            }

            Debug.Log(str);
        }
    }

    public class AudioQueuedSounds : IAudioQueue<int>
    {
        // < SoundInstanceID, EntitySoundData> 
        public Dictionary<int, HashSet<EntitySoundData>> container;

        public bool IsEmpty { get { return container.Count <= 0; } }
        public int Count { get { return container.Count; } }

        public AudioQueuedSounds()
        {
            container = new Dictionary<int, HashSet<EntitySoundData>>();
        }

        /// <summary>
        /// Assigns a fresh empty set, replacing any entries already held for that instance id.
        /// </summary>
        public void Initialize(int soundInstanceID)
        {
            container[soundInstanceID] = new HashSet<EntitySoundData>();
        }

        /// <summary>
        /// Creates the set on first use. An entry whose entity id is already in the set is not
        /// added, because equality uses entityID alone, yet the method still returns true.
        /// </summary>
        public bool Add(int soundInstanceID, EntitySoundData entitySound)
        {
            if (!container.TryGetValue(soundInstanceID, out var entitySoundData))
            {
                var soundSet = new HashSet<EntitySoundData> { entitySound };
                container[soundInstanceID] = soundSet;
            }
            else
            {
                entitySoundData.Add(entitySound);
            }

            return true;
        }

        /// <summary>
        /// Returns false only when the instance id is unknown. The set is kept even when it becomes
        /// empty, so Count and IsEmpty still include that instance. With the default argument, only
        /// an entry whose entity id is -1 matches.
        /// </summary>
        public bool Remove(int soundInstanceID, EntitySoundData entitySound = new EntitySoundData())
        {
            if (!container.TryGetValue(soundInstanceID, out var entitySoundData))
            { return false; }

            entitySoundData.Remove(entitySound);

            return true;
        }

        /// <summary>
        /// Returns whichever entry HashSet enumeration yields first; the id must be present and its
        /// set must not be empty.
        /// </summary>
        public EntitySoundData Peek(int soundInstanceID)
        {
            return container[soundInstanceID].First();
        }

        public void Clear()
        {
            container.Clear();
        }

        public void DebugContainer()
        {
            string str = " ---------- Queued Sounds ---------- \n";
            foreach (KeyValuePair<int, HashSet<EntitySoundData>> soundKeyValPair in container)
            {
                str += string.Format("\tCurrent sound instance: {0}\n", soundKeyValPair.Key);

                foreach (EntitySoundData eSoundData in soundKeyValPair.Value)
                {
                    str += string.Format("\t\tID: {0}\n", eSoundData.entityID);
                    str += "\t\tStacked Music to play: " + eSoundData.sound.name + "\n";
                }
            }

            Debug.Log(str);
        }
    }
}

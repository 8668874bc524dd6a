/*
 * Defines AudioEntity, an Entitas entity whose typed members read, add, replace and remove the
 * audio context's components by their slot number in AudioComponentsLookup. Data components share
 * one pattern: a getter casts the result of GetComponent, a has-property tests the slot, Add and
 * Replace take a component from CreateComponent, fill its fields and pass it to AddComponent or
 * ReplaceComponent, and Remove clears the slot. Components with no data appear as bool properties
 * that attach a pooled or shared instance when set true and detach it when set false. The
 * destroyed-audio listener list also gets single-listener helpers that edit the stored list and
 * then replace the component, so the change is announced.
 */
using System.Collections.Generic;
using UnityEngine.Audio;
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;
using ProjectStar.Audio;

    /// <summary>
    /// Implementing these interfaces lets code written against them accept an AudioEntity, so
    /// systems shared across contexts can work with audio entities without depending on this class.
    /// Every member below addresses a component only through its AudioComponentsLookup index, so
    /// the index constants and the component types they name must stay in step.
    /// </summary>
    public sealed class AudioEntity : Entity, IAudioSourceEntity, IAudioSourceIdEntity, IDestroyedEntity, IFadeDurationEntity, IIdEntity, IPlayingAudioEntityEntity, IPositionEntity, ITransformEntity {

        /// <summary>
        /// One shared instance is enough for a component with no fields, because no entity can
        /// store differing state in it. It is used only when the pool for this index is empty.
        /// </summary>
        static readonly AmbienceComponent ambienceComponent = new AmbienceComponent();

        /// <summary>
        /// Reading returns whether the Ambience slot is filled. Writing true attaches a component
        /// and writing false detaches it.
        /// </summary>
        public bool isAmbience {
            get { return HasComponent(AudioComponentsLookup.Ambience); }
            set {
                // Compares against the current state first, because Entitas's AddComponent rejects
                // a slot that is already filled and RemoveComponent rejects an empty one. Setting
                // true twice therefore adds once and then does nothing.
                if (value != isAmbience) {
                    var index = AudioComponentsLookup.Ambience;
                    if (value) {
                        // A component recycled into this index's pool by an earlier removal is
                        // reused before the shared static instance, so repeated toggling does not
                        // allocate.
                        var componentPool = GetComponentPool(index);
                        var component = componentPool.Count > 0
                                ? componentPool.Pop()
                                : ambienceComponent;

                        // Adding the component raises the entity's component-added event, which
                        // lets groups that match on Ambience pick this entity up.
                        AddComponent(index, component);
                    } else {
                        // Removing the slot sends the component back to the pool for this index,
                        // where the next true assignment can pop it.
                        RemoveComponent(index);
                    }
                }
            }
        }

        /// <summary>
        /// Casts whatever occupies the AmbienceVolume slot, so read it only after hasAmbienceVolume
        /// is true.
        /// </summary>
        public AmbienceVolumeComponent ambienceVolume { get { return (AmbienceVolumeComponent)GetComponent(AudioComponentsLookup.AmbienceVolume); } }
        public bool hasAmbienceVolume { get { return HasComponent(AudioComponentsLookup.AmbienceVolume); } }

        /// <summary>
        /// Gets a pooled or new AmbienceVolumeComponent from CreateComponent, stores the float in
        /// it and attaches it. This is for an entity that does not have the component yet; use
        /// ReplaceAmbienceVolume when it might already be there.
        /// </summary>
        public void AddAmbienceVolume(float newValue) {
            var index = AudioComponentsLookup.AmbienceVolume;
            var component = (AmbienceVolumeComponent)CreateComponent(index, typeof(AmbienceVolumeComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Fills a fresh component instead of editing the attached one, so ReplaceComponent sees a
        /// different instance, returns the old one to the pool and reports the change with both old
        /// and new components. This works whether or not the slot was filled before.
        /// </summary>
        public void ReplaceAmbienceVolume(float newValue) {
            var index = AudioComponentsLookup.AmbienceVolume;
            // Passing both the index and the concrete type lets CreateComponent pop from this
            // slot's pool or, if the pool is empty, build a new AmbienceVolumeComponent. The cast
            // matches that type.
            var component = (AmbienceVolumeComponent)CreateComponent(index, typeof(AmbienceVolumeComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        /// <summary>
        /// Detaches the volume component and leaves any other state on the entity as it is.
        /// </summary>
        public void RemoveAmbienceVolume() {
            RemoveComponent(AudioComponentsLookup.AmbienceVolume);
        }

        /// <summary>
        /// Holds one request made of the settings to play, the command, the audio type and separate
        /// fade-out and fade-in durations.
        /// </summary>
        public AudioCommandComponent audioCommand { get { return (AudioCommandComponent)GetComponent(AudioComponentsLookup.AudioCommand); } }
        public bool hasAudioCommand { get { return HasComponent(AudioComponentsLookup.AudioCommand); } }

        /// <summary>
        /// All five request fields are set on the component before AddComponent runs, so anything
        /// reacting to the add event sees a complete request.
        /// </summary>
        public void AddAudioCommand(ProjectStar.AudioSettings newAudioToPlay, AudioCommand newCommand, AudioType newType, float newFadeOutDuration, float newFadeInDuration) {
            var index = AudioComponentsLookup.AudioCommand;
            var component = (AudioCommandComponent)CreateComponent(index, typeof(AudioCommandComponent));
            component.audioToPlay = newAudioToPlay;
            component.command = newCommand;
            component.type = newType;
            component.fadeOutDuration = newFadeOutDuration;
            component.fadeInDuration = newFadeInDuration;
            AddComponent(index, component);
        }

        /// <summary>
        /// Overwrites a pending request by attaching a new, fully filled component. The previous
        /// component's fields are not merged in, so pass every value again.
        /// </summary>
        public void ReplaceAudioCommand(ProjectStar.AudioSettings newAudioToPlay, AudioCommand newCommand, AudioType newType, float newFadeOutDuration, float newFadeInDuration) {
            var index = AudioComponentsLookup.AudioCommand;
            var component = (AudioCommandComponent)CreateComponent(index, typeof(AudioCommandComponent));
            component.audioToPlay = newAudioToPlay;
            component.command = newCommand;
            component.type = newType;
            component.fadeOutDuration = newFadeOutDuration;
            component.fadeInDuration = newFadeInDuration;
            ReplaceComponent(index, component);
        }

        public void RemoveAudioCommand() {
            RemoveComponent(AudioComponentsLookup.AudioCommand);
        }

        /// <summary>
        /// The component's value is a List of IAudioDestroyedListener. The getter hands back that
        /// list, not a copy, so changes made through it affect the stored list without raising any
        /// event.
        /// </summary>
        public AudioDestroyedListenerComponent audioDestroyedListener { get { return (AudioDestroyedListenerComponent)GetComponent(AudioComponentsLookup.AudioDestroyedListener); } }
        public bool hasAudioDestroyedListener { get { return HasComponent(AudioComponentsLookup.AudioDestroyedListener); } }

        /// <summary>
        /// Attaches the list instance supplied by the caller. The entity keeps that same reference,
        /// so the caller and the entity share one list.
        /// </summary>
        public void AddAudioDestroyedListener(System.Collections.Generic.List<IAudioDestroyedListener> newValue) {
            var index = AudioComponentsLookup.AudioDestroyedListener;
            var component = (AudioDestroyedListenerComponent)CreateComponent(index, typeof(AudioDestroyedListenerComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Stores the given list in a new component and replaces the old one. The single-listener
        /// helpers below call this after changing the list so that a replaced event is raised.
        /// </summary>
        public void ReplaceAudioDestroyedListener(System.Collections.Generic.List<IAudioDestroyedListener> newValue) {
            var index = AudioComponentsLookup.AudioDestroyedListener;
            var component = (AudioDestroyedListenerComponent)CreateComponent(index, typeof(AudioDestroyedListenerComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        /// <summary>
        /// Drops the whole listener list at once, however many listeners it holds.
        /// </summary>
        public void RemoveAudioDestroyedListener() {
            RemoveComponent(AudioComponentsLookup.AudioDestroyedListener);
        }

        /// <summary>
        /// Adds one listener. It creates the list on first use and otherwise appends to the list
        /// already stored.
        /// </summary>
        public void AddAudioDestroyedListener(IAudioDestroyedListener value) {
            // When the component is missing, a new empty list is started here. That lets the first
            // call work without a separate AddAudioDestroyedListener(list) call.
            var components = hasAudioDestroyedListener
                ? audioDestroyedListener.value
                : new List<IAudioDestroyedListener>();
            // List.Add does not check for duplicates, so registering the same listener twice
            // stores it twice.
            components.Add(value);
            // Replacing the component even though the list was edited in place makes the entity
            // raise a replaced event. Listeners of that event would not notice an edit made only
            // to the list.
            ReplaceAudioDestroyedListener(components);
        }

        /// <summary>
        /// Removes one listener. By default the component itself is removed once its list is empty.
        /// For example, with the list [a, b], removing a leaves [b] and replaces the component, and
        /// then removing b empties the list and removes the component. Passing false keeps an empty
        /// list attached.
        /// </summary>
        public void RemoveAudioDestroyedListener(IAudioDestroyedListener value, bool removeComponentWhenEmpty = true) {
            // Reads the component without checking hasAudioDestroyedListener, so the component is
            // expected to be present when this is called.
            var components = audioDestroyedListener.value;
            // List.Remove drops only the first match. If the listener is not in the list nothing
            // is removed, but the replace below still runs.
            components.Remove(value);
            // Both conditions must hold for removal. With removeComponentWhenEmpty set to false,
            // an empty list is written back through the replace branch.
            if (removeComponentWhenEmpty && components.Count == 0) {
                RemoveAudioDestroyedListener();
            } else {
                // Writes the same, now shorter, list back through a new component so that
                // observers see a replaced event.
                ReplaceAudioDestroyedListener(components);
            }
        }

        /// <summary>
        /// Reads the AudioFilterStack held in this slot. Check hasAudioFilterStack first, because
        /// the getter casts whatever occupies the slot.
        /// </summary>
        public AudioFilterStackComponent audioFilterStack { get { return (AudioFilterStackComponent)GetComponent(AudioComponentsLookup.AudioFilterStack); } }
        public bool hasAudioFilterStack { get { return HasComponent(AudioComponentsLookup.AudioFilterStack); } }

        /// <summary>
        /// Attaches a component that refers to the given AudioFilterStack. The reference is stored
        /// as given.
        /// </summary>
        public void AddAudioFilterStack(AudioFilterStack newValue) {
            var index = AudioComponentsLookup.AudioFilterStack;
            var component = (AudioFilterStackComponent)CreateComponent(index, typeof(AudioFilterStackComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Points the slot at another AudioFilterStack through a fresh component, which raises a
        /// replaced event.
        /// </summary>
        public void ReplaceAudioFilterStack(AudioFilterStack newValue) {
            var index = AudioComponentsLookup.AudioFilterStack;
            var component = (AudioFilterStackComponent)CreateComponent(index, typeof(AudioFilterStackComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemoveAudioFilterStack() {
            RemoveComponent(AudioComponentsLookup.AudioFilterStack);
        }

        /// <summary>
        /// Holds a single float radius for this entity.
        /// </summary>
        public AudioListeningRadiusComponent audioListeningRadius { get { return (AudioListeningRadiusComponent)GetComponent(AudioComponentsLookup.AudioListeningRadius); } }
        public bool hasAudioListeningRadius { get { return HasComponent(AudioComponentsLookup.AudioListeningRadius); } }

        /// <summary>
        /// Stores the radius unchanged. Nothing here clamps or validates it, so a negative or zero
        /// radius is kept exactly as passed.
        /// </summary>
        public void AddAudioListeningRadius(float newValue) {
            var index = AudioComponentsLookup.AudioListeningRadius;
            var component = (AudioListeningRadiusComponent)CreateComponent(index, typeof(AudioListeningRadiusComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Changes the radius through a new component, so anything reacting to the radius is told
        /// of the change instead of finding it edited in place.
        /// </summary>
        public void ReplaceAudioListeningRadius(float newValue) {
            var index = AudioComponentsLookup.AudioListeningRadius;
            var component = (AudioListeningRadiusComponent)CreateComponent(index, typeof(AudioListeningRadiusComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemoveAudioListeningRadius() {
            RemoveComponent(AudioComponentsLookup.AudioListeningRadius);
        }

        /// <summary>
        /// Pairs an AudioMixer with an AudioMixerSnapshot, which is stored in the field named
        /// defaultFilter.
        /// </summary>
        public AudioMixerComponent audioMixer { get { return (AudioMixerComponent)GetComponent(AudioComponentsLookup.AudioMixer); } }
        public bool hasAudioMixer { get { return HasComponent(AudioComponentsLookup.AudioMixer); } }

        /// <summary>
        /// Both mixer and snapshot are set before the component is attached, so the add event never
        /// sees one set without the other.
        /// </summary>
        public void AddAudioMixer(AudioMixer newAudioMixer, AudioMixerSnapshot newDefaultFilter) {
            var index = AudioComponentsLookup.AudioMixer;
            var component = (AudioMixerComponent)CreateComponent(index, typeof(AudioMixerComponent));
            component.audioMixer = newAudioMixer;
            component.defaultFilter = newDefaultFilter;
            AddComponent(index, component);
        }

        /// <summary>
        /// The mixer and the snapshot are always replaced together. To change only one of them,
        /// pass the current value of the other from audioMixer.
        /// </summary>
        public void ReplaceAudioMixer(AudioMixer newAudioMixer, AudioMixerSnapshot newDefaultFilter) {
            var index = AudioComponentsLookup.AudioMixer;
            var component = (AudioMixerComponent)CreateComponent(index, typeof(AudioMixerComponent));
            component.audioMixer = newAudioMixer;
            component.defaultFilter = newDefaultFilter;
            ReplaceComponent(index, component);
        }

        public void RemoveAudioMixer() {
            RemoveComponent(AudioComponentsLookup.AudioMixer);
        }

        /// <summary>
        /// Holds one AudioPriority value.
        /// </summary>
        public AudioPriorityComponent audioPriority { get { return (AudioPriorityComponent)GetComponent(AudioComponentsLookup.AudioPriority); } }
        public bool hasAudioPriority { get { return HasComponent(AudioComponentsLookup.AudioPriority); } }

        /// <summary>
        /// Attaches the priority. This is for an entity without one; ReplaceAudioPriority also
        /// covers an entity that already has a priority.
        /// </summary>
        public void AddAudioPriority(AudioPriority newValue) {
            var index = AudioComponentsLookup.AudioPriority;
            var component = (AudioPriorityComponent)CreateComponent(index, typeof(AudioPriorityComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Sets a new priority with a fresh component, so the change is reported as a replacement
        /// with the old priority still readable on the previous component.
        /// </summary>
        public void ReplaceAudioPriority(AudioPriority newValue) {
            var index = AudioComponentsLookup.AudioPriority;
            var component = (AudioPriorityComponent)CreateComponent(index, typeof(AudioPriorityComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemoveAudioPriority() {
            RemoveComponent(AudioComponentsLookup.AudioPriority);
        }

        /// <summary>
        /// Holds a ProjectStar.Audio.AudioQueuedMusic value. The fully qualified name keeps it
        /// apart from the AudioQueuedMusicComponent type that wraps it.
        /// </summary>
        public AudioQueuedMusicComponent audioQueuedMusic { get { return (AudioQueuedMusicComponent)GetComponent(AudioComponentsLookup.AudioQueuedMusic); } }
        public bool hasAudioQueuedMusic { get { return HasComponent(AudioComponentsLookup.AudioQueuedMusic); } }

        /// <summary>
        /// Wraps the queued-music value in a pooled or new component and attaches it.
        /// </summary>
        public void AddAudioQueuedMusic(ProjectStar.Audio.AudioQueuedMusic newValue) {
            var index = AudioComponentsLookup.AudioQueuedMusic;
            var component = (AudioQueuedMusicComponent)CreateComponent(index, typeof(AudioQueuedMusicComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Swaps the queued-music value by attaching a new component, which raises a replaced
        /// event.
        /// </summary>
        public void ReplaceAudioQueuedMusic(ProjectStar.Audio.AudioQueuedMusic newValue) {
            var index = AudioComponentsLookup.AudioQueuedMusic;
            var component = (AudioQueuedMusicComponent)CreateComponent(index, typeof(AudioQueuedMusicComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemoveAudioQueuedMusic() {
            RemoveComponent(AudioComponentsLookup.AudioQueuedMusic);
        }

        /// <summary>
        /// Holds a ProjectStar.Audio.AudioQueuedSounds value, named in full for the same reason as
        /// the queued music.
        /// </summary>
        public AudioQueuedSoundsComponent audioQueuedSounds { get { return (AudioQueuedSoundsComponent)GetComponent(AudioComponentsLookup.AudioQueuedSounds); } }
        public bool hasAudioQueuedSounds { get { return HasComponent(AudioComponentsLookup.AudioQueuedSounds); } }

        /// <summary>
        /// Attaches the queued-sounds value. The value is kept as given and nothing here copies or
        /// checks it.
        /// </summary>
        public void AddAudioQueuedSounds(ProjectStar.Audio.AudioQueuedSounds newValue) {
            var index = AudioComponentsLookup.AudioQueuedSounds;
            var component = (AudioQueuedSoundsComponent)CreateComponent(index, typeof(AudioQueuedSoundsComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Sets a new queued-sounds value through a new component. This works whether or not the
        /// slot was filled before.
        /// </summary>
        public void ReplaceAudioQueuedSounds(ProjectStar.Audio.AudioQueuedSounds newValue) {
            var index = AudioComponentsLookup.AudioQueuedSounds;
            var component = (AudioQueuedSoundsComponent)CreateComponent(index, typeof(AudioQueuedSoundsComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemoveAudioQueuedSounds() {
            RemoveComponent(AudioComponentsLookup.AudioQueuedSounds);
        }

        /// <summary>
        /// Holds a reference to a Unity AudioSource. The component stores only the reference; the
        /// AudioSource's lifetime is managed elsewhere.
        /// </summary>
        public AudioSourceComponent audioSource { get { return (AudioSourceComponent)GetComponent(AudioComponentsLookup.AudioSource); } }
        public bool hasAudioSource { get { return HasComponent(AudioComponentsLookup.AudioSource); } }

        /// <summary>
        /// Attaches the AudioSource reference. AddComponent fails if this entity already has one,
        /// so use ReplaceAudioSource to point it at another source.
        /// </summary>
        public void AddAudioSource(AudioSource newValue) {
            var index = AudioComponentsLookup.AudioSource;
            var component = (AudioSourceComponent)CreateComponent(index, typeof(AudioSourceComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Repoints the entity at another AudioSource by attaching a new component.
        /// </summary>
        public void ReplaceAudioSource(AudioSource newValue) {
            var index = AudioComponentsLookup.AudioSource;
            var component = (AudioSourceComponent)CreateComponent(index, typeof(AudioSourceComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemoveAudioSource() {
            RemoveComponent(AudioComponentsLookup.AudioSource);
        }

        /// <summary>
        /// Holds an unsigned integer id.
        /// </summary>
        public AudioSourceIdComponent audioSourceId { get { return (AudioSourceIdComponent)GetComponent(AudioComponentsLookup.AudioSourceId); } }
        public bool hasAudioSourceId { get { return HasComponent(AudioComponentsLookup.AudioSourceId); } }

        /// <summary>
        /// Stores the uint as given. Because the type is unsigned, it cannot hold a negative id.
        /// </summary>
        public void AddAudioSourceId(uint newValue) {
            var index = AudioComponentsLookup.AudioSourceId;
            var component = (AudioSourceIdComponent)CreateComponent(index, typeof(AudioSourceIdComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Changes the id through a new component, so anything reacting to this slot sees the new
        /// value as a replacement.
        /// </summary>
        public void ReplaceAudioSourceId(uint newValue) {
            var index = AudioComponentsLookup.AudioSourceId;
            var component = (AudioSourceIdComponent)CreateComponent(index, typeof(AudioSourceIdComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemoveAudioSourceId() {
            RemoveComponent(AudioComponentsLookup.AudioSourceId);
        }

        /// <summary>
        /// Holds a uint stackID next to an AudioStack value.
        /// </summary>
        public AudioStackComponent audioStack { get { return (AudioStackComponent)GetComponent(AudioComponentsLookup.AudioStack); } }
        public bool hasAudioStack { get { return HasComponent(AudioComponentsLookup.AudioStack); } }

        /// <summary>
        /// The stack id and the stack are written together before the component is attached.
        /// </summary>
        public void AddAudioStack(uint newStackID, AudioStack newValue) {
            var index = AudioComponentsLookup.AudioStack;
            var component = (AudioStackComponent)CreateComponent(index, typeof(AudioStackComponent));
            component.stackID = newStackID;
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Both fields are always replaced together. The old component's stackID is not carried
        /// over, so pass it again if it should stay the same.
        /// </summary>
        public void ReplaceAudioStack(uint newStackID, AudioStack newValue) {
            var index = AudioComponentsLookup.AudioStack;
            var component = (AudioStackComponent)CreateComponent(index, typeof(AudioStackComponent));
            component.stackID = newStackID;
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemoveAudioStack() {
            RemoveComponent(AudioComponentsLookup.AudioStack);
        }

        /// <summary>
        /// Holds one AudioType value. AudioCommandComponent also carries a type, and that field is
        /// separate from this component.
        /// </summary>
        public AudioTypeComponent audioType { get { return (AudioTypeComponent)GetComponent(AudioComponentsLookup.AudioType); } }
        public bool hasAudioType { get { return HasComponent(AudioComponentsLookup.AudioType); } }

        /// <summary>
        /// Attaches the audio type to an entity that has none yet.
        /// </summary>
        public void AddAudioType(AudioType newValue) {
            var index = AudioComponentsLookup.AudioType;
            var component = (AudioTypeComponent)CreateComponent(index, typeof(AudioTypeComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Changes the audio type through a fresh component, which raises a replaced event.
        /// </summary>
        public void ReplaceAudioType(AudioType newValue) {
            var index = AudioComponentsLookup.AudioType;
            var component = (AudioTypeComponent)CreateComponent(index, typeof(AudioTypeComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemoveAudioType() {
            RemoveComponent(AudioComponentsLookup.AudioType);
        }

        /// <summary>
        /// Holds a single float field, blendDuration.
        /// </summary>
        public BlendAudioComponent blendAudio { get { return (BlendAudioComponent)GetComponent(AudioComponentsLookup.BlendAudio); } }
        public bool hasBlendAudio { get { return HasComponent(AudioComponentsLookup.BlendAudio); } }

        /// <summary>
        /// Stores the blend duration without checks, so zero or negative values pass through
        /// unchanged.
        /// </summary>
        public void AddBlendAudio(float newBlendDuration) {
            var index = AudioComponentsLookup.BlendAudio;
            var component = (BlendAudioComponent)CreateComponent(index, typeof(BlendAudioComponent));
            component.blendDuration = newBlendDuration;
            AddComponent(index, component);
        }

        /// <summary>
        /// Replaces the blend duration by attaching a new component.
        /// </summary>
        public void ReplaceBlendAudio(float newBlendDuration) {
            var index = AudioComponentsLookup.BlendAudio;
            var component = (BlendAudioComponent)CreateComponent(index, typeof(BlendAudioComponent));
            component.blendDuration = newBlendDuration;
            ReplaceComponent(index, component);
        }

        public void RemoveBlendAudio() {
            RemoveComponent(AudioComponentsLookup.BlendAudio);
        }

        /// <summary>
        /// Shared instance used by isCheckAudioStatus when its pool is empty. Its type name has no
        /// Component suffix, unlike the other flags, but it is used the same way.
        /// </summary>
        static readonly CheckAudioStatus checkAudioStatusComponent = new CheckAudioStatus();

        /// <summary>
        /// Same guarded toggle as isAmbience, applied to the CheckAudioStatus slot.
        /// </summary>
        public bool isCheckAudioStatus {
            get { return HasComponent(AudioComponentsLookup.CheckAudioStatus); }
            set {
                if (value != isCheckAudioStatus) {
                    var index = AudioComponentsLookup.CheckAudioStatus;
                    if (value) {
                        var componentPool = GetComponentPool(index);
                        var component = componentPool.Count > 0
                                ? componentPool.Pop()
                                : checkAudioStatusComponent;

                        AddComponent(index, component);
                    } else {
                        RemoveComponent(index);
                    }
                }
            }
        }

        /// <summary>
        /// Holds a single float value.
        /// </summary>
        public DelayAudioComponent delayAudio { get { return (DelayAudioComponent)GetComponent(AudioComponentsLookup.DelayAudio); } }
        public bool hasDelayAudio { get { return HasComponent(AudioComponentsLookup.DelayAudio); } }

        /// <summary>
        /// Stores the float as given. Nothing here checks its sign or range.
        /// </summary>
        public void AddDelayAudio(float newValue) {
            var index = AudioComponentsLookup.DelayAudio;
            var component = (DelayAudioComponent)CreateComponent(index, typeof(DelayAudioComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Sets a new delay value through a new component, so observers of this slot are told of
        /// the change.
        /// </summary>
        public void ReplaceDelayAudio(float newValue) {
            var index = AudioComponentsLookup.DelayAudio;
            var component = (DelayAudioComponent)CreateComponent(index, typeof(DelayAudioComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemoveDelayAudio() {
            RemoveComponent(AudioComponentsLookup.DelayAudio);
        }

        /// <summary>
        /// Shared instance attached by isDestroyed when no recycled DestroyedComponent is waiting
        /// in the pool.
        /// </summary>
        static readonly DestroyedComponent destroyedComponent = new DestroyedComponent();

        /// <summary>
        /// Setting this true only adds a marker component. It does not call the entity's Destroy
        /// method, so the entity stays alive until other code acts on the marker.
        /// </summary>
        public bool isDestroyed {
            get { return HasComponent(AudioComponentsLookup.Destroyed); }
            set {
                // The guard makes repeated assignments harmless. Setting true on an entity that is
                // already marked changes nothing and raises no event.
                if (value != isDestroyed) {
                    var index = AudioComponentsLookup.Destroyed;
                    if (value) {
                        var componentPool = GetComponentPool(index);
                        var component = componentPool.Count > 0
                                ? componentPool.Pop()
                                : destroyedComponent;

                        AddComponent(index, component);
                    } else {
                        RemoveComponent(index);
                    }
                }
            }
        }

        /// <summary>
        /// Holds one FadeTransition in the field fadeTransition.
        /// </summary>
        public FadeAudioComponent fadeAudio { get { return (FadeAudioComponent)GetComponent(AudioComponentsLookup.FadeAudio); } }
        public bool hasFadeAudio { get { return HasComponent(AudioComponentsLookup.FadeAudio); } }

        /// <summary>
        /// Attaches the transition. The FadeTransition is stored as the caller passes it.
        /// </summary>
        public void AddFadeAudio(FadeTransition newFadeTransition) {
            var index = AudioComponentsLookup.FadeAudio;
            var component = (FadeAudioComponent)CreateComponent(index, typeof(FadeAudioComponent));
            component.fadeTransition = newFadeTransition;
            AddComponent(index, component);
        }

        /// <summary>
        /// Swaps the transition for a new one by attaching a fresh component.
        /// </summary>
        public void ReplaceFadeAudio(FadeTransition newFadeTransition) {
            var index = AudioComponentsLookup.FadeAudio;
            var component = (FadeAudioComponent)CreateComponent(index, typeof(FadeAudioComponent));
            component.fadeTransition = newFadeTransition;
            ReplaceComponent(index, component);
        }

        public void RemoveFadeAudio() {
            RemoveComponent(AudioComponentsLookup.FadeAudio);
        }

        /// <summary>
        /// Holds a float duration. The entity offers this component through the IFadeDurationEntity
        /// interface it implements.
        /// </summary>
        public FadeDurationComponent fadeDuration { get { return (FadeDurationComponent)GetComponent(AudioComponentsLookup.FadeDuration); } }
        public bool hasFadeDuration { get { return HasComponent(AudioComponentsLookup.FadeDuration); } }

        /// <summary>
        /// Stores the duration unchanged. A zero or negative duration is kept as given.
        /// </summary>
        public void AddFadeDuration(float newValue) {
            var index = AudioComponentsLookup.FadeDuration;
            var component = (FadeDurationComponent)CreateComponent(index, typeof(FadeDurationComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Replaces the duration with a fresh component, which raises a replaced event.
        /// </summary>
        public void ReplaceFadeDuration(float newValue) {
            var index = AudioComponentsLookup.FadeDuration;
            var component = (FadeDurationComponent)CreateComponent(index, typeof(FadeDurationComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemoveFadeDuration() {
            RemoveComponent(AudioComponentsLookup.FadeDuration);
        }

        /// <summary>
        /// Pairs an AudioCommand with an AudioFilter.
        /// </summary>
        public FilterAudioComponent filterAudio { get { return (FilterAudioComponent)GetComponent(AudioComponentsLookup.FilterAudio); } }
        public bool hasFilterAudio { get { return HasComponent(AudioComponentsLookup.FilterAudio); } }

        /// <summary>
        /// The command and the filter are both set before the add event fires.
        /// </summary>
        public void AddFilterAudio(AudioCommand newCommand, AudioFilter newFilter) {
            var index = AudioComponentsLookup.FilterAudio;
            var component = (FilterAudioComponent)CreateComponent(index, typeof(FilterAudioComponent));
            component.command = newCommand;
            component.filter = newFilter;
            AddComponent(index, component);
        }

        /// <summary>
        /// Both fields must be supplied again, because the new component starts from whatever
        /// CreateComponent returns rather than from the attached one.
        /// </summary>
        public void ReplaceFilterAudio(AudioCommand newCommand, AudioFilter newFilter) {
            var index = AudioComponentsLookup.FilterAudio;
            var component = (FilterAudioComponent)CreateComponent(index, typeof(FilterAudioComponent));
            component.command = newCommand;
            component.filter = newFilter;
            ReplaceComponent(index, component);
        }

        public void RemoveFilterAudio() {
            RemoveComponent(AudioComponentsLookup.FilterAudio);
        }

        /// <summary>
        /// Holds an int id. This is a different component from the uint AudioSourceId and from
        /// PlayingAudioEntity's int playedEntityID.
        /// </summary>
        public IdComponent id { get { return (IdComponent)GetComponent(AudioComponentsLookup.Id); } }
        public bool hasId { get { return HasComponent(AudioComponentsLookup.Id); } }

        /// <summary>
        /// Attaches the int id. Nothing here checks that the id is unique among entities.
        /// </summary>
        public void AddId(int newValue) {
            var index = AudioComponentsLookup.Id;
            var component = (IdComponent)CreateComponent(index, typeof(IdComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Changes the id through a fresh component, so observers of the Id slot see a replacement.
        /// </summary>
        public void ReplaceId(int newValue) {
            var index = AudioComponentsLookup.Id;
            var component = (IdComponent)CreateComponent(index, typeof(IdComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemoveId() {
            RemoveComponent(AudioComponentsLookup.Id);
        }

        /// <summary>
        /// Shared instance used by isLoop when its pool is empty.
        /// </summary>
        static readonly LoopComponent loopComponent = new LoopComponent();

        /// <summary>
        /// Setting true and then false adds the Loop marker and removes it again. The removed
        /// component goes back to the pool, and the next true assignment pops it instead of using
        /// the shared one.
        /// </summary>
        public bool isLoop {
            get { return HasComponent(AudioComponentsLookup.Loop); }
            set {
                if (value != isLoop) {
                    var index = AudioComponentsLookup.Loop;
                    if (value) {
                        var componentPool = GetComponentPool(index);
                        var component = componentPool.Count > 0
                                ? componentPool.Pop()
                                : loopComponent;

                        AddComponent(index, component);
                    } else {
                        RemoveComponent(index);
                    }
                }
            }
        }

        /// <summary>
        /// Holds a single float volume.
        /// </summary>
        public MasterVolumeComponent masterVolume { get { return (MasterVolumeComponent)GetComponent(AudioComponentsLookup.MasterVolume); } }
        public bool hasMasterVolume { get { return HasComponent(AudioComponentsLookup.MasterVolume); } }

        /// <summary>
        /// Stores the volume as given. Values above one or below zero are not clamped here.
        /// </summary>
        public void AddMasterVolume(float newValue) {
            var index = AudioComponentsLookup.MasterVolume;
            var component = (MasterVolumeComponent)CreateComponent(index, typeof(MasterVolumeComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Replaces the volume through a new component, so anything watching this slot sees the
        /// change.
        /// </summary>
        public void ReplaceMasterVolume(float newValue) {
            var index = AudioComponentsLookup.MasterVolume;
            var component = (MasterVolumeComponent)CreateComponent(index, typeof(MasterVolumeComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemoveMasterVolume() {
            RemoveComponent(AudioComponentsLookup.MasterVolume);
        }

        /// <summary>
        /// Shared instance used by isMusic when its pool is empty.
        /// </summary>
        static readonly MusicComponent musicComponent = new MusicComponent();

        /// <summary>
        /// Guarded toggle of the Music marker, like the other bool properties in this class.
        /// </summary>
        public bool isMusic {
            get { return HasComponent(AudioComponentsLookup.Music); }
            set {
                if (value != isMusic) {
                    var index = AudioComponentsLookup.Music;
                    if (value) {
                        var componentPool = GetComponentPool(index);
                        var component = componentPool.Count > 0
                                ? componentPool.Pop()
                                : musicComponent;

                        AddComponent(index, component);
                    } else {
                        RemoveComponent(index);
                    }
                }
            }
        }

        /// <summary>
        /// Holds a single float volume, kept in a slot separate from the master, sound and ambience
        /// volumes.
        /// </summary>
        public MusicVolumeComponent musicVolume { get { return (MusicVolumeComponent)GetComponent(AudioComponentsLookup.MusicVolume); } }
        public bool hasMusicVolume { get { return HasComponent(AudioComponentsLookup.MusicVolume); } }

        /// <summary>
        /// Stores the float unchanged. Any combining with the master volume happens outside this
        /// class.
        /// </summary>
        public void AddMusicVolume(float newValue) {
            var index = AudioComponentsLookup.MusicVolume;
            var component = (MusicVolumeComponent)CreateComponent(index, typeof(MusicVolumeComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Sets a new music volume through a fresh component, so the change is raised as a
        /// replacement.
        /// </summary>
        public void ReplaceMusicVolume(float newValue) {
            var index = AudioComponentsLookup.MusicVolume;
            var component = (MusicVolumeComponent)CreateComponent(index, typeof(MusicVolumeComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemoveMusicVolume() {
            RemoveComponent(AudioComponentsLookup.MusicVolume);
        }

        /// <summary>
        /// Shared instance used by isOverrideAmbience when its pool is empty.
        /// </summary>
        static readonly OverrideAmbienceComponent overrideAmbienceComponent = new OverrideAmbienceComponent();

        /// <summary>
        /// Guarded toggle of the OverrideAmbience marker. Setting false on an entity without it
        /// does nothing.
        /// </summary>
        public bool isOverrideAmbience {
            get { return HasComponent(AudioComponentsLookup.OverrideAmbience); }
            set {
                if (value != isOverrideAmbience) {
                    var index = AudioComponentsLookup.OverrideAmbience;
                    if (value) {
                        var componentPool = GetComponentPool(index);
                        var component = componentPool.Count > 0
                                ? componentPool.Pop()
                                : overrideAmbienceComponent;

                        AddComponent(index, component);
                    } else {
                        RemoveComponent(index);
                    }
                }
            }
        }

        /// <summary>
        /// Shared instance used by isOverrideMusic when its pool is empty.
        /// </summary>
        static readonly OverrideMusicComponent overrideMusicComponent = new OverrideMusicComponent();

        /// <summary>
        /// Guarded toggle of the OverrideMusic marker. It is independent of isOverrideAmbience, so
        /// both may be set on one entity.
        /// </summary>
        public bool isOverrideMusic {
            get { return HasComponent(AudioComponentsLookup.OverrideMusic); }
            set {
                if (value != isOverrideMusic) {
                    var index = AudioComponentsLookup.OverrideMusic;
                    if (value) {
                        var componentPool = GetComponentPool(index);
                        var component = componentPool.Count > 0
                                ? componentPool.Pop()
                                : overrideMusicComponent;

                        AddComponent(index, component);
                    } else {
                        RemoveComponent(index);
                    }
                }
            }
        }

        /// <summary>
        /// Shared instance used by isPersistCurrentMusic when its pool is empty.
        /// </summary>
        static readonly PersistCurrentMusicComponent persistCurrentMusicComponent = new PersistCurrentMusicComponent();

        /// <summary>
        /// Guarded toggle of the PersistCurrentMusic marker. The marker carries no data; only its
        /// presence counts.
        /// </summary>
        public bool isPersistCurrentMusic {
            get { return HasComponent(AudioComponentsLookup.PersistCurrentMusic); }
            set {
                if (value != isPersistCurrentMusic) {
                    var index = AudioComponentsLookup.PersistCurrentMusic;
                    if (value) {
                        var componentPool = GetComponentPool(index);
                        var component = componentPool.Count > 0
                                ? componentPool.Pop()
                                : persistCurrentMusicComponent;

                        AddComponent(index, component);
                    } else {
                        RemoveComponent(index);
                    }
                }
            }
        }

        /// <summary>
        /// Holds a single float value.
        /// </summary>
        public PitchAudioComponent pitchAudio { get { return (PitchAudioComponent)GetComponent(AudioComponentsLookup.PitchAudio); } }
        public bool hasPitchAudio { get { return HasComponent(AudioComponentsLookup.PitchAudio); } }

        /// <summary>
        /// Stores the value as passed. No range is enforced here.
        /// </summary>
        public void AddPitchAudio(float newValue) {
            var index = AudioComponentsLookup.PitchAudio;
            var component = (PitchAudioComponent)CreateComponent(index, typeof(PitchAudioComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Replaces the value through a new component, so anything watching this slot is told of
        /// the change.
        /// </summary>
        public void ReplacePitchAudio(float newValue) {
            var index = AudioComponentsLookup.PitchAudio;
            var component = (PitchAudioComponent)CreateComponent(index, typeof(PitchAudioComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemovePitchAudio() {
            RemoveComponent(AudioComponentsLookup.PitchAudio);
        }

        /// <summary>
        /// Holds an int playedEntityID that refers to another entity by id. The entity offers this
        /// component through IPlayingAudioEntityEntity.
        /// </summary>
        public PlayingAudioEntityComponent playingAudioEntity { get { return (PlayingAudioEntityComponent)GetComponent(AudioComponentsLookup.PlayingAudioEntity); } }
        public bool hasPlayingAudioEntity { get { return HasComponent(AudioComponentsLookup.PlayingAudioEntity); } }

        /// <summary>
        /// Stores the id only. Nothing here checks that an entity with that id exists.
        /// </summary>
        public void AddPlayingAudioEntity(int newPlayedEntityID) {
            var index = AudioComponentsLookup.PlayingAudioEntity;
            var component = (PlayingAudioEntityComponent)CreateComponent(index, typeof(PlayingAudioEntityComponent));
            component.playedEntityID = newPlayedEntityID;
            AddComponent(index, component);
        }

        /// <summary>
        /// Points this entity at another played entity id by attaching a fresh component.
        /// </summary>
        public void ReplacePlayingAudioEntity(int newPlayedEntityID) {
            var index = AudioComponentsLookup.PlayingAudioEntity;
            var component = (PlayingAudioEntityComponent)CreateComponent(index, typeof(PlayingAudioEntityComponent));
            component.playedEntityID = newPlayedEntityID;
            ReplaceComponent(index, component);
        }

        public void RemovePlayingAudioEntity() {
            RemoveComponent(AudioComponentsLookup.PlayingAudioEntity);
        }

        /// <summary>
        /// Shared instance used by isPositional when its pool is empty.
        /// </summary>
        static readonly PositionalComponent positionalComponent = new PositionalComponent();

        /// <summary>
        /// Guarded toggle of the Positional marker. It does not add or need a Position component.
        /// </summary>
        public bool isPositional {
            get { return HasComponent(AudioComponentsLookup.Positional); }
            set {
                if (value != isPositional) {
                    var index = AudioComponentsLookup.Positional;
                    if (value) {
                        var componentPool = GetComponentPool(index);
                        var component = componentPool.Count > 0
                                ? componentPool.Pop()
                                : positionalComponent;

                        AddComponent(index, component);
                    } else {
                        RemoveComponent(index);
                    }
                }
            }
        }

        /// <summary>
        /// Holds a Vector3. Because Vector3 is a struct, reading position.value gives a copy, and
        /// changing that copy does not update the component.
        /// </summary>
        public PositionComponent position { get { return (PositionComponent)GetComponent(AudioComponentsLookup.Position); } }
        public bool hasPosition { get { return HasComponent(AudioComponentsLookup.Position); } }

        /// <summary>
        /// The Vector3 is copied into the component, so later changes to the caller's variable do
        /// not reach the entity.
        /// </summary>
        public void AddPosition(Vector3 newValue) {
            var index = AudioComponentsLookup.Position;
            var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// The way to move the stored position so that it is announced. Each call attaches a new
        /// component and raises a replaced event.
        /// </summary>
        public void ReplacePosition(Vector3 newValue) {
            var index = AudioComponentsLookup.Position;
            var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemovePosition() {
            RemoveComponent(AudioComponentsLookup.Position);
        }

        /// <summary>
        /// Holds a Unity Transform reference in the field target.
        /// </summary>
        public ProximityCheckComponent proximityCheck { get { return (ProximityCheckComponent)GetComponent(AudioComponentsLookup.ProximityCheck); } }
        public bool hasProximityCheck { get { return HasComponent(AudioComponentsLookup.ProximityCheck); } }

        /// <summary>
        /// Stores the target Transform reference. The Transform's lifetime is not managed here.
        /// </summary>
        public void AddProximityCheck(Transform newTarget) {
            var index = AudioComponentsLookup.ProximityCheck;
            var component = (ProximityCheckComponent)CreateComponent(index, typeof(ProximityCheckComponent));
            component.target = newTarget;
            AddComponent(index, component);
        }

        /// <summary>
        /// Retargets the check by attaching a new component with another Transform.
        /// </summary>
        public void ReplaceProximityCheck(Transform newTarget) {
            var index = AudioComponentsLookup.ProximityCheck;
            var component = (ProximityCheckComponent)CreateComponent(index, typeof(ProximityCheckComponent));
            component.target = newTarget;
            ReplaceComponent(index, component);
        }

        public void RemoveProximityCheck() {
            RemoveComponent(AudioComponentsLookup.ProximityCheck);
        }

        /// <summary>
        /// Shared instance used by isSound when its pool is empty.
        /// </summary>
        static readonly SoundComponent soundComponent = new SoundComponent();

        /// <summary>
        /// Guarded toggle of the Sound marker. It is stored in its own slot, separate from isMusic
        /// and isAmbience.
        /// </summary>
        public bool isSound {
            get { return HasComponent(AudioComponentsLookup.Sound); }
            set {
                if (value != isSound) {
                    var index = AudioComponentsLookup.Sound;
                    if (value) {
                        var componentPool = GetComponentPool(index);
                        var component = componentPool.Count > 0
                                ? componentPool.Pop()
                                : soundComponent;

                        AddComponent(index, component);
                    } else {
                        RemoveComponent(index);
                    }
                }
            }
        }

        /// <summary>
        /// Holds one SoundData value.
        /// </summary>
        public SoundDataComponent soundData { get { return (SoundDataComponent)GetComponent(AudioComponentsLookup.SoundData); } }
        public bool hasSoundData { get { return HasComponent(AudioComponentsLookup.SoundData); } }

        /// <summary>
        /// Attaches the SoundData as given. Nothing here copies or validates it.
        /// </summary>
        public void AddSoundData(SoundData newValue) {
            var index = AudioComponentsLookup.SoundData;
            var component = (SoundDataComponent)CreateComponent(index, typeof(SoundDataComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Swaps the SoundData through a fresh component, which raises a replaced event.
        /// </summary>
        public void ReplaceSoundData(SoundData newValue) {
            var index = AudioComponentsLookup.SoundData;
            var component = (SoundDataComponent)CreateComponent(index, typeof(SoundDataComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemoveSoundData() {
            RemoveComponent(AudioComponentsLookup.SoundData);
        }

        /// <summary>
        /// Holds a single float volume in its own slot.
        /// </summary>
        public SoundVolumeComponent soundVolume { get { return (SoundVolumeComponent)GetComponent(AudioComponentsLookup.SoundVolume); } }
        public bool hasSoundVolume { get { return HasComponent(AudioComponentsLookup.SoundVolume); } }

        /// <summary>
        /// Stores the float as given, without clamping.
        /// </summary>
        public void AddSoundVolume(float newValue) {
            var index = AudioComponentsLookup.SoundVolume;
            var component = (SoundVolumeComponent)CreateComponent(index, typeof(SoundVolumeComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Replaces the sound volume through a new component, so observers of this slot see the
        /// change.
        /// </summary>
        public void ReplaceSoundVolume(float newValue) {
            var index = AudioComponentsLookup.SoundVolume;
            var component = (SoundVolumeComponent)CreateComponent(index, typeof(SoundVolumeComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemoveSoundVolume() {
            RemoveComponent(AudioComponentsLookup.SoundVolume);
        }

        /// <summary>
        /// Shared instance used by isStopAudio when its pool is empty.
        /// </summary>
        static readonly StopAudioComponent stopAudioComponent = new StopAudioComponent();

        /// <summary>
        /// Guarded toggle of the StopAudio marker. It has its own slot, separate from isStopSound.
        /// </summary>
        public bool isStopAudio {
            get { return HasComponent(AudioComponentsLookup.StopAudio); }
            set {
                if (value != isStopAudio) {
                    var index = AudioComponentsLookup.StopAudio;
                    if (value) {
                        var componentPool = GetComponentPool(index);
                        var component = componentPool.Count > 0
                                ? componentPool.Pop()
                                : stopAudioComponent;

                        AddComponent(index, component);
                    } else {
                        RemoveComponent(index);
                    }
                }
            }
        }

        /// <summary>
        /// Shared instance used by isStopSound when its pool is empty.
        /// </summary>
        static readonly StopSoundComponent stopSoundComponent = new StopSoundComponent();

        /// <summary>
        /// Guarded toggle of the StopSound marker. Setting it true and then false leaves the entity
        /// as it was.
        /// </summary>
        public bool isStopSound {
            get { return HasComponent(AudioComponentsLookup.StopSound); }
            set {
                if (value != isStopSound) {
                    var index = AudioComponentsLookup.StopSound;
                    if (value) {
                        var componentPool = GetComponentPool(index);
                        var component = componentPool.Count > 0
                                ? componentPool.Pop()
                                : stopSoundComponent;

                        AddComponent(index, component);
                    } else {
                        RemoveComponent(index);
                    }
                }
            }
        }

        /// <summary>
        /// Holds a single bool field, immediateSwap.
        /// </summary>
        public SwapAudioComponent swapAudio { get { return (SwapAudioComponent)GetComponent(AudioComponentsLookup.SwapAudio); } }
        public bool hasSwapAudio { get { return HasComponent(AudioComponentsLookup.SwapAudio); } }

        /// <summary>
        /// Attaches the swap request with its flag. False is stored as a real value and is not the
        /// same as having no component.
        /// </summary>
        public void AddSwapAudio(bool newImmediateSwap) {
            var index = AudioComponentsLookup.SwapAudio;
            var component = (SwapAudioComponent)CreateComponent(index, typeof(SwapAudioComponent));
            component.immediateSwap = newImmediateSwap;
            AddComponent(index, component);
        }

        /// <summary>
        /// Changes the flag by attaching a fresh component. This works whether or not a swap
        /// request is already attached.
        /// </summary>
        public void ReplaceSwapAudio(bool newImmediateSwap) {
            var index = AudioComponentsLookup.SwapAudio;
            var component = (SwapAudioComponent)CreateComponent(index, typeof(SwapAudioComponent));
            component.immediateSwap = newImmediateSwap;
            ReplaceComponent(index, component);
        }

        public void RemoveSwapAudio() {
            RemoveComponent(AudioComponentsLookup.SwapAudio);
        }

        /// <summary>
        /// Holds a Unity Transform. The property name hides nothing in Entity, which has no
        /// transform member; the entity offers this component through ITransformEntity.
        /// </summary>
        public TransformComponent transform { get { return (TransformComponent)GetComponent(AudioComponentsLookup.Transform); } }
        public bool hasTransform { get { return HasComponent(AudioComponentsLookup.Transform); } }

        /// <summary>
        /// Stores the Transform reference. Nothing here checks it for null or for a destroyed
        /// object.
        /// </summary>
        public void AddTransform(Transform newValue) {
            var index = AudioComponentsLookup.Transform;
            var component = (TransformComponent)CreateComponent(index, typeof(TransformComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Points the entity at another Transform by attaching a fresh component.
        /// </summary>
        public void ReplaceTransform(Transform newValue) {
            var index = AudioComponentsLookup.Transform;
            var component = (TransformComponent)CreateComponent(index, typeof(TransformComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        public void RemoveTransform() {
            RemoveComponent(AudioComponentsLookup.Transform);
        }

        /// <summary>
        /// Holds a single float value in a slot separate from the master, music, sound and ambience
        /// volumes.
        /// </summary>
        public VolumeComponent volume { get { return (VolumeComponent)GetComponent(AudioComponentsLookup.Volume); } }
        public bool hasVolume { get { return HasComponent(AudioComponentsLookup.Volume); } }

        /// <summary>
        /// Stores the value unchanged. This class never multiplies it by any other volume.
        /// </summary>
        public void AddVolume(float newValue) {
            var index = AudioComponentsLookup.Volume;
            var component = (VolumeComponent)CreateComponent(index, typeof(VolumeComponent));
            component.value = newValue;
            AddComponent(index, component);
        }

        /// <summary>
        /// Example: ReplaceVolume(0.5f) on an entity without this component attaches it, and a
        /// second call with 0.8f replaces it and raises a replaced event with the old 0.5
        /// component.
        /// </summary>
        public void ReplaceVolume(float newValue) {
            var index = AudioComponentsLookup.Volume;
            var component = (VolumeComponent)CreateComponent(index, typeof(VolumeComponent));
            component.value = newValue;
            ReplaceComponent(index, component);
        }

        /// <summary>
        /// Detaches the volume component. Like the other Remove methods, it expects the component
        /// to be present, because RemoveComponent rejects an empty slot.
        /// </summary>
        public void RemoveVolume() {
            RemoveComponent(AudioComponentsLookup.Volume);
        }
    }

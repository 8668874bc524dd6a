/*
 * Each frame, walks the sound entities that carry a proximity check and gives each one an audio
 * source only while it is within the listening radius of the virtual camera. When a sound in range
 * has no source, it takes the next available source and is played through
 * CheckInstancesAndPlaySound. Its spatial blend is then recomputed from distance on every frame.
 * When a sound is out of range, a one-shot sound that never got a source is destroyed. A looping
 * sound instead stops its source with a 0.5 second fade, leaves the queue and lowers its instance
 * count, so it takes a source again once it is back in range. Initialize must run before Execute,
 * because it caches the camera and transposer that positions rely on.
 */
using Gardaro;
using UnityEngine;
using Entitas;
using Cinemachine;

namespace ProjectStar.Audio
{
    /// <summary>
    /// Handle proximity check for every sound entity
    /// </summary>
    public class HandleSoundProximitySystem : IInitializeSystem, IExecuteSystem
    {
        private AudioContext audioContext;
        private ViewContext viewContext;
        private WorldContext worldContext;
        private GameContext gameContext;
        private AudioConfig audioConfig;

        private IGroup<AudioEntity> currPlayingSoundEntities;

        private CameraRootBehaviour cameraRef;
        private CinemachineTransposer transposer;
        private CinemachineVirtualCamera virtualCam;

        public HandleSoundProximitySystem(Contexts contexts)
        {
            // Capture all contexts
            audioContext = contexts.audio;
            viewContext = contexts.view;
            worldContext = contexts.world;
            gameContext = contexts.game;

            // Only sounds that carry a ProximityCheck belong here; the group updates itself as
            // components are added or removed.
            currPlayingSoundEntities = audioContext.GetGroup(AudioMatcher.AllOf(AudioMatcher.Sound, AudioMatcher.SoundData, AudioMatcher.ProximityCheck));
            audioConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig;
        }

        public void Initialize()
        {
            cameraRef = viewContext.cameraRoot.value;
            transposer = cameraRef.transposer;
            virtualCam = cameraRef.virtualCam;
        }

        public void Execute()
        {
            foreach (var entity in currPlayingSoundEntities)
            {
                if (entity.isDestroyed)
                    continue;

                ProximityCheckComponent proximityCheck = entity.proximityCheck;
                SoundData data = entity.soundData.value;
                int dataId = data.GetInstanceID();
                bool audioSourceExist = entity.hasAudioSource;

                // A paused source is resumed only when global audio pause is off, and either way
                // it skips the distance check for that frame.
                if (audioSourceExist && entity.audioSource.value.IsPaused())
                {
                    if (!AudioHelper.PauseAllAudio)
                    {
                        entity.audioSource.value.UnPause();
                    }
                    continue;
                }

                Vector3 sourcePos = GetSourcePosition(entity, proximityCheck);
                Vector3 listenerPos = virtualCam.transform.position;

                if (AudioHelper.IsWithinProximity(sourcePos, listenerPos, audioContext.audioListeningRadius.value))
                {
                    if (!audioSourceExist)
                    {
                        AudioSource nextAudioSource = AudioHelper.GetNextAvailableAudioSource();
                        // With no free source, the sound is dropped instead of waiting for one.
                        if (nextAudioSource == null)
                        {
                            // Remove this sound
                            entity.isDestroyed = true;
                            continue;
                        }

                        if (!audioContext.CheckInstancesAndPlaySound(entity, data, nextAudioSource))
                        {
                            continue;
                        }

                        nextAudioSource.transform.position = sourcePos;
                        // Pointing the target at the source's transform makes GetSourcePosition
                        // read that transform on later frames.
                        proximityCheck.target = nextAudioSource.transform;
                    }

                    entity.audioSource.value.spatialBlend = AudioHelper.RetrieveSpatialBlending(
                        sourcePos, listenerPos, audioContext.audioListeningRadius.value, audioConfig.conversionRadius);
                }
                else
                {
                    // A one-shot sound that already has a source keeps playing out of range; only
                    // one that never started is removed.
                    if (!entity.isLoop)
                    {
                        if (!audioSourceExist)
                        {
                            // Remove this sound
                            entity.isDestroyed = true;
                        }
                        continue;
                    }

                    if (audioSourceExist)
                    {
                        // Remove from queue
                        audioContext.audioQueuedSounds.value.Remove(dataId, new EntitySoundData(entity.id.value, data));
                        data.currPlayingInstances--;

                        AudioHelper.StopAudio(entity.audioSource.value, 0.5f);

                        entity.RemoveAudioSource();
                        proximityCheck.target = null;
                    }
                }
            }
        }

        private Vector3 GetSourcePosition(AudioEntity e, ProximityCheckComponent proximityCheck)
        {
            // The default is the entity's stored position shifted by the camera follow offset. A
            // set target overrides it; otherwise the playing entity's transform is used, shifted
            // by the same offset.
            Vector3 sourcePos = e.position.value + transposer.m_FollowOffset;
            if (proximityCheck.target != null)
            {
                sourcePos = proximityCheck.target.position;
            }
            else if (e.hasPlayingAudioEntity)
            {
                GameEntity entity = gameContext.GetEntityWithId(e.playingAudioEntity.playedEntityID);
                // If the played entity no longer exists, the stored position is kept.
                sourcePos = (entity != null) ? entity.transform.value.position + transposer.m_FollowOffset : sourcePos;
            }
            return sourcePos;
        }
    }
}

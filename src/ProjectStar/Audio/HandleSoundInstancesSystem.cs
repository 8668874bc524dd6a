using System.Collections.Generic;
using UnityEngine;
using Entitas;
using System.Linq;
using DG.Tweening;
using Cinemachine;

namespace ProjectStar.Audio
{
    /// <summary>
    /// Each frame, releases finished one-shot sounds, resumes paused ones, and moves looped sounds
    /// to the entity they follow.
    /// </summary>
    public class HandleSoundInstancesSystem : IInitializeSystem, ISystem, IExecuteSystem
    {
        private AudioContext audioContext;
        private ViewContext viewContext;
        private GameContext gameContext;

        private IGroup<AudioEntity> currPlayingSoundEntities;
        private CameraRootBehaviour cameraRef;
        private CinemachineTransposer transposer;

        public HandleSoundInstancesSystem(Contexts contexts)
        {
            audioContext = contexts.audio;
            viewContext = contexts.view;
            gameContext = contexts.game;

            currPlayingSoundEntities = audioContext.GetGroup(AudioMatcher.AllOf(
                AudioMatcher.Sound,
                AudioMatcher.SoundData,
                AudioMatcher.AudioSource
                )
            );
        }

        public void Initialize()
        {
            cameraRef = viewContext.cameraRoot.value;
            transposer = cameraRef.transposer;
        }

        public void Execute()
        {
            foreach (var entity in currPlayingSoundEntities)
            {
                if (entity.isDestroyed)
                    continue;

                AudioSource audioSource = entity.audioSource.value;
                SoundData soundData = entity.soundData.value;

                int soundInstanceID = soundData.GetInstanceID();

                // Resets to 128 every frame; loops are raised to 127 below, a lower number being a
                // higher Unity priority.
                audioSource.priority = 128;

                // The audio is simply paused
                if (audioSource.IsPaused())
                {
                    // Paused sources stay paused while the global pause flag is set.
                    if (!AudioHelper.PauseAllAudio)
                        audioSource.UnPause();
                }
                // If the sound is no longer playing
                else if (!audioSource.IsActivePlaying() && !entity.isLoop)
                {
                    // The key and the entity must match how the sound was queued, or the entry
                    // stays and the instance count drifts.
                    audioContext.audioQueuedSounds.value.Remove(soundInstanceID, new EntitySoundData(entity.id.value, soundData));
                    soundData.currPlayingInstances--;
                    entity.isDestroyed = true;

                    audioSource.Reset();
                }
                // Transform to target
                else if (entity.isLoop)
                {
                    /* 
                     * As the system is looped BEFORE the Audio feature setup and using DestroyAllEntities()
                     * At the moment of the looping for music playing, the entity might be already destroyed
                     * - Exit from the game => Music will still try to follow the entity
                     * Here, the entity will always be checked for null.
                     */
                    audioSource.priority = 127;

                    GameEntity entityToFollow = gameContext.GetEntityWithId(entity.playingAudioEntity.playedEntityID);

                    if(entityToFollow != null)
                    { 
                        if (entityToFollow.hasTransform)
                        {
                            Vector3 posToFollow = entityToFollow.transform.value.position;
                            // Adding the camera follow offset places the source where the camera
                            // sits relative to the entity.
                            audioSource.transform.position = (posToFollow + transposer.m_FollowOffset);
                        }
                    }
                }
            }
        }
    }
}

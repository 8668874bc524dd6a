using UnityEngine;
using Entitas;
using UnityEngine.SceneManagement;
using Gardaro;
using Cinemachine;
using DG.Tweening;

namespace ProjectStar.Audio
{
    /// <summary>
    /// Play or stop all sound, spatial audio is default unless explicitly told to be 2D
    /// </summary>
    public class PlaySoundSystem : IInitializeSystem, IExecuteSystem, ITearDownSystem, ISceneChangeStatusListener
    {
        private AudioContext audioContext;
        private FrameworkContext frameworkContext;
        private ViewContext viewContext;
        private WorldContext worldContext;
        private AudioConfig audioConfig;

        /// <summary>
        /// Includes positional sounds that already have a proximity check; those are skipped in
        /// Execute.
        /// </summary>
        private IGroup<AudioEntity> soundEntities;

        private float maxDistanceListenerRadius;

        private CameraRootBehaviour cameraRef;
        private CinemachineTransposer transposer;

        public PlaySoundSystem(Contexts contexts)
        {
            // Capture all contexts
            audioContext = contexts.audio;
            viewContext = contexts.view;
            worldContext = contexts.world;
            frameworkContext = contexts.framework;
            soundEntities = audioContext.GetGroup(AudioMatcher.AllOf(AudioMatcher.Sound, AudioMatcher.SoundData));
            audioConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig;
        }

        public void Initialize()
        {
            // Due to cross sene situation, this should follow scene change controller instead.
            frameworkContext.sceneCommandOwnerEntity?.AddSceneChangeStatusListener(this);

            // Determine if should use ocean or dungeon effect
            DetermineListeningRadiusBasedOnScene();

            cameraRef = viewContext.cameraRoot.value;
            transposer = cameraRef.transposer;

            // Loop through all entities with an audio source, add those audio available audio source to the buffer
            var audioSourceEntities = audioContext.GetGroup(AudioMatcher.AllOf(AudioMatcher.AudioSource));
            // Fills the shared pool buffer with every entity already holding an audio source.
            audioSourceEntities.GetEntities(AudioHelper.buffer);
        }

        public void TearDown()
        {
            frameworkContext.sceneCommandOwnerEntity?.RemoveSceneChangeStatusListener(this, true);
        }

        public void Execute()
        {
            foreach (var entity in soundEntities)
            {
                // Sounds already playing or handed to the proximity system are left alone.
                if (entity.hasAudioSource || entity.hasProximityCheck)
                    continue;

                SoundData soundData = entity.soundData.value;
                if (soundData == null)
                {
                    entity.isDestroyed = true;
                    continue;
                }

                // With no free pooled source the sound is dropped, not queued for later.
                AudioSource nextAudioSource = AudioHelper.GetNextAvailableAudioSource();
                if (nextAudioSource == null)
                {
                    entity.isDestroyed = true;
                    continue;
                }

                // If positional, set audio source of 3D
                if (soundData.isPositional)
                {
                    // Positional sounds are not played here; adding the check passes them to the
                    // proximity system, which plays them once in range.
                    nextAudioSource.transform.position = entity.position.value + transposer.m_FollowOffset;

                    //Provide a proximity check on positional audio to de-instantiate the audio source when the sound is played ..
                    //.. within proximity of the camera IF the audio source is enabled
                    if (!entity.hasProximityCheck)
                    {
                        entity.AddProximityCheck(null);
                        continue;
                    }
                }

                // Only non-positional sounds reach this call on the first pass.
                audioContext.CheckInstancesAndPlaySound(entity, soundData, nextAudioSource);
            }
        }

        public void OnSceneChangeStatus(FrameworkEntity entity, SceneChangeStatus status)
        {
            switch (status)
            {
                // Clear sound effects
                case SceneChangeStatus.TransitIntroStart:
                    // Stop AmbienceType audios
                    foreach (var a in soundEntities)
                    {
                        // Only sounds tied to a game entity are faded over 2 seconds; others keep
                        // playing while master volume drops.
                        if (a.hasPlayingAudioEntity && a.hasAudioSource && !a.isDestroyed)
                        {
                            AudioHelper.FadeAudio(a.audioSource.value, 0, 2);
                        }
                    }

                    // Fade down all master volume
                    DOTween.To(() => audioContext.masterVolume.value, x => audioContext.ReplaceMasterVolume(x), 0, 1.5f).SetId("TransitionClearSoundsTween");

                    break;

                case SceneChangeStatus.TransitIntroEnd:
                    // Sounds tied to entities are only stopped when the scene is reinitialized,
                    // since those entities will be replaced.
                    if (!frameworkContext.changeSceneCommand.info.IsSceneReInitialized())
                        break;

                    foreach (var a in soundEntities)
                    {
                        if (a.hasPlayingAudioEntity && !a.isDestroyed)
                        {
                            audioContext.StopSound(a.playingAudioEntity.playedEntityID, a.soundData.value, 0.5f);
                        }
                    }
                    break;


                case SceneChangeStatus.TransitOutroStart:
                    // Determine if should use ocean or dungeon effect
                    DetermineListeningRadiusBasedOnScene();

                    // The fade is killed before restoring volume, otherwise a running tween would
                    // pull it back toward zero.
                    DOTween.Kill("TransitionClearSoundsTween");
                    audioContext.ReplaceMasterVolume(1);
                    break;
            }
        }

        private void DetermineListeningRadiusBasedOnScene()
        {
            // Overworld scenes use the wider radius; interiors, or no scene controller at all, use
            // the interior radius.
            if (worldContext.hasSceneController)
            {
                bool isOverworld = worldContext.sceneController.value.sceneData.isOverworld;
                maxDistanceListenerRadius = isOverworld ? audioConfig.listenerRadius : audioConfig.interiorListenerRadius;
            }
            else
            {
                maxDistanceListenerRadius = audioConfig.interiorListenerRadius;
            }

            audioContext.ReplaceAudioListeningRadius(maxDistanceListenerRadius);
        }
    }
}

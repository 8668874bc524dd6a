/*
 * Reacts when an enemy is killed or leaves combat. If that enemy has special music (its override
 * BGM or, for bosses, the generic boss theme), the music is withdrawn from the priority queue and
 * the next music is chosen. When no special-audio enemies remain, the zone audio settings are
 * restored with a music override and the Boss priority bit is cleared. Otherwise the queue's top
 * track is played, depending on the result of the removal. Killed enemies that remove player
 * control, use slow motion and have a secondary deathplosion fade music out first and defer the
 * choice until their death animation completes.
 */
using System.Collections.Generic;
using Entitas;
using ProjectStar.Audio;
using Sigtrap.Relays;
using UnityEngine;
using AudioSettings = ProjectStar.AudioSettings;

public class StopSpecialEnemiesAudioSystem : ReactiveSystem<GameEntity>
{
    private AudioConfig                     audioConfig;
    private AudioContext                    audioContext;
    private WorldContext                    worldContext;
    private GameContext                     gameContext;
    /// <summary>
    /// A single reusable settings instance whose baseAudio is overwritten whenever a queued track
    /// is played through a Set.
    /// </summary>
    private AudioSettings                   tempSettings;

    public StopSpecialEnemiesAudioSystem(Contexts contexts) : base(contexts.game)
    {
        audioContext  = contexts.audio;
        worldContext  = contexts.world;
        gameContext   = contexts.game;
        audioConfig   = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig;
        tempSettings = ScriptableObject.CreateInstance<AudioSettings>();
    }
    
    protected override void Execute(List<GameEntity> entities)
    {
        var queuedMusic = audioContext.audioQueuedMusic.value;
        foreach (var enemy in entities)
        {
            var unitConfig        = enemy.unitConfig.value;
            // Uses the override BGM if the Unity object test passes, otherwise the boss theme for
            // boss-trait enemies, otherwise null, which skips the enemy.
            var bgmToPlay = unitConfig.overrideBGM ? 
                unitConfig.overrideBGM
                : enemy.isBossTrait 
                    ? audioConfig.genericBossTheme 
                    : null;
            if (bgmToPlay == null)
            {
                continue;
            }
            
            var priorityChanged   = false;
            // The entity's own fade duration takes precedence over the config default.
            var fadeDuration      = enemy.hasFadeDuration ? enemy.fadeDuration.value : audioConfig.specialAudioFadeDuration;
            
            // Clearing the flag first means the count below no longer includes this enemy.
            enemy.isSpecialAudioPlay = false;
           
            Debug.Log($"Enemy with special audio: {enemy.unitConfig.value} is de-aggro-ed, to handle for audio changes!"); 
            
            // This count is captured now. The deferred callbacks query the group again when they
            // run.
            var remainingEnemiesCount = gameContext.GetGroup(GameMatcher.SpecialAudioPlay).count;
            Debug.Log($"{remainingEnemiesCount} entities playing special audio left");
            
            // The closures capture the component reference, so they read its value when the event
            // fires rather than now.
            var priority          = audioContext.audioPriority;
            // A killed enemy that is not in combat mode gets no audio change beyond the flag
            // cleared above.
            if (enemy.isKilled)
            {
                if (enemy.isInCombatMode)
                {
                    Debug.Log("Enemy has been killed ... checking status ...");
                    
                    if (unitConfig.removePlayerControl &&
                        unitConfig.enableSlowmoOnDeath && 
                        unitConfig.secondaryDeathplosion)
                    {
                        // Music fades out immediately, and the next music is chosen once the death
                        // animation completes. AddOnce runs the handler a single time.
                        audioContext.FadeAudio(FadeTransition.FadeOut, AudioType.Music, null, fadeDuration);
                
                        enemy.onDeathAnimCompleteEvent.value.AddOnce(() =>
                        {
                        
                            // When priority is numerically above Boss, the base audio at the top
                            // of music stack 0 fades back in, and the queue entry is not removed
                            // in this branch.
                            if(priority.value > AudioPriority.Boss)
                            {
                                var stack = audioContext.GetEntityWithAudioStack(0).audioStack.value;
                                audioContext.FadeAudio(FadeTransition.FadeIn, AudioType.Music, stack.Peek().baseAudio, fadeDuration);
                            }
                            else
                            {
                                // The result of Remove, stored in priorityChanged, later decides
                                // between a full Set and a plain fade-in.
                                priorityChanged = queuedMusic.Remove(unitConfig.priority,
                                    new EntitySoundData
                                    {
                                        entityID = enemy.id.value, sound = bgmToPlay
                                    });
                                queuedMusic.DebugContainer();
                                // The group is queried again here, so the result reflects the
                                // enemies remaining when the event fires.
                                if (gameContext
                                    .GetGroup(GameMatcher.SpecialAudioPlay).count <= 0) //No more enemies left playing special audio
                                {
                                    var settings = worldContext.currentSceneZoneVisual.data.zoneAudioSettings;
                                    // Zone settings are applied with the special fade-out and a
                                    // 0.5 s fade-in. isOverrideMusic then forces ProcessAudioStack
                                    // to replay even if the clip matches.
                                    audioContext.PlayAudio(AudioCommand.Set, AudioType.Music, settings, audioConfig.specialAudioFadeDuration, 0.5f);
                                    audioContext.UpdateCurrentAudioStatus(AudioType.Music, audioConfig.specialAudioFadeDuration);
                                    audioContext.isOverrideMusic = true;
                                    priority.value          &= ~AudioPriority.Boss;
                                }
                                else
                                {
                                    if (!queuedMusic.IsEmpty)
                                    {
                                        var audioQueueData = queuedMusic.Peek();
                                        // If priorityChanged is true, the queue's top sound is
                                        // applied through tempSettings as a Set. Otherwise it only
                                        // fades in over 0.5 s.
                                        if (priorityChanged)
                                        {
                                            tempSettings.baseAudio = audioQueueData.sound;
                                            audioContext.PlayAudio(AudioCommand.Set, AudioType.Music, tempSettings, 0.5f, 0.5f);
                                        }
                                        else
                                        {
                                            audioContext.FadeAudio(FadeTransition.FadeIn, AudioType.Music, 
                                                audioQueueData.sound, 0.5f, 0f);
                                        }
                                        queuedMusic.DebugContainer();
                                    }
                                }
                            }
                        }, false);
                    }
                    else
                    {
                        // On this path the queue entry is removed immediately rather than after
                        // the death animation.
                        priorityChanged = queuedMusic.Remove(unitConfig.priority,
                            new EntitySoundData
                            {
                                entityID = enemy.id.value, sound = bgmToPlay
                            });
                        queuedMusic.DebugContainer();
                        // Uses the count captured before the kill handling.
                        if (remainingEnemiesCount <= 0)
                        {
                            audioContext.FadeAudio(FadeTransition.FadeOut, AudioType.Music, null, fadeDuration);
                            // The zone music is restored after the death animation unless priority
                            // is above Boss, in which case the top of stack 0 fades back in.
                            enemy.onDeathAnimCompleteEvent.value.AddOnce(() =>
                            {
                                if (priority.value > AudioPriority.Boss)
                                {
                                    var stack = audioContext.GetEntityWithAudioStack(0).audioStack.value;
                                    audioContext.FadeAudio(FadeTransition.FadeIn, AudioType.Music, stack.Peek().baseAudio, fadeDuration);
                                }
                                else
                                {
                                    var settings = worldContext.currentSceneZoneVisual.data.zoneAudioSettings;
                                    audioContext.PlayAudio(AudioCommand.Set, AudioType.Music, settings,
                                        audioConfig.specialAudioFadeDuration, 0.5f);
                                    audioContext.UpdateCurrentAudioStatus(AudioType.Music,
                                        audioConfig.specialAudioFadeDuration);
                                    audioContext.isOverrideMusic = true;
                                    priority.value          &= ~AudioPriority.Boss;
                                }
                            }, false);
                        }
                        else if (!queuedMusic.IsEmpty)
                        {
                            var queueData = queuedMusic.Peek();
                            if (priorityChanged)
                            {
                                tempSettings.baseAudio = queueData.sound;
                                // This Set uses a zero fade-in.
                                audioContext.PlayAudio(AudioCommand.Set, AudioType.Music,
                                    tempSettings, fadeDuration, 0);
                            }

                            queuedMusic.DebugContainer();
                        }
                    }
                }
            }
            else
            {
                Debug.Log("Enemies are out of combat ... update audio");
                // This is return, not continue, so any remaining entities in this batch are not
                // processed in this Execute.
                if(priority.value > AudioPriority.Boss)
                {
                    return;
                }
                
                priorityChanged = queuedMusic.Remove(unitConfig.priority,
                    new EntitySoundData
                    {
                        entityID = enemy.id.value, sound = bgmToPlay
                    });
                queuedMusic.DebugContainer();
                
                // During game over the queue is still updated, but the music is left unchanged.
                var gameOver = Contexts.sharedInstance.framework.isGameOver;
                if(!gameOver)
                {
                    if (remainingEnemiesCount <= 0)
                    {
                        var settings = worldContext.currentSceneZoneVisual.data.zoneAudioSettings;
                        audioContext.PlayAudio(AudioCommand.Set, AudioType.Music, settings,
                            audioConfig.specialAudioFadeDuration, 0.5f);
                        audioContext.UpdateCurrentAudioStatus(AudioType.Music,
                            audioConfig.specialAudioFadeDuration);
                        audioContext.isOverrideMusic = true;
                        audioContext.audioPriority.value          &= ~AudioPriority.Boss;
                    }
                    else if (!queuedMusic.IsEmpty)
                    {
                        var queueData = queuedMusic.Peek();
                        if (priorityChanged)
                        {
                            tempSettings.baseAudio = queueData.sound;
                            audioContext.PlayAudio(AudioCommand.Set, AudioType.Music,
                                tempSettings, fadeDuration, 0);
                        }

                        queuedMusic.DebugContainer();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Re-checks at execution that the entity is an enemy and is either killed or out of combat.
    /// </summary>
    protected override bool Filter(GameEntity entity)
    {
        return entity.isEnemy && (entity.isKilled ||
                                  !entity.isInCombatMode);
    }

    /// <summary>
    /// Collects enemies when Killed is added or InCombatMode is removed.
    /// </summary>
    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) => 
        context.CreateCollector(GameMatcher.Killed.Added(), GameMatcher.InCombatMode.Removed());
}

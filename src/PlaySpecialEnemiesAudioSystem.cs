/*
 * Switches the music when a special enemy enters combat. It reacts when InCombatMode is added to
 * an enemy that has a combat agent. The music is the unit's override BGM, or the generic boss
 * theme for boss-flagged units, or nothing at all. A chosen entity is marked isSpecialAudioPlay.
 * Unless the current priority is above Exclusive, the music is offered to the music queue at the
 * unit's priority. If the queue accepts it, the music is set through one reused settings object,
 * and the Exclusive flag is added to the priority.
 */
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using UnityEngine;
using ProjectStar;
using ProjectStar.Audio;
using AudioSettings = ProjectStar.AudioSettings;

public class PlaySpecialEnemiesAudioSystem : ReactiveSystem<GameEntity>
{
    private AudioContext audioContext;
    private AudioConfig audioConfig;
    private AudioSettings tempSettings;
    
    public PlaySpecialEnemiesAudioSystem(Contexts contexts) : base(contexts.game)
    {
        audioContext = contexts.audio;
        audioConfig = GameConfig.Instance.audioConfig;
        // Created once and reused for every request; baseAudio is overwritten each time.
        tempSettings = ScriptableObject.CreateInstance<AudioSettings>();
    }

    protected override void Execute(List<GameEntity> entities)
    {
        var queue = audioContext.audioQueuedMusic.value;
        foreach (var e in entities)
        {
            var unitConfig = e.unitConfig.value;
            var music = unitConfig.overrideBGM != null
                ? unitConfig.overrideBGM
                : unitConfig.monsterTraits.HasFlag(MonsterTraitsTypes.BOSS)
                    ? audioConfig.genericBossTheme
                    : null;
            if(music == null) continue;

            // Set before the priority and queue checks, so a skipped enemy is still marked.
            e.isSpecialAudioPlay = true;
            
            Debug.Log($"Enemy with special audio: {e.unitConfig.value} is being agrro-ed, entering combat mode!");
            
            var audioPriority = audioContext.audioPriority;
            // Above Exclusive (quest music), the current music is not replaced and nothing is queued.
            var exceedThreshold = audioPriority.value > AudioPriority.Exclusive;
            if(exceedThreshold) continue;
            
            var successEnqueued = queue.Add(unitConfig.priority, new EntitySoundData
            {
                entityID = e.id.value,
                sound = music
            });
            queue.DebugContainer();
            if(!successEnqueued) continue;

            float fadeDuration;
            // Example: an override-duration unit arriving while the priority includes Normal uses
            // the restore fade duration; any other case uses specialAudioFadeDuration.
            if (unitConfig.isOverrideBGMDuration && audioPriority.value.HasFlag(AudioPriority.Normal))
            {
                fadeDuration = audioConfig.restoreFromQuestSpecialAudioFadeDuration; 
            }
            else
            {
                fadeDuration = audioConfig.specialAudioFadeDuration;
            }

            tempSettings.baseAudio = music;
            audioContext.PlayAudio(AudioCommand.Set, AudioType.Music, tempSettings, fadeDuration);

            // OR keeps any flags already set and adds Exclusive.
            audioPriority.value |= AudioPriority.Exclusive;
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Entities that lost enemy status, their combat agent or combat mode since collection are
        // skipped.
        return entity.isEnemy && entity.hasCombatAgent && entity.isInCombatMode;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(
            GameMatcher.InCombatMode.Added());
    }
}

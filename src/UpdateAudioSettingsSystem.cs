/*
 * Consumes audio status check entities. While any game entity is InShip, it compares the top of
 * music stack 0 with the current zone's audio settings to choose ship audio or a swap. Every check
 * entity is destroyed after it is handled.
 */
using Entitas;

public sealed class UpdateAudioSettingsSystem : IExecuteSystem
{
    private AudioContext audioContext;
    private GameContext gameContext;
    private IGroup<AudioEntity> entities;
    private IGroup<GameEntity> inShipEntities;
    
    public UpdateAudioSettingsSystem(Contexts contexts)
    {
        this.audioContext      = contexts.audio;
        this.gameContext       = contexts.game;
        this.entities = audioContext.GetGroup(
            AudioMatcher.AllOf(AudioMatcher.AudioType, AudioMatcher.CheckAudioStatus));
        this.inShipEntities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.InShip));
    }

    public void Execute()
    {
        foreach (var entity in entities)
        {
            this.UpdateBaseOrShipAudio(entity);
            // The entity is destroyed even when the check returns early, so a check is never
            // retried.
            entity.isDestroyed = true;
        }
    }

    private void UpdateBaseOrShipAudio(AudioEntity entity)
    {
        if (inShipEntities.count <= 0)
        {
            return;
        }
        
        // Stack 0 is peeked whatever the entity's type, and the result is used without a null
        // check.
        var currSettings = audioContext.GetEntityWithAudioStack(0).audioStack.value.Peek();
        var newSettings  = Contexts.sharedInstance.world.currentSceneZoneVisual.data.zoneAudioSettings;
        
        // If the settings objects differ but share a base clip, zone settings of the scene-zone
        // kind are switched to their ship audio with the base marked as not playing.
        if (currSettings != newSettings && 
            currSettings.baseAudio == newSettings.baseAudio)
        {
            var sceneZoneSettings = newSettings as SceneZoneAudioSettings;
            if(sceneZoneSettings != null)   
            {
                sceneZoneSettings.isBaseAudioPlaying = false;
                sceneZoneSettings.currAudioToBePlayed = sceneZoneSettings.shipAudio;
            }
        }
        else if (currSettings.baseAudio != newSettings.baseAudio)
        {
            audioContext.SwapCurrentAudio(entity.audioType.value, true, entity.fadeDuration.value);
        }
    }
}

/*
 * Each frame, stops every looped sound whose owner is a non-player game entity that has been
 * killed or made inactive. The owner is found by the stored owner id. Loops owned by the player
 * ship or the player character keep playing. Owners that can no longer be found in the game
 * context are skipped, so their loops are left alone.
 */
using Entitas;

public class HandleLoopedSoundsSystem : IExecuteSystem
{
    private IGroup<AudioEntity> entities;
    private readonly AudioContext audioContext;
    private readonly GameContext gameContext;
    
    public HandleLoopedSoundsSystem(Contexts contexts)
    {
        audioContext = contexts.audio;
        gameContext = contexts.game;

        entities = audioContext.GetGroup(AudioMatcher.AllOf(
            AudioMatcher.Loop,
            AudioMatcher.SoundData
        ));
    }
    
    public void Execute()
    {
        foreach (var e in entities)
        {
            // Looked up by the id that PlayingAudioEntity recorded when the loop started.
            var entityOwner = gameContext.GetEntityWithId(e.playingAudioEntity.playedEntityID);
            if (IsNonPlayerEntity(entityOwner) && (entityOwner.isKilled || entityOwner.isInactive))
            {
                audioContext.StopSound(e.playingAudioEntity.playedEntityID, e.soundData.value);
            }
        }
    }

    private static bool IsNonPlayerEntity(GameEntity e)
    {
        return e != null && !e.isPlayerShip && !e.isPlayerCharacter;
    }
}

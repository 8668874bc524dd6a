/*
 * Applies a gender override. When an entity gains OverrideCharacterGender, the player it names by
 * id is given that gender, and the player's CharacterSkin, if its transform has one, is refreshed.
 */
using System.Collections.Generic;
using Entitas;

public class UpdateCharacterGenderSystem : ReactiveSystem<GameEntity> {
    private GameContext gameContext;
    
    public UpdateCharacterGenderSystem(Contexts contexts) : base(contexts.game) {
        gameContext = contexts.game;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var entity in entities)
        {
            // If no player has that id, the override does nothing. The override entity itself is
            // left in place.
            var playerEntity = gameContext.GetEntityWithPlayerId(entity.overrideCharacterGender.playerId);
            
            if (playerEntity != null)
            {
                playerEntity.ReplaceCharacterGender(entity.overrideCharacterGender.value);
                // The player must have a transform here, because it is read without a check.
                var characterSkin = playerEntity.transform.value.GetComponent<CharacterSkin>();
                if (characterSkin != null)
                {
                    characterSkin.UpdateSkin(playerEntity);
                }
            }
        }

    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasOverrideCharacterGender;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.OverrideCharacterGender);
    }
}

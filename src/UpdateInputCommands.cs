/*
 * Outside World input state, removes every pending attack, interact, roll, spell and swap-weapon
 * command from all entities each frame. This means no queued gameplay command survives while a
 * non-World state is active. In World state the system does nothing.
 */
using System.Collections.Generic;
using Entitas;

public sealed class UpdateInputCommands : IExecuteSystem
{
    public GameContext gameContext;
    public InputContext inputContext;
    public IGroup<GameEntity> entities;

    public List<GameEntity> buffer;

    public UpdateInputCommands(Contexts contexts)
    {
        gameContext = contexts.game;
        inputContext = contexts.input;
        entities = gameContext.GetGroup(GameMatcher.AnyOf(GameMatcher.AttackCommand, GameMatcher.InteractCommand, GameMatcher.RollCommand, GameMatcher.SpellCommand, GameMatcher.SwapWeaponCommand));
        buffer = new List<GameEntity>(4);
    }

    public void Execute()
    {
        if (inputContext.GetCurrentInputState() == InputState.World)
        {
            return;
        }

        // The group is copied into the reused buffer first, because removing components can drop
        // entities from the group during iteration.
        entities.GetEntities(buffer);
        foreach (var entity in buffer)
        {
            if(entity.hasAttackCommand)
                entity.RemoveAttackCommand();

            if (entity.hasInteractCommand)
                entity.RemoveInteractCommand();

            if (entity.hasRollCommand)
                entity.RemoveRollCommand();

            if (entity.hasSpellCommand)
                entity.RemoveSpellCommand();

            if (entity.hasSwapWeaponCommand)
                entity.RemoveSwapWeaponCommand();
        }
    }
}

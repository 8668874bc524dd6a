/*
 * Stores the game and GUI contexts. Execute performs no work, so this system has no per-frame
 * effect.
 */
using UnityEngine;
using Entitas;

public class UpdateMeleeAttackTellPosition : IExecuteSystem
{
    GameContext gameContext;
    GUIContext gUIContext;
    IGroup<GUIEntity> entities;

    public UpdateMeleeAttackTellPosition(Contexts contexts)
    {
        gameContext = contexts.game;
        gUIContext = contexts.gUI;
    }

    public void Execute()
    {
    }
}

/*
 * Applies pause commands carried by game-state entities. Pause ORs the command's flags into the
 * shared pause flags, stops the boss slow-motion tween, and sets the time scale to 0 or pauses all
 * audio when those flags are set. Unpause clears every flag at once and restores time scale and
 * audio. TearDown performs the same reset as Unpause.
 */
using UnityEngine;
using Entitas;
using System.Collections.Generic;
using DG.Tweening;
using Gardaro.ProjectStar;

public class ProcessPauseCommandSystem : ReactiveSystem<GameStateEntity>, ITearDownSystem
{
    ConfigContext configContext;
    GameStateContext gameStateContext;
    GameContext gameContext;

    public ProcessPauseCommandSystem(Contexts contexts) : base(contexts.gameState)
    {
        this.configContext = contexts.config;
        this.gameStateContext = contexts.gameState;
        this.gameContext = contexts.game;
    }

    protected override void Execute(List<GameStateEntity> entities)
    {
        foreach (GameStateEntity gameState in entities)
        {
            PauseCommand command = gameState.pauseCommand.command;
            PauseFlags flags = gameState.pauseCommand.flags;

            if (command == PauseCommand.Pause)
            {
                // The tween with this id is killed before pausing.
                DOTween.Kill("BossDeathSlowMotionTimeScaleTween");

                // Flags accumulate across Pause commands, and the checks below look at the
                // combined flags. A TimeScale flag set by an earlier command therefore sets the
                // time scale to 0 again.
                gameStateContext.pause.flags |= flags;
                gameState.isDestroyed = true;

                if (gameStateContext.HasPauseFlag(PauseFlags.TimeScale))
                {
                    GameplayHelper.SetTimeScale(0f);
                }

                if (gameStateContext.HasPauseFlag(PauseFlags.Audio))
                {
                    AudioHelper.PauseAllAudio = true;
                }
            }

            if (command == PauseCommand.Unpause)
            {
                // Unpause does not work per flag: one Unpause clears the flags set by every
                // earlier Pause.
                gameStateContext.pause.flags = PauseFlags.None;
                GameplayHelper.RevertTimeScale();
                AudioHelper.PauseAllAudio = false;
                gameState.isDestroyed = true;
            }
        }
    }


    protected override bool Filter(GameStateEntity entity)
    {
        return entity.hasPauseCommand;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        return context.CreateCollector(GameStateMatcher.PauseCommand);
    }


    /// <summary>
    /// Resets the pause flags, time scale and audio when the system is torn down.
    /// </summary>
    public void TearDown()
    {
        gameStateContext.pause.flags = PauseFlags.None;
        GameplayHelper.RevertTimeScale();
        AudioHelper.PauseAllAudio = false;
    }
}

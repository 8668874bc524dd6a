using Entitas;
using System.Collections.Generic;

/// <summary>
/// Runs once per collected entity when the InCutscene flag is removed, restoring normal time scale
/// and re-allowing fast forward.
/// </summary>
public class CutSceneDeactiveHandler : ReactiveSystem<GameEntity>
{
    public CutSceneDeactiveHandler(Contexts contexts) : base(contexts.game)
    {

    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach(GameEntity e in entities)
        {
            CutSceneFastForwardHandler.ProceedFastForwardInActive();

            // When we end a cutscene, we will always hide the player prompt hud as there should never be a case
            // where the player should see the prompt during a cut scene
            Contexts.sharedInstance.gUI.playerPromptHUD.value.HidePlayerPrompt();

            // When we end a cut scene/combat, unblock the ability to enter cutscene fast forward
            Contexts.sharedInstance.game.isCutSceneFastForwardBlocked = false;
        }
    }

    /// <summary>
    /// Every entity the collector gathers is handled; the removal trigger is the only filter.
    /// </summary>
    protected override bool Filter(GameEntity entity)
    {
        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.InCutscene.Removed());
    }
}

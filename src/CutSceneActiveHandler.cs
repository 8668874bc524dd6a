/*
 * Reacts when entities gain InCutscene. For each one it clears GUI commands that use input type
 * 72, shows the fast-forward prompt and, unless boss-death slow motion is playing, sets the time
 * scale from GameplayHelper.GetCutSceneTimeScale. Filter checks the global fast-forward block when
 * the system runs, so while the block is set every collected entity is dropped.
 */
using Entitas;
using ProjectStar;
using System.Collections.Generic;
using System.Linq;

public class CutSceneActiveHandler : ReactiveSystem<GameEntity>
{
    public CutSceneActiveHandler(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        // The steps do not depend on the entity, so several entities in one batch repeat the same
        // work.
        foreach (var entity in entities)
        {
            //Remove the fastforward button prompt
            foreach(var guiEntity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.UICommand))
            {
                if(guiEntity.uICommand.inputTypeID == 72)
                {
                    guiEntity.uICommand.isMouseInput = false;
                    guiEntity.uICommand.inputTypeID = -1;
                }
            }

            Contexts.sharedInstance.gUI.playerPromptHUD.value.ShowPlayerPrompt(PlayerPromptHUD.PlayerPromptType.FastForward, 0);

            //TimeScale needs to be set by max value from FastForwardCutScene and CutScene, always try to pick the fastest playback
            if (!Contexts.sharedInstance.game.isPlayingBossDeathSlowMotion)
            {
                GameplayHelper.SetTimeScale(GameplayHelper.GetCutSceneTimeScale());
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        if (Contexts.sharedInstance.game.isCutSceneFastForwardBlocked)
            return false;

        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.InCutscene.Added());
    }
}

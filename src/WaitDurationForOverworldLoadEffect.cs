/*
 * Keeps the game paused for a set number of frames while an overworld scene loads, then unpauses
 * and reports completion. For any other scene change it completes at once.
 */
using System;
using Gardaro.ProjectStar;

public class WaitDurationForOverworldLoadEffect : ScreenEffectBase
{
    /// <summary>
    /// Frames to wait; 10 by default.
    /// </summary>
    public int frameWaitCounter = 10;
    
    public override void Play(Action completionCallback)
    {
        FrameworkContext frameworkContext = Contexts.sharedInstance.framework;
        // Any missing piece of the scene-change command, or a target that is not an overworld,
        // ends the effect immediately.
        if (!frameworkContext.hasChangeSceneCommand || frameworkContext.changeSceneCommand.info == null || 
            frameworkContext.changeSceneCommand.info.targetSceneData == null || 
            !frameworkContext.changeSceneCommand.info.targetSceneData.isOverworld)
        {
            completionCallback?.Invoke();
            return;
        }
        
        SceneControllerComponent sceneController = Contexts.sharedInstance.world.sceneController;
        if (sceneController != null && sceneController.value != null)
        {
            // NOTE: 要避免棱镜地图AnimatorNullValueBug 只能选择ImageRestore.EnterLeaveStage1，这个方法的执行时间就必须比进入关卡过渡short缩短到足够执行完
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.FullWithoutAudio);
            sceneController.value.WaitForFrames(frameWaitCounter, () =>
            {
                // The unpause runs before the callback, so whatever follows starts unpaused.
                Contexts.sharedInstance.gameState.CreateUnpauseCommand();

                completionCallback?.Invoke();
            });
        }
        else
        {
            completionCallback?.Invoke();
        } 
    }
}

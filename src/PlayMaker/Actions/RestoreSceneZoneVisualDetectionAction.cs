/*
 * A PlayMaker action that lifts the block on scene-zone detection and records the blend duration,
 * which is the custom value or the global config default. It then finishes at once.
 */
namespace PlayMaker.Actions {
  using HutongGames.PlayMaker;
  using ProjectStar;

  [ActionCategory("Custom - Visuals")]
  [Note("[ This is by default a NO WAIT action ]")]
  public class RestoreSceneZoneVisualDetectionAction : FsmStateAction {
    public bool useCustomBlendDuration;
    [HideIf(nameof(IsNotUsingCustomBlendDuration))]
    public float blendDuration;

    public override void OnEnter() {
      var blendTime = useCustomBlendDuration ? blendDuration : AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.globalBlendDuration;
      Contexts.sharedInstance.world.ReplaceOverrideSceneZoneVisualBlendDuration(blendTime);
      Contexts.sharedInstance.world.isBlockSceneZoneDetection = false;

      Finish();
    }

    /// <summary>
    /// Drives HideIf so blendDuration is shown only when the custom checkbox is on.
    /// </summary>
    public bool IsNotUsingCustomBlendDuration() {
      return !useCustomBlendDuration;
    }
  }
}

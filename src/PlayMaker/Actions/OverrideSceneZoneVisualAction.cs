namespace PlayMaker.Actions {
  using DG.Tweening;
  using HutongGames.PlayMaker;
  using ProjectStar;

  /// <summary>
  /// Switches the area visuals to the given data and blocks zone detection until a restore action
  /// clears the block.
  /// </summary>
  [ActionCategory("Custom - Visuals")]
  [Note("[ This is by default a WAIT action, Camera Adjustments will be if checkbox is true]")]
  public class OverrideSceneZoneVisualAction : FsmStateAction {
    public SceneZoneVisualsData visualData;
    
    public bool useCustomBlendDuration;
    [HideIf(nameof(IsNotUsingCustomBlendDuration))]
    public float blendDuration;

    public override void OnEnter() {
      var blendTime = useCustomBlendDuration ? blendDuration : AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.globalBlendDuration;

      Contexts.sharedInstance.world.isBlockSceneZoneDetection = true;
      Contexts.sharedInstance.world.ReplaceChangeSceneZoneVisualCommand(visualData, blendTime);
      // Clears the current adjust trigger so it cannot override the forced visuals.
      Contexts.sharedInstance.world.ReplaceCurrentAdjustTrigger(null);

      var sequence = DOTween.Sequence(); // A sequence is a Tween you can use to Append/Insert/Join multiple tweens together
      // The state waits for the whole blend time before finishing.
      sequence.AppendInterval(blendTime); // Any Tweens added afterwards will be executed once the specified delay has passed
      sequence.AppendCallback(() => {
        PlayMakerUtils.UpdateFsmThisFrame(this.Fsm);
        Finish();
      });
    }

    public bool IsNotUsingCustomBlendDuration() {
      return !useCustomBlendDuration;
    }
  }
}

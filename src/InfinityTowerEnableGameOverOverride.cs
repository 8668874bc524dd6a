/*
 * PlayMaker action that sets the game-over no-save override to the configured infinity tower
 * respawn portal, with no extra flags, then finishes.
 */
using HutongGames.PlayMaker;

[ActionCategory("Custom - Infinity Tower")]
public class InfinityTowerEnableGameOverOverride : FsmStateAction
{
	public override void OnEnter()
	{
		Contexts.sharedInstance.game.ReplaceGameOverNoSaveOverride(AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.infinityTowerGameOverRespawnPortal, GameOverOverrideFlags.None);
		Finish();
	}
}

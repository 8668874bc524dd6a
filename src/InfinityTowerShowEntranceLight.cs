/*
 * PlayMaker action that has the tower manager restore the entrance light, then finishes.
 */
using HutongGames.PlayMaker;

[ActionCategory("Custom - Infinity Tower")]
public class InfinityTowerShowEntranceLight : InfinityTowerFSMActionBase
{
	public override void OnEnter()
	{
		manager.RestoreEntranceLight();
		Finish();
	}
}

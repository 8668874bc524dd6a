/*
 * Base class for infinity tower actions. It finds the InfinityTowerManager among the FSM object's
 * parents and caches both the manager and its spawner manager for subclasses.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public abstract class InfinityTowerFSMActionBase : FsmStateAction
{
	public InfinityTowerManager manager;
	
	public InfinityTowerSpawnerManager spawnerManager;

	public override void Reset()
	{
		if (Fsm == null || Fsm.GameObject == null)
			return;

		manager = Fsm.GameObject.GetComponentInParent<InfinityTowerManager>();
		
		if (manager != null)
			spawnerManager = manager.spawnerManager;
	}
	
	public override string ErrorCheck()
	{
		if (manager == null)
		{
			// Passing true also searches inactive parents, and setDirty flags the FSM so the
			// references found during the editor check are kept.
			manager = Fsm.GameObject.GetComponentInParent<InfinityTowerManager>(true);

			if (manager == null)
			{
				return Constants.ErrorCodes.errorParameterIsNull;
			}
			
			spawnerManager = manager.spawnerManager;
			Fsm.setDirty = true;
		}
		
		if (spawnerManager == null)
		{
			return Constants.ErrorCodes.errorParameterIsNull;
		}

		return "";
	}
}

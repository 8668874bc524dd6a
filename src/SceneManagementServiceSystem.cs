/*
 * Executes queued SceneCommand entities each frame: Push loads additively, Pop unloads, and Reset
 * resets, with pending loads and unloads tracked in two lists. Every command entity is destroyed
 * after one pass, even one without scene data. Unity's sceneLoaded and sceneUnloaded events remove
 * matching entries by scene name, ignore unknown scenes, and dispatch the owner's
 * allLoadingCompleted or allUnloadingCompleted relay when a list empties.
 */
using System.Collections.Generic;
using Entitas;
using Gardaro;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class SceneManagementServiceSystem : IInitializeSystem, IExecuteSystem
{
	readonly IGroup<FrameworkEntity> entities;

	private List<SceneManagementHelper.LoadOpInfo> loadOperations = new List<SceneManagementHelper.LoadOpInfo>();
	private List<SceneManagementHelper.LoadOpInfo> unloadOperations = new List<SceneManagementHelper.LoadOpInfo>();
	
	private Scene nextActiveLoadedScene;
	
	public SceneManagementServiceSystem(Contexts contexts)
	{
		entities = contexts.framework.GetGroup(FrameworkMatcher.SceneCommand);
	}

	public void Initialize()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
		SceneManager.sceneUnloaded += OnSceneUnloaded;
	}
	
	public void Execute()
	{
		LoadOperationsUpate();

		foreach (FrameworkEntity e in entities)
		{
			if (!e.isDestroyed)
			{
				var sceneData = e.sceneCommand.sceneData;
				if (sceneData)
				{
					switch (e.sceneCommand.commandType)
					{
						case SceneCommand.Push:
							sceneData.LoadSceneAdditive(loadOperations, e.sceneCommand.onOperationCompletedCallback);
							break;
						case SceneCommand.Pop:
							sceneData.UnloadScene(unloadOperations, e.sceneCommand.onOperationCompletedCallback);
							break;
						case SceneCommand.Reset:
							sceneData.ResetScene(loadOperations);
							break;
					}	
				}

				e.isDestroyed = true;
			}
		}	
	}

	void LoadOperationsUpate()
	{
		SceneManagementHelper.GetLoadProgress(loadOperations);
	}
	
	void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		// Only the first entry with a matching name is removed, so two queued loads of one scene
		// need two events.
		var op = loadOperations.Find(item => item.sceneName == scene.name);
		if (op != null)
		{
			loadOperations.Remove(op);
		}
		else
		{
			return;
		}
		
		SceneManagementHelper.ValidateScene(scene);
		
		// The relay fires only when the list drains, so several pushes queued together produce one
		// dispatch.
		if (loadOperations.Count == 0)
		{
			Contexts.sharedInstance.framework.sceneManagementServiceOwner.allLoadingCompleted?.Dispatch();
		}
	}
	
	void OnSceneUnloaded(Scene sceneValue)
	{
		var op = unloadOperations.Find(item => item.sceneName == sceneValue.name);
		if (op != null)
		{
			unloadOperations.Remove(op);
		}
		else
		{
			return;
		}

		if (unloadOperations.Count == 0)
		{
			Contexts.sharedInstance.framework.sceneManagementServiceOwner.allUnloadingCompleted?.Dispatch();
		}
	}
}

/*
 * Holds back a controller disconnect that happens outside world input and delivers it once input
 * returns to the world. The disconnect listener stores the controller id only when the input state
 * is not World. When an input-stack update arrives in the World state, Execute forwards the stored
 * id to the controller-connect system's disconnect handler and clears it. Only one id is kept, so
 * a later disconnect overwrites an earlier queued one.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;
using Gardaro;
using Rewired;

// PromptPlayerConnectQueueHandler class is responsible for queuing disconnection input events that occur during certain gameplay moments in which failure
// to queue disconnection events would cause major usability issues.

public class PromptPlayerConnectQueueHandler : ReactiveSystem<InputEntity>
{
	/// <summary>
	/// -1 means no disconnect is queued.
	/// </summary>
	private int controllerQueuedDisconnectEventControllerID = -1;

	public PromptPlayerConnectQueueHandler(Contexts contexts) : base(contexts.input)
	{
		ControllerManager.Instance.OnControllerConnected.AddListener(OnControllerConnected);
		ControllerManager.Instance.OnControllerDisconnected.AddListener(OnControllerDisconnected);
	}

	protected override void Execute(List<InputEntity> entities)
	{
		foreach (var e in entities)
		{
			if (controllerQueuedDisconnectEventControllerID != -1)
			{
				// Cleared right after forwarding, so a batch of several entities forwards the id
				// only once.
				PromptPlayerControllerConnectSystem.OnControllerDisconnected(controllerQueuedDisconnectEventControllerID);

                controllerQueuedDisconnectEventControllerID = -1;
			}
		}
	}

	protected override bool Filter(InputEntity entity)
	{
		return Contexts.sharedInstance.input.GetCurrentInputState() == InputState.World;
	}

	protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
	{
		return context.CreateCollector(InputMatcher.AllOf(InputMatcher.InputStackUpdatedEvent));
	}

	private void OnControllerConnected(int controllerID)
	{

	}

	private void OnControllerDisconnected(int controllerID)
	{
		if(Contexts.sharedInstance.input.GetCurrentInputState() != InputState.World)
			controllerQueuedDisconnectEventControllerID = controllerID;

	}
}

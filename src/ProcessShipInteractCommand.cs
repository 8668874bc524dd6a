/*
 * An unprocessed regular press of input action 16 by an in-ship entity creates a ship exit event
 * for that entity and its ship; the command itself is not marked processed here.
 */
using UnityEngine;
using Entitas;

public class ProcessShipInteractCommand : IExecuteSystem
{
	private IGroup<GameEntity> entities;
	private GameContext context;

	public ProcessShipInteractCommand(Contexts contexts)
	{
		context = contexts.game;
		entities = context
			.GetGroup(GameMatcher.AllOf(
			GameMatcher.InteractCommand,
            GameMatcher.InShip
				));
	}
    public void Execute()
    {
        foreach (var e in entities)
        {
            if (e.interactCommand.processed)
                continue;

            if (e.interactCommand.pressMode == PressMode.Regular &&
                e.interactCommand.inputActionID == 16)
                context.CreateShipExitEvent(e, e.shipReference.entity);
        }
    }
}

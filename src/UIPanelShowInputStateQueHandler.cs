/*
 * Shows queued UI panels once the input state they wait for becomes current. Nothing is processed
 * while a toggle-inventory command exists, so queued entries stay pending. On each
 * input-stack-changed event, every queued entry matching the current input state plays its intro
 * and is flagged destroyed.
 */
using UnityEngine;
using Entitas;
using ProjectStar;

public class UIPanelShowInputStateQueHandler : IExecuteSystem
{
    IGroup<GUIEntity> showQueEntities;
    IGroup<InputEntity> inputStackChangedEntities;
    public UIPanelShowInputStateQueHandler(Contexts contexts)
    {
        showQueEntities = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.UIPanelShowInputState);
        inputStackChangedEntities = contexts.input.GetGroup(InputMatcher.InputStackUpdatedEvent);
    }

    public void Execute()
    {
        if (Contexts.sharedInstance.gUI.hasToggleInventoryCommand)
            return;

        foreach (var e in inputStackChangedEntities)
        {
            // The state comes from the input context's current state, not from the event's own
            // value.
            var state = Contexts.sharedInstance.input.GetCurrentInputState();

            foreach (var e1 in showQueEntities)
            {
                if (state == e1.uIPanelShowInputState.state )
                {
                    e1.uIPanelShowInputState.panel.ShowIntro();
                    // Flagging the entry destroyed dequeues it, so the intro plays for only one
                    // state change.
                    e1.isDestroyed = true;
                }
            }
        }
    }
}

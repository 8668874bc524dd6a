/*
 * Keeps a frame counter on the input context's InputStackLastUpdatedTimer component. Initialize
 * stores the current time with a count of zero, and each Execute adds one to the counter on every
 * entity that has the component.
 */
using Entitas;
using UnityEngine;

public class InputStackTimerHandler : IInitializeSystem, IExecuteSystem
{
    InputContext context;
    IGroup<InputEntity> entities;

    public InputStackTimerHandler(Contexts contexts)
    {
        context = contexts.input;
        entities = context.GetGroup(InputMatcher.InputStackLastUpdatedTimer);
    }

    public void Initialize()
    {
        context.SetInputStackLastUpdatedTimer(Time.time, 0);
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            e.inputStackLastUpdatedTimer.framesSinceLastUpdate++;
        }
    }
}

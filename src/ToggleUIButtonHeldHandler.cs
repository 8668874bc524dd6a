/*
 * Consumes interact-command progress entities: it logs when progress is at zero or complete and
 * flags each entity destroyed after one pass. It reads the same InteractCommandUpdate group as
 * UpdateUIButtonHeldHandler.
 */
using UnityEngine;
using Entitas;

public class ToggleUIButtonHeldHandler : IExecuteSystem
{
    IGroup<GameEntity> entities;
    IGroup<GUIEntity> GUIEntities;
    public ToggleUIButtonHeldHandler(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AnyOf(GameMatcher.InteractCommandUpdate));
        GUIEntities = contexts.gUI.GetGroup(GUIMatcher.AnyOf(GUIMatcher.ButtonHeldFill));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var completionParam = e.interactCommandUpdate.completionParam;

            // Mathf.Epsilon is used as the threshold for a start value of zero, rather than an
            // exact equality check.
            if (completionParam <= Mathf.Epsilon)
            {
                // Display

                Debug.Log("Attach");
            }

            if (completionParam >= 1)
            {
                // Hide
                Debug.Log("Dettach");
            }

            foreach (var GUIEntity in GUIEntities)
            {
                
            }
            
            // Every update entity is flagged regardless of its progress value.
            e.isDestroyed = true;
        }
    }
}

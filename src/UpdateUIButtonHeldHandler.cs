/*
 * Pushes the completion value of each interact-command update entity to the fill icon of every
 * held-fill GUI target that has a WorldUIButton. If several updates exist in one frame, the last
 * one's value ends up on every button. This system does not consume the update entities.
 */
using UnityEngine;
using Entitas;

public class UpdateUIButtonHeldHandler : IExecuteSystem
{
    IGroup<GameEntity> entities;
    IGroup<GUIEntity> GUIEntities;
    public UpdateUIButtonHeldHandler(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AnyOf(GameMatcher.InteractCommandUpdate));
        GUIEntities = contexts.gUI.GetGroup(GUIMatcher.AnyOf(GUIMatcher.ButtonHeldFill));
    }

    /// <summary>
    /// Execute is implemented explicitly, so it can only be called through the IExecuteSystem
    /// interface.
    /// </summary>
    void IExecuteSystem.Execute()
    {
        foreach (var e in entities)
        {
            var completionParam = e.interactCommandUpdate.completionParam;
            foreach (var guiEntity in GUIEntities)
            {
                var targetUI = guiEntity.buttonHeldFill.targetUI;
                // Unity's bool conversion skips targets whose object has been destroyed, as well
                // as null ones.
                if (targetUI)
                {
                    var worldUIButton = targetUI.GetComponent<WorldUIButton>();
                    if (worldUIButton)
                    {
                        worldUIButton.UpdateFillIcon(completionParam);
                    }
                }
            }
        }
    }
}

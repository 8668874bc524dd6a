/*
 * Whenever any input state command entity exists this frame, shows all points of interest if the
 * current input state is World and hides them for any other state; in frames with no command,
 * visibility is left as it is.
 */
using Entitas;
using UnityEngine;

public class PointOfInterestVisibilityHandler : IExecuteSystem
{
    private GameContext gameContext;
    private InputContext inputContext;

    private IGroup<GameEntity> inputStackEntities;
    
    public PointOfInterestVisibilityHandler(Contexts contexts)
    {
        gameContext = contexts.game; 
        inputContext = contexts.input;
        inputStackEntities = gameContext.GetGroup(GameMatcher.InputStateCommand);
    }

    public void Execute()
    {
        if (inputStackEntities.count > 0)
        {
            if (inputContext.GetCurrentInputState() == InputState.World)
            {
                AddressableSingletonScriptableObject<PointOfInterestHandler>.Instance.ShowAllPointsOfInterest();
            }
            else
            {
                AddressableSingletonScriptableObject<PointOfInterestHandler>.Instance.HideAllPointsOfInterest();
            }
        }
    }
}

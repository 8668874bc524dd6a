/*
 * Every frame, copies each InputStateCommand found on input-context entities into a new
 * game-context entity carrying the same command and optional state, leaving the input entities in
 * place.
 */
using Entitas;

public class GameInputStackCommandCreator : IExecuteSystem
{
    GameContext gameContext;
    InputContext inputContext;

    IGroup<InputEntity> inputStackCommands;
    
    public GameInputStackCommandCreator(Contexts contexts)
    {
        gameContext = contexts.game;
        inputContext = contexts.input;
        
        // Entitas groups stay current, so Execute also sees entities that were created after
        // construction.
        inputStackCommands = inputContext.GetGroup(InputMatcher.InputStateCommand);
    }
    
    public void Execute()
    {
        foreach (InputEntity item in inputStackCommands)
        {
            var stackCommand = item.inputStateCommand;
            gameContext.CreateInputStateCommand(stackCommand.value, stackCommand.state);
        }
    }
}

/*
 * Groups the game-state systems into one Entitas Feature, which runs them in the order added:
 * game-state initialisation first, then equipment, spell and blueprint adding, pause handling, and
 * event and cleanup collections last.
 */
using Entitas;

namespace ProjectStar
{
    public class GameStateSystems : Feature
    {
        public GameStateSystems(Contexts contexts)
        {
            Add(new InitialiseGameState(contexts));
            Add(new AddEquipmentSystem(contexts));
            Add(new AddSpellSystem(contexts));
            Add(new AddShipBlueprintSystem(contexts));

            // Process Player Commands
            Add(new ProcessPauseCommandSystem(contexts));
            
            Add(new GameStateEventSystems(contexts));
            Add(new GameStateCleanupSystems(contexts));
        }
    }
}

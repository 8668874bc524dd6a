/// <summary>
/// Runs the game state event systems in the order added here.
/// </summary>
public sealed class GameStateEventSystems : Feature {

    public GameStateEventSystems(Contexts contexts) {
        Add(new CrystalEventSystem(contexts));
        Add(new ExperienceEventSystem(contexts));
        Add(new GameStateDestroyedEventSystem(contexts));
        Add(new GoldEventSystem(contexts));
        Add(new LevelEventSystem(contexts));
    }
}

/// <summary>
/// Systems that react to the input stack changing.
/// </summary>
public class InputStackListenerSystems : Feature
{
    public InputStackListenerSystems(Contexts contexts)
    {
        Add(new InputStackEnemyDisabler(contexts));
        Add(new InputStackCombatProxyDestroyer(contexts));
        Add(new PointOfInterestVisibilityHandler(contexts));
    }
}

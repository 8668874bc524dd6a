/*
 * Feature running view and GUI systems, then view events, with combat and event cleanup added
 * last.
 */
using Entitas;

public class PresentationSystemGroup : Feature
{
    public PresentationSystemGroup(Contexts contexts)
    {
        Add(new ViewSystems(contexts));

        Add(new GUISystems(contexts));
        Add(new ViewEventSystems(contexts));
        Add(new CombatCleanupSystems(contexts));
        Add(new EventCleanupSystems(contexts));
    }
}

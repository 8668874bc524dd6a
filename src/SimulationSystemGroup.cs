using Entitas;
using ProjectStar;

public class SimulationSystemGroup : Feature
{
    public SimulationSystemGroup(Contexts contexts)
    {
        Add(new GameStateSystems(contexts));
        Add(new GameplaySystems(contexts));
    }
}

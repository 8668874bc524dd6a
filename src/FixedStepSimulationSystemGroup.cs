/*
 * Feature that runs the physics systems as one group.
 */
using Entitas;

public class FixedStepSimulationSystemGroup : Feature
{
    public FixedStepSimulationSystemGroup(Contexts contexts)
    {
        Add(new PhysicsSystems(contexts));
    }
}

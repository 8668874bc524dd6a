/*
 * Feature running position attachment, then combat events and audio, in that order.
 */
using Entitas;

public class LateSimulationSystemGroup : Feature
{
    public LateSimulationSystemGroup(Contexts contexts)
    {
        Add(new PositionAttachHandler(contexts));

        Add(new CombatEventSystems(contexts));
        Add(new AudioSystems(contexts));
    }
}

/*
 * Groups the ship boarding and leaving handlers; the enter handler runs before the exit handler
 * each frame.
 */
using UnityEngine;

public class ShipEventSystems : Feature
{
    public ShipEventSystems(Contexts contexts)
    {
        Add(new ShipEnterEventHandler(contexts));
        Add(new ShipExitEventHandler(contexts));
    }
}

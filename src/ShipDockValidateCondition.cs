using System;
using System.Collections.Generic;
using ProjectStar;

[Serializable]
public class ShipDockValidateCondition : BaseInteractionCondition
{
    /// <summary>
    /// Interaction only becomes available when the player's ship is further than this distance away from the ship dock.
    /// </summary>
    public float shipToShipDockThresholdDistanceSq = 1f;

    // ------------------------------------------------------------------------
    protected override bool ValidateImplementation(InteractableBehaviour interactable, HashSet<GameEntity> targetEntities)
    {
        // Hard cast, so attaching this to anything but a ShipDockBehaviour throws an
        // InvalidCastException.
        var dock = (ShipDockBehaviour)interactable;
        var playerShipEntity = Contexts.sharedInstance.game.playerShipEntity;

        // Need to topup, the player's ship is close to the dock, no visual changes, but to make the dock invalid,
        // Return false here
        if (playerShipEntity != null)
        {
            // Squared distances avoid a square root; a threshold of 1 means a radius of 1 unit,
            // and 4 would mean 2 units.
            if (UnityEngine.Vector3.SqrMagnitude(dock.shipSpawnLocation.position - playerShipEntity.transform.value.position) <= shipToShipDockThresholdDistanceSq)
                return false;
        }
        
        // With no player ship entity the dock is always available.
        return true;
    }
}

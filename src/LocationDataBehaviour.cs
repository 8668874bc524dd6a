/*
 * Records this transform's position and its LocationData on the linked entity, but only when no
 * entity already holds that data. On destroy, it flags whichever entity holds the data as
 * destroyed. A yellow gizmo sphere marks it in the editor when selected and data is set.
 */
using UnityEngine;

public class LocationDataBehaviour : EntitasMono<GameEntity, GameContext>
{
    public LocationData locationData;
    protected override void Link(GameEntity entity)
    {
        if (Contexts.sharedInstance.game.GetEntityWithLocationData(locationData) == null)
        {
            entity.ReplaceLocationData(transform.position, locationData);
        }
    }

    protected override void OnDestroy()
    {
        var entity = Contexts.sharedInstance.game.GetEntityWithLocationData(locationData);
        if (entity != null)
            entity.isDestroyed = true;
        base.OnDestroy();
    }

    private void OnDrawGizmosSelected()
    {
        if (locationData != null)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(transform.position, 0.2f);
        }
    }
}

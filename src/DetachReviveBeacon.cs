/*
 * Reacts to scene-change status updates on framework entities by flagging every revive beacon in
 * the game context as destroyed and detaching the beacon reference from the ship that points at
 * it. The filter passes only the None, TransitIntroEnd and Loading statuses, so other transition
 * steps leave beacons alone.
 */
using System.Collections.Generic;
using Entitas;

public class DetachReviveBeacon : ReactiveSystem<FrameworkEntity>
{
    private IGroup<GameEntity> reviveBeaconEntities;

    public DetachReviveBeacon(Contexts contexts) : base(contexts.framework)
    {
        this.reviveBeaconEntities = contexts.game.GetGroup(GameMatcher.ReviveBeacon);
    }

    protected override void Execute(List<FrameworkEntity> entities)
    {
        foreach (FrameworkEntity entity in entities)
        {
            foreach (GameEntity reviveBeaconEntity in reviveBeaconEntities)
            {
                reviveBeaconEntity.isDestroyed = true;
                GameEntity destinationShip = Contexts.sharedInstance.game.GetEntityWithReviveBeaconReference(reviveBeaconEntity);
                // The reference is removed only when the ship still has a transform that is active
                // in the hierarchy; otherwise the ship keeps pointing at the destroyed beacon.
                if (destinationShip != null
                    && destinationShip.hasTransform && destinationShip.transform.value != null
                    && destinationShip.transform.value.gameObject.activeInHierarchy)
                {
                    destinationShip.RemoveReviveBeaconReference();
                }
            }
        }
    }

    protected override bool Filter(FrameworkEntity entity)
    {
        return (entity.sceneChangeStatus.status == SceneChangeStatus.None ||
            entity.sceneChangeStatus.status == SceneChangeStatus.TransitIntroEnd ||
            entity.sceneChangeStatus.status == SceneChangeStatus.Loading);
    }

    protected override ICollector<FrameworkEntity> GetTrigger(IContext<FrameworkEntity> context)
    {
        return context.CreateCollector(FrameworkMatcher.SceneChangeStatus);
    }
}

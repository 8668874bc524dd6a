/*
 * Each frame, moves every health bar not handled by PositionAttach to sit above its linked game
 * entity. Bars whose linked entity no longer exists are flagged destroyed. Bars without a game
 * entity id, or marked noFollow, are left where they are.
 */
using Entitas;
using UnityEngine;

public class UpdateHealthBarPosition : IExecuteSystem
{
    GameContext gameContext;
    GUIContext gUIContext;
    IGroup<GUIEntity> entities;

    public UpdateHealthBarPosition(Contexts contexts)
    {
        gameContext = contexts.game;
        gUIContext = contexts.gUI;
        entities = gUIContext.GetGroup(GUIMatcher.AllOf(GUIMatcher.HealthBarView)
            .NoneOf(GUIMatcher.PositionAttach));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            if (e.hasGameEntityId)
            {
                var gameObject = gameContext.GetEntityWithId(e.gameEntityId.value);
                // A missing linked entity means the unit is gone, so the bar is flagged destroyed
                // instead of being moved.
                if (gameObject == null)
                {
                    e.isDestroyed = true;
                }
                else
                {
                    if (!e.healthBarView.value.noFollow)
                    {
                        var height = 0f;
                        // Units without a unit config get a height of 0, so the bar sits at the
                        // unit's origin.
                        if (gameObject.hasUnitConfig)
                        {
                            height = gameObject.unitConfig.value.height;
                        }

                        //anchor 
                        Vector3 pos = gameObject.transform.value.position;
                        Vector3 offset = new Vector3(0,height,0);
                        // override pos
                        pos += offset;
                        // The world position of the RectTransform is set directly. For example, a
                        // unit at (2,0,5) with height 1.5 puts the bar at (2,1.5,5).
                        e.healthBarView.value.GetComponent<RectTransform>().position = pos;
                    }
                }
            }
        }
    }
}

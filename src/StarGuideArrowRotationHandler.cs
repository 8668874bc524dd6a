/*
 * Rotates star guide arrows toward the star guide manager's current target, visiting the guides in
 * round-robin group order.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;
public class StarGuideArrowRotationHandler : IExecuteSystem
{
    GameContext context;
    IGroup<GameEntity> entities;
    List<GameEntity> buffer;
    int currIndex;
    public StarGuideArrowRotationHandler(Contexts contexts)
    {
        context = contexts.game;
        entities = context.GetGroup(GameMatcher.StarGuide);
        this.buffer = new List<GameEntity>(16);
        currIndex = 0;
    }

    public void Execute()
    {
        if (entities.count == 0)
            return;

        //Only want to update 1 star guide per frame since calculations are expensive
        //Ensure it doesnt go out of bounds
        if (context.hasStarGuideManager == false)
            return;

        // Wraps the index to 0 when it reaches the count, which also covers a group that shrank.
        // With 3 guides the order is 0, 1, 2, 0.
        if(currIndex >= entities.count)
            currIndex = 0;

        entities.GetEntities(buffer);

        var e = buffer[currIndex];
        // The index advances before the target lookup, so a frame without target data still moves
        // on to the next guide.
        currIndex ++;

        var starGuide = e.starGuide.value;
        var arrow = starGuide.arrow;

        StarGuideTargetData data = context.starGuideManager.value.GetCurrentTargetDataWithoutCache();
        if (data == null)
            return;

        Vector3 guidePos = starGuide.transform.position;
        Vector3 targetPos = data.target.position;

        Vector3 newPos = targetPos - guidePos;
        newPos.y = 0;

        // Swapping x and z with a sign turns the flat offset a quarter turn: a target along +x
        // gives a look direction along +z.
        float temp = newPos.x;
        newPos.x = -newPos.z;
        newPos.z = temp;



        arrow.LookAt(guidePos + newPos);
    }
}

/*
 * Spawns a sparks effect at an entity's position when its roll count component is added, but only
 * if the count is above one. The effect is turned to match the way the entity faces.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class CreateRollSparkVFX : ReactiveSystem<GameEntity>
{
    public CreateRollSparkVFX(Contexts contexts) : base(contexts.game)
    {

    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            if (entity.rollCount.value > 1)
            {
                CreateSparkVFX(entity);
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Guards against the component being removed between collection and execution.
        return entity.hasRollCount;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.RollCount);
    }

    void CreateSparkVFX(GameEntity target)
    {
        Vector3 targetPos = target.transform.value.position;

        // The z angle is the signed angle from world forward to the reversed facing, measured
        // about the down axis; facing (1, 0, 0) gives 90 degrees.
        Quaternion targetRotation = Quaternion.Euler(0f, 0f,
        Vector3.SignedAngle(new Vector3(0, 0, 1), -target.facing.value, new Vector3(0f, -1, 0f)));

        VFXFactory.CreateVFX("VFX_sparks", targetPos, targetRotation);
    }
}

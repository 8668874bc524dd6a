/*
 * Attaches or detaches a float object on non-monster entities when a float transition event is
 * added. Land to water spawns a pooled float, parents it at the entity's origin and records it on
 * the entity; water to land fires a stop trigger on the float's own linked entity animator and
 * unparents it, leaving it in the world.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;
using Entitas.Unity;
using ProjectStar;

public class FloatSpawner : ReactiveSystem<GameEntity>
{
    public FloatSpawner(Contexts contexts) : base(contexts.game)
    {

    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity entity in entities)
        {
            FloatTransitionType transitionType = entity.floatTransitionEvent.transitionType;
            // Checking for an existing attachable float keeps a repeated land-to-water event from
            // spawning a second float.
            if (transitionType == FloatTransitionType.LAND_TO_WATER && !entity.hasAttachableFloat)
            {
                GameObject newFloat = GameObjectManager.Instance.Spawn("Player_Float", true);
                newFloat.transform.parent = entity.transform.value;
                newFloat.transform.localPosition = Vector3.zero;
                entity.AddAttachableFloat(newFloat);
                // Skin and material are set only if the spawned object has a FloatBehaviour; the
                // float is attached and recorded either way.
                if (newFloat.TryGetComponent(out FloatBehaviour floatBehaviour))
                {
                    floatBehaviour.SetFloatSkin(entity);
                    floatBehaviour.SetMaterial();
                }
            }
            else if (transitionType == FloatTransitionType.WATER_TO_LAND && entity.hasAttachableFloat)
            {
                (entity.attachableFloat.attachableFloat.GetEntityLink().entity as GameEntity).animator.value.SetTrigger("isStopped");
                // Unparenting after the stop trigger leaves the float where it is instead of
                // following the entity.
                entity.attachableFloat.attachableFloat.transform.SetParent(null);
                entity.RemoveAttachableFloat();
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return !entity.isMonster;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.FloatTransitionEvent.Added());
    }
}

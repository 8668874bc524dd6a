/*
 * At initialization, sets every camera in the view group to sort transparent objects along the
 * world z axis instead of by distance from the camera. Only cameras present when Initialize runs
 * are changed.
 */
using Entitas;
using UnityEngine;

public class SetCameraSortMode : IInitializeSystem
{
    private IGroup<ViewEntity> entities;

    public SetCameraSortMode(Contexts contexts)
    {
        entities = contexts.view.GetGroup(ViewMatcher.AllOf(ViewMatcher.Camera));
    }

    public void Initialize()
    {
        foreach(var entity in entities)
        {
            var camera = entity.camera.value;
            camera.transparencySortMode = TransparencySortMode.CustomAxis;
            camera.transparencySortAxis = new Vector3(0, 0, 1);
        }
    }
}

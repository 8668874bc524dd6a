/*
 * Copies the given scene zone visuals into the world's current visual data, first creating an
 * empty SceneZoneVisualsData when none is set.
 */
using UnityEngine;

public static class WorldContextExtensions
{
    public static void PopulateCurrentSceneZoneVisual(this WorldContext context, SceneZoneVisualsData visualData)
    {
        if (!context.hasCurrentSceneZoneVisual)
        {
            context.ReplaceCurrentSceneZoneVisual(ScriptableObject.CreateInstance<SceneZoneVisualsData>());
        }

        context.currentSceneZoneVisual.data.OverrideCopy(visualData);
    }
}

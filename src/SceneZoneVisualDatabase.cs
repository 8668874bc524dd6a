/*
 * On Awake, replaces each renderer feature in the table with the live instance of the same type
 * from the current URP pipeline's first renderer, so later edits reach the features that actually
 * render.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Rendering.Universal;
public class SceneZoneVisualDatabase : ProjectStar.DatabaseBase<SceneZoneVisualDatabase, SceneZoneVisualsData>
{
    [Tooltip("all the possible renderer features that are edited in the visual data")]
    public List<ScriptableRendererFeature> rendererFeatureTable = new List<ScriptableRendererFeature>();
   
    private void Awake()
    {
        ScriptableRenderer urpR = (UnityEngine.Rendering.GraphicsSettings.currentRenderPipeline as UniversalRenderPipelineAsset).GetRenderer(0);
        // The renderer's feature list is read through a non-public property by reflection.
        List<ScriptableRendererFeature> features = typeof(ScriptableRenderer).GetProperty("rendererFeatures", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(urpR) as List<ScriptableRendererFeature>;

        for (int i = 0; i < rendererFeatureTable.Count; i++)
        {
            ScriptableRendererFeature cachedSource = rendererFeatureTable[i];
            foreach (var feature in features)
            {
                // Matching is by exact type. When several features share a type, the last match
                // wins, and entries with no match keep their original reference.
                if (feature.GetType() == cachedSource.GetType())
                    rendererFeatureTable[i] = feature;
            }
        }
    }
}

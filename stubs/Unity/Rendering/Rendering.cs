// Stand-in for UnityEngine.Rendering and the Universal Render Pipeline: the pipeline asset, its renderer features and camera data keep their settings; nothing is rendered.
using System.Collections.Generic;
using UnityEngine.Rendering.Universal;

namespace UnityEngine.Rendering
{
    public enum CompareFunction { Disabled, Never, Less, Equal, LessEqual, Greater, NotEqual, GreaterEqual, Always }
    public enum ShaderPropertyType { Color, Vector, Float, Range, Texture, Int }
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }

    public class DebugUI { }

    public abstract class RenderPipelineAsset : ScriptableObject { }

    public static class GraphicsSettings
    {
        /// <summary>The project renders with URP: one pipeline asset with one renderer.</summary>
        public static RenderPipelineAsset currentRenderPipeline { get; set; } = ScriptableObject.CreateInstance<UniversalRenderPipelineAsset>();
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class UniversalRenderPipelineAsset : RenderPipelineAsset
    {
        readonly List<ScriptableRenderer> renderers = new List<ScriptableRenderer> { new ScriptableRenderer() };
        public float renderScale = 1f;
        public ScriptableRenderer GetRenderer(int index) => renderers[index];
    }

    public class ScriptableRenderer
    {
        protected List<ScriptableRendererFeature> rendererFeatures { get; } = new List<ScriptableRendererFeature>();
    }

    public abstract class ScriptableRendererFeature : ScriptableObject
    {
        [SerializeField] bool m_Active = true;
        public bool isActive => m_Active;
        public void SetActive(bool active) => m_Active = active;
    }

    public class FullScreenPassRendererFeature : ScriptableRendererFeature
    {
        public Material passMaterial;
    }

    public class UniversalAdditionalCameraData : MonoBehaviour
    {
        public bool renderPostProcessing;
    }
}

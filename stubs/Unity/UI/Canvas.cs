// Stand-in for Unity's UI module: Canvas and CanvasGroup keep their settings; nothing is drawn.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public float planeDistance = 100f;
        public float scaleFactor = 1f;
        public bool overrideSorting;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public int sortingLayerID;
        public bool pixelPerfect;

        public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
        public Canvas rootCanvas => isRootCanvas ? this : transform.parent.GetComponentInParent<Canvas>().rootCanvas;

        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1f;
        public Color color = Color.white;
        public float GetAlpha() => alpha;
        public void SetAlpha(float value) => alpha = value;
        public Color GetColor() => color;
        public void SetColor(Color value) => color = value;
    }
}

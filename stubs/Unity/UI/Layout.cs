// Stand-in for UnityEngine.UI layout and canvas components (layout groups, LayoutElement, CanvasScaler, GraphicRaycaster): settings are kept, sizes summed from the children.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [System.Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }
}

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        public TextAnchor childAlignment;

        public RectOffset padding { get => m_Padding; set => m_Padding = value; }
        public virtual float preferredWidth => padding.horizontal + ChildSpan(0);
        public virtual float preferredHeight => padding.vertical + ChildSpan(1);

        /// <summary>The children's extent along the axis: summed along the group's own axis, the largest across it.</summary>
        protected virtual float ChildSpan(int axis)
        {
            float span = 0;
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf && child is RectTransform rect) span = Mathf.Max(span, rect.sizeDelta[axis]);
            return span;
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
        public bool childForceExpandWidth = true, childForceExpandHeight = true;
        public bool childControlWidth = true, childControlHeight = true;
        public bool childScaleWidth, childScaleHeight;
        public bool reverseArrangement;

        protected abstract int Axis { get; }

        protected override float ChildSpan(int axis)
        {
            if (axis != Axis) return base.ChildSpan(axis);
            float span = 0;
            int count = 0;
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf && child is RectTransform rect) { span += rect.sizeDelta[axis]; count++; }
            return span + spacing * Mathf.Max(0, count - 1);
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { protected override int Axis => 0; }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { protected override int Axis => 1; }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        public Corner startCorner;
        public Axis startAxis;
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
        public Constraint constraint;
        public int constraintCount = 2;
    }

    public class LayoutElement : UIBehaviour
    {
        public bool ignoreLayout;
        public float minWidth = -1, minHeight = -1, preferredWidth = -1, preferredHeight = -1, flexibleWidth = -1, flexibleHeight = -1;
        public int layoutPriority = 1;
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit, verticalFit;
    }

    public class AspectRatioFitter : UIBehaviour
    {
        public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth, FitInParent, EnvelopeParent }
        public AspectMode aspectMode;
        public float aspectRatio = 1f;
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }

        public ScaleMode uiScaleMode;
        public ScreenMatchMode screenMatchMode;
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
        public float scaleFactor = 1f;
        public float referencePixelsPerUnit = 100f;
    }

    public class GraphicRaycaster : BaseRaycaster
    {
        public bool ignoreReversedGraphics = true;
    }
}

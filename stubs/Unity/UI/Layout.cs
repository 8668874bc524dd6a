// Stand-in for UnityEngine.UI layout and canvas components (layout groups, LayoutElement, CanvasScaler, GraphicRaycaster): settings are kept, preferred sizes summed from the children.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [System.Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }
}

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
        public TextAnchor childAlignment;

        /// <summary>
        /// Sizes here come from each active child's sizeDelta, with no layout pass and no
        /// LayoutElement. Unity reads the children's preferred sizes instead. A grid also gets the
        /// base span here, not its cells.
        /// </summary>
        public virtual float preferredWidth => padding.horizontal + ChildSpan(0);
        public virtual float preferredHeight => padding.vertical + ChildSpan(1);

        /// <summary>The active children's extent along the axis (0 width, 1 height): the largest child by default.</summary>
        protected virtual float ChildSpan(int axis)
        {
            float span = 0;
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf && child is RectTransform rect) span = Mathf.Max(span, rect.sizeDelta[axis]);
            return span;
        }
    }

    /// <summary>Along its own axis the children's sizes add up, with the spacing between them.</summary>
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
        public bool childControlHeight = true;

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
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
        public int constraintCount = 2;
    }

    public class LayoutElement : UIBehaviour
    {
        public float minWidth = -1, minHeight = -1, preferredWidth = -1, preferredHeight = -1;
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }

        public ScreenMatchMode screenMatchMode;
        public Vector2 referenceResolution = new Vector2(800, 600);
    }

    public class GraphicRaycaster : BaseRaycaster { }
}

// Stand-in for UnityEngine.UI's selectables (Selectable and Navigation, Slider, ScrollRect): state, events and navigation, no drawing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct Navigation
    {
        [Flags]
        public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }

        public Mode mode;
        public Selectable selectOnUp, selectOnDown, selectOnLeft, selectOnRight;
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        static readonly List<Selectable> s_Selectables = new List<Selectable>();

        [SerializeField] Navigation m_Navigation = new Navigation { mode = Navigation.Mode.Automatic };
        [SerializeField] bool m_Interactable = true;

        public Navigation navigation { get => m_Navigation; set => m_Navigation = value; }
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }

        /// <summary>Interactable itself and not blocked by a CanvasGroup above it.</summary>
        public virtual bool IsInteractable()
        {
            for (var t = transform; t != null; t = t.parent)
                foreach (var group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.interactable) return false;
                    if (group.ignoreParentGroups) return m_Interactable;
                }
            return m_Interactable;
        }

        /// <summary>
        /// Only enabled selectables are in the list, so disabled ones are never found as
        /// neighbours.
        /// </summary>
        protected override void OnEnable() { base.OnEnable(); s_Selectables.Add(this); }
        protected override void OnDisable() { s_Selectables.Remove(this); base.OnDisable(); }

        /// <summary>The nearest enabled, interactable, navigable selectable whose position lies that way.</summary>
        Selectable FindSelectable(Vector3 dir)
        {
            Vector3 origin = transform.position;
            Selectable best = null;
            float bestScore = float.NegativeInfinity;
            foreach (var other in s_Selectables)
            {
                if (other == this || !other.IsInteractable() || other.navigation.mode == Navigation.Mode.None) continue;
                var offset = other.transform.position - origin;
                float along = Vector3.Dot(dir, offset);
                if (along <= 0) continue;
                float score = along / offset.sqrMagnitude;
                if (score > bestScore) { bestScore = score; best = other; }
            }
            return best;
        }

        Selectable FindNeighbour(Selectable explicitTarget, Vector3 dir, Navigation.Mode axis)
        {
            if (m_Navigation.mode == Navigation.Mode.Explicit) return explicitTarget;
            return (m_Navigation.mode & axis) != 0 ? FindSelectable(transform.rotation * dir) : null;
        }

        public virtual Selectable FindSelectableOnLeft() => FindNeighbour(m_Navigation.selectOnLeft, Vector3.left, Navigation.Mode.Horizontal);
        public virtual Selectable FindSelectableOnRight() => FindNeighbour(m_Navigation.selectOnRight, Vector3.right, Navigation.Mode.Horizontal);
        public virtual Selectable FindSelectableOnUp() => FindNeighbour(m_Navigation.selectOnUp, Vector3.up, Navigation.Mode.Vertical);
        public virtual Selectable FindSelectableOnDown() => FindNeighbour(m_Navigation.selectOnDown, Vector3.down, Navigation.Mode.Vertical);

        /// <summary>Moves the event system's selection to the neighbour in the pressed direction.</summary>
        public virtual void OnMove(AxisEventData eventData)
        {
            Selectable next = null;
            switch (eventData.moveDir)
            {
                case MoveDirection.Left: next = FindSelectableOnLeft(); break;
                case MoveDirection.Right: next = FindSelectableOnRight(); break;
                case MoveDirection.Up: next = FindSelectableOnUp(); break;
                case MoveDirection.Down: next = FindSelectableOnDown(); break;
            }
            if (next != null && next.IsActive()) EventSystem.current?.SetSelectedGameObject(next.gameObject);
        }

        /// <summary>
        /// In this stub any pointer button selects, while Unity reacts only to the left button.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (IsInteractable() && navigation.mode != Navigation.Mode.None) EventSystem.current?.SetSelectedGameObject(gameObject);
        }

        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
        [SerializeField] bool m_WholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value, true); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, true); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; Set(m_Value, true); } }
        public virtual float value { get => m_Value; set => Set(value, true); }

        public virtual void SetValueWithoutNotify(float input) => Set(input, false);

        /// <summary>Clamps into the range (rounded when whole numbers) and raises onValueChanged when it changed.</summary>
        protected virtual void Set(float input, bool sendCallback)
        {
            float v = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            if (sendCallback) onValueChanged.Invoke(v);
        }
    }

    public class ScrollRect : UIBehaviour
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content, viewport;
        public Vector2 velocity;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();

        [SerializeField] Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        /// <summary>
        /// The setter only stores the clamped value and raises the event at once; no content moves.
        /// Unity derives the position from the content's bounds in the viewport, moves the content,
        /// and raises onValueChanged later, in LateUpdate.
        /// </summary>
        public Vector2 normalizedPosition
        {
            get => m_NormalizedPosition;
            set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
        }

        public float verticalNormalizedPosition { get => m_NormalizedPosition.y; set => SetNormalizedPosition(value, 1); }

        /// <summary>Keeps the position for the axis (0 horizontal, 1 vertical) and raises onValueChanged when it changed.</summary>
        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            value = Mathf.Clamp01(value);
            if (m_NormalizedPosition[axis] == value) return;
            m_NormalizedPosition[axis] = value;
            onValueChanged.Invoke(m_NormalizedPosition);
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
    }
}

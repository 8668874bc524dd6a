// Stand-in for UnityEngine.UI's selectables (Selectable, Navigation, Button, Toggle, Slider, Scrollbar, ScrollRect): state, events and navigation, no drawing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct Navigation : IEquatable<Navigation>
    {
        [Flags]
        public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }

        public Mode mode;
        public bool wrapAround;
        public Selectable selectOnUp, selectOnDown, selectOnLeft, selectOnRight;

        public static Navigation defaultNavigation => new Navigation { mode = Mode.Automatic };

        public bool Equals(Navigation other) => mode == other.mode && selectOnUp == other.selectOnUp && selectOnDown == other.selectOnDown
            && selectOnLeft == other.selectOnLeft && selectOnRight == other.selectOnRight;
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor;
        public float colorMultiplier, fadeDuration;

        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f),
            selectedColor = new Color(0.96f, 0.96f, 0.96f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1f, fadeDuration = 0.1f
        };
    }

    public class Selectable : UIBehaviour, IMoveHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }

        protected static readonly List<Selectable> s_Selectables = new List<Selectable>();
        public static Selectable[] allSelectablesArray => s_Selectables.ToArray();

        [SerializeField] Navigation m_Navigation = Navigation.defaultNavigation;
        [SerializeField] bool m_Interactable = true;
        public Transition transition = Transition.ColorTint;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public Graphic targetGraphic;

        public Navigation navigation { get => m_Navigation; set => m_Navigation = value; }
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        protected bool isPointerInside { get; private set; }
        protected bool isPointerDown { get; private set; }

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

        protected override void OnEnable() { base.OnEnable(); s_Selectables.Add(this); }
        protected override void OnDisable() { s_Selectables.Remove(this); base.OnDisable(); }

        /// <summary>The explicit neighbour, or in the automatic modes the nearest interactable selectable that way.</summary>
        public Selectable FindSelectable(Vector3 dir)
        {
            dir = dir.normalized;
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
            if (next != null && next.IsActive())
            {
                eventData.selectedObject = next.gameObject;
                EventSystem.current?.SetSelectedGameObject(next.gameObject, eventData);
            }
        }

        public virtual void Select()
        {
            var system = EventSystem.current;
            if (system != null && !system.alreadySelecting) system.SetSelectedGameObject(gameObject);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (IsInteractable() && navigation.mode != Navigation.Mode.None) EventSystem.current?.SetSelectedGameObject(gameObject, eventData);
            isPointerDown = true;
        }

        public virtual void OnPointerUp(PointerEventData eventData) => isPointerDown = false;
        public virtual void OnPointerEnter(PointerEventData eventData) => isPointerInside = true;
        public virtual void OnPointerExit(PointerEventData eventData) => isPointerInside = false;
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        void Press()
        {
            if (IsActive() && IsInteractable()) onClick.Invoke();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) Press();
        }

        public virtual void OnSubmit(BaseEventData eventData) => Press();
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        internal readonly List<Toggle> toggles = new List<Toggle>();

        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (var other in toggles.ToArray())
                if (other != toggle) other.isOn = false;
        }

        public bool AnyTogglesOn() => toggles.Exists(t => t.isOn);
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        public Graphic graphic;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get => m_Group;
            set { m_Group?.toggles.Remove(this); m_Group = value; m_Group?.toggles.Add(this); }
        }

        public bool isOn { get => m_IsOn; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);

        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            if (!value && m_Group != null && !m_Group.allowSwitchOff && m_Group.toggles.Contains(this) && !m_Group.toggles.Exists(t => t != this && t.isOn)) return;
            m_IsOn = value;
            if (value) m_Group?.NotifyToggleOn(this);
            if (notify) onValueChanged.Invoke(m_IsOn);
        }

        protected override void OnEnable() { base.OnEnable(); if (m_Group != null && !m_Group.toggles.Contains(this)) m_Group.toggles.Add(this); }
        protected override void OnDisable() { m_Group?.toggles.Remove(this); base.OnDisable(); }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) isOn = !isOn;
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (IsActive() && IsInteractable()) isOn = !isOn;
        }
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
        public float normalizedValue
        {
            get => Mathf.Approximately(minValue, maxValue) ? 0 : Mathf.InverseLerp(minValue, maxValue, value);
            set => this.value = Mathf.Lerp(minValue, maxValue, value);
        }

        public virtual void SetValueWithoutNotify(float input) => Set(input, false);

        protected virtual void Set(float input, bool sendCallback)
        {
            float v = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            if (sendCallback) onValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }

        [SerializeField] float m_Value;
        public float size = 0.2f;
        public int numberOfSteps;
        public ScrollEvent onValueChanged = new ScrollEvent();

        public float value
        {
            get => m_Value;
            set { var v = Mathf.Clamp01(value); if (m_Value == v) return; m_Value = v; onValueChanged.Invoke(v); }
        }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true, vertical = true, inertia = true;
        public float scrollSensitivity = 1f;
        public Scrollbar horizontalScrollbar, verticalScrollbar;
        public Vector2 velocity;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();

        [SerializeField] Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        public Vector2 normalizedPosition
        {
            get => m_NormalizedPosition;
            set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
        }

        public float horizontalNormalizedPosition { get => m_NormalizedPosition.x; set => SetNormalizedPosition(value, 0); }
        public float verticalNormalizedPosition { get => m_NormalizedPosition.y; set => SetNormalizedPosition(value, 1); }

        /// <summary>Keeps the position for the axis (0 horizontal, 1 vertical), moves the scrollbar and raises onValueChanged.</summary>
        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            value = Mathf.Clamp01(value);
            if (m_NormalizedPosition[axis] == value) return;
            m_NormalizedPosition[axis] = value;
            var bar = axis == 0 ? horizontalScrollbar : verticalScrollbar;
            if (bar != null) bar.value = value;
            onValueChanged.Invoke(m_NormalizedPosition);
        }

        public void StopMovement() => velocity = Vector2.zero;

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnScroll(PointerEventData data) { }
    }
}

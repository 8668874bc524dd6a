// Stand-in for UnityEngine.EventSystems: the current EventSystem keeps the selection and tells the handlers; no input is read.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public enum MoveDirection { Left, Up, Right, Down, None }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { currentInputModule = null; this.eventSystem = eventSystem; }
        protected readonly EventSystem eventSystem;
        public BaseInputModule currentInputModule { get; }
        public bool used { get; private set; }
        public void Use() => used = true;
        public GameObject selectedObject
        {
            get => eventSystem?.currentSelectedGameObject;
            set => eventSystem?.SetSelectedGameObject(value, this);
        }
    }

    public class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 moveVector;
        public MoveDirection moveDir;
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public int pointerId = -1;
        public InputButton button;
        public Vector2 position, delta, pressPosition, scrollDelta;
        public GameObject pointerEnter, pointerPress, pointerDrag;
        public int clickCount;
        public bool dragging;
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public abstract class BaseInputModule : UIBehaviour { }

    public abstract class BaseRaycaster : UIBehaviour { }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();

        public static EventSystem current
        {
            get => systems.Count > 0 ? systems[0] : null;
            set { systems.Remove(value); systems.Insert(0, value); }
        }

        public GameObject firstSelectedGameObject;
        public bool sendNavigationEvents = true;
        public GameObject currentSelectedGameObject { get; private set; }
        public bool alreadySelecting { get; private set; }

        protected override void OnEnable() { base.OnEnable(); systems.Add(this); }
        protected override void OnDisable() { systems.Remove(this); base.OnDisable(); }

        protected override void Start()
        {
            if (currentSelectedGameObject == null && firstSelectedGameObject != null) SetSelectedGameObject(firstSelectedGameObject);
        }

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));

        /// <summary>Deselects the old object and selects the new one, telling their IDeselectHandler/ISelectHandler components.</summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (alreadySelecting || selected == currentSelectedGameObject) return;
            alreadySelecting = true;
            try
            {
                if (currentSelectedGameObject != null)
                    foreach (var handler in currentSelectedGameObject.GetComponents<IDeselectHandler>()) handler.OnDeselect(pointer);
                currentSelectedGameObject = selected;
                if (selected != null)
                    foreach (var handler in selected.GetComponents<ISelectHandler>()) handler.OnSelect(pointer);
            }
            finally { alreadySelecting = false; }
        }

        public bool IsPointerOverGameObject() => false;
        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}

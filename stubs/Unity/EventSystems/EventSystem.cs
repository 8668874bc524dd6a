// Stand-in for UnityEngine.EventSystems: the current EventSystem keeps the selected object; no input is read.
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

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
        public MoveDirection moveDir;
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public int pointerId = -1;
        public InputButton button;
        public GameObject pointerEnter;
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

    public abstract class BaseRaycaster : UIBehaviour { }

    /// <summary>The most recently enabled one is current.</summary>
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();

        public static EventSystem current => systems.Count > 0 ? systems[systems.Count - 1] : null;

        public GameObject currentSelectedGameObject { get; private set; }

        protected override void OnEnable() { base.OnEnable(); systems.Add(this); }
        protected override void OnDisable() { systems.Remove(this); base.OnDisable(); }

        /// <summary>
        /// Only stores the object; Unity's EventSystem also sends a deselect event to the old
        /// selection and a select event to the new one.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}

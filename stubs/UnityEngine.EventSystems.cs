// Stand-in for Unity 5's UnityEngine.EventSystems as the scripts use it: the EventTrigger that
// EventTriggerListener overrides, the event data it is handed, and UIBehaviour.IsActive. There is no
// EventSystem or raycasting of the UI: the host (UnityHost.cs) sends a tap's pointer down, up and click to
// the tapped object's EventTriggers itself. Drag, enter/exit and select events are never sent.
namespace UnityEngine.EventSystems
{
	public class BaseEventData { }
	public class PointerEventData : BaseEventData { }

	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventTrigger : MonoBehaviour
	{
		public virtual void OnPointerEnter(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
		public virtual void OnPointerClick(PointerEventData eventData) { }
		public virtual void OnDrag(PointerEventData eventData) { }
		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnEndDrag(PointerEventData eventData) { }
		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnUpdateSelected(BaseEventData eventData) { }
	}
}

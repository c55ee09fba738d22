// Stand-in for Unity's event system types (UnityEngine.EventSystems): UIBehaviour (the base of the UI components),
// PointerEventData, RaycastResult and the drag handler interfaces. The host sends pointer events itself: a tap
// through Selectable.Tap (UnityEngine.UI), a drag by calling a handler's methods.
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		protected virtual void OnDestroy()
		{
		}
	}

	public class PointerEventData
	{
		// In screen pixels, origin at the bottom left.
		public Vector2 position { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}

	public interface IInitializePotentialDragHandler
	{
		void OnInitializePotentialDrag(PointerEventData eventData);
	}

	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}

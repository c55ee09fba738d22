// Stand-in for Unity's UI components (UnityEngine.UI): Graphic, MaskableGraphic, IClippable, Image, Selectable,
// Button, CanvasScaler, GraphicRaycaster and RectMask2D. Nothing is drawn; the components keep what they are given.
// A tap from the host: selectable.Tap() sends OnPointerDown, then OnPointerUp, and a Button then calls its onClick
// listeners, only while it is interactable. A destroyed selectable takes no tap.
// GraphicRaycaster.Raycast finds the graphics under a screen position on its canvas, topmost first (see there).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public interface IClippable
	{
	}

	public class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;

		public RectTransform rectTransform {
			get { return (RectTransform) transform; }
		}
	}

	public class MaskableGraphic : Graphic, IClippable
	{
	}

	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Simple,
			Sliced,
			Tiled,
			Filled
		}

		public Sprite sprite { get; set; }

		public Type type { get; set; }
	}

	public class Selectable : UIBehaviour
	{
		public enum Transition
		{
			None
		}

		public bool interactable { get; set; } = true;

		public Transition transition { get; set; }

		public virtual void OnPointerDown(PointerEventData eventData)
		{
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
		}

		// The host's tap: pointer down, then pointer up.
		public virtual void Tap()
		{
			if (this == null) {
				return;
			}
			var eventData = new PointerEventData();
			OnPointerDown(eventData);
			OnPointerUp(eventData);
		}
	}

	public class Button : Selectable
	{
		public UnityEvent onClick { get; } = new UnityEvent();

		// Pointer down and up, then the click when the button is interactable.
		public override void Tap()
		{
			if (this == null) {
				return;
			}
			base.Tap();
			if (this != null && interactable) {
				onClick.Invoke();
			}
		}
	}

	public class CanvasScaler : UIBehaviour
	{
		public float referencePixelsPerUnit { get; set; }
	}

	public class GraphicRaycaster : UIBehaviour
	{
		// Adds every graphic below this canvas whose rect holds the position, the last drawn first. The canvas spans
		// the screen, a unit a pixel, its origin at the screen's center; a graphic's rect is its sizeDelta (times its
		// localScale) placed by its pivot at the sum of the localPositions up to the canvas.
		public virtual void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			var graphics = new List<Graphic>();
			Collect(transform, graphics);
			var x = eventData.position.x - Screen.width / 2f;
			var y = eventData.position.y - Screen.height / 2f;
			for (var i = graphics.Count - 1; i >= 0; i--) {
				var rect = graphics[i].rectTransform;
				var at = new Vector3(0, 0, 0);
				for (Transform t = rect; t != transform; t = t.parent) {
					at = at + t.localPosition;
				}
				var w = rect.sizeDelta.x * Math.Abs(rect.localScale.x);
				var h = rect.sizeDelta.y * Math.Abs(rect.localScale.y);
				var left = at.x - rect.pivot.x * w;
				var bottom = at.y - rect.pivot.y * h;
				if (x >= left && x <= left + w && y >= bottom && y <= bottom + h) {
					resultAppendList.Add(new RaycastResult { gameObject = graphics[i].gameObject });
				}
			}
		}

		static void Collect(Transform parent, List<Graphic> graphics)
		{
			for (var i = 0; i < parent.childCount; i++) {
				var child = parent.GetChild(i);
				var graphic = child.GetComponent<Graphic>();
				if (graphic != null) {
					graphics.Add(graphic);
				}
				Collect(child, graphics);
			}
		}
	}

	public class RectMask2D : UIBehaviour
	{
		readonly List<IClippable> _clippables = new List<IClippable>();

		public void AddClippable(IClippable clippable)
		{
			if (!_clippables.Contains(clippable)) {
				_clippables.Add(clippable);
			}
		}

		public void RemoveClippable(IClippable clippable)
		{
			_clippables.Remove(clippable);
		}
	}
}

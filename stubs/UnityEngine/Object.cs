// Stand-in for Unity's Object/GameObject/Component/Transform/RectTransform (UnityEngine): scene objects made with
// new GameObject(name) and AddComponent<T>. Destroy and DestroyImmediate both take the object out at once, with its
// components and its children; after that it compares equal to null. Every GameObject's transform is a
// RectTransform, so AddComponent<RectTransform> hands back that transform. A Transform keeps its children in
// sibling order, which is the draw order (later children are drawn over earlier ones); the host reads them with
// childCount and GetChild. Positions are plain offsets: a parent's rotation and scale do not carry to its children.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		// Live GameObjects and components, in the order they were made (FindObjectsOfType reads them).
		internal static readonly List<Object> Live = new List<Object>();

		internal bool destroyed;
		string _name;

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		public static void Destroy(Object obj)
		{
			if (obj != null) {
				obj.DestroyNow();
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			Destroy(obj);
		}

		// There are no scenes to unload here: every object already outlives a scene change.
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (var obj in Live) {
				if (obj is T t) {
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		internal virtual void DestroyNow()
		{
			destroyed = true;
			Live.Remove(this);
		}

		public static bool operator ==(Object a, Object b)
		{
			var aNull = ReferenceEquals(a, null) || a.destroyed;
			var bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object obj)
		{
			return obj != null;
		}
	}

	public sealed class GameObject : Object
	{
		readonly List<Component> _components = new List<Component>();
		readonly RectTransform _transform = new RectTransform();

		public GameObject(string name)
		{
			this.name = name;
			Live.Add(this);
			Attach(_transform);
		}

		public Transform transform {
			get { return _transform; }
		}

		// Awake runs here, as in Unity; Start waits for the next frame (see Frames).
		public T AddComponent<T>() where T : Component
		{
			if (typeof(Transform).IsAssignableFrom(typeof(T))) {
				return (T) (Component) _transform;
			}
			var component = (T) Activator.CreateInstance(typeof(T), true);
			Attach(component);
			if (component is MonoBehaviour behaviour) {
				Frames.Add(behaviour);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (var component in _components) {
				if (component is T t) {
					return t;
				}
			}
			return default(T);
		}

		void Attach(Component component)
		{
			component.gameObject = this;
			_components.Add(component);
			Live.Add(component);
		}

		internal void Detach(Component component)
		{
			_components.Remove(component);
		}

		internal override void DestroyNow()
		{
			if (destroyed) {
				return;
			}
			foreach (var child in _transform.Children.ToArray()) {
				child.gameObject.DestroyNow();
			}
			_transform.SetParent(null);
			foreach (var component in _components.ToArray()) {
				component.DestroyNow();
			}
			base.DestroyNow();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal override void DestroyNow()
		{
			if (destroyed) {
				return;
			}
			gameObject.Detach(this);
			base.DestroyNow();
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> Children = new List<Transform>();

		public Transform parent { get; private set; }

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Vector3 localEulerAngles { get; set; }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount {
			get { return Children.Count; }
		}

		public Transform GetChild(int index)
		{
			return Children[index];
		}

		// Puts this transform last among the new parent's children (null: no parent); localPosition is kept.
		public void SetParent(Transform newParent)
		{
			if (!ReferenceEquals(parent, null)) {
				parent.Children.Remove(this);
			}
			parent = newParent;
			if (!ReferenceEquals(newParent, null)) {
				newParent.Children.Add(this);
			}
		}

		public void SetSiblingIndex(int index)
		{
			if (ReferenceEquals(parent, null)) {
				return;
			}
			parent.Children.Remove(this);
			parent.Children.Insert(Math.Clamp(index, 0, parent.Children.Count), this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }

		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
	}
}

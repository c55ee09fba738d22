/*
 * Lazily builds one screen-sized root UI object on the first Add, configures the main camera for
 * orthographic rendering and attaches a camera-space Canvas with a filtering raycaster. Children
 * join through AddInternal. UpdateZ keeps _zList sorted by ascending z and mirrors that order in
 * each RectTransform's sibling index, so later siblings, with higher z, draw on top. ResetInstance
 * drops the static reference, so the next Add constructs a new root.
 */
using System;
using System.Collections.Generic;
using ui.q.helpers;
using ui.q.types;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using utils.lang;
using Object = UnityEngine.Object;

namespace ui.x {
	public sealed class UiRoot : XObj {
		private static UiRoot _instance;

		private readonly Camera _camera;
		private readonly List<Pair<RectTransform, int>> _zList = new List<Pair<RectTransform, int>>();

		/// <summary>
		/// Throws if Camera.main is null. Otherwise orthographicSize is half the screen height
		/// (1080 &gt;&gt; 1 = 540), so one world unit spans one pixel.
		/// </summary>
		private UiRoot() : base(true, U.FromReal(Screen.width), U.FromReal(Screen.height), 0, 0, 0, 0, Layout.Block,
			Anchor.Middle, 0, 0, 1, 1, 0, 1, 0, Anchor.Middle, "[Root]", null) {
			_camera = Camera.main;

			if (_camera == null) {
				throw new InvalidOperationException("No main camera found; Make sure there is one camera with tag 'Main Camera'");
			}

			_camera.clearFlags = CameraClearFlags.SolidColor;
			_camera.backgroundColor = new Color32(0, 15, 42, 255);
			_camera.orthographic = true;
			_camera.orthographicSize = Screen.height >> 1;
			_camera.transform.position = new Vector3(0, 0, -1000);

			Root.Set(this);

			Show = true;
			RealZ = 0;

			// Width and height layouters start from the screen-size values given to base. X and Y
			// are then chained to them through SetThisParent.
			RealW = new ALayouter<double>(CalcWidth);
			RealW.Set(Width);
			RealH = new ALayouter<double>(CalcHeight);
			RealH.Set(Height);

			RealX = new ALayouter<double>(CalcX);
			RealX.SetThisParent(RealW);
			RealY = new ALayouter<double>(CalcY);
			RealY.SetThisParent(RealH);

			RealOpacity = 1;

			WorldMx = AVar<Mx>.New(Mx.Identity);

			// MakeComponents reads _camera, so it must run after the camera is assigned above.
			MakeComponents(new GameObject("[Canvas]"));
		}

		/// <summary>
		/// The first call constructs the root and can throw when no main camera exists. Later calls
		/// reuse the same instance.
		/// </summary>
		public static void Add(XObj child) {
			if (_instance == null) {
				_instance = new UiRoot();
			}

			_instance.AddInternal(child);
		}

		/// <summary>
		/// Clears only the static field and does not touch the Canvas GameObject already created.
		/// </summary>
		public static void ResetInstance() {
			_instance = null;
		}

		/// <summary>
		/// Operation 0 inserts, 1 moves an existing entry to a new z, and 2 removes it; any other
		/// value does nothing. The insert index is the count of entries with strictly smaller z, so
		/// ties go before existing equals. For example, inserting 3 into [1,3,3] lands at index 1.
		/// </summary>
		public void UpdateZ(RectTransform rt, int operation, int value) {
			if (operation == 0) {
				int index = 0;
				for (int i = 0; i < _zList.Count; i++) {
					if (_zList[i].Second < value) index++;
				}

				_zList.Insert(index, new Pair<RectTransform, int>(rt, value));
				rt.SetParent(Transform);
				rt.SetSiblingIndex(index);
			} else if (operation == 1) {
				int index = _zList.FindIndex(p => p.First == rt);

				if (index < 0) {
					throw new InvalidOperationException("Rect transform not found!");
				}

				// The entry is updated, removed and reinserted by the same counting rule. Its
				// parent stays unchanged, and only the sibling index moves.
				var e = _zList[index];
				e.Second = value;
				_zList.RemoveAt(index);

				int newIndex = 0;
				for (int i = 0; i < _zList.Count; i++) {
					if (_zList[i].Second < value) newIndex++;
				}

				_zList.Insert(newIndex, e);
				rt.SetSiblingIndex(newIndex);
			} else if (operation == 2) {
				// Removing an unregistered transform throws. A found one is dropped from the list
				// and detached to the scene root.
				int index = _zList.FindIndex(p => p.First == rt);

				if (index < 0) {
					throw new InvalidOperationException("Rect transform not found!");
				}

				_zList.RemoveAt(index);
				rt.SetParent(null);
			}
		}

		protected override bool NeedUnityObject() {
			return true;
		}

		protected override void MakeComponents(GameObject gameObject) {
			Transform = gameObject.AddComponent<RectTransform>();

			var canvas = gameObject.AddComponent<Canvas>();
			// Binds the canvas to the camera configured in the constructor, 50 units in front of
			// it.
			canvas.renderMode = RenderMode.ScreenSpaceCamera;
			canvas.worldCamera = _camera;
			canvas.planeDistance = 50;
			canvas.sortingOrder = 2;

			var canvasScaler = gameObject.AddComponent<CanvasScaler>();
			canvasScaler.referencePixelsPerUnit = 1;

			gameObject.AddComponent<SRayCaster>();
		}

		/// <summary>
		/// Walks the results backwards so RemoveAt never shifts entries not yet visited. A hit
		/// survives only if its GameObject has a Button or an XScroll.MouseHandler, so other
		/// graphics get no pointer events from this canvas.
		/// </summary>
		private class SRayCaster : GraphicRaycaster {
			public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) {
				base.Raycast(eventData, resultAppendList);
				for (int i = resultAppendList.Count - 1; i >= 0; i--) {
					if (resultAppendList[i].gameObject.GetComponent<Button>() == null) {
						if (resultAppendList[i].gameObject.GetComponent<XScroll.MouseHandler>() == null) {
							resultAppendList.RemoveAt(i);
						}
					}
				}
			}
		}
	}
}

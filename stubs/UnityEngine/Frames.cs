// Stand-in for Unity's own frame loop, Time and Input (UnityEngine).
// Frames.Run() is the one frame function: the host calls it once a frame, as Unity's loop would. A frame:
// Time moves on; the callbacks the stand-ins put off to the next frame run (the store's answers); Start is called
// on the behaviours added since the last frame; Update on every live behaviour; then every running coroutine
// steps once (one started during this frame waits for the next). An exception thrown by any of these is written
// to the console and the frame goes on, as in Unity (a coroutine that threw stops).
// Time.time is the real time in seconds at the start of the frame; Time.realtimeSinceStartup is the real time now.
// Input is set by the host: Input.SetKey(name, down) holds or lets go a key ("up", "down", "left", "right"...);
// Input.SetMouse(position, down) moves the pointer (screen pixels, origin at the bottom left) and presses or
// releases the button. GetMouseButtonDown is true in the first frame that sees the button down.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Frames
	{
		internal static readonly List<MonoBehaviour> Starting = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> Running = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly List<Action> Later = new List<Action>();
		internal static int Frame;

		public static void Run()
		{
			Frame++;
			Time.NextFrame();

			var later = Later.ToArray();
			Later.Clear();
			foreach (var action in later) {
				Call(action);
			}

			var starting = Starting.ToArray();
			Starting.Clear();
			foreach (var behaviour in starting) {
				if (behaviour != null) {
					if (behaviour.update != null) {
						Running.Add(behaviour);
					}
					Call(behaviour.start);
				}
			}

			Running.RemoveAll(b => b == null);
			foreach (var behaviour in Running.ToArray()) {
				if (behaviour != null) {
					Call(behaviour.update);
				}
			}

			foreach (var coroutine in Coroutines.ToArray()) {
				if (coroutine.owner == null) {
					coroutine.done = true;
				} else if (!coroutine.done && coroutine.startFrame != Frame) {
					Step(coroutine);
				}
			}
			Coroutines.RemoveAll(c => c.done);

			Input.EndFrame();
		}

		internal static void Add(MonoBehaviour behaviour)
		{
			behaviour.start = Message(behaviour, "Start");
			behaviour.update = Message(behaviour, "Update");
			Starting.Add(behaviour);
			Call(Message(behaviour, "Awake"));
		}

		// The parameterless method of that name declared on the behaviour's class or a base class below MonoBehaviour.
		internal static Action Message(MonoBehaviour behaviour, string name)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				var method = type.GetMethod(name, flags, null, Type.EmptyTypes, null);
				if (method != null && method.ReturnType == typeof(void)) {
					return (Action) Delegate.CreateDelegate(typeof(Action), behaviour, method);
				}
			}
			return null;
		}

		internal static void Call(Action action)
		{
			if (action == null) {
				return;
			}
			try {
				action();
			} catch (Exception e) {
				Debug.LogError(e);
			}
		}

		internal static void Step(Coroutine coroutine)
		{
			try {
				coroutine.Step();
			} catch (Exception e) {
				coroutine.done = true;
				Debug.LogError(e);
			}
		}
	}

	public static class Time
	{
		static readonly System.Diagnostics.Stopwatch Clock = System.Diagnostics.Stopwatch.StartNew();

		public static float time { get; private set; }

		public static float realtimeSinceStartup {
			get { return (float) Clock.Elapsed.TotalSeconds; }
		}

		internal static void NextFrame()
		{
			time = realtimeSinceStartup;
		}
	}

	public static class Input
	{
		static readonly HashSet<string> Keys = new HashSet<string>();
		static bool _mouseDown;
		static bool _mouseDownBefore;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetKey(string name)
		{
			return Keys.Contains(name);
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && _mouseDown;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && _mouseDown && !_mouseDownBefore;
		}

		public static void SetKey(string name, bool down)
		{
			if (down) {
				Keys.Add(name);
			} else {
				Keys.Remove(name);
			}
		}

		public static void SetMouse(Vector2 position, bool down)
		{
			mousePosition = position;
			_mouseDown = down;
		}

		internal static void EndFrame()
		{
			_mouseDownBefore = _mouseDown;
		}
	}
}

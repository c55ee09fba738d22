// Stand-in for Unity's Camera and Canvas (UnityEngine). Camera.main is the first live camera; when there is none,
// one is made on a "Main Camera" object, as every Unity scene starts with one. ScreenToWorldPoint maps as an
// orthographic camera does: the screen's center is the camera's position, a pixel is 2 * orthographicSize / height.
namespace UnityEngine
{
	public enum CameraClearFlags
	{
		SolidColor
	}

	public enum RenderMode
	{
		ScreenSpaceCamera
	}

	public sealed class Camera : Component
	{
		static Camera _main;

		public static Camera main {
			get {
				if (_main == null) {
					var cameras = FindObjectsOfType<Camera>();
					_main = cameras.Length > 0 ? cameras[0] : new GameObject("Main Camera").AddComponent<Camera>();
				}
				return _main;
			}
		}

		public CameraClearFlags clearFlags { get; set; }

		public Color backgroundColor { get; set; }

		public bool orthographic { get; set; }

		public float orthographicSize { get; set; } = 5;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var unit = 2 * orthographicSize / Screen.height;
			var at = transform.position;
			return new Vector3(at.x + (position.x - Screen.width / 2f) * unit, at.y + (position.y - Screen.height / 2f) * unit, at.z + position.z);
		}
	}

	public sealed class Canvas : Component
	{
		public RenderMode renderMode { get; set; }

		public Camera worldCamera { get; set; }

		public float planeDistance { get; set; }

		public int sortingOrder { get; set; }
	}
}

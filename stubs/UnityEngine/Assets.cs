// Stand-in for Unity's assets and Resources (UnityEngine): Texture, Texture2D, Sprite, TextAsset, Material and
// Resources.Load. Nothing is drawn: a texture knows its size, a sprite its rect, pivot, border and texture.
// Resources.Root is the game's Resources folder (settable; default: "Resources" under AppContext.BaseDirectory).
// Resources.Load<T>(path) takes the path without extension, as Unity does: a TextAsset is read from a
// .txt/.json/.bytes file, a Texture2D from a .png; any other asset (a font, a material) is found by its file name
// alone. No such file: null.
using System;
using System.IO;

namespace UnityEngine
{
	public enum TextureWrapMode
	{
		Clamp
	}

	public enum SpriteMeshType
	{
		Tight
	}

	public class Texture : Object
	{
		public int width { get; protected set; }

		public int height { get; protected set; }

		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// Takes the width and height from the PNG's IHDR chunk; false (size unchanged) when the data is no PNG.
		public bool LoadImage(byte[] data)
		{
			byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
			if (data == null || data.Length < 24) {
				return false;
			}
			for (var i = 0; i < signature.Length; i++) {
				if (data[i] != signature[i]) {
					return false;
				}
			}
			width = BigEndian(data, 16);
			height = BigEndian(data, 20);
			return true;
		}

		static int BigEndian(byte[] data, int at)
		{
			return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public Rect rect { get; private set; }

		// In pixels from the rect's bottom left corner (Create takes it as a fraction of the rect).
		public Vector2 pivot { get; private set; }

		public Vector4 border { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
		{
			return new Sprite {
				texture = texture,
				rect = rect,
				pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
				border = border
			};
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	// The stand-in draws nothing, so a material only takes its settings.
	public class Material : Object
	{
		public void SetColor(int nameId, Color value)
		{
		}

		public void SetFloat(int nameId, float value)
		{
		}

		public void EnableKeyword(string keyword)
		{
		}
	}

	public static class Resources
	{
		public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static T Load<T>(string path) where T : Object
		{
			var folder = Path.GetDirectoryName(Path.Combine(Root, path));
			var name = Path.GetFileName(path);
			if (!Directory.Exists(folder)) {
				return null;
			}
			foreach (var file in Directory.GetFiles(folder)) {
				if (Path.GetFileNameWithoutExtension(file) != name) {
					continue;
				}
				var asset = Read(typeof(T), file);
				if (asset != null) {
					asset.name = name;
					return (T) asset;
				}
			}
			return null;
		}

		static Object Read(Type type, string file)
		{
			var extension = Path.GetExtension(file).ToLowerInvariant();
			if (type == typeof(TextAsset)) {
				var text = extension == ".txt" || extension == ".json" || extension == ".bytes";
				return text ? new TextAsset(File.ReadAllText(file)) : null;
			}
			if (type == typeof(Texture2D)) {
				if (extension != ".png") {
					return null;
				}
				var texture = new Texture2D(2, 2);
				texture.LoadImage(File.ReadAllBytes(file));
				return texture;
			}
			return (Object) Activator.CreateInstance(type, true);
		}
	}
}

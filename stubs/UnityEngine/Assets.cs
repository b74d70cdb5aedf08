// Stand-in for the Unity engine's assets and their loading (Sprite, Texture, Texture2D, TextAsset,
// Resources): text files come from Resources/ beside the build, prefabs from the host's builders,
// and any sprite or texture is a blank placeholder named after its path (no art is shipped).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public sealed class Texture2D : Texture
	{
		private Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			return block;
		}

		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }

		/// <summary>
		/// Apply does nothing here, while in Unity it uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, name = texture.name };
		}
	}

	public sealed class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>Paths are relative to Resources/, without extension, and case-insensitive.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		private static Dictionary<string, string> files;

		public static Object Load(string path) { return Load(path, null); }

		public static Object Load(string path, Type type)
		{
			string key = path.ToLowerInvariant();
			if (type == null || type == typeof(GameObject))
			{
				GameObject prefab = Engine.Prefab(key);
				if (prefab != null || type != null) return prefab;
			}
			string cacheKey = key + "|" + (type == typeof(Sprite) ? "sprite" : type == typeof(TextAsset) ? "text" : "");
			if (loaded.TryGetValue(cacheKey, out Object asset)) return asset;
			if (type == null || type == typeof(TextAsset))
			{
				string file = File(key);
				if (file != null) return loaded[cacheKey] = new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = System.IO.File.ReadAllText(file) };
				if (type != null) return null;
			}
			Texture2D texture = new Texture2D(4, 4) { name = path };
			asset = type == typeof(Sprite) ? Sprite.Create(texture, new Rect(0, 0, 4, 4), new Vector2(0, 0), 100) : (Object)texture;
			return loaded[cacheKey] = asset;
		}

		private static string File(string key)
		{
			if (files == null)
			{
				files = new Dictionary<string, string>();
				string root = Path.Combine(AppContext.BaseDirectory, "Resources");
				if (Directory.Exists(root))
					foreach (string file in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories))
					{
						string relative = Path.GetRelativePath(root, file).Replace('\\', '/');
						files[Path.ChangeExtension(relative, null).ToLowerInvariant()] = file;
					}
			}
			return files.TryGetValue(key, out string found) ? found : null;
		}
	}
}

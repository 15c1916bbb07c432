// Stand-in for the Unity engine (host program): Resources.Load over the host's registered assets
// and the .json/.txt files of the output's Resources/ folder, and the asset types the scripts use
// (TextAsset, Sprite, Texture, Shader, Material, AudioClip) as plain holders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class Resources
	{
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load<Object>(path);
		}

		public static T Load<T>(string path) where T : Object
		{
			Object asset;
			if (registered.TryGetValue(path, out asset) && asset && asset is T)
			{
				return (T)asset;
			}
			if (typeof(T).IsAssignableFrom(typeof(TextAsset)))
			{
				foreach (string extension in new[] { ".json", ".txt" })
				{
					string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
					if (File.Exists(file))
					{
						TextAsset text = new TextAsset(File.ReadAllText(file));
						text.name = Path.GetFileName(path);
						return (T)(Object)text;
					}
				}
			}
			return null;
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

	public class Sprite : Object
	{
	}

	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		Shader()
		{
		}

		public static Shader Find(string name)
		{
			Shader shader;
			if (!shaders.TryGetValue(name, out shader))
			{
				shader = new Shader();
				shader.name = name;
				shaders[name] = shader;
			}
			return shader;
		}
	}

	public class Material : Object
	{
		public Shader shader { get; set; }
	}
}

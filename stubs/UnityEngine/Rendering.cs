// Stand-in for the Unity engine (host program): rendering, particle, audio and canvas components
// as plain holders of what the scripts set (nothing is drawn or played).
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;

		// Each renderer holds its own material instances (one to begin with).
		public Material[] materials { get; set; } = new Material[] { new Material() };

		internal override void Cloned()
		{
			if (materials == null)
			{
				return;
			}
			Material[] copies = new Material[materials.Length];
			for (int i = 0; i < copies.Length; i++)
			{
				copies[i] = ReferenceEquals(materials[i], null) ? null : (Material)materials[i].Copy();
			}
			materials = copies;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public sealed class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;

		public void Clear(bool withChildren)
		{
		}
	}

	public class AudioSource : Behaviour
	{
		bool playing;

		public AudioClip clip { get; set; }

		public float volume { get; set; } = 1f;

		public bool loop { get; set; }

		public bool isPlaying
		{
			get { return playing && clip != null; }
		}

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;

		public bool interactable { get; set; } = true;
	}

	public sealed class Canvas : Behaviour
	{
		public static void ForceUpdateCanvases()
		{
		}
	}
}

using UnityEngine;

/// <summary>
/// The ball's sounds, one AudioSource each; a clip missing from Resources plays silently.
/// </summary>
public class BallSounds : MonoBehaviour
{
	public enum SoundType
	{
		Floor,
		Roll,
		Pin,
		Gutter
	}

	private AudioSource[] sources;

	/// <summary>
	/// Takes the clips' Resources paths in SoundType order.
	/// </summary>
	public void LoadSounds(string floorSound, string rollSound, string pinSound, string gutterSound)
	{
		string[] paths = { floorSound, rollSound, pinSound, gutterSound };
		sources = new AudioSource[paths.Length];
		for (int i = 0; i < paths.Length; i++)
		{
			sources[i] = gameObject.AddComponent<AudioSource>();
			sources[i].clip = Resources.Load<AudioClip>(paths[i]);
		}
		// Rolling lasts until the ball stops it.
		sources[(int)SoundType.Roll].loop = true;
	}

	public void Play(SoundType type, float volume)
	{
		sources[(int)type].volume = volume;
		sources[(int)type].Play();
	}

	public void Stop(SoundType type)
	{
		sources[(int)type].Stop();
	}
}

using UnityEngine;

/// <summary>
/// Plays the interface sounds from Resources/Sounds/UI, named after ESound. A missing clip plays
/// nothing.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
	public enum ESound
	{
		ButtonTap,
		Swipe
	}

	private AudioSource source;

	private void Awake()
	{
		source = gameObject.AddComponent<AudioSource>();
	}

	public void PlaySound(ESound sound, float volume = 1f)
	{
		AudioClip clip = Resources.Load<AudioClip>("Sounds/UI/" + sound);
		if (clip != null)
		{
			source.clip = clip;
			source.volume = volume;
			source.Play();
		}
	}
}

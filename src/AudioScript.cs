using UnityEngine;

/// <summary>
/// Plays the scene's sounds through the AudioSource on its own object (HudCamera). Nothing plays
/// while StaticVariables.soundsEnabled is false.
/// </summary>
public class AudioScript : MonoBehaviour {

	public AudioClip BackgroundMusic;
	public AudioClip ButtonClickSound;
	public AudioClip[] EffectSounds;

	/// <summary>
	/// -1 starts the looping background music, -2 stops it, and 0 or more plays that effect once.
	/// </summary>
	public void playMusic(int index)
	{
		AudioSource audio = GetComponent<AudioSource>();
		if (index == -2)
		{
			audio.Stop();
		}
		else if (StaticVariables.soundsEnabled && index == -1)
		{
			audio.clip = BackgroundMusic;
			audio.loop = true;
			audio.Play();
		}
		else if (StaticVariables.soundsEnabled && index >= 0)
		{
			audio.PlayOneShot(EffectSounds[index]);
		}
	}

	public void playButtonClickSound()
	{
		if (StaticVariables.soundsEnabled)
		{
			GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
		}
	}
}

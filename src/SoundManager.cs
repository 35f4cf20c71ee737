using UnityEngine;

/// <summary>
/// Plays the music, the looping sounds and the one-shot sounds, each while it is switched on.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;
	public AudioSource BGM, loop, oneshot;
	public AudioClip button_Click, bell, candy, clock, conveyorBelt, currency2, footstep, gamePlayBGM, goodjob,
		icecream, mainMenuBGM, poof, shimmer, trumpet;
	public bool sound = true, music = true;

	void Awake()
	{
		Instance = this;
	}

	public void Play_OneShot(AudioClip clip)
	{
		if (sound)
		{
			oneshot.PlayOneShot(clip);
		}
	}

	public void Play_Loop(AudioClip clip)
	{
		if (sound)
		{
			loop.clip = clip;
			loop.Play();
		}
	}

	public void Play_BGM(AudioClip clip)
	{
		if (music)
		{
			BGM.clip = clip;
			BGM.Play();
		}
	}

	public void ToggleSound()
	{
		sound = !sound;
		loop.mute = !sound;
		oneshot.mute = !sound;
	}

	public void ToggleMusic()
	{
		music = !music;
		BGM.mute = !music;
	}
}

/*
 * Keeps the game's audio sources on one persistent object and offers play methods for music and
 * effects. Awake keeps the first instance, which survives scene loads and is reached through the
 * static field. PlayMusic stops all three songs before starting the chosen theme's song, while
 * MusicSystemEnable only mutes or unmutes them. Most effect methods return early when SoundEnabled
 * is false, and most array-backed effects play one randomly chosen element.
 */
using System;
using UnityEngine;

public class SoundFxManager : MonoBehaviour
{

	internal static SoundFxManager instance;

	public AudioSource[] BoomSound;
	public AudioSource[] NinjaSound;
	public AudioSource[] FallSound;
	public AudioSource[] ComboSound;
	public AudioSource[] RedySound;
	public AudioSource[] WinSound;
	public AudioSource[] YesSound;
	public AudioSource[] CoinsSound;
	public AudioSource[] SpecialHit;
	public AudioSource SwipeSound;
	public AudioSource WrongMoveSound;
	public AudioSource ElectricSound;
	public AudioSource BombSound;
	public AudioSource ShuffleSound;
	public AudioSource BomberSound;
	public AudioSource CruncherSound;
	public AudioSource CrunchSound;
	public AudioSource TimeEndSound;
	public AudioSource ButtonSound;
	public AudioSource FiestaSong;
	public AudioSource MainSong;
	public AudioSource MenuSong;
	public MusicTheme GameMusicTheme;
	public bool SoundEnabled = true;
	public bool MusicEnabled = true;

	// Singleton takes care of itself
	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
				DontDestroyOnLoad(gameObject);
		}
		else if (instance != null)
		{
			// A scene that carries its own copy loses it here, so the first instance's assigned
			// sources and current playback are kept.
			Destroy(gameObject);
		}
	}

	void Start()
	{
	}

	public void PlayMusic(MusicTheme theme)
	{
		// A repeated menu-theme request returns without restarting the song, so moving between
		// menu scenes keeps it playing; any other theme, even the current gameplay one, restarts
		// from the beginning.
		if(GameMusicTheme == theme && GameMusicTheme == MusicTheme.MenuTheme)
			return;
		
		FiestaSong.Stop();
		MainSong.Stop();
		MenuSong.Stop();
		
		GameMusicTheme = theme;
	switch (theme)
	{
	case MusicTheme.MenuTheme:
			MenuSong.Play();
		break;
	case MusicTheme.GameplayTheme:
			MainSong.Play();
		break;
	case MusicTheme.FiestaTheme:
			FiestaSong.Play();
		break;
	default:
		break;
	}
	}

	public void SoundSystemEnable(bool Enable)
	{
		SoundEnabled = Enable;
	}

	public void MusicSystemEnable(bool Enable)
	{
		// Muting leaves the songs playing silently, so re-enabling resumes at the current position
		// instead of restarting.
		if (Enable)
		{
			MenuSong.mute = false; 
			MainSong.mute = false;
			FiestaSong.mute = false;
		}
		else
		{
			MenuSong.mute = true; 
			MainSong.mute = true;
			FiestaSong.mute = true;
		}
		MusicEnabled = Enable;
	}

	bool playFallingSound;

	void CheckForFallingSound()
	{
	}

	internal void PlayLevelAdvanceSound()
	{

	}

	internal void PlayFallingSound()
	{
		playFallingSound = true;
	}

	internal void StopFallingSound()
	{
		playFallingSound = false;
	}

	internal void PlayLevelClearSound()
	{
	}

	internal void PlayLevelFailSound()
	{
	}


	public void PlayReady()
	{
		if (!SoundEnabled)
			return;
		// Integer Random.Range excludes its upper bound, so any index from 0 to Length - 1 can be
		// chosen.
		RedySound[UnityEngine.Random.Range(0, RedySound.GetLength(0))].Play();
	}

	public void PlayCombo()
	{
		if (!SoundEnabled)
			return;
		

		// Multiplier 2 plays element 0, 3 plays element 1, and any other value, such as 1 or 4,
		// plays element 2, so the array needs at least three entries.
		if (GameManager.instance.ComboMultiplier == 2)
		    ComboSound[0].Play();
		else if(GameManager.instance.ComboMultiplier == 3)
			ComboSound[1].Play();
		else
			ComboSound[2].Play();
	}

	public void PlayNinja()
	{
		if (!SoundEnabled)
			return;
		
		NinjaSound[UnityEngine.Random.Range(0, NinjaSound.GetLength(0))].Play();
	}

	public void PlayBoom()
	{
		if (!SoundEnabled)
			return;
		
		// With five sounds this picks one of indices 0 to 3, then index 4 always plays on top; the
		// array needs at least five entries.
		BoomSound[UnityEngine.Random.Range(0, BoomSound.GetLength(0)-1)].Play();
		BoomSound[4].Play();
	}

	public void PlayCrunch()
	{
		if (!SoundEnabled)
			return;
		CrunchSound.Play();
	}

	public void PlayCoin()
	{
		if (!SoundEnabled)
			return;
		CoinsSound[UnityEngine.Random.Range(0, CoinsSound.GetLength(0))].Play();
	}

	public void PlayWin()
	{
		if (!SoundEnabled)
			return;
		WinSound[UnityEngine.Random.Range(0, WinSound.GetLength(0))].Play();
	}

	public void PlayFiesta()
	{
		if (!SoundEnabled)
			return;
	
		// Only the gameplay song is stopped and GameMusicTheme is left unchanged, so the next
		// PlayMusic call still stops the fiesta song along with the others.
		MainSong.Stop();
		FiestaSong.Play();
	}

	public void PlayRandomise()
	{   
		if (!SoundEnabled)
			return;
		
		SwipeSound.Play();
	}

	public void PlaySpecialHit()
	{   
		if (!SoundEnabled)
			return;
		SpecialHit[UnityEngine.Random.Range(0, SpecialHit.GetLength(0))].Play();
	}
	public void PlaySwipe()
	{
		if (!SoundEnabled)
			return;
		SwipeSound.Play();
	}

	public void PlayElectric()
	{
		if (!SoundEnabled)
			return;
		// While the electric sound is still playing, repeated triggers are ignored instead of
		// restarting it.
		if(!instance.ElectricSound.isPlaying)
			ElectricSound.Play();
	}

	public void PlayWrongMove()
	{
		if (!SoundEnabled)
			return;
		WrongMoveSound.Play();
	}

	public void PlayButton()
	{
		if (!SoundEnabled)
			return;
		ButtonSound.Play();
	}

	public void PlayBomb()
	{
		if (!SoundEnabled)
			return;
		BombSound.Play();
	}

	public void PlayShuffle()
	{
		if (!SoundEnabled)
			return;
		ShuffleSound.Play();
	}

	public void PlayCuncher()
	{
		if (!SoundEnabled)
			return;
		CruncherSound.Play();
	}

	public void PlayBomber()
	{
		if (!SoundEnabled)
			return;
		BomberSound.Play();

	}

	public void PlayTimeEnd()
	{
		if (!SoundEnabled)
			return;
		TimeEndSound.Play();
	}

	
}

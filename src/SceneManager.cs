/*
 * Picks the music theme from the loaded scene index on start and maps Escape per scene: scenes 0
 * and 1 quit the app, scene 2 returns to scene 1.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour
{
	void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		LevelNr = Application.loadedLevel;
				
		// Gameplay levels are scene indices 3 to NumberOLevels + 2; with 10 levels, scene 12 is
		// the last level and scene 13 gets the menu theme.
		if (LevelNr > 2 && LevelNr - 2 <= GameControl.instance.NumberOLevels)
		{
			
			SoundFxManager.instance.PlayMusic(MusicTheme.GameplayTheme);
		}else
			if(LevelNr == 1 || LevelNr == 2){
				SoundFxManager.instance.PlayMusic(MusicTheme.MenuTheme);

		}else{
			SoundFxManager.instance.PlayMusic(MusicTheme.MenuTheme);
		}

		SoundFxManager.instance.transform.position = tk2dCamera.Instance.transform.position;
	}
	public int LevelNr;
	void Update()
	{
		if (LevelNr == 0)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{

				Application.Quit();
			}
		}
		else if (LevelNr == 1)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{

				Application.Quit();
			}
		}
		else if (LevelNr == 2)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Application.LoadLevel(1);
			}
		}
	}
}

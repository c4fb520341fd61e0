/*
 * Drives a multi-purpose tappable button whose behaviour is chosen by Type. SetType picks the
 * sprite, and Start syncs the sound and music toggle state with SoundFxManager. A tap plays a
 * click sound and a scale punch, then runs Clicked either at once or when the punch completes.
 * Clicked pauses or resumes, reloads or changes scenes, toggles sound or music, or opens the store
 * page. Navigation first clears any pause through ResumePause, so the next scene does not start
 * with time frozen.
 */
using System;
using UnityEngine;

public class UniversalButton : MonoBehaviour
{

    public GameObject spriteObject;
    public GameObject ButtonCrossSprite;
    /// <summary>
    /// Decides both the sprite, through SetType, and the action taken in Clicked.
    /// </summary>
    public ButtonType Type;
    /// <summary>
    /// When true, Clicked runs on the tap itself; otherwise it waits for the punch animation to
    /// finish.
    /// </summary>
    public bool InstantWork;

    /// <summary>
    /// Used only by the sound and music toggles; true means enabled, and the cross sprite is shown
    /// when false.
    /// </summary>
    public bool on = true;

    void Start()
    {
        // SetType must run first, so the sprite is set before the toggle state is read.
        SetType(Type);


        if (Type == ButtonType.SoundOnOff)
        {
            // Copies the saved setting so the cross sprite matches it from the first frame.
            on = SoundFxManager.instance.SoundEnabled;

            SwitchOnOff();

        }

        if (Type == ButtonType.MusicOnOff)
        {
            on = SoundFxManager.instance.MusicEnabled;

            SwitchOnOff();
        }

        spriteObject.transform.renderer.enabled = true;
    }

    public void HideButton()
    {
        spriteObject.transform.renderer.enabled = false;
    }

    public void ShowButton()
    {
        spriteObject.transform.renderer.enabled = true;
    }

    void Update()
    {

    }

    /// <summary>
    /// Types without a case, such as OtherGames, fall back to the home sprite.
    /// </summary>
    public void SetType(ButtonType type)
    {
        Type = type;


        switch (type)
        {
            case ButtonType.Pause:
                spriteObject.GetComponent<tk2dSprite>().SetSprite("PauseButton");
                break;
            case ButtonType.Reset:
                spriteObject.GetComponent<tk2dSprite>().SetSprite("ResetButton");
                break;
            case ButtonType.LevelMenu:
                spriteObject.GetComponent<tk2dSprite>().SetSprite("LevelsButton");
                break;
            case ButtonType.Home:
                spriteObject.GetComponent<tk2dSprite>().SetSprite("HomeButton");
                break;
            case ButtonType.NextLevel:
                spriteObject.GetComponent<tk2dSprite>().SetSprite("NextButton");
                break;
            case ButtonType.SoundOnOff:
                spriteObject.GetComponent<tk2dSprite>().SetSprite("sound_button");
                break;
            case ButtonType.MusicOnOff:
                spriteObject.GetComponent<tk2dSprite>().SetSprite("music_button");
                break;
            case ButtonType.OtherGamesSmall:
                spriteObject.GetComponent<tk2dSprite>().SetSprite("other_button");
                break;
            case ButtonType.LevelsSliderBack:
                spriteObject.GetComponent<tk2dSprite>().SetSprite("BackButton");
                break;
            default:
                spriteObject.GetComponent<tk2dSprite>().SetSprite("HomeButton");
                break;
        }


    }






    /// <summary>
    /// Each punch ignores time scale, so it still animates while the game is paused at timeScale 0.
    /// </summary>
    void OnMouseDown()
    {
        SoundFxManager.instance.PlayButton();
        if (InstantWork)
        {
            iTween.PunchScale(this.gameObject, iTween.Hash("x", 0.2, "y", 0.2, "z", 0.2,"ignoretimescale",true,  "time", 0.5));
            Clicked();
        }
        else
            iTween.PunchScale(this.gameObject, iTween.Hash("x", 0.2, "y", 0.2, "z", 0.2, "ignoretimescale",true, "oncomplete", "Clicked", "time", 0.5));
    }

    /// <summary>
    /// Pause toggles both the PauseMenu flag and Time.timeScale, and calls that menu's show or hide
    /// method.
    /// </summary>
    void Clicked()
    {
        if (Type == ButtonType.Pause)
        {
            if (!PauseMenu.instance.Paused)
            {
                PauseMenu.instance.Paused = true;
                Time.timeScale = 0;
                PauseMenu.instance.SetPause();
            }
            else
            {

                PauseMenu.instance.Paused = false;
                Time.timeScale = 1;
                PauseMenu.instance.SetResume();
            }
        }
        else if (Type == ButtonType.LevelMenu || Type == ButtonType.Home)
        {

            ResumePause();

            Application.LoadLevel("ChooseLevel");
        }

        else if (Type == ButtonType.Reset)
        {
            ResumePause();

            Application.LoadLevel(Application.loadedLevel);
        }
        else if (Type == ButtonType.NextLevel)
        {



            ResumePause();


            // Level slots start at scene index 2. For example, loadedLevel 5 maps to level index
            // 3. Once that index reaches NumberOLevels, the last level is done and the win screen
            // loads.
            if (Application.loadedLevel - 2 >= GameControl.instance.NumberOLevels)
            {
                Application.LoadLevel("WinStat");

            }
            else if (GameControl.instance.UnlockedLevels[Application.loadedLevel - 2] == 1)
            {
                //проверка есть ли заблокированный уровень
                bool isLocked = false;
                foreach (Vector2 v in GameControl.instance.CoinLockedLevels)
                    if (v.x - 1 == Application.loadedLevel - 2)
                    {
                        isLocked = true;
                    }

                if (!isLocked)
                    Application.LoadLevel(Application.loadedLevel + 1);
                else
                    if (GameControl.instance.PaidCoinLevels[Application.loadedLevel - 2] == 1)
                    {
                        Application.LoadLevel(Application.loadedLevel + 1);

                    }
                    else
                    {
                        // Flags the coin-locked level for the level chooser instead of entering
                        // it.
                        GameControl.instance.CoinLevelJustUnlocked = true; 
                        Application.LoadLevel("ChooseLevel");
                    }

            }

        }
        else if (Type == ButtonType.LevelsSliderBack)
        {

            LevelsInfoSlider.instance.InfoHide();

        }
        else if (Type == ButtonType.SoundOnOff)
        {
            if (on == true)
            {
                on = false;

                SoundFxManager.instance.SoundSystemEnable(false);
                SwitchOnOff();
            }
            else
            {
                on = true;
                SoundFxManager.instance.SoundSystemEnable(true);

                SwitchOnOff();
            }
        }
        else if (Type == ButtonType.MusicOnOff)
        {
            if (on == true)
            {
                on = false;
                SoundFxManager.instance.MusicSystemEnable(false);
                SwitchOnOff();
            }
            else
            {
                on = true;
                SoundFxManager.instance.MusicSystemEnable(true);
                SwitchOnOff();
            }
        }
        else if (Type == ButtonType.OtherGames || Type == ButtonType.OtherGamesSmall)
        {
            Application.OpenURL("market://details?id=com.example.othergames");
        }
    }


    /// <summary>
    /// A missing cross sprite is skipped, so buttons without one still work.
    /// </summary>
    void SwitchOnOff()
    {
        if (ButtonCrossSprite != null)
        {
            if (on == true)
            {
                ButtonCrossSprite.transform.renderer.enabled = false;
            }
            else
            {
                ButtonCrossSprite.transform.renderer.enabled = true;
            }
        }
    }


    /// <summary>
    /// Time.timeScale is global and persists across scene loads. This clears it along with the
    /// pause flag, but does not call SetResume.
    /// </summary>
    void ResumePause()
    {

        if (PauseMenu.instance != null && PauseMenu.instance.Paused)
        {
            PauseMenu.instance.Paused = false;
            Time.timeScale = 1;
        }

    }




}

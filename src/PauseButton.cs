/*
 * Toggles pause on each press: it flips PauseMenu's shared flag, sets time scale to 0 or 1 and
 * slides the menu in or out.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        if (!PauseMenu.instance.Paused)
        {
            PauseMenu.instance.Paused = true;
            Time.timeScale = 0;
            PauseMenu.instance.SetPause();
        }
        else {
            PauseMenu.instance.Paused = false;
            Time.timeScale = 1;
            PauseMenu.instance.SetResume();
            
        }
    }
}

/*
 * Holds the pause state and moves the menu between a paused and a resumed x position. Awake stores
 * the instance PauseButton reaches; both methods snap the gray backdrop to z 5 and tween the menu
 * object to z 6 over half a second.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

    public GameObject PauseMenuObject;
    public static PauseMenu instance;
    public bool Paused = false;
    public GameObject GrayBack;

    public int posedXPos = 0;
    public int resumedXPos = 10;
	
	// Use this for initialization
    void Awake() { 
        PauseMenu.instance = this;
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



    public void SetPause()
    {
        Vector3 pauseVector = new Vector3(posedXPos, 0, 5);
        Vector3 grayPauseVector = new Vector3(posedXPos, 0, 6);
        GrayBack.transform.position = pauseVector;
        // ignoretimescale keeps the tween moving while time scale is 0.
        iTween.MoveTo(PauseMenuObject, iTween.Hash("position", grayPauseVector, "time", 0.5, "ignoretimescale", true, "EaseType", "easeOutCubic"));
    }

    public void SetResume()
    {
        Vector3 pauseVector = new Vector3(resumedXPos, 0, 5);
        Vector3 grayPauseVector = new Vector3(resumedXPos, 0, 6);
        // During the tutorial the backdrop goes to the origin at z 0.5 instead of the resumed
        // position.
        if (GameRules.instance.isTutorialOn){
            GrayBack.transform.position = new Vector3(0, 0, 0.5f);
        }
        else{
            GrayBack.transform.position = pauseVector;
        }
        iTween.MoveTo(PauseMenuObject, iTween.Hash("position", grayPauseVector, "time", 0.5, "ignoretimescale", true, "EaseType", "easeOutCubic"));
    }
}

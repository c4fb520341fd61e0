/*
 * Shows the current combo on two tk2d sprites and copies the multiplier into GameManager.instance.
 * SetCombo picks a multiplier label or the hyper label, and SetMoves switches the main sprite to
 * the moves label.
 */
using UnityEngine;

public class ComboScript : MonoBehaviour {
    public GameObject ComboSpriteMultiplayer;
    public GameObject ComboSpriteMain;
    public int ComboMultiplier;
    public bool hyperCombo;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}


    public void SetCombo(int multiplier)
    {
        ComboMultiplier = multiplier;
        // The multiplier reaches the shared game manager before the switch, so hyper values are
        // stored too.
        GameManager.instance.ComboMultiplier = ComboMultiplier;
        // Visibility and hyperCombo are reset first so an earlier hyper or moves state does not
        // stick; only the default branch undoes them.
        ComboSpriteMultiplayer.GetComponent<tk2dSprite>().renderer.enabled = true;
        ComboSpriteMain.GetComponent<tk2dSprite>().SetSprite("combo");
        hyperCombo = false;
        switch (multiplier)
        {
            case 2:
                ComboSpriteMultiplayer.GetComponent<tk2dSprite>().SetSprite("x2");
                break;
            case 3:
                ComboSpriteMultiplayer.GetComponent<tk2dSprite>().SetSprite("x3");
                break;
            case 4:
                ComboSpriteMultiplayer.GetComponent<tk2dSprite>().SetSprite("x4");
                break;
            case 5:
                ComboSpriteMultiplayer.GetComponent<tk2dSprite>().SetSprite("x5");
                break;
            // Any value outside 2 to 5, for example 1 or 6, hides the multiplier and shows hyper.
            default:
                ComboSpriteMultiplayer.GetComponent<tk2dSprite>().renderer.enabled = false;
                ComboSpriteMain.GetComponent<tk2dSprite>().SetSprite("hyper");
                hyperCombo = true;
                break;
        }
    }

    public void SetMoves()
    {

        // Only the sprites change; ComboMultiplier and hyperCombo keep their last values.
        ComboSpriteMultiplayer.GetComponent<tk2dSprite>().renderer.enabled = false;
        ComboSpriteMain.GetComponent<tk2dSprite>().SetSprite("moves");
    }
}

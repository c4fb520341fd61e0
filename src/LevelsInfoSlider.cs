/*
 * Slides an info panel in from a hidden position, following the camera's x, to tell the player how
 * many coins a level costs or that a coin level has just been unlocked; other scripts reach it
 * through the static instance set in Awake.
 */
using UnityEngine;

public class LevelsInfoSlider : MonoBehaviour {

	public Vector3 ShowPosition;
	public Vector3 HidePosition;

	public static LevelsInfoSlider instance;
	public tk2dTextMesh Text1;
	public tk2dTextMesh Text2;
	public UniversalButton ButtonObject;
	
	public GameObject Camera;
	
	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		gameObject.transform.position = new Vector3(Camera.transform.position.x, HidePosition.y, HidePosition.z);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InfoShow(int coins)
	{
		iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(Camera.transform.position.x, ShowPosition.y, ShowPosition.z), "time",1, "EaseType", "easeOutCubic"));
		
		// The just-unlocked notice is shown once: it hides the button, slides out by itself after
		// four seconds, and clears the flag so later calls show the coin shortfall.
		if (GameControl.instance.CoinLevelJustUnlocked)
		{
			Text1.text = "You've unlocked coins paid level.\n You have enouth coins to Play it. \n Click it to use your coins to play it.";
			Text2.text = string.Empty;
			
			ButtonObject.HideButton();
			Invoke("InfoHide", 4);
			GameControl.instance.CoinLevelJustUnlocked = false;
		}
		else
		{
			Text1.text	= "To unlock level you have to  \n spend " + coins.ToString() + " coins.";
			Text2.text	= "You have only " + 
							(GameControl.instance.Coins)+ 
							" coins. \n Earn more in previous levels.";
		
			ButtonObject.ShowButton();
		}
	}
	
	public void InfoHide()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(Camera.transform.position.x, HidePosition.y, HidePosition.z), "time",1, "EaseType", "easeOutCubic"));		
	}
}

/*
 * Turns one button object into a back, social-link or more-games button: the chosen type picks its
 * sprite at start, and a click plays a sound, punches the scale and then acts on the type.
 */
using UnityEngine;

public class LevelUniversalButton : MonoBehaviour {

	
	public LevelButtonType Type;
	
	public GameObject spriteObject;
	
	// used for buttons that don't  inherited from UniversalButton
	public bool InstantWork;

	// Use this for initialization
	void Start () {
		SetType(Type);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetType(LevelButtonType type)
	{
		Type = type;
		
		switch (type) 
		{
			case LevelButtonType.Facebook :
				spriteObject.GetComponent<tk2dSprite>().SetSprite("facebook");
				break;
			
			case LevelButtonType.Back :
				spriteObject.GetComponent<tk2dSprite>().SetSprite("BackButton");
				break;
			
			case LevelButtonType.MoreGames :
				spriteObject.GetComponent<tk2dSprite>().SetSprite("gamesButton");
				break;
			
			// Any other type shows the back sprite, but Clicked does nothing for it.
			default :
				spriteObject.GetComponent<tk2dSprite>().SetSprite("BackButton");
				break;
		}
	}
	
	void OnMouseDown()
	{
		SoundFxManager.instance.PlayButton();
		
		// Instant buttons act at once while the punch still runs; others act only when iTween
		// calls Clicked as the punch completes. Ignoring the time scale keeps the punch running
		// while time is paused.
		if (InstantWork)
		{
			iTween.PunchScale(gameObject, iTween.Hash("x", 0.2, "y", 0.2, "z", 0.2, "ignoretimescale", true, "time", 0.5));
			Clicked();
		}
		else
		{
			iTween.PunchScale(gameObject, iTween.Hash("x", 0.2, "y", 0.2, "z", 0.2, "ignoretimescale", true, "oncomplete", "Clicked", "time", 0.5));
		}
	}
	
	void Clicked()
	{
		if (Type == LevelButtonType.Back)
		{
			Application.LoadLevel("Start");
		}
		else if (Type == LevelButtonType.Facebook)
		{
			Application.OpenURL("https://www.facebook.com/FurriesWorldMatch3");
		}
		else if (Type == LevelButtonType.MoreGames)
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Beltetra");
		}
	}
}

/*
 * Drives an info panel that slides in over a gray backdrop. As the start panel, it then slides out
 * and becomes the no-moves panel. Show moves it to the center with iTween, whose onComplete
 * callbacks chain MovedToCenter and then MovedOut by method name. MovedOut parks the panel and
 * backdrop off screen, destroys the collect items, switches to no-moves mode and advances the
 * tutorial if one exists. SetCollectedItemsNr must run before AddCollectItem, which fills that
 * array by index.
 */
using System;
using UnityEngine;

public class StartTargetObject : MonoBehaviour
{

	public GameObject GrayBack;
	public GameObject TitleLabel;
	public GameObject InfoLabel;
	public GameObject UniversalButtonPrefab;

	public GameObject[] CollectItems;

	public InfoType Type;

	void Start()
	{
        // Starting as the start panel is what makes Show play the ready sound and MovedToCenter
        // schedule the exit.
        Type = InfoType.Start;
	}

	public void SetCollectedItemsNr(int itemsNr)
	{
		CollectItems = new GameObject[itemsNr];
	}

	public void AddCollectItem(int itemNr,GameObject Item)
	{
		CollectItems[itemNr] = Item;
	}


	
	void Update()
	{
	}

	public void Show()
	{
		if(Type == InfoType.Start)
		  SoundFxManager.instance.PlayReady();

		Vector3 grayDest = new Vector3(0,0,5);
		GrayBack.transform.position = grayDest;
		Vector3 dest = new Vector3(0,0,6);
		iTween.MoveTo(gameObject, iTween.Hash("position", dest,"time", 1,"onComplete","MovedToCenter","EaseType","easeOutExpo"));
	}

	void MovedToCenter()
	{
		// In no-moves mode no exit is scheduled, so the panel stays centered with its buttons.
		if (Type == InfoType.Start)
		{
			Vector3 dest1 = new Vector3(0, -7, 6);

			iTween.MoveTo(gameObject, iTween.Hash("position", dest1, "time", 1, "onComplete", "MovedOut", "EaseType", "easeOutExpo", "delay", 0.5f));
		}

	}

	void MovedOut()
	{
		Vector3 grayDest = new Vector3(10,0,5);
		GrayBack.transform.position = grayDest;
		transform.position = new Vector3(0, 8, 6);
		foreach (var item in CollectItems)
		{
			Destroy(item);	
		}

		SetNoMevesInfo();
		if(TutorialScript.instance != null)
			TutorialScript.instance.ShowNext();
	}

	public void SetNoMevesInfo()
	{
		TitleLabel.GetComponent<tk2dSprite>().SetSprite("no_moves_label");
		InfoLabel.transform.renderer.enabled = true;
		Type = InfoType.NoMoves;
		// Each call adds two button children: reset at x 1.1 on the right and level menu at x -1.1
		// on the left.
		GameObject resetButton = (GameObject)Instantiate(UniversalButtonPrefab, transform.position, Quaternion.identity);
		GameObject levelMenuButton = (GameObject)Instantiate(UniversalButtonPrefab, transform.position, Quaternion.identity);
				
		resetButton.transform.parent = transform;
		levelMenuButton.transform.parent = transform;

        resetButton.transform.localPosition = new Vector3(1.1f,-0.6f, 1);
		levelMenuButton.transform.localPosition = new Vector3(-1.1f, -0.6f, 1);

		resetButton.GetComponent<UniversalButton>().SetType(ButtonType.Reset);
        levelMenuButton.GetComponent<UniversalButton>().SetType(ButtonType.LevelMenu);
	}

}

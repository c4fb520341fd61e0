using UnityEngine;

/// <summary>
/// Level menu: lays out one button per level in pages side by side and pages the camera by drag.
/// </summary>
public class SimpleLevelManager : MonoBehaviour {

	public static SimpleLevelManager instance;
	
	public GameObject LevelButtonPrefab;
	public GameObject CameraObject;
	public int PageSize = 6;
	public int Columns = 3;
	public float PageWidth = 9.6f;
	public Vector2 ButtonSpacing = new Vector2(2.5f, 2.2f);
	public Vector3 FirstButtonPosition = new Vector3(2.5f, 1.1f, 0);
	public float DragDistance = 100;
	
	public LevelManagerButton ClickedButton;
	public bool isMovingLevel = false;
	
	int page = 0;
	Vector3 pressPosition;
	
	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		GameControl gc = GameControl.instance;
		
		int actual = 0;
		for (int i = 0; i < gc.NumberOLevels; i++)
		{
			if (gc.UnlockedLevels[i] == 1)
			{
				actual = i;
			}
		}
		
		for (int i = 0; i < gc.NumberOLevels; i++)
		{
			// The camera is turned about y, so the next column and page lie toward world -x.
			int onPage = i % PageSize;
			Vector3 pos = new Vector3(FirstButtonPosition.x - (i / PageSize) * PageWidth - (onPage % Columns) * ButtonSpacing.x,
				FirstButtonPosition.y - (onPage / Columns) * ButtonSpacing.y, FirstButtonPosition.z);
			GameObject buttonObject = (GameObject)Instantiate(LevelButtonPrefab, pos, Quaternion.identity);
			buttonObject.name = "Level " + (i + 1);
			LevelManagerButton button = buttonObject.GetComponent<LevelManagerButton>();
			
			button.SetLevelNr(i + 1);
			button.locked = gc.UnlockedLevels[i] != 1 && !gc.AllLevelsEnable;
			foreach (Vector2 v in gc.CoinLockedLevels)
			{
				if ((int)v.x == i + 1)
				{
					button.CoinLevel = true;
					button.SetCoinsToUnlock((int)v.y);
				}
			}
			button.Paid = gc.PaidCoinLevels[i] == 1;
			button.ActualLevel = i == actual;
			
			// Stars show only on open levels; coin levels show their price until SetStars clears it.
			foreach (tk2dSprite star in button.Stars)
			{
				star.renderer.enabled = !button.locked && !button.CoinLevel;
			}
			buttonObject.transform.FindChild("CoinBlockerBg").renderer.enabled = button.CoinLevel;
			buttonObject.transform.FindChild("Coin_pt").renderer.enabled = button.CoinLevel;
			button.SetStars(gc.StarsLevels[i]);
		}
		
		gc.UpdateData();
		LevelMenuBarScript.instance.SetCoins(gc.Coins);
		LevelMenuBarScript.instance.SetStars(gc.Stars, gc.NumberOLevels * 3);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			pressPosition = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp(0))
		{
			float drag = Input.mousePosition.x - pressPosition.x;
			if (Mathf.Abs(drag) > DragDistance)
			{
				// A drag to the left brings the next page in from the right.
				MovePage(drag < 0 ? 1 : -1);
			}
			else if (ClickedButton != null && (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
			{
				ClickedButton.Click();
			}
			ClickedButton = null;
		}
	}
	
	void MovePage(int direction)
	{
		int pages = (GameControl.instance.NumberOLevels + PageSize - 1) / PageSize;
		if (isMovingLevel || page + direction < 0 || page + direction >= pages)
		{
			return;
		}
		page += direction;
		isMovingLevel = true;
		// CameraMove.Moved on the camera clears isMovingLevel when the move completes.
		iTween.MoveTo(CameraObject, iTween.Hash("position", new Vector3(-page * PageWidth, CameraObject.transform.position.y, CameraObject.transform.position.z), "time", 0.5, "EaseType", "easeOutCubic", "oncomplete", "Moved"));
	}
	
	public void PayCoins(int coins)
	{
		GameControl.instance.Coins -= coins;
		LevelMenuBarScript.instance.SetCoins(GameControl.instance.Coins);
	}
}

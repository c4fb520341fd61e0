/*
 * Sets up and runs one level. Awake builds the bar objects, and Start creates the collect-item
 * displays and shows the level goal after one second. SetMoves runs whenever the move count
 * changes: it detects the win, grants bonus moves, rates the level from the share of moves used,
 * and once moves run out it either saves progress through GameControl or shows the goal panel
 * again.
 */
using UnityEngine;

public class GameRules : MonoBehaviour 
{
	public FurrColor[] CollectItemColors = new FurrColor[3];
	public int[] ToCollect = new int[] {15,15,15};
	public bool isTutorial;
	public bool isTutorialOn;
	public GameObject collectItemObject;
	
	public GameObject UpBar;
	public GameObject DownBar;
	public GameObject startTargetShowObject;
	public GameObject CameraTk;
	
	public bool Win;
	
	
	
	public int MaxCoinsOnStage = 4;
	public int CoinsOnStage;
	
	public static GameRules instance;
	public GameObject[] ItemObjects;
	
	public int ActualMoves;
	public int AllMoves = 20;
	public float MovesProgress;
	
	public int[] Collected = new int[3];
	
	public bool tutorialMode;
	public Vector3[] collectPositions;	
	public Sash sashPrefab;
	public SWS.WaypointManager waypointManagerPrefab;
	public int stars = 3;
	
	private float[] ItemPositions3 = new float[] {2.08f,-0.15f,-2.35f};
	private float[] ItemPositions2 = new float[] {1.22f,-1.53f};
	private bool FirstSetMove = true;
	void OnGUI()
	{
	}
	
	void Awake()
	{
	 	instance = this;
		SWS.WaypointManager waypointManager = (SWS.WaypointManager) Instantiate(waypointManagerPrefab,Vector3.zero, Quaternion.identity);
		CruncherBar temCruncherBar = (CruncherBar) Instantiate(GamePrefabs.instance.cruncherPrefab, new Vector3(0,3.96f,3), Quaternion.identity);
		temCruncherBar.transform.parent = UpBar.transform;
		temCruncherBar.transform.localRotation = Quaternion.Euler(0,-180,0);
		
		waypointManager.name = "WaypointManager";
		waypointManager.transform.parent = DownBar.transform;
		Sash tempSash = (Sash ) Instantiate(sashPrefab, new Vector3(0,0,1.3f), Quaternion.identity);
		tempSash.name = "Sash";
		tempSash.transform.parent = DownBar.transform;
		
		UpBar.transform.FindChild("LevelLabel").GetComponent<tk2dTextMesh>().text = Application.loadedLevelName;
		// On mobile the bars sit at plus and minus half the screen height in world units, scaled
		// by native width over screen width. For example, height 1920, native width 640 and screen
		// width 1280 give 1920/100*0.5/2 = 4.8.
		float temWHRatio = ((float)CameraTk.GetComponent<tk2dCamera>().nativeResolutionWidth)/((float)Screen.width);
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			UpBar.transform.localPosition = new Vector3(0,Screen.currentResolution.height/100f*temWHRatio/2,UpBar.transform.localPosition.z);
			DownBar.transform.localPosition = new Vector3(0,-Screen.currentResolution.height/100f*temWHRatio/2,UpBar.transform.localPosition.z);
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// This runs before the loop below fills ItemObjects, so SetMoves uses FirstSetMove to keep
		// this call from counting as a win.
		SetMoves(AllMoves);
		
		ItemObjects = new GameObject[CollectItemColors.GetLength(0)];
		startTargetShowObject.GetComponent<StartTargetObject>().SetCollectedItemsNr(CollectItemColors.GetLength(0));
		for(int i = 0;i < CollectItemColors.GetLength(0);i++)
		{
			float ItemPosition=0;
			// One color uses the centre slot, two colors use the two-slot layout, and three use
			// one slot each. Any larger count stacks every item on the centre slot. ToCollect
			// needs one entry per color.
			switch(CollectItemColors.GetLength(0))
			{
				case 1:
					ItemPosition = ItemPositions3[1];
				break;
				case 2:
					ItemPosition = ItemPositions2[i];
					break;
				case 3:
					ItemPosition = ItemPositions3[i];
					break;
				default:
					ItemPosition = ItemPositions3[1];
					break;
			
			}
			Vector3 pos = new Vector3(ItemPosition,-1.5f,1);
			// Each color gets two items. The top-bar item tracks progress through SetToCollect and
			// goes into ItemObjects, while the copy in the goal panel only displays the target
			// count.
			GameObject tempObj = (GameObject) Instantiate(collectItemObject, pos, Quaternion.identity);
			tempObj.transform.parent = UpBar.transform;
			tempObj.transform.localPosition = pos;
			
			GameObject tempObj2 = (GameObject) Instantiate(collectItemObject, pos, Quaternion.identity);
			tempObj2.transform.parent = startTargetShowObject.transform;
			startTargetShowObject.GetComponent<StartTargetObject>().AddCollectItem(i,tempObj2);
			Vector3 pos2 = new Vector3(tempObj2.transform.localPosition.x,-.1f,1);
			tempObj2.transform.localPosition =pos2;
			tempObj2.GetComponent<CollectItemScript>().SetColor(CollectItemColors[i]);
			tempObj2.GetComponent<CollectItemScript>().ForceToCollectOnly(ToCollect[i]);
			ItemObjects[i] =tempObj;
			tempObj.GetComponent<CollectItemScript>().SetColor(CollectItemColors[i]);
			tempObj.GetComponent<CollectItemScript>().SetToCollect(ToCollect[i]);
		}
		// This is called by name, so renaming ShowStartTarget breaks the delayed call.
		Invoke("ShowStartTarget",1);
	}
	
	public void SetMoves(int iMoves)
	{
		ActualMoves = iMoves;
		// The local Win starts true and is cleared on the first call or when any item is not fully
		// collected. The field this.Win marks a win that has already been handled.
		bool Win = true;
		
		if(FirstSetMove)
		{
			Win = false;
			FirstSetMove = false;
		}
		for(int i = 0 ; i < ItemObjects.GetLength(0);i++)
		{
			if(!ItemObjects[i].GetComponent<CollectItemScript>().AllCollected)
			{
				Win = false;
			}
		}
		
		if(Win && !this.Win)
		{
			this.Win = true;
			// The recursive call adds three bonus moves, and because this.Win is already true it
			// cannot trigger the win again.
			SetMoves(ActualMoves+3);
			iTween.PunchRotation(WinMenu.instance.GrayBack, 
					iTween.Hash("x",0f, "y", 0f, "z", 1f,"time", 2,"looptype","pingPong"));
			WinMenu.instance.GrayBack.transform.position = new Vector3(0,0,-4);
			SoundFxManager.instance.PlayWin();
			SoundFxManager.instance.PlayFiesta();
			Sash.instance.StartMove();
		}
		
		
		GameObject MovesVar = UpBar.transform.FindChild("MovesVar").gameObject;
		MovesVar.GetComponent<tk2dTextMesh>().text = ActualMoves.ToString();
		if(!this.Win)
		{
			// MovesProgress is the share of moves left, capped at 1, so 1 - MovesProgress is the
			// share used. With AllMoves 20 and 10 left the share used is 0.5, which gives two
			// stars; under 0.4 gives three, under 0.9 gives one, and anything higher gives none.
			// The rating freezes after a win.
			MovesProgress = ((float)(ActualMoves))/((float)AllMoves);
			if(MovesProgress>1)
				MovesProgress = 1.0f;
			Transform MovesBar = UpBar.transform.FindChild("MovesBar");
			MovesBar.transform.GetChild(1).GetComponent<tk2dClippedSprite>().ClipRect = new Rect(1.0f - MovesProgress, 0,1,1);
			
			if(1.0f - MovesProgress <0.4)
			{
				stars = 3;
				MovesBar.GetChild(2).GetComponent<tk2dSprite>().SetSprite("star_on");
				MovesBar.GetChild(3).GetComponent<tk2dSprite>().SetSprite("star_on");
				MovesBar.GetChild(4).GetComponent<tk2dSprite>().SetSprite("star_on");
			}
			else if(1.0f - MovesProgress <0.6)
			{
				stars = 2;
				MovesBar.GetChild(2).GetComponent<tk2dSprite>().SetSprite("star_on");
				MovesBar.GetChild(3).GetComponent<tk2dSprite>().SetSprite("star_on");
				MovesBar.GetChild(4).GetComponent<tk2dSprite>().SetSprite("star_off");
			}
			else if(1.0f - MovesProgress <0.9)
			{
				stars = 1;
				MovesBar.GetChild(2).GetComponent<tk2dSprite>().SetSprite("star_on");
				MovesBar.GetChild(3).GetComponent<tk2dSprite>().SetSprite("star_off");
				MovesBar.GetChild(4).GetComponent<tk2dSprite>().SetSprite("star_off");
			}
			else
			{
				stars = 0;
				MovesBar.GetChild(2).GetComponent<tk2dSprite>().SetSprite("star_off");
				MovesBar.GetChild(3).GetComponent<tk2dSprite>().SetSprite("star_off");
				MovesBar.GetChild(4).GetComponent<tk2dSprite>().SetSprite("star_off");
			}
		}
		
		if(ActualMoves <=0)
		{
			if(this.Win)
			{
				WinMenu.instance.SetWin();
				GameControl.instance.Coins = GameManager.instance.coins;
				GameControl.instance.Score = GameManager.instance.score;
				
				// Build index 3 maps to slot 0, so index 5 keeps its best stars in slot 2 and
				// unlocks slot 3. With 50 levels, index 52 (slot 49) fails the check and unlocks
				// nothing outside the arrays.
				int StarID = Application.loadedLevel-3;
				if(stars > GameControl.instance.StarsLevels[StarID])
					GameControl.instance.StarsLevels[StarID] = stars;
				if(Application.loadedLevel-2 < GameControl.instance.NumberOLevels)
				{
					GameControl.instance.UnlockedLevels[StarID+1] = 1;
				}
				GameControl.instance.Save();
				
				if(Application.loadedLevel==7 && !GameControl.instance.Rated)//trheshold of rate
				{
					GameControl.instance.ShowRatePopup();
				}
			}	
			else
			{
               	// Running out of moves without a win shows the goal panel again.
               	startTargetShowObject.GetComponent<StartTargetObject>().Show();
			}
		}
		
		// The moves label gets a punch-scale on every call, including the bonus-move call.
		iTween.PunchScale(MovesVar, iTween.Hash("x",0.2, "y", 0.2, "z", 0.2,"time", 0.5));
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void ShowStartTarget()
	{
		startTargetShowObject.GetComponent<StartTargetObject>().Show();
	}
}

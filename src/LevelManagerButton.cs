using UnityEngine;

public class LevelManagerButton : MonoBehaviour {

	public int LevelNr;
	public tk2dTextMesh LevelLabel;
	public tk2dSprite[] Stars;
	public bool ActualLevel = false;
	public bool locked = false;
	public bool CoinLevel = false;
	public bool Paid = false;
	public int CoinsToUnlock;
	

	// Use this for initialization
	void Start () {
		// While the flag is set, the first button to start shows the unlock message; InfoShow
		// clears the flag, so the other buttons skip it.
		if (GameControl.instance.CoinLevelJustUnlocked)
		{
			LevelsInfoSlider.instance.InfoShow(0);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SetLevelNr(int Level)
	{
		LevelNr = Level;
		LevelLabel.text = LevelNr.ToString();
	}
	
	/// <summary>
	/// Stars stay hidden for locked levels and for the current unpassed coin level. Other coin
	/// levels show all three and hide the price overlay. Counts outside 1 to 3 leave the sprites
	/// unchanged.
	/// </summary>
	public void SetStars(int ActiveStars)
	{
		// show locked level as no stars visible
		if (locked)
		{
			return;
		}
		
		// dont show stars for coin levels that are not passed
		if (ActualLevel && CoinLevel)
		{
			return;
		}
		
		// show stars for levels that passed with 1, 2 or 3 stars.
		//but dont show for coin levels that weren’t passed.
		if (CoinLevel)
		{
			Stars[0].transform.renderer.enabled = true;
			Stars[1].transform.renderer.enabled = true;
			Stars[2].transform.renderer.enabled = true;
			
			(transform.FindChild("CoinBlockerBg")).transform.renderer.enabled = false;
			(transform.FindChild("Coin_pt")).transform.renderer.enabled = false;
		}
		
		//show that many stars as player receive 
		switch (ActiveStars)
		{
			case 1 : 
				Stars[0].SetSprite("star_on");
				Stars[1].SetSprite("star_off");
				Stars[2].SetSprite("star_off");
				break;
			case 2 : 
				Stars[0].SetSprite("star_on");
				Stars[1].SetSprite("star_on");
				Stars[2].SetSprite("star_off");
				break;
			case 3 :
				Stars[0].SetSprite("star_on");
				Stars[1].SetSprite("star_on");
				Stars[2].SetSprite("star_on");
				break;
			default :
				break;
		}
	}
	
	void OnMouseDown()
	{
		// On Android and iPhone this only records ClickedButton and does not call Click.
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
		{
			Click();
		}
		
		SimpleLevelManager.instance.ClickedButton = this;
	}
	
	public void Click()
	{
		// do nothing if level is not avaliable
		if (locked)
		{
			return;
		}
		SoundFxManager.instance.PlayButton();
		iTween.PunchScale(gameObject, iTween.Hash("x", 0.2, "y", 0.2, "z", 0.2, "oncomplete", "clicked", "time", 0.5));
	}
	
	void clicked()
	{
		// show info slider if level is locked and there are not enough coins to pay
		if (CoinLevel && !Paid && CoinsToUnlock > GameControl.instance.Coins)
		{
			LevelsInfoSlider.instance.InfoShow(CoinsToUnlock);
		}
		// pay for coin level and save
		else if (CoinLevel && !Paid)
		{
			Paid = true;
			// Slots start at zero, so level 1 uses slot 0.
			GameControl.instance.PaidCoinLevels[LevelNr-1] = 1;
			SimpleLevelManager.instance.PayCoins(CoinsToUnlock);
			
			// Save runs now, and the scene loads 1.5 s later.
			Invoke("LoadLevelDeleyed", 1.5f);
			GameControl.instance.Save();
		}
		// load level as usual
		else
		{
			// Scene index is the level number plus two, so level 1 opens scene 3.
			Application.LoadLevel(LevelNr+2);
		}
	}
	
	public void SetCoinsToUnlock(int Coins)
	{
		CoinsToUnlock = Coins;
		
		Transform childTransform = transform.FindChild("Coin_pt");
		
		// Without a Coin_pt child the price is stored but not displayed.
		if (childTransform != null)
		{
			childTransform.GetComponent<tk2dTextMesh>().text = CoinsToUnlock.ToString();
		}
	}
	
	void LoadLevelDeleyed()
	{
		Application.LoadLevel(LevelNr+2);
	}
}

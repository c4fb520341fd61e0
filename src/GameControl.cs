/*
 * Keeps one player-progress object alive across scenes and moves coins, score, the rating flag and
 * the per-level arrays to and from a binary file in the persistent data folder. Start loads the
 * file, and gameplay code edits the public fields and then calls Save. If the file is missing or
 * its data can't be used, SetInitailSettings supplies the defaults.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class GameControl : MonoBehaviour
{
	public float GameSpeed = 1.0f;
	public bool DebugEnable = false;
	public bool AllLevelsEnable = false;
	public bool Rated = false;
	
	public bool CoinLevelJustUnlocked = false;
	public static GameControl instance;
	public int NumberOLevels = 50;
	
	
	//to save
	public bool Music = true;
	public bool Sound = true;
	
	public Vector2[] CoinLockedLevels;
	public int   Coins;
	public int Score;
	public int Stars;
	public int[] UnlockedLevels;
	public int[] PaidCoinLevels;
	public int[] StarsLevels;
	
	public bool BrokenFile;
	// Use this for initialization
	
	void Awake()
	{
		// The first object to wake becomes the shared instance and survives scene loads, and any
		// later copy destroys itself.
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if(instance != null)
		{
			Destroy (gameObject);
		}
	}
	
	void Start()
	{
		Load();
	}
	
	/// <summary>
	/// Each per-level array gets NumberOLevels zeroed entries, and only the first level is marked
	/// unlocked.
	/// </summary>
	public void SetInitailSettings()
	{
	
		Coins = 0;
		Score = 0;
		Stars = 0;
		UnlockedLevels = new int[NumberOLevels];
		UnlockedLevels[0] = 1;
		
		PaidCoinLevels = new int[NumberOLevels];
		
		StarsLevels = new int[NumberOLevels];
		
		Music = true;
		Sound = true;
		
	}
	
	
	/// <summary>
	/// File.Create overwrites the earlier save. Music, Sound and Stars are not written, and Stars
	/// is rebuilt by UpdateData.
	/// </summary>
	public void Save()
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath +"/playerInfo.dat");
		
		PlayerData data = new PlayerData();

		
		data.Coins = Coins;
		data.Score = Score;
		data.Rated = Rated;
		data.UnlockedLevels = UnlockedLevels;
		data.PaidCoinLevels = PaidCoinLevels;
		data.StarsLevels = StarsLevels;
		
		bf.Serialize(file,data);
		file.Close();
		
	}
	
	public void DeleteSaveFile()
	{
	    if(File.Exists(Application.persistentDataPath +"/playerInfo.dat"))
		{
			File.Delete(Application.persistentDataPath +"/playerInfo.dat");
		}
	}
	
	public bool Load()
	{
	    if(File.Exists(Application.persistentDataPath +"/playerInfo.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			// Any type other than PlayerData or int[] makes the binder throw a
			// SerializationException, and the catch below absorbs it.
			bf.Binder = new PlayerDataBinder();
			FileStream file = File.Open(Application.persistentDataPath +"/playerInfo.dat",FileMode.Open);
			
			// A file that does not read leaves data empty, so the check below falls back to defaults.
			PlayerData data = new PlayerData();
			try
			{
				data = (PlayerData)bf.Deserialize(file);
			}
			catch(SerializationException)
			{
			}
			file.Close();
			
	
			Coins = data.Coins;
			Score = data.Score;
			Rated = data.Rated;
			UnlockedLevels = data.UnlockedLevels;
			PaidCoinLevels = data.PaidCoinLevels;
			StarsLevels = data.StarsLevels;
			
			// The defaults are restored, and BrokenFile records that an existing save could not be
			// used.
			if(UnlockedLevels == null || PaidCoinLevels == null || StarsLevels == null)
			{
				SetInitailSettings();
				BrokenFile = true;
				return false;
			}
			return true;
		}
		else
		{
			SetInitailSettings();
			return false;
		}
		
	}
	
	/// <summary>
	/// Sums StarsLevels into Stars, so {3, 2, 0} gives 5. The array must already be set by Load or
	/// SetInitailSettings.
	/// </summary>
	public void UpdateData()
	{
		int TmpStars = 0;
		foreach(int i in StarsLevels)
		{
			TmpStars += i;
		}
		
		Stars = TmpStars;
	}
	

	public void ShowRatePopup()
	{
		//Android only
		MobileNativeRateUs ratePopup = new MobileNativeRateUs("Like this game?", "Please rate to support future updates!");
		ratePopup.SetAndroidAppUrl("market://details?id=com.beltetra.furries");
		ratePopup.OnComplete += OnRatePopUpClose;
    	ratePopup.Start ();
	}
	
	/// <summary>
	/// Only RATED saves at once. DECLINED reaches disk only with a later Save, and REMIND leaves
	/// Rated false so the popup can show again.
	/// </summary>
	private void OnRatePopUpClose(MNDialogResult result) 
	{
		// parse result
		switch (result) 
		{
		case MNDialogResult.RATED:
			Rated = true;
			Save();
			break;
		case MNDialogResult.REMIND:
			Rated = false;
			break;
		case MNDialogResult.DECLINED:
			Rated = true;
			break;
		}
	}
	
	
}

/// <summary>
/// Serialized snapshot of the saved fields.
/// </summary>
[System.Serializable]
class PlayerData
{
	public bool Rated;
	public int   Coins;
	public int Score;
	public int[] UnlockedLevels;
	public int[] PaidCoinLevels;
	public int[] StarsLevels;
	
}

sealed class PlayerDataBinder : SerializationBinder
{
	public override System.Type BindToType(string assemblyName, string typeName)
	{
		if(typeName == typeof(PlayerData).FullName)
		{
			return typeof(PlayerData);
		}
		if(typeName == typeof(int[]).FullName)
		{
			return typeof(int[]);
		}
		throw new SerializationException("Unexpected type in save file: " + typeName);
	}
}

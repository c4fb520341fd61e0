/*
 * Holds the coin and star counters of the level menu bar, which other scripts reach through the
 * static instance set in Awake, and on mobile platforms moves the bar vertically to fit the
 * screen.
 */
using UnityEngine;

public class LevelMenuBarScript : MonoBehaviour {

	
	public static LevelMenuBarScript instance;
	
	public tk2dTextMesh CoinVar;
	public tk2dTextMesh StarVar;
	public GameObject CameraTk;
	
	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		float ScreenRes = ( (float)CameraTk.GetComponent<tk2dCamera>().nativeResolutionWidth / (float)Screen.width );

		if (Application.platform == RuntimePlatform.Android  || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// The new y is half the device height in hundredths, scaled by the native-to-screen
			// width ratio; for example, a height of 1920 with a ratio of 0.5 gives 4.8.
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, Screen.currentResolution.height / 100f * ScreenRes / 2f, gameObject.transform.localPosition.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetCoins(int AllCoins)
	{
		CoinVar.text = AllCoins.ToString();
	}
	
	public void SetStars(int AllStars, int AvailableStars)
	{
		StarVar.text = AllStars.ToString() + "/" + AvailableStars.ToString();
	}
}

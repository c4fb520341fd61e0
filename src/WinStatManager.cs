/*
 * On start, refreshes GameControl's data, then shows its coin, star and score totals in the level
 * menu bar and in three text meshes. Stars show as earned over three per level. The score is
 * zero-padded to eight digits and coins to six.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Utils;

public class WinStatManager : MonoBehaviour
{
	public tk2dTextMesh CoinVar;
	public tk2dTextMesh StarVar;
	public tk2dTextMesh ScoreVar;
	// Use this for initialization
	void Start ()
	{
		GameControl.instance.UpdateData();

		int coinsPleace = GameControl.instance.Coins;
		int starsPleace = GameControl.instance.Stars;
		int scorePleace = GameControl.instance.Score;


		LevelMenuBarScript.instance.SetCoins(coinsPleace);
		LevelMenuBarScript.instance.SetStars(starsPleace, GameControl.instance.NumberOLevels*3);

		StarVar.text = starsPleace.ToString()  +"/" + (GameControl.instance.NumberOLevels*3).ToString();
		
		string scoreStr = scorePleace.ToString();
		string tmp = string.Empty;
		// Pads to eight characters: 1234 becomes 00001234. A longer score gives a negative count,
		// so the loop adds nothing.
		int iter = 8 - scoreStr.Length;
		for(int i = 0; i < iter; ++i)
		{ tmp += "0";}
		ScoreVar.text = tmp + scorePleace.ToString();

		
		string coinStr = coinsPleace.ToString();
		tmp = string.Empty;
		iter = 6 - coinStr.Length;
		for(int i = 0; i < iter; ++i)
		{ tmp += "0";}
		CoinVar.text = tmp+  coinsPleace.ToString();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}

using UnityEngine;

/// <summary>
/// The level's board settings and the player's running totals. playingObjectPrefabs: 0-6 the pooled
/// pieces in FurrColor order, 7 none (a brick goal), 8 coin, 9 bomber, 10 jelly box layer, 11 jelly
/// ice layer, 12 shuffler, 13-18 vertical ninjas and 19-24 horizontal ninjas in the six colours.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager instance;
	public float gapBetweenObjects = 0.6f;
	public GameObject[] playingObjectPrefabs;
	public int ComboMultiplier = 1;
	public bool isBusy;
	public int score;
	public int coins;

	public string scoreString { get { return score.ToString(); } }
	public string coinsString { get { return coins.ToString(); } }

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		score = GameControl.instance.Score;
		coins = GameControl.instance.Coins;
	}

	/// <summary>
	/// Counts one burst piece or broken jelly layer for every goal of that PrefabIndex.
	/// </summary>
	public void CountGoal(int prefabIndex)
	{
		foreach (GameObject item in GameRules.instance.ItemObjects)
		{
			CollectItemScript goal = item.GetComponent<CollectItemScript>();
			if (goal.PrefabIndex == prefabIndex)
				goal.AddCollected(1);
		}
	}
}

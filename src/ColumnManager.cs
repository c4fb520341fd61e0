/*
 * Creates one child object per column under this object, spaces them along the local x axis, and
 * runs board-wide actions on the playing objects those columns hold. Start reads the column count
 * from LevelStructure and the spacing from GameManager, so both singletons must be ready by then.
 * Awake publishes this instance. The clearing methods set brust and explodeAsSpecial flags, spawn
 * particles and then have GameOperations reassign neighbours. RandomiseLevel gathers every
 * remaining object, shuffles it and has each column repopulate while Randomising stays true for
 * one second.
 */
using UnityEngine;

public class ColumnManager : MonoBehaviour {
	
	public static ColumnManager instance;
	/// <summary>
	/// One entry per column, where array index i holds the column whose columnIndex is i.
	/// </summary>
	internal ColumnScript[] gameColumns;

	internal int numberOfColumns = 0;
	
	public GameObject[][] AllBackObjects;
	public GameObject[] BackObjects;
	public GameObject[][] PlayingObjectLevelTable;
	
	public int PopulateRandomIndex;
	public bool Randomising = false;

	public PlayingObject[] RandomLevelObjectArray;

	void Awake ()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		numberOfColumns = LevelStructure.instance.numberOfColumns;
		gameColumns = new ColumnScript[numberOfColumns];
		AllBackObjects = new GameObject[numberOfColumns][];
		PlayingObjectLevelTable = new GameObject[numberOfColumns][];
		
		for (int i = 0; i < gameColumns.Length; i++)
		{
			GameObject obj = new GameObject();
			gameColumns[i] = obj.AddComponent<ColumnScript>();
			obj.transform.parent = this.transform;
			obj.name = "Column " + i;
		}
		
		float centerPoint = 2.5f; 
		
		// Both branches use integer division, so 5 columns with gap 1 give 2 * 1 = 2, and 4
		// columns also give 2.
		if ((numberOfColumns % 2) == 1)
			centerPoint = (numberOfColumns/2) * GameManager.instance.gapBetweenObjects;
		else
			centerPoint = (numberOfColumns/2) * GameManager.instance.gapBetweenObjects; 			
		
		for (int i = 0; i < gameColumns.Length; i++)
		{
			if (i < numberOfColumns)
			{
				gameColumns[i].columnIndex = i;
					
				float newPos = i;
					
				newPos *= GameManager.instance.gapBetweenObjects;
				// X decreases as the index grows, so column 0 sits at centerPoint. With 5 columns
				// and gap 1 the positions are 2, 1, 0, -1 and -2.
				newPos = centerPoint - newPos;
					
				gameColumns[i].transform.localPosition = new Vector3(newPos, 0, 0);
			}
			else
				Destroy(gameColumns[i].gameObject);
		}
		
		ColumnScript[] newColumns = gameColumns;
		gameColumns = new ColumnScript[numberOfColumns];
		
		for (int i = 0; i < numberOfColumns; i++)
		{
			gameColumns[i] = newColumns[i];
		}
		
	}

	public void DestroyLastMoves ()
	{

		// The integer overload of Random.Range excludes its upper bound, so the chosen column is
		// in 0 to numberOfColumns - 1.
		int ColIndex = Random.Range(0, numberOfColumns);
		
		// The row count is taken from the length of the column's itemAvailability, and the chosen
		// slot may be empty. In that case only the neighbour reassignment at the end runs.
		int rndIndex = Random.Range(0 , gameColumns[ColIndex].itemAvailability.GetLength(0));
		
		PlayingObject obj = gameColumns[ColIndex].playingObjectsScript[rndIndex];
		if(obj != null)
		{
			GameObject explosion = (GameObject)Instantiate(GamePrefabs.instance.fiestaParticle, obj.transform.position, Quaternion.identity);
			explosion.transform.Rotate(90f,0,0);
			obj.brust = true;
			
			if (obj.specialType == SpecialType.HorizontalNinja || obj.specialType == SpecialType.VerticalNinja)
				obj.specialObjectScript.AssignBurst();
			
			if (obj.specialType == SpecialType.Bomber)
				instance.BombExplosion(ColIndex, rndIndex);
			
			// Special objects among the four neighbours fire their own effects here, before the
			// neighbours are flagged below.
			for (int i = 0; i <= 3; i++)
			{
				if (obj.adjacentItems[i] != null)
				{
					PlayingObject adjacentObj = obj.adjacentItems[i];
					
					if (adjacentObj.specialType == SpecialType.HorizontalNinja || adjacentObj.specialType == SpecialType.VerticalNinja)
						adjacentObj.specialObjectScript.AssignBurst();
					
					if (adjacentObj.specialType == SpecialType.Bomber)
						instance.BombExplosion(adjacentObj.ColumnIndex, adjacentObj.indexInColumn);
				}
			}

			if (obj.adjacentItems[0] != null)
				obj.adjacentItems[0].brust = true;
			
			if (obj.adjacentItems[1] != null)
				obj.adjacentItems[1].brust = true;	
			
			if (obj.adjacentItems[2] != null)
				obj.adjacentItems[2].brust = true;

			if (obj.adjacentItems[3] != null)
				obj.adjacentItems[3].brust = true;
		}
		
		GameOperations.instance.AssignNeighbours();
		
	}

	/// <summary>
	/// Marks the object at col and row, its four neighbours and some of their neighbours in two
	/// passes: first brust, then explodeAsSpecial.
	/// </summary>
	public void BombExplosion(int col, int row)
	{
		GameOperations.instance.SpecialMove = true;
		
		PlayingObject obj = gameColumns[col].playingObjectsScript[row];
		if(obj != null)
		{
			GameObject explosion = (GameObject)Instantiate(GamePrefabs.instance.bombExplosionParticlePrefab, obj.transform.position, Quaternion.identity);
			Instantiate(GamePrefabs.instance.comboParticle2, obj.transform.position, Quaternion.identity);
			explosion.transform.Rotate(90f,0,0);
			obj.brust = true;
			
			obj.explodeAsSpecial = true;
			
			// The second ring depends on the slot: slot 0 follows its own slots 0 and 3, slot 1
			// its 1 and 3, slot 2 its 2, 0 and 1, and slot 3 only its 3.
			if (obj.adjacentItems[0] != null)
			{
				obj.adjacentItems[0].brust = true;
				if (obj.adjacentItems[0].adjacentItems[0] != null)
					obj.adjacentItems[0].adjacentItems[0].brust = true;
				if (obj.adjacentItems[0].adjacentItems[3] != null)
					obj.adjacentItems[0].adjacentItems[3].brust = true;
			}
			
			if (obj.adjacentItems[1] != null)
			{
				obj.adjacentItems[1].brust = true;
				if (obj.adjacentItems[1].adjacentItems[1] != null)
					obj.adjacentItems[1].adjacentItems[1].brust = true;
				if (obj.adjacentItems[1].adjacentItems[3] != null)
					obj.adjacentItems[1].adjacentItems[3].brust = true;
			}	
			
			if (obj.adjacentItems[2] != null)
			{
				obj.adjacentItems[2].brust = true;
				if (obj.adjacentItems[2].adjacentItems[2] != null)
					obj.adjacentItems[2].adjacentItems[2].brust = true;
				if (obj.adjacentItems[2].adjacentItems[0] != null)
					obj.adjacentItems[2].adjacentItems[0].brust = true;	
				if (obj.adjacentItems[2].adjacentItems[1] != null)
					obj.adjacentItems[2].adjacentItems[1].brust = true;
			}

			if (obj.adjacentItems[3] != null)
			{
				obj.adjacentItems[3].brust = true;
				if (obj.adjacentItems[3].adjacentItems[3] != null)
					obj.adjacentItems[3].adjacentItems[3].brust = true;
			}			
			
			
			// Repeats exactly the cells reached by the brust pass above, so both flags end up on
			// the same set of objects.
			if (obj.adjacentItems[0] != null)
			{
				obj.adjacentItems[0].explodeAsSpecial = true;
				
				if (obj.adjacentItems[0].adjacentItems[0] != null)
					obj.adjacentItems[0].adjacentItems[0].explodeAsSpecial = true;
				if (obj.adjacentItems[0].adjacentItems[3] != null)
					obj.adjacentItems[0].adjacentItems[3].explodeAsSpecial = true;
			}
			
			if (obj.adjacentItems[1] != null)
			{
				obj.adjacentItems[1].explodeAsSpecial = true;
				if (obj.adjacentItems[1].adjacentItems[1] != null)
					obj.adjacentItems[1].adjacentItems[1].explodeAsSpecial = true;
				if (obj.adjacentItems[1].adjacentItems[3] != null)
					obj.adjacentItems[1].adjacentItems[3].explodeAsSpecial = true;
			}	
			
			if (obj.adjacentItems[2] != null)
			{
				obj.adjacentItems[2].explodeAsSpecial = true;
				if (obj.adjacentItems[2].adjacentItems[2] != null)
					obj.adjacentItems[2].adjacentItems[2].explodeAsSpecial = true;	
				if (obj.adjacentItems[2].adjacentItems[0] != null)
					obj.adjacentItems[2].adjacentItems[0].explodeAsSpecial = true;	
				if (obj.adjacentItems[2].adjacentItems[1] != null)
					obj.adjacentItems[2].adjacentItems[1].explodeAsSpecial = true;	
				
			}	
			
			if (obj.adjacentItems[3] != null)
			{
				obj.adjacentItems[3].explodeAsSpecial = true;
				if (obj.adjacentItems[3].adjacentItems[3] != null)
					obj.adjacentItems[3].adjacentItems[3].explodeAsSpecial = true;
			}	
		}		

		// Runs even when the slot is empty, so a bomb on a missing object still clears the hint
		// and rebuilds neighbours.
		GameOperations.instance.StopShowingHint();
		GameOperations.instance.AssignNeighbours();

	}

	public void DestroyOne(int col, int row)
	{
		GameOperations.instance.StopShowingHint();
		
		PlayingObject obj = gameColumns[col].playingObjectsScript[row];
		
		if(obj != null)
		{
			CruncherBar.instance.EnableCruncherMode();
			// The particle spawns at a fixed world position, not at the object's position.
			Instantiate(GamePrefabs.instance.cruncherParticle, new Vector3(0,0f,1f), Quaternion.identity);
			obj.brust = true;
			obj.explodeAsSpecial = true;		

		}
		
		GameOperations.instance.AssignNeighbours();
	}

	/// <summary>
	/// Counts the non-null objects in a first pass, so the second pass fills an array of exactly
	/// that length with no empty entries.
	/// </summary>
	public void RandomiseLevel ()
	{
		int totalElements = 0;
		for (int i = 0; i < numberOfColumns; i++) 
		{
			int arrayLength = gameColumns[i].itemAvailability.GetLength(0);
			for (int j = 0; j < arrayLength; j++)
			{
				PlayingObject po = gameColumns[i].playingObjectsScript[j];
				if (po != null)
					totalElements++;
			}
		}
		
		RandomLevelObjectArray = new PlayingObject[totalElements];

		int index = 0;
		for (int i = 0; i < numberOfColumns; i++) 
		{
			int arrayLength = gameColumns[i].itemAvailability.GetLength(0);
			for (int j = 0; j < arrayLength; j++)
			{
				PlayingObject po = gameColumns[i].playingObjectsScript[j];
				if (po != null)
				{
					RandomLevelObjectArray[index] = po;
					index++;
				}
			}
		}
		
		// PopulateRandomIndex is set back to 0 before the columns repopulate, after the shuffle.
		PopulateRandomIndex = 0;

		ShuffleLevelObjects();

		Randomising = true;
		// Invoke calls RandomisingEnd one second after this call. Scheduling it before the
		// populate loop does not matter, because Invoke never fires within the same call.
		Invoke("RandomisingEnd",1);
		
		for (int i = 0; i < numberOfColumns; i++) 
			gameColumns[i].PopulateRandomisedColumn();

	}

	/// <summary>
	/// Calls UpdateList on each column in index order.
	/// </summary>
	public void UpdateAllLists()
	{
		for (int i = 0; i < numberOfColumns; i++) 
			gameColumns[i].UpdateList();		
	}

	void RandomisingEnd ()
	{
		Randomising = false;
		// Uses the fast neighbour rebuild once the one-second randomising window has closed.
		GameOperations.instance.AssignNeighboursFast();		
	}
	
	/// <summary>
	/// Fisher–Yates shuffle done in place. With 3 objects, t = 0 swaps with index 0 to 2, then t =
	/// 1 swaps with 1 or 2, then t = 2 swaps with itself.
	/// </summary>
	public void ShuffleLevelObjects()
	{
		// The shuffle sound plays even when the array is empty and the loop does nothing.
		SoundFxManager.instance.PlayShuffle();
		
		for (int t = 0; t < RandomLevelObjectArray.GetLength(0); t++)
		{
			PlayingObject po = RandomLevelObjectArray[t];
			// The integer Random.Range excludes its maximum, so r always lies between t and the
			// last index. Each remaining object therefore has an equal chance of taking slot t.
			int r = Random.Range(t, RandomLevelObjectArray.GetLength(0));
			RandomLevelObjectArray[t] = RandomLevelObjectArray[r];
			RandomLevelObjectArray[r] = po;
		}

	}

	public int itemp;

}

using UnityEngine;
using System.Collections;

/// <summary>
/// One column of the board, rows from the top (row 0) down; ColumnManager adds it and sets
/// columnIndex. A None row is no cell: pieces fall past it and it stays empty.
/// </summary>
public class ColumnScript : MonoBehaviour
{
	public int columnIndex;
	public PlayingObjectAllTypes[] itemAvailability;
	public PlayingObject[] playingObjectsScript;
	public ArrayList playingObjectsScriptList;
	public GameObject[] jellyObjects;
	public GameObject[] jellyObjects2;

	ColumnStructure structure;
	int spawnIndex;
	static int[] colors = { 0, 1, 2, 3, 4, 6 };

	void Start()
	{
		structure = LevelStructure.instance.columnStructures[columnIndex];
		itemAvailability = structure.itemAvailability;
		int rows = itemAvailability.Length;
		playingObjectsScript = new PlayingObject[rows];
		playingObjectsScriptList = new ArrayList(new object[rows]);
		jellyObjects = new GameObject[rows];
		jellyObjects2 = new GameObject[rows];
		for (int row = 0; row < rows; row++)
		{
			if (itemAvailability[row] != PlayingObjectAllTypes.None)
				SetPiece(row, Spawn(itemAvailability[row], row, transform.position + CellPosition(row)));
			if (row < structure.jelly.Length && structure.jelly[row] > 0)
				jellyObjects[row] = MakeJelly(11, row);
			if (row < structure.jelly2.Length && structure.jelly2[row] > 0)
				jellyObjects2[row] = MakeJelly(10, row);
		}
		GameOperations.instance.AssignNeighbours();
	}

	Vector3 CellPosition(int row)
	{
		float gap = GameManager.instance.gapBetweenObjects;
		return new Vector3(0, ((itemAvailability.Length - 1) / 2f - row) * gap, 0);
	}

	GameObject MakeJelly(int prefabIndex, int row)
	{
		GameObject jelly = (GameObject)Instantiate(GameManager.instance.playingObjectPrefabs[prefabIndex], transform.position, Quaternion.identity);
		jelly.transform.parent = transform;
		jelly.transform.localPosition = CellPosition(row) + new Vector3(0, 0, -1);
		return jelly;
	}

	/// <summary>
	/// Puts the piece in the cell: its column, row and parent, and it glides there.
	/// </summary>
	public void SetPiece(int row, PlayingObject po)
	{
		playingObjectsScript[row] = po;
		playingObjectsScriptList[row] = po;
		po.myColumnScript = this;
		po.ColumnIndex = columnIndex;
		po.indexInColumn = row;
		po.transform.parent = transform;
		iTween.MoveTo(po.gameObject, iTween.Hash("position", CellPosition(row), "islocal", true, "time", GameOperations.instance.moveTime));
	}

	/// <summary>
	/// Makes a piece of that kind at the position; a random colour at the start makes no line with
	/// the two above it or the two to its left.
	/// </summary>
	PlayingObject Spawn(PlayingObjectAllTypes kind, int row, Vector3 position)
	{
		int k = (int)kind;
		int index;
		if (kind == PlayingObjectAllTypes.BasicSpecialsRandom)
			return Spawn((PlayingObjectAllTypes)Random.Range((int)PlayingObjectAllTypes.SpecialVerticalRandom, (int)PlayingObjectAllTypes.SpecialBlack), row, position);
		if (kind == PlayingObjectAllTypes.AllSpecialsRandom)
			return Spawn((PlayingObjectAllTypes)Random.Range((int)PlayingObjectAllTypes.SpecialVerticalRandom, (int)PlayingObjectAllTypes.BasicSpecialsRandom), row, position);
		if (kind == PlayingObjectAllTypes.NormalRandom)
		{
			do
				index = colors[Random.Range(0, colors.Length)];
			while (row >= 0 && (LineOf(columnIndex, row - 1, columnIndex, row - 2, index) || LineOf(columnIndex - 1, row, columnIndex - 2, row, index)));
		}
		else if (kind <= PlayingObjectAllTypes.NormalWhite)
			index = colors[k - (int)PlayingObjectAllTypes.NormalRed];
		else if (kind == PlayingObjectAllTypes.NormalCoin)
		{
			index = 8;
			GameRules.instance.CoinsOnStage++;
		}
		else if (kind <= PlayingObjectAllTypes.SpecialVerticalWhite)
			index = 13 + (kind == PlayingObjectAllTypes.SpecialVerticalRandom ? Random.Range(0, 6) : k - (int)PlayingObjectAllTypes.SpecialVerticalRed);
		else if (kind <= PlayingObjectAllTypes.SpecialHorizontalWhite)
			index = 19 + (kind == PlayingObjectAllTypes.SpecialHorizontalRandom ? Random.Range(0, 6) : k - (int)PlayingObjectAllTypes.SpecialHorizontalRed);
		else if (kind == PlayingObjectAllTypes.SpecialBlack)
			index = 5;
		else if (kind == PlayingObjectAllTypes.SpecialBomber)
			index = 9;
		else
			index = 12;
		if (index < 7)
			return ObjectPoolingManager.instance.SpawnFurrie(position, index);
		GameObject go = (GameObject)Instantiate(GameManager.instance.playingObjectPrefabs[index], position, Quaternion.identity);
		return go.GetComponent<PlayingObject>();
	}

	bool LineOf(int column1, int row1, int column2, int row2, int color)
	{
		return GameOperations.instance.ColorAt(column1, row1) == color && GameOperations.instance.ColorAt(column2, row2) == color;
	}

	/// <summary>
	/// After bursts: the pieces fall into the empty cells below them and new ones come in at the top.
	/// </summary>
	public void Fall()
	{
		int free = NextCell(itemAvailability.Length - 1);
		for (int row = itemAvailability.Length - 1; row >= 0; row--)
		{
			PlayingObject po = playingObjectsScript[row];
			if (po == null)
				continue;
			if (row != free)
			{
				playingObjectsScript[row] = null;
				playingObjectsScriptList[row] = null;
				SetPiece(free, po);
			}
			free = NextCell(free - 1);
		}
		for (int added = 1; free >= 0; added++)
		{
			Vector3 above = transform.position + CellPosition(0) + new Vector3(0, added * GameManager.instance.gapBetweenObjects, 0);
			SetPiece(free, Spawn(NextSpawnKind(), -1, above));
			free = NextCell(free - 1);
		}
	}

	int NextCell(int row)
	{
		while (row >= 0 && itemAvailability[row] == PlayingObjectAllTypes.None)
			row--;
		return row;
	}

	/// <summary>
	/// The kinds of spawnThisAfterBoom in turn, then random colours, now and then a coin while the
	/// stage has fewer than MaxCoinsOnStage.
	/// </summary>
	PlayingObjectAllTypes NextSpawnKind()
	{
		if (spawnIndex < structure.spawnThisAfterBoom.Length && structure.spawnThisAfterBoom[spawnIndex] != PlayingObjectAllTypes.None)
			return structure.spawnThisAfterBoom[spawnIndex++];
		spawnIndex++;
		if (GameRules.instance.CoinsOnStage < GameRules.instance.MaxCoinsOnStage && Random.Range(0, 12) == 0)
			return PlayingObjectAllTypes.NormalCoin;
		return PlayingObjectAllTypes.NormalRandom;
	}

	/// <summary>
	/// The bottom cell, where a coin is collected.
	/// </summary>
	public int BottomCell()
	{
		return NextCell(itemAvailability.Length - 1);
	}

	/// <summary>
	/// Breaks the outer jelly layer of the cell (ice, then box) and counts it for its goal.
	/// </summary>
	public void BreakJelly(int row)
	{
		GameObject[] layers = jellyObjects[row] != null ? jellyObjects : jellyObjects2;
		if (layers[row] == null)
			return;
		GameManager.instance.CountGoal(layers == jellyObjects ? 11 : 10);
		SoundFxManager.instance.PlayCrunch();
		Destroy(layers[row]);
		layers[row] = null;
	}

	/// <summary>
	/// Fills the occupied cells, in row order, from ColumnManager's shuffled array.
	/// </summary>
	public void PopulateRandomisedColumn()
	{
		ColumnManager manager = ColumnManager.instance;
		for (int row = 0; row < playingObjectsScript.Length; row++)
		{
			if (playingObjectsScript[row] != null)
			{
				SetPiece(row, manager.RandomLevelObjectArray[manager.PopulateRandomIndex]);
				manager.PopulateRandomIndex++;
			}
		}
		UpdateList();
	}

	public void UpdateList()
	{
		playingObjectsScriptList = new ArrayList(playingObjectsScript);
	}
}

/*
 * Drives the board loop through timed Invoke calls. AssignNeighbours schedules Step, and Step
 * marks and bursts pieces and then schedules Fall. Fall drops every column and schedules Step
 * again, and Step hands over to Rest once nothing bursts. GameManager.isBusy stays set for the
 * whole loop and is cleared here only at the end of Rest; that is what lets pieces take input and
 * lets Update count rest time for the hint. The board is read straight from each column's
 * playingObjectsScript array through At, so every check sees the cells as they are at that moment.
 */
using UnityEngine;

/// <summary>
/// Runs the turn. AssignNeighbours carries the board on: flagged pieces burst, the columns fall and
/// refill, new lines burst (each further round raises the combo) until the board rests. At rest a
/// move is charged; once every goal is collected, charged or not, the win spends the remaining
/// moves; a board with no move is shuffled, and on a tutorial level the next step is shown; after
/// hintDelay seconds of rest a hint shows.
/// </summary>
public class GameOperations : MonoBehaviour
{
	public static GameOperations instance;
	/// <summary>
	/// The first tapped piece of a tap-to-swap; PlayingObject fills this and item2.
	/// </summary>
	public PlayingObject item1;
	public PlayingObject item2;
	/// <summary>
	/// The piece under the current press; while it is set, presses on other pieces are ignored.
	/// </summary>
	public PlayingObject ObjectMoved;
	public bool TouchedMoved;
	public bool SpecialMove;
	public ComboScript comboScript;
	public float moveTime = 0.25f;
	public float hintDelay = 5f;

	internal bool moveMade;
	/// <summary>
	/// Burst rounds in the current cascade; a line found while this is above zero is a chain and
	/// raises the combo.
	/// </summary>
	int rounds;
	/// <summary>
	/// Set while the win spends leftover moves, so that the next Rest takes one move off.
	/// </summary>
	bool spending;
	bool hintShown;
	float restTime;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Counts rest time only while the board is idle and no tutorial runs. After hintDelay,
	/// FindMove is searched for a hint, and hintShown stops a repeat until StopShowingHint resets
	/// the timer.
	/// </summary>
	void Update()
	{
		if (GameManager.instance.isBusy)
			return;
		GameRules rules = GameRules.instance;
		if (rules.isTutorialOn)
		{
			if (!rules.isTutorial)
				TutorialScript.instance.ShowNext();
			return;
		}
		restTime += Time.deltaTime;
		if (hintShown || restTime < hintDelay)
			return;
		PlayingObject[] move = FindMove();
		if (move == null)
			return;
		hintShown = true;
		HintManager.instance.ShowHint(move[0].transform.position);
		HintManager.instance.ShowHint(move[1].transform.position);
	}

	public void StopShowingHint()
	{
		HintManager.instance.HideHint();
		hintShown = false;
		restTime = 0;
	}

	public void AssignNeighbours()
	{
		AssignNeighboursFast();
		GameManager.instance.isBusy = true;
		// The guard keeps a single loop: each column's Start calls AssignNeighbours, and without
		// the check every call would start its own Step chain.
		if (!IsInvoking("Step") && !IsInvoking("Fall"))
			Invoke("Step", 0.1f);
	}

	public void AssignNeighboursFast()
	{
		ColumnManager manager = ColumnManager.instance;
		for (int col = 0; col < manager.numberOfColumns; col++)
		{
			PlayingObject[] pieces = manager.gameColumns[col].playingObjectsScript;
			if (pieces == null)
				continue;
			for (int row = 0; row < pieces.Length; row++)
			{
				if (pieces[row] == null)
					continue;
				// Row 0 is the top, so row - 1 is the neighbour above; At returns null past the
				// edges or for an empty cell.
				pieces[row].adjacentItems[0] = At(col, row - 1);
				pieces[row].adjacentItems[1] = At(col, row + 1);
				pieces[row].adjacentItems[2] = At(col - 1, row);
				pieces[row].adjacentItems[3] = At(col + 1, row);
			}
		}
	}

	public PlayingObject At(int col, int row)
	{
		ColumnManager manager = ColumnManager.instance;
		if (col < 0 || col >= manager.numberOfColumns)
			return null;
		PlayingObject[] pieces = manager.gameColumns[col].playingObjectsScript;
		if (pieces == null || row < 0 || row >= pieces.Length)
			return null;
		return pieces[row];
	}

	public int ColorAt(int col, int row)
	{
		PlayingObject po = At(col, row);
		return po == null ? -1 : po.MatchColor();
	}

	/// <summary>
	/// Counts the matching cells beyond the start cell, not counting the start itself: for colours
	/// 2 2 [2] 1 along a row, the run to the left is 2 and the run to the right is 0.
	/// </summary>
	int Run(int col, int row, int dCol, int dRow, int color)
	{
		int n = 0;
		while (ColorAt(col + dCol * (n + 1), row + dRow * (n + 1)) == color)
			n++;
		return n;
	}

	/// <summary>
	/// True when the piece in the cell is in a line of three or more of its colour, across or down.
	/// </summary>
	public bool HasLine(int col, int row)
	{
		int color = ColorAt(col, row);
		if (color < 0)
			return false;
		// Two matches besides the piece itself make three, so the two runs along one axis must add
		// up to 2.
		return Run(col, row, 1, 0, color) + Run(col, row, -1, 0, color) >= 2 || Run(col, row, 0, 1, color) + Run(col, row, 0, -1, color) >= 2;
	}

	bool MarkLines()
	{
		bool found = false;
		ColumnManager manager = ColumnManager.instance;
		for (int col = 0; col < manager.numberOfColumns; col++)
		{
			for (int row = 0; row < manager.gameColumns[col].playingObjectsScript.Length; row++)
			{
				if (HasLine(col, row))
				{
					// Only flags here, so every line on the unchanged board is found before any
					// piece is removed.
					At(col, row).brust = true;
					found = true;
				}
			}
		}
		return found;
	}

	/// <summary>
	/// Flags every piece of that colour to burst as special (the black piece's swap).
	/// </summary>
	public void FlagColor(int color)
	{
		ColumnManager manager = ColumnManager.instance;
		for (int col = 0; col < manager.numberOfColumns; col++)
		{
			foreach (PlayingObject po in manager.gameColumns[col].playingObjectsScript)
			{
				if (po != null && po.MatchColor() == color)
				{
					po.brust = true;
					po.explodeAsSpecial = true;
				}
			}
		}
	}

	/// <summary>
	/// A swap that would make a line (or bring the black piece to a colour), or null.
	/// </summary>
	public PlayingObject[] FindMove()
	{
		ColumnManager manager = ColumnManager.instance;
		for (int col = 0; col < manager.numberOfColumns; col++)
		{
			PlayingObject[] pieces = manager.gameColumns[col].playingObjectsScript;
			for (int row = 0; row < pieces.Length; row++)
			{
				if (pieces[row] == null)
					continue;
				// Each cell tries only its right and lower neighbour; the left and upper pairs are
				// tried from the other cell.
				if (SwapWorks(col, row, col + 1, row))
					return new PlayingObject[] { pieces[row], At(col + 1, row) };
				if (SwapWorks(col, row, col, row + 1))
					return new PlayingObject[] { pieces[row], At(col, row + 1) };
			}
		}
		return null;
	}

	bool SwapWorks(int col1, int row1, int col2, int row2)
	{
		PlayingObject a = At(col1, row1);
		PlayingObject b = At(col2, row2);
		if (a == null || b == null)
			return false;
		if ((a.specialType == SpecialType.Destroyer && b.MatchColor() >= 0) || (b.specialType == SpecialType.Destroyer && a.MatchColor() >= 0))
			return true;
		PlayingObject[] pieces1 = ColumnManager.instance.gameColumns[col1].playingObjectsScript;
		PlayingObject[] pieces2 = ColumnManager.instance.gameColumns[col2].playingObjectsScript;
		// Swaps the two pieces in the arrays just long enough to test, then puts them back;
		// adjacentItems are left untouched.
		pieces1[row1] = b;
		pieces2[row2] = a;
		bool works = HasLine(col1, row1) || HasLine(col2, row2);
		pieces1[row1] = a;
		pieces2[row2] = b;
		return works;
	}

	bool BurstFlagged()
	{
		bool any = false;
		bool again = true;
		ColumnManager manager = ColumnManager.instance;
		// A burst can flag more pieces, since a ninja flags its whole line. Passes therefore
		// repeat until one finds nothing flagged, and pieces flagged in cells already passed are
		// caught by the next pass.
		while (again)
		{
			again = false;
			for (int col = 0; col < manager.numberOfColumns; col++)
			{
				foreach (PlayingObject po in manager.gameColumns[col].playingObjectsScript)
				{
					if (po != null && po.brust)
					{
						po.Burst();
						any = again = true;
					}
				}
			}
		}
		return any;
	}

	void Step()
	{
		ColumnManager manager = ColumnManager.instance;
		if (manager.Randomising)
		{
			Invoke("Step", 0.1f);
			return;
		}
		AssignNeighboursFast();
		foreach (ColumnScript column in manager.gameColumns)
		{
			int bottom = column.BottomCell();
			// A coin that reaches its column's lowest real cell is flagged, so it bursts and is
			// collected.
			if (bottom >= 0 && column.playingObjectsScript[bottom] != null && column.playingObjectsScript[bottom].PrefabIndex == 8)
				column.playingObjectsScript[bottom].brust = true;
		}
		if (MarkLines() && rounds > 0)
		{
			comboScript.SetCombo(GameManager.instance.ComboMultiplier + 1);
			SoundFxManager.instance.PlayCombo();
		}
		if (BurstFlagged())
		{
			rounds++;
			Invoke("Fall", moveTime);
			return;
		}
		Rest();
	}

	void Fall()
	{
		foreach (ColumnScript column in ColumnManager.instance.gameColumns)
			column.Fall();
		// The extra 0.05 s lets the glides started by SetPiece, which last moveTime, finish before
		// lines are checked again.
		Invoke("Step", moveTime + 0.05f);
	}

	void Rest()
	{
		GameRules rules = GameRules.instance;
		rounds = 0;
		GameManager.instance.ComboMultiplier = 1;
		// A shuffle by the cruncher changes the board, so the board is checked again before any
		// move is charged.
		if (CruncherBar.instance.Crunch())
		{
			Invoke("Step", 0.1f);
			return;
		}
		bool charge = moveMade || SpecialMove;
		moveMade = false;
		SpecialMove = false;
		if (rules.Win)
		{
			// Takes one move off while spending is set, then clears the flag; it is set again
			// below while moves remain.
			if (spending)
				rules.SetMoves(rules.ActualMoves - 1);
			spending = false;
		}
		else if (charge || System.Array.TrueForAll(rules.ItemObjects, item => item.GetComponent<CollectItemScript>().AllCollected))
			rules.SetMoves(rules.ActualMoves - (charge ? 1 : 0));
		if (rules.Win)
		{
			if (rules.ActualMoves > 0)
			{
				spending = true;
				comboScript.SetMoves();
				// Returns with isBusy still set, so no input is taken while the win plays out.
				Invoke("SpendMove", 0.3f);
			}
			return;
		}
		if (rules.ActualMoves <= 0)
			return;
		if (FindMove() == null)
		{
			// With no possible swap left, the board is shuffled and checked again.
			ColumnManager.instance.RandomiseLevel();
			Invoke("Step", 0.1f);
			return;
		}
		StopShowingHint();
		GameManager.instance.isBusy = false;
	}

	void SpendMove()
	{
		ColumnManager.instance.DestroyLastMoves();
	}
}

/*
 * A swap locks the board through GameManager.isBusy and trades the two pieces at once. After the
 * move time plus 0.05 seconds, CheckSwap keeps or undoes the swap, using the pair held in first
 * and second. Undoing it releases the lock in SwapBackDone. Keeping it leaves isBusy set and marks
 * moveMade.
 */
using UnityEngine;

/// <summary>
/// Swaps two neighbours. If that makes a line (or brings the black piece to a colour) the turn
/// runs and a move is charged when the board rests; otherwise the two swap back.
/// </summary>
public class SwapTwoObject : MonoBehaviour
{
	public static SwapTwoObject instance;
	PlayingObject first;
	PlayingObject second;

	void Awake()
	{
		instance = this;
	}

	public void SwapTwoItems(PlayingObject a, PlayingObject b)
	{
		// A second swap while one is pending is dropped, since it would overwrite first and
		// second.
		if (GameManager.instance.isBusy)
			return;
		GameManager.instance.isBusy = true;
		GameOperations.instance.StopShowingHint();
		first = a;
		second = b;
		Swap(a, b);
		SoundFxManager.instance.PlaySwipe();
		Invoke("CheckSwap", GameOperations.instance.moveTime + 0.05f);
	}

	void Swap(PlayingObject a, PlayingObject b)
	{
		// a's column and row are read before a is placed into b's slot, so b can then be put where
		// a was.
		ColumnScript column = a.myColumnScript;
		int row = a.indexInColumn;
		b.myColumnScript.SetPiece(b.indexInColumn, a);
		column.SetPiece(row, b);
		GameOperations.instance.AssignNeighboursFast();
	}

	void CheckSwap()
	{
		GameOperations ops = GameOperations.instance;
		// A Destroyer counts only when its partner has a colour, that is MatchColor() of 0 or
		// more; first is checked before second.
		PlayingObject black = first.specialType == SpecialType.Destroyer && second.MatchColor() >= 0 ? first
			: second.specialType == SpecialType.Destroyer && first.MatchColor() >= 0 ? second : null;
		if (black == null && !ops.HasLine(first.ColumnIndex, first.indexInColumn) && !ops.HasLine(second.ColumnIndex, second.indexInColumn))
		{
			Swap(first, second);
			SoundFxManager.instance.PlayWrongMove();
			Invoke("SwapBackDone", ops.moveTime + 0.05f);
			return;
		}
		if (black != null)
		{
			ops.FlagColor((black == first ? second : first).MatchColor());
			black.brust = true;
			black.explodeAsSpecial = true;
			SoundFxManager.instance.PlayElectric();
		}
		if (GameRules.instance.isTutorialOn && TutorialScript.instance.ActualTutorialNr > 0)
			TutorialScript.instance.Hide();
		EndSwap();
		ops.moveMade = true;
		ops.AssignNeighbours();
	}

	void SwapBackDone()
	{
		EndSwap();
		GameManager.instance.isBusy = false;
	}

	void EndSwap()
	{
		GameOperations ops = GameOperations.instance;
		first.isSwiping = second.isSwiping = false;
		foreach (PlayingObject po in new PlayingObject[] { first, second, ops.item1 })
		{
			if (po != null)
			{
				po.UnSelectMe();
				po.UpdateAnimation(false);
			}
		}
		ops.item1 = ops.item2 = null;
		ops.ObjectMoved = null;
		ops.TouchedMoved = false;
	}
}

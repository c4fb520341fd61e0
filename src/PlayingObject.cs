/*
 * Holds one piece's board state and turns mouse or touch input on it into swaps through
 * SwapTwoObject. A press claims GameOperations.ObjectMoved, so only one piece is tracked at a
 * time. A drag sets TouchedMoved and swaps at most once per press, while a release with no drag
 * runs the tap selection through item1 and item2. GameOperations flags brust and calls Burst,
 * which empties the cell and returns plain colour pieces to their pool, where ClearFlags resets
 * them for reuse.
 */
using UnityEngine;

/// <summary>
/// A piece on the board. adjacentItems are [0] up, [1] down, [2] left, [3] right as the player sees
/// them. A press and a drag past swipeDistance pixels swaps it with that neighbour; a tap selects it,
/// and a tap on a neighbour then swaps the two. Bombers and shufflers take their taps in their own scripts.
/// </summary>
public class PlayingObject : MonoBehaviour
{
	public int PrefabIndex;
	public SpecialType specialType;
	public bool isSpecial;
	public SpecialObjectScript specialObjectScript;
	public PlayingObject[] adjacentItems = new PlayingObject[4];
	public ColumnScript myColumnScript;
	public int ColumnIndex;
	public int indexInColumn;

	/// <summary>
	/// Read and cleared by GameOperations.BurstFlagged; set by line checks, by coins at the bottom
	/// and by ninja lines and black swaps.
	/// </summary>
	public bool brust;
	public bool explodeAsSpecial;
	public bool isSelected;
	public bool isTouched;
	public bool isSwiping;
	public bool TutorialBlocked;
	public bool TutorialSelected;
	public TutorialAllowMoveOnlyInDir allowMoveDir;
	public float swipeDistance = 25f;

	Vector2 touchStart;
	bool dragged;
	/// <summary>
	/// In the same order as adjacentItems, so swipeDirs[dir] names the direction of neighbour dir.
	/// </summary>
	static TutorialAllowMoveOnlyInDir[] swipeDirs = { TutorialAllowMoveOnlyInDir.up, TutorialAllowMoveOnlyInDir.down, TutorialAllowMoveOnlyInDir.left, TutorialAllowMoveOnlyInDir.right };

	void Awake()
	{
		specialObjectScript = GetComponent<SpecialObjectScript>();
	}

	/// <summary>
	/// The colour it matches as, or -1: coins, bombers, shufflers and the black piece never match.
	/// </summary>
	public int MatchColor()
	{
		if (PrefabIndex > 6 || specialType == SpecialType.Destroyer)
			return -1;
		return PrefabIndex;
	}

	public void ObjectEnable()
	{
		gameObject.SetActive(true);
		ClearFlags();
	}

	public void ObjectDisable()
	{
		ClearFlags();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Pooled pieces come back with their old state, so every flag, the neighbours, the column link
	/// and the 1.1 selection scale are reset.
	/// </summary>
	void ClearFlags()
	{
		brust = explodeAsSpecial = isSelected = isTouched = isSwiping = TutorialBlocked = TutorialSelected = false;
		allowMoveDir = TutorialAllowMoveOnlyInDir.all;
		adjacentItems = new PlayingObject[4];
		myColumnScript = null;
		transform.localScale = Vector3.one;
	}

	public void SelectMe()
	{
		isSelected = true;
	}

	public void UnSelectMe()
	{
		isSelected = false;
	}

	public void UpdateAnimation(bool play)
	{
		float scale = isSelected || play ? 1.1f : 1f;
		transform.localScale = new Vector3(scale, scale, transform.localScale.z);
	}

	void OnMouseDown()
	{
		if (specialType == SpecialType.Bomber || specialType == SpecialType.Shuffler)
			return;
		// Any press resets the hint timer, even one that is then ignored.
		GameOperations.instance.StopShowingHint();
		if (GameOperations.instance.ObjectMoved != null)
			return;
		if (PauseMenu.instance.Paused || GameRules.instance.Win)
			return;
		if (GameManager.instance.isBusy || TutorialBlocked)
			return;
		isTouched = true;
		GameOperations.instance.ObjectMoved = this;
		GameOperations.instance.TouchedMoved = false;
		dragged = false;
		touchStart = Input.mousePosition;
	}

	void OnMouseDrag()
	{
		if (GameOperations.instance.ObjectMoved != this || GameOperations.instance.TouchedMoved)
			return;
		Vector2 delta = (Vector2)Input.mousePosition - touchStart;
		if (delta.magnitude < swipeDistance)
			return;
		// Set before the tutorial and neighbour checks, so a drag that swaps nothing still uses up
		// the press, and the release does not count as a tap.
		GameOperations.instance.TouchedMoved = true;
		dragged = true;
		int dir;
		// The larger axis wins, and screen y grows upward: a delta of (30, -10) gives dir 3,
		// right, and (5, 40) gives dir 0, up.
		if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
			dir = delta.x > 0 ? 3 : 2;
		else
			dir = delta.y > 0 ? 0 : 1;
		if (allowMoveDir != TutorialAllowMoveOnlyInDir.all && allowMoveDir != swipeDirs[dir])
			return;
		PlayingObject other = adjacentItems[dir];
		if (other == null || GameManager.instance.isBusy)
			return;
		isSwiping = true;
		SwapTwoObject.instance.SwapTwoItems(this, other);
	}

	void OnMouseUp()
	{
		if (!isTouched || specialType == SpecialType.Bomber || specialType == SpecialType.Shuffler)
			return;
		// A swiping piece keeps ObjectMoved set, so no other press starts during the swap.
		if (!isSwiping)
		{
			GameOperations.instance.ObjectMoved = null;
			GameOperations.instance.TouchedMoved = false;
		}
		if (!TutorialSelected)
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0f);
		isTouched = false;
		if (!dragged)
			ObjectSelected();
	}

	void ObjectSelected()
	{
		GameOperations ops = GameOperations.instance;
		if (isSelected)
		{
			UnSelectMe();
			ops.item1 = null;
		}
		else if (ops.item1 == null)
		{
			ops.item1 = this;
			SelectMe();
		}
		else if (Vector2.Distance(ops.item1.transform.position, transform.position) < GameManager.instance.gapBetweenObjects + 0.2f)
		{
			ops.item2 = this;
			SelectMe();
			SwapTwoObject.instance.SwapTwoItems(ops.item1, ops.item2);
		}
		else
		{
			ops.item1.UnSelectMe();
			ops.item1.UpdateAnimation(false);
			ops.item1 = this;
			SelectMe();
		}
		UpdateAnimation(false);
	}

	/// <summary>
	/// The piece bursts: goals, score or coin, particles and sound, the jelly of its cell; then its
	/// cell empties and it goes back to its pool or is destroyed.
	/// </summary>
	public void Burst()
	{
		brust = false;
		// The cell is emptied first, so a ninja's AssignBurst, which skips empty cells, does not
		// flag this piece again.
		myColumnScript.playingObjectsScript[indexInColumn] = null;
		myColumnScript.playingObjectsScriptList[indexInColumn] = null;
		if (specialObjectScript != null)
			specialObjectScript.AssignBurst();
		GameManager.instance.CountGoal(PrefabIndex);
		if (PrefabIndex == 8)
		{
			GameManager.instance.coins++;
			// Balances the count that Spawn raised when the coin was made.
			GameRules.instance.CoinsOnStage--;
			PerticlesPoolingManager.instance.PlayParticle(ParticlesType.CoinEnd, transform.position);
			SoundFxManager.instance.PlayCoin();
		}
		else
		{
			// With ComboMultiplier 3 a burst adds 30.
			GameManager.instance.score += 10 * GameManager.instance.ComboMultiplier;
			if (explodeAsSpecial)
			{
				PerticlesPoolingManager.instance.PlayParticle(ParticlesType.SpecialExplosion, transform.position);
				SoundFxManager.instance.PlaySpecialHit();
			}
			else
			{
				PerticlesPoolingManager.instance.PlayParticle(ParticlesType.BasicExplosion, transform.position);
				SoundFxManager.instance.PlayBoom();
			}
			PerticlesPoolingManager.instance.PlayParticle(ParticlesType.Points, transform.position);
		}
		// Runs before ObjectDisable, which clears myColumnScript.
		myColumnScript.BreakJelly(indexInColumn);
		// Only plain colour pieces without a ninja script go back to the pool; all other pieces
		// are destroyed.
		if (PrefabIndex < 7 && specialObjectScript == null)
		{
			ObjectDisable();
			ObjectPoolingManager.instance.DestroyFurrie(this);
		}
		else
			Destroy(gameObject);
	}
}

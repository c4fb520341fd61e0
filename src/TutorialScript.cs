/*
 * Runs a step-by-step tutorial over the game board, driven by an inspector-filled array of
 * TutorialSettings. Each ShowNext call advances a 1-based step counter, blocks every board object,
 * and then shows a mascot and text box. Depending on the step's flags, it then shows a timed info
 * note, a looping push hint on one cell, or a looping swipe hint between two cells. Hide undoes
 * the highlights and unblocks the board, and Finish clears the GameRules tutorial flags once
 * ShowNext runs past the last step. SelectTutorialObject, DeselectTutorialObject, Hide and
 * SellectAdditional all read Tutorials[ActualTutorialNr - 1], so they need ShowNext to have
 * advanced the counter at least once.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the last instance that woke, so other scripts can reach the tutorial without
	/// a reference.
	/// </summary>
	public static TutorialScript instance;
	public TutorialSettings[] Tutorials;
	public GameObject DownBar;
	public GameObject GrayQuad;
	/// <summary>
	/// ShowNext overwrites this with the number of configured steps each time it runs.
	/// </summary>
	public int TutorialNr;
	/// <summary>
	/// Count of steps started so far, which makes it 1-based; the current step's settings are
	/// always Tutorials[ActualTutorialNr - 1].
	/// </summary>
	public int ActualTutorialNr;
	public bool LastTutorial;
	public tk2dSprite Furrie;
	public tk2dSprite TextBox;
	public tk2dTextMesh Text;
	public GameObject HandObject;
	public tk2dSprite Hand;
	public tk2dSprite SwapBar;
	/// <summary>
	/// World positions of the source and target cells of the current step, captured just before the
	/// hand is placed.
	/// </summary>
	Vector3 HandPosition1;
	Vector3 HandPosition2;

	// Use this for initialization
	void Awake() {
		// All overlay sprites start hidden, so nothing shows until ShowNext enables them.
		instance = this;
		Furrie.renderer.enabled = false;
		TextBox.renderer.enabled = false;
		Text.renderer.enabled = false;
		Hand.renderer.enabled = false;
		SwapBar.renderer.enabled = false;
	}

	void Start() {
		GameRules.instance.isTutorialOn = true;
		GameRules.instance.isTutorial = true;
	}

	// Update is called once per frame
	void Update() {

	}

	void ShowText() {

		// ShowText runs one second after ShowNext through Invoke, so this check stops the text
		// from appearing if Hide has cleared isTutorial during that second.
		if (GameRules.instance.isTutorial) {
			TextBox.renderer.enabled = true;
			Text.renderer.enabled = true;
		}
	}

	public void Finish() {
		// Clears both flags, unlike Hide, which clears only isTutorial and leaves isTutorialOn set
		// between steps.
		GameRules.instance.isTutorial = false;
		GameRules.instance.isTutorialOn = false;
	}

	public void ShowNext() {
		// GetLength(0) on this one-dimensional array is its length, for example 4 for four
		// configured steps.
		int tempTutLenght = Tutorials.GetLength(0);
		TutorialNr = tempTutLenght;
		// With 4 steps, calls made while the counter is 0 to 3 start steps 1 to 4, and a call made
		// when the counter is 4 ends the tutorial instead.
		if (tempTutLenght <= ActualTutorialNr) {
			Finish();
		} else {
			// Every board object is blocked first, and the branches below unblock only the cells
			// the player may use.
			BlockAll();
			GameRules.instance.isTutorial = true;
			ActualTutorialNr++;


			// Brings the gray overlay to the origin; Hide moves it back out to x = 12.
			GrayQuad.transform.position = new Vector3(0, 0, 0.5f);
			Furrie.renderer.enabled = true;



			Vector3 toPosition1 = new Vector3(Furrie.transform.position.x, -4.8f, Furrie.transform.position.z);
			Vector3 toPosition2 = new Vector3(Furrie.transform.position.x, -3.45f, Furrie.transform.position.z);



			// Snaps the mascot down to y = -4.8 and then eases it up to y = -3.45 over 1.5
			// seconds, so it slides into view.
			Furrie.transform.localPosition = toPosition1;

			iTween.MoveTo(Furrie.transform.gameObject, iTween.Hash("islocal", true, "position", toPosition2, "time", 1.5f, "EaseType", "easeOutQuad"));
			Invoke("ShowText", 1);

			Text.text = Tutorials[ActualTutorialNr - 1].TutorialText;

			if (Tutorials[ActualTutorialNr - 1].OnlyInfo) {

				// An info-only step highlights just its additional cells, and the whole overlay is
				// removed after a fixed 5 seconds.
				SellectAdditional();
				Invoke("Hide", 5f);
				return;


			}

			// A push step unblocks and points at a single cell given by MoveFrom, and it does not
			// show the swap bar.
			if (Tutorials[ActualTutorialNr - 1].ShowPush) {
				int tempMoveFromX = (int)Tutorials[ActualTutorialNr - 1].MoveFrom.x;
				int tempMoveFromY = (int)Tutorials[ActualTutorialNr - 1].MoveFrom.y;
				ShowPushHand(tempMoveFromX, tempMoveFromY);
				return;

			}

			Hand.renderer.enabled = true;
			SwapBar.renderer.enabled = true;

			if (Tutorials[ActualTutorialNr - 1].Vectical) {
				SwapBar.transform.rotation = Quaternion.Euler(new Vector3(0, 180, -90));
			} else {
				SwapBar.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
			}

			int tempMoveFromX2 = (int)Tutorials[ActualTutorialNr - 1].MoveFrom.x;
			int tempMoveFromY2 = (int)Tutorials[ActualTutorialNr - 1].MoveFrom.y;
			int tempMoveToX2 = (int)Tutorials[ActualTutorialNr - 1].MoveTo.x;
			int tempMoveToY2 = (int)Tutorials[ActualTutorialNr - 1].MoveTo.y;

			// MoveFrom and MoveTo hold a column index in x and a slot index in y, truncated to
			// int.
			PlayingObject tempPO1 = (PlayingObject)ColumnManager.instance.gameColumns[tempMoveFromX2].playingObjectsScriptList[tempMoveFromY2];
			PlayingObject tempPO2 = (PlayingObject)ColumnManager.instance.gameColumns[tempMoveToX2].playingObjectsScriptList[tempMoveToY2];


			// The source stays movable while the target stays blocked, so the player can start the
			// swap only from the source.
			tempPO1.TutorialBlocked = false;
			tempPO2.TutorialBlocked = true;

			bool tempForward = false;

			// The direction is chosen by comparing world positions on the axis of the move. For
			// example, a horizontal step with the source at x = 1 and the target at x = 2 sets
			// tempForward, which gives left.
			if (Tutorials[ActualTutorialNr - 1].Vectical) {
				if (tempPO1.transform.position.y < tempPO2.transform.position.y) {
					tempForward = true;
				}

			} else {
				if (tempPO1.transform.position.x < tempPO2.transform.position.x) {
					tempForward = true;
				}

			}


			if (Tutorials[ActualTutorialNr - 1].Vectical) {
				if (tempForward) {
					tempPO1.allowMoveDir = TutorialAllowMoveOnlyInDir.up;
				} else {
					tempPO1.allowMoveDir = TutorialAllowMoveOnlyInDir.down;
				}
			} else {
				if (tempForward) {
					tempPO1.allowMoveDir = TutorialAllowMoveOnlyInDir.left;
				} else {
					tempPO1.allowMoveDir = TutorialAllowMoveOnlyInDir.right;
				}
			}




			SelectTutorialObject(tempPO1);
			SelectTutorialObject(tempPO2);
			SellectAdditional();

			// The hand loops on one local axis between -1.22 and -0.54 every 1.5 seconds, while
			// the other axis stays at -0.54.
			float tempTime1 = 1.5f;
			float tempMax1 = -0.54f;
			float tempMin2 = -1.22f;
			HandPosition1 = tempPO1.transform.position;
			HandPosition2 = tempPO2.transform.position;
			Hand.transform.localPosition = new Vector3(-0.54f, -0.54f, 1f);

			// The hand anchor goes to the cell that comes later on the move axis, pushed 1.5 back
			// in z.
			if (tempForward) {
				HandObject.transform.position = HandPosition2 + new Vector3(0, 0, 1.5f);
			} else {
				HandObject.transform.position = HandPosition1 + new Vector3(0, 0, 1.5f);
			}

			// In the forward case the loop runs from -1.22 toward -0.54, and in the other case
			// from -0.54 toward -1.22.
			if (Tutorials[ActualTutorialNr - 1].Vectical) {
				if (tempForward) {

					Hand.transform.localPosition = new Vector3(-0.54f, tempMin2, 1f);
					iTween.MoveTo(Hand.transform.gameObject, iTween.Hash("position", new Vector3(Hand.transform.localPosition.x, tempMax1, Hand.transform.localPosition.z),

					"time", tempTime1, "EaseType", "easeOutQuad", "looptype", iTween.LoopType.loop, "islocal", true));


				} else {
					Hand.transform.localPosition = new Vector3(-0.54f, tempMax1, 1f);
					iTween.MoveTo(Hand.transform.gameObject, iTween.Hash("position", new Vector3(Hand.transform.localPosition.x, tempMin2, Hand.transform.localPosition.z),

					"time", tempTime1, "EaseType", "easeOutQuad", "looptype", iTween.LoopType.loop, "islocal", true));
				}
			} else {
				if (tempForward) {
					Hand.transform.localPosition = new Vector3(tempMin2, -0.54f, 1f);
					iTween.MoveTo(Hand.transform.gameObject, iTween.Hash("position", new Vector3(tempMax1, Hand.transform.localPosition.y, Hand.transform.localPosition.z),

					"time", tempTime1, "EaseType", "easeOutQuad", "looptype", iTween.LoopType.loop, "islocal", true));

				} else {
					Hand.transform.localPosition = new Vector3(tempMax1, -0.54f, 1f);
					iTween.MoveTo(Hand.transform.gameObject, iTween.Hash("position", new Vector3(tempMin2, Hand.transform.localPosition.y, Hand.transform.localPosition.z),

					"time", tempTime1, "EaseType", "easeOutQuad", "looptype", iTween.LoopType.loop, "islocal", true));
				}
			}
		}



	}

	public void SellectAdditional() {
		// A step with no additional cells is allowed and simply highlights nothing extra.
		if (Tutorials[ActualTutorialNr - 1].AdditionalObjects == null) {
			return;
		}

		foreach (Vector2 v2 in Tutorials[ActualTutorialNr - 1].AdditionalObjects) {
			int tx = (int)v2.x;
			int ty = (int)v2.y;
			PlayingObject tempPO1 = (PlayingObject)ColumnManager.instance.gameColumns[tx].playingObjectsScriptList[ty];

			SelectTutorialObject(tempPO1);
		}
	}

	public void DesellectAdditional() {
		// Uses the same step as SellectAdditional, so it must run before the counter advances to
		// the next step.
		if (Tutorials[ActualTutorialNr - 1].AdditionalObjects == null) {
			return;
		}
		foreach (Vector2 v2 in Tutorials[ActualTutorialNr - 1].AdditionalObjects) {
			int tx = (int)v2.x;
			int ty = (int)v2.y;
			PlayingObject tempPO1 = (PlayingObject)ColumnManager.instance.gameColumns[tx].playingObjectsScriptList[ty];

			DeselectTutorialObject(tempPO1);
		}
	}

	public void ShowPushHand(int xPosition, int yPosition) {
		Hand.renderer.enabled = true;

		// Only this cell is unblocked. It is not passed to SelectTutorialObject, so its depth
		// stays unchanged, and only the additional cells are highlighted.
		PlayingObject tempPO1 = (PlayingObject)ColumnManager.instance.gameColumns[xPosition].playingObjectsScriptList[yPosition];

		tempPO1.TutorialBlocked = false;
		print("x: " + xPosition + " y: " + yPosition);
		if (Tutorials[ActualTutorialNr - 1].AdditionalObjects != null)
		foreach (Vector2 v2 in Tutorials[ActualTutorialNr - 1].AdditionalObjects) {
			int tx = (int)v2.x;
			int ty = (int)v2.y;
			PlayingObject tempPO2 = (PlayingObject)ColumnManager.instance.gameColumns[tx].playingObjectsScriptList[ty];

			SelectTutorialObject(tempPO2);
		}

		// The hand loops from the local offset (-0.6, -0.1) to (-0.31, -0.41) every 0.5 seconds.
		float tempTime1 = 0.5f;
		Vector3 tempMax1 = new Vector3(-0.6f, -0.1f, 1f);
		Vector3 tempMin2 = new Vector3(-0.31f, -0.41f, 1f);

		HandPosition1 = tempPO1.transform.position;
		// The hand anchor sits on the pushed cell, pushed 1.5 back in z.
		HandObject.transform.position = HandPosition1 + new Vector3(0, 0, 1.5f);

		Hand.transform.localPosition = tempMax1;
		iTween.MoveTo(Hand.transform.gameObject, iTween.Hash("position", tempMin2,

		"time", tempTime1, "EaseType", "easeOutQuad", "looptype", iTween.LoopType.loop, "islocal", true));

	}

	public void SelectTutorialObject(PlayingObject gobject) {

		// A highlight is made by changing local z depth: the object goes to 1, or 0 if special,
		// the jellyObjects2 entry goes to 0, and the jellyObjects entry goes to 0.8, which happens
		// only when the step sets ShowStones.
		float tempStoneZ = 1f;
		float tempStonePlasticZ = 0f;
		float tempPopcicle = 0.8f;

		if (gobject.isSpecial) {
			tempStoneZ = 0f;
		}



		Vector3 tempPos = new Vector3(gobject.transform.localPosition.x, gobject.transform.localPosition.y, tempStoneZ);
		gobject.transform.localPosition = tempPos;
		gobject.TutorialSelected = true;
		// The object's slot index picks the matching entries in its column's two jelly arrays.
		int tempIndex = gobject.indexInColumn;
		if (gobject.myColumnScript.jellyObjects2[tempIndex] != null) {
			GameObject tempJelly = gobject.myColumnScript.jellyObjects2[tempIndex];
			Vector3 tempPos2 = new Vector3(tempJelly.transform.localPosition.x, tempJelly.transform.localPosition.y, tempStonePlasticZ);
			tempJelly.transform.localPosition = tempPos2;
		}

		if (!Tutorials[ActualTutorialNr - 1].ShowStones) {
			return;
		}
		if (gobject.myColumnScript.jellyObjects[tempIndex] != null) {
			GameObject tempJelly = gobject.myColumnScript.jellyObjects[tempIndex];
			Vector3 tempPos2 = new Vector3(tempJelly.transform.localPosition.x, tempJelly.transform.localPosition.y, tempPopcicle);
			tempJelly.transform.localPosition = tempPos2;
		}
	}

	public void DeselectTutorialObject(PlayingObject gobject) {
		if (gobject == null) {
			return;
		}
		// Deselecting puts the object back at z 0 and both jelly layers back at -1.
		float tempStoneZ = -1f;
		float tempPopcicle = -1f;

		Vector3 tempPos = new Vector3(gobject.transform.localPosition.x, gobject.transform.localPosition.y, 0f);
		gobject.transform.localPosition = tempPos;
		gobject.TutorialSelected = false;
		int tempIndex = gobject.indexInColumn;

		if (gobject.myColumnScript != null && gobject.myColumnScript.jellyObjects2[tempIndex] != null) {
			GameObject tempJelly = gobject.myColumnScript.jellyObjects2[tempIndex];
			Vector3 tempPos2 = new Vector3(tempJelly.transform.localPosition.x, tempJelly.transform.localPosition.y, tempStoneZ);
			tempJelly.transform.localPosition = tempPos2;
		}
		if (!Tutorials[ActualTutorialNr - 1].ShowStones) {
			return;
		}
		if (gobject.myColumnScript.jellyObjects[tempIndex] != null) {
			GameObject tempJelly = gobject.myColumnScript.jellyObjects[tempIndex];
			Vector3 tempPos2 = new Vector3(tempJelly.transform.localPosition.x, tempJelly.transform.localPosition.y, tempPopcicle);
			tempJelly.transform.localPosition = tempPos2;
		}
	}

	/// <summary>
	/// Only isTutorial is cleared here, so ShowNext must be called again to start the next step or
	/// to reach Finish.
	/// </summary>
	public void Hide() {
		GameRules.instance.isTutorial = false;
		iTween.Stop(Hand.transform.gameObject);
		GrayQuad.transform.position = new Vector3(12, 0, 0);
		Furrie.renderer.enabled = false;
		TextBox.renderer.enabled = false;
		Text.renderer.enabled = false;
		Hand.renderer.enabled = false;
		SwapBar.renderer.enabled = false;

		// MoveFrom and MoveTo are read for every kind of step, including info-only steps, to find
		// the two cells to deselect.
		int tempMoveFromX2 = (int)Tutorials[ActualTutorialNr - 1].MoveFrom.x;
		int tempMoveFromY2 = (int)Tutorials[ActualTutorialNr - 1].MoveFrom.y;
		int tempMoveToX2 = (int)Tutorials[ActualTutorialNr - 1].MoveTo.x;
		int tempMoveToY2 = (int)Tutorials[ActualTutorialNr - 1].MoveTo.y;

		PlayingObject tempPO1 = (PlayingObject)ColumnManager.instance.gameColumns[tempMoveFromX2].playingObjectsScriptList[tempMoveFromY2];
		PlayingObject tempPO2 = (PlayingObject)ColumnManager.instance.gameColumns[tempMoveToX2].playingObjectsScriptList[tempMoveToY2];

		DeselectTutorialObject(tempPO1);
		DeselectTutorialObject(tempPO2);
		DesellectAdditional();
		// This runs last and also deselects every board object and resets each one's allowed
		// direction to all, so the per-cell deselects above overlap with it.
		UnBlockAll();
	}

	private void BlockAll() {
		for (int i = 0; i < ColumnManager.instance.numberOfColumns; i++) {
			// The number of slots per column is taken from the length of itemAvailability, while
			// the objects themselves are read from playingObjectsScript.
			int tempHowManyObjects = ColumnManager.instance.gameColumns[i].itemAvailability.GetLength(0);
			for (int j = 0; j < tempHowManyObjects; j++) {
				PlayingObject tempPlayingObject = ColumnManager.instance.gameColumns[i].playingObjectsScript[j];
				// Empty slots are skipped.
				if (tempPlayingObject != null) {
					tempPlayingObject.TutorialBlocked = true;
				}
			}

		}
	}

	private void UnBlockAll() {
		for (int i = 0; i < ColumnManager.instance.numberOfColumns; i++) {
			int tempHowManyObjects = ColumnManager.instance.gameColumns[i].itemAvailability.GetLength(0);
			for (int j = 0; j < tempHowManyObjects; j++) {
				PlayingObject tempPlayingObject = ColumnManager.instance.gameColumns[i].playingObjectsScript[j];
				if (tempPlayingObject != null) {
					tempPlayingObject.TutorialBlocked = false;
					tempPlayingObject.allowMoveDir = TutorialAllowMoveOnlyInDir.all;
					DeselectTutorialObject(tempPlayingObject);
				}
			}

		}
	}







}

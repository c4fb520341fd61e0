using System.IO;
using UnityEngine;
using Xunit;

static class LevelHost
{
	// Opens the level with a new save; by default waits until its goals banner has gone.
	public static void Open(int level, float wait = 4.5f)
	{
		EngineHost.Reset();
		EngineHost.PersistentDataPath = Directory.CreateTempSubdirectory("level").FullName;
		EngineHost.Seed = 1;
		// The answer given here decides the rating flag: the win test switches it to RATED and
		// then finds GameControl.Rated saved as true.
		MobileNativeRateUs.Answer = MNDialogResult.REMIND;
		Scenes.Register();
		// Level n is the scene named by its number as text, so level 2 is scene "2", as the reset
		// tests assert.
		EngineHost.LoadLevelNow(level.ToString());
		// LevelOpensWithItsGoalsPanel passes 2.1 instead of the default, to find the banner still
		// on screen.
		EngineHost.Run(wait);
	}

	/// <summary>
	/// Columns and rows run 0 to 6, and null means an empty cell or a no-cell.
	/// </summary>
	public static PlayingObject At(int col, int row) { return Program.Piece(col, row); }
	public static int Moves { get { return GameRules.instance.ActualMoves; } }
	public static string Text(GameObject go) { return go.GetComponent<tk2dTextMesh>().text; }
	/// <summary>
	/// The second child of goal i's item holds its "collected / target" text, e.g. "0 / 9" on a new
	/// level 3.
	/// </summary>
	public static string Goal(int i) { return Text(GameRules.instance.ItemObjects[i].transform.GetChild(1).gameObject); }
	public static void Click(string name, float wait) { EngineHost.Click(GameObject.Find(name)); EngineHost.Run(wait); }

	// Swipes one of the swaps that make a line (FindMove gives a right or a down neighbour).
	public static void MakeLine()
	{
		PlayingObject[] move = GameOperations.instance.FindMove();
		// If the pair's columns differ the partner lies to the right, otherwise below: for a pair
		// (2,4) and (3,4) this swipes right from (2,4).
		Program.Swipe(move[0].ColumnIndex, move[0].indexInColumn, move[1].ColumnIndex != move[0].ColumnIndex ? "right" : "down");
	}

	// After a swipe, the moment the flagged pieces have burst and the columns have not fallen yet.
	public static void UntilBurst() { EngineHost.Run(0.4f); }

	/// <summary>
	/// Counts null cells over all 49 cells, e.g. 3 just after a three-piece line bursts and before
	/// the column falls.
	/// </summary>
	public static int Empty()
	{
		int n = 0;
		for (int col = 0; col < 7; col++)
			for (int row = 0; row < 7; row++)
				if (At(col, row) == null) n++;
		return n;
	}
}

public class LevelTurnTests
{
	[Fact]
	public void LevelOpensWithItsGoalsPanel()
	{
		// At 2.1 seconds the goals panel is still centred at y 0, showing level 3's targets 9 and
		// 10.
		LevelHost.Open(3, 2.1f);
		StartTargetObject panel = GameObject.Find("StartTarget").GetComponent<StartTargetObject>();
		Assert.Equal(0f, panel.transform.position.y, 1);
		Assert.Equal(new[] { "9", "10" }, System.Array.ConvertAll(panel.CollectItems, g => LevelHost.Text(g.transform.GetChild(1).gameObject)));
		Assert.Equal("0 / 9", LevelHost.Goal(0));
		Assert.Equal("20", LevelHost.Text(GameObject.Find("MovesVar")));
		// Two and a half seconds later the panel has moved to y 8, off the board.
		EngineHost.Run(2.5f);
		Assert.Equal(8f, panel.transform.position.y, 1);
	}

	[Fact]
	public void SwipeThatMakesALineBurstsItThenTheCascadeShowsTheComboAndOneMoveIsCharged()
	{
		LevelHost.Open(2);
		// The swipe below swaps (4,3) into (3,3) and makes a line in column 3, rows 1 to 3, so
		// this top piece later falls three rows.
		PlayingObject top = LevelHost.At(3, 0);
		Program.Swipe(4, 3, "left");
		LevelHost.UntilBurst();
		// At the burst the three line cells are empty but the column has not fallen yet.
		Assert.Null(LevelHost.At(3, 1));
		Assert.Null(LevelHost.At(3, 3));
		Assert.Equal(3, LevelHost.Empty());
		// Another 0.4 seconds lets the column fall and new pieces fill the top, so no cell is left
		// empty.
		EngineHost.Run(0.4f);
		Assert.Equal(top, LevelHost.At(3, 3));
		Assert.Equal(0, LevelHost.Empty());
		// The cascade after the fall shows the x2 combo, and both goals and the score count pieces
		// from both the line and the cascade.
		EngineHost.Run(0.2f);
		Assert.Equal("x2", GameObject.Find("ComboMultiplier").GetComponent<tk2dSprite>().CurrentSprite);
		Assert.Equal("3 / 12", LevelHost.Goal(0));
		Assert.Equal("3 / 6", LevelHost.Goal(1));
		Assert.Equal(30 + 3 * 20, GameManager.instance.score);
		// No move is charged yet; the counter drops to 19 only once the board has settled, a few
		// seconds later.
		Assert.Equal(20, LevelHost.Moves);
		EngineHost.Run(3);
		Assert.Equal(19, LevelHost.Moves);
		Assert.Equal("19", LevelHost.Text(GameObject.Find("MovesVar")));
		Assert.Equal(0, LevelHost.Empty());
		// isBusy false means the level takes input again.
		Assert.False(GameManager.instance.isBusy);
	}

	[Fact]
	public void PiecesFallPastANoCellWhichStaysEmpty()
	{
		LevelHost.Open(9);
		PlayingObject above = LevelHost.At(3, 2);
		// The piece is flagged to burst and AssignNeighbours is called, as the ninja test also
		// does, so no swipe is needed.
		LevelHost.At(3, 4).brust = true;
		GameOperations.instance.AssignNeighbours();
		EngineHost.Run(0.45f);
		// In level 9, (3,3) is a no-cell: the piece from row 2 drops over it into row 4, row 3
		// stays null, and a new piece fills row 0.
		Assert.Equal(above, LevelHost.At(3, 4));
		Assert.Null(LevelHost.At(3, 3));
		Assert.NotNull(LevelHost.At(3, 0));
	}

	[Fact]
	public void WrongSwipeGoesBackWithNoMoveCharged()
	{
		LevelHost.Open(2);
		PlayingObject piece = LevelHost.At(0, 0);
		Program.Swipe(0, 0, "right");
		// Swiping (0,0) right makes no line: 0.1 seconds in the pieces have swapped, and by 1.1
		// seconds the swap is undone with the counter still at 20.
		EngineHost.Run(0.1f);
		Assert.Equal(piece, LevelHost.At(1, 0));
		EngineHost.Run(1);
		Assert.Equal(piece, LevelHost.At(0, 0));
		Assert.Equal(20, LevelHost.Moves);
		Assert.False(GameManager.instance.isBusy);
	}

	[Fact]
	public void TouchThenTapOnANeighbourSwapsThem()
	{
		LevelHost.Open(2);
		PlayingObject first = LevelHost.At(4, 3);
		// A touch at the piece's screen position selects it; a tap on the neighbour (3,3) then
		// makes the same swap as swiping (4,3) left.
		EngineHost.Touch(EngineHost.ToScreen(first.transform.position));
		Assert.True(first.isSelected);
		Program.Tap(3, 3);
		EngineHost.Run(3);
		Assert.Equal(19, LevelHost.Moves);
		Assert.False(first.isSelected);
	}

	[Fact]
	public void SwipeEndsTheSelectionOfATappedPiece()
	{
		LevelHost.Open(2);
		PlayingObject tapped = LevelHost.At(6, 0);
		Program.Tap(6, 0);
		Assert.True(tapped.isSelected);
		// A swipe elsewhere ends the selection of the tapped piece, which stays in place with its
		// scale back to 1.
		Program.Swipe(4, 3, "left");
		EngineHost.Run(1);
		Assert.Equal(tapped, LevelHost.At(6, 0));
		Assert.False(tapped.isSelected);
		Assert.Equal(1f, tapped.transform.localScale.x);
	}

	[Fact]
	public void CoinReachingTheBottomIsCollected()
	{
		LevelHost.Open(2);
		PlayingObject coin = LevelHost.At(0, 3);
		// The swap on the bottom row clears cells below the coin at (0,3), which falls to row 6
		// within 0.7 seconds.
		Program.Swipe(0, 6, "right");
		EngineHost.Run(0.7f);
		Assert.Equal(coin, LevelHost.At(0, 6));
		EngineHost.Run(0.4f);
		// A destroyed Unity object compares equal to null only through its == operator, so
		// Assert.Null, which checks the reference, would fail here.
		Assert.True(coin == null);
		Assert.Equal(1, GameManager.instance.coins);
	}

	[Fact]
	public void JellyBreaksUnderABurstAndCountsForItsGoal()
	{
		LevelHost.Open(5);
		LevelHost.MakeLine();
		LevelHost.UntilBurst();
		// Counts the jelly layers left on the board after the burst.
		int ice = 0;
		foreach (ColumnScript c in ColumnManager.instance.gameColumns)
			foreach (GameObject layer in c.jellyObjects) if (layer != null) ice++;
		// This holds when every cell began with one layer and each burst cell lost its own, so the
		// broken count also shows as the jelly goal.
		Assert.Equal(49 - LevelHost.Empty(), ice);
		Assert.Equal(LevelHost.Empty() + " / 3", LevelHost.Goal(0));
	}

	[Fact]
	public void ReachingTheGoalsRunsTheFiestaOpensTheWinMenuUnlocksTheNextLevelAndAsksForARating()
	{
		LevelHost.Open(5);
		// With RATED the rating dialog marks the game rated, which the reload below checks.
		MobileNativeRateUs.Answer = MNDialogResult.RATED;
		LevelHost.MakeLine();
		EngineHost.Run(20);
		Assert.True(GameRules.instance.Win);
		// The moves are used up during the fiesta, so the counter is 0 after the win.
		Assert.Equal(0, LevelHost.Moves);
		Assert.Equal(3, Sash.instance.state);
		Assert.Equal(0f, GameObject.Find("WinPanel").transform.position.y, 1);
		Assert.Equal("big_star_on", GameObject.Find("WinStar3").GetComponent<tk2dSprite>().CurrentSprite);
		Assert.Equal(GameManager.instance.scoreString, LevelHost.Text(GameObject.Find("WinScore")));
		// The in-memory values are cleared before Load, so the ones asserted must come from the
		// save the win wrote; indexes are level minus one, so [5] is level 6 and StarsLevels[4] is
		// level 5.
		GameControl.instance.UnlockedLevels[5] = 0;
		GameControl.instance.Rated = false;
		GameControl.instance.Load();
		Assert.Equal(1, GameControl.instance.UnlockedLevels[5]);
		Assert.Equal(3, GameControl.instance.StarsLevels[4]);
		Assert.True(GameControl.instance.Rated);
	}

	[Fact]
	public void OutOfMovesShowsTheNoMovesPanelWhoseResetWorks()
	{
		LevelHost.Open(2);
		// With one move left, the swipe below spends the last one.
		GameRules.instance.SetMoves(1);
		Program.Swipe(4, 3, "left");
		EngineHost.Run(4);
		StartTargetObject panel = GameObject.Find("StartTarget").GetComponent<StartTargetObject>();
		Assert.Equal(InfoType.NoMoves, panel.Type);
		Assert.Equal(0f, panel.transform.position.y, 1);
		Assert.True(GameManager.instance.isBusy);
		GameRules old = GameRules.instance;
		// The panel's buttons are found by type rather than name, and only the Reset one is
		// clicked.
		foreach (UniversalButton b in panel.GetComponentsInChildren<UniversalButton>())
			if (b.Type == ButtonType.Reset) EngineHost.Click(b.gameObject);
		EngineHost.Run(1);
		// The reload of level 2 gives a new GameRules with the full 20 moves.
		Assert.Equal("2", Application.loadedLevelName);
		Assert.NotEqual(old, GameRules.instance);
		Assert.Equal(20, LevelHost.Moves);
	}
}

public class LevelSpecialTests
{
	[Fact]
	public void TappedBomberClearsTheDiamondAroundItAndChargesAMove()
	{
		LevelHost.Open(12);
		// Level 12 has a bomber at (4,5).
		Program.Tap(4, 5);
		EngineHost.Run(0.8f);
		// The cells within two steps of (4,5) are 13, but (4,7) lies off the 7-row board, leaving
		// these 12.
		int[,] diamond = { { 4, 5 }, { 4, 4 }, { 4, 3 }, { 5, 4 }, { 4, 6 }, { 5, 6 }, { 3, 5 }, { 2, 5 }, { 3, 4 }, { 3, 6 }, { 5, 5 }, { 6, 5 } };
		for (int i = 0; i < 12; i++)
			Assert.Null(LevelHost.At(diamond[i, 0], diamond[i, 1]));
		Assert.Equal(12, LevelHost.Empty());
		EngineHost.Run(3);
		Assert.Equal(19, LevelHost.Moves);
	}

	[Fact]
	public void TapOnABomberSetsItOffWithoutSwappingItWithTheSelectedPiece()
	{
		LevelHost.Open(12);
		PlayingObject bomber = LevelHost.At(4, 5);
		Program.Tap(4, 6);
		// The first tap selected (4,6); this tap sets the bomber off where it stands instead of
		// swapping the two.
		Program.Tap(4, 5);
		Assert.Equal(bomber, LevelHost.At(4, 5));
		EngineHost.Run(0.8f);
		Assert.Equal(12, LevelHost.Empty());
	}

	[Fact]
	public void GoalsCollectedWithNoMoveChargedStillWin()
	{
		LevelHost.Open(7);
		// A replay: two stars were won before, and this win, with one move left, earns none.
		GameControl.instance.StarsLevels[6] = 2;
		GameRules.instance.SetMoves(1);
		// Adding 99 to each goal completes them all without a move; the tap on the shuffler at
		// (1,1) then ends the turn with no move charged.
		foreach (GameObject item in GameRules.instance.ItemObjects)
			item.GetComponent<CollectItemScript>().AddCollected(99);
		Program.Tap(1, 1);
		EngineHost.Run(10);
		Assert.True(GameRules.instance.Win);
		Assert.Equal(0f, GameObject.Find("WinPanel").transform.position.y, 1);
		// This win earns no stars, and the stored 2 is kept rather than replaced by 0.
		Assert.Equal(0, GameRules.instance.stars);
		Assert.Equal(2, GameControl.instance.StarsLevels[6]);
	}

	[Fact]
	public void TappedShufflerBurstsAndTheBoardIsShuffledWithNoMoveCharged()
	{
		LevelHost.Open(7);
		PlayingObject shuffler = LevelHost.At(1, 1);
		Program.Tap(1, 1);
		EngineHost.Run(0.5f);
		Assert.True(shuffler == null);
		// While the shuffler works, CruncherBar is in its mode; after 3 more seconds the board has
		// been reshuffled and the mode is off.
		Assert.True(CruncherBar.instance.cruncherMode);
		EngineHost.Run(3);
		// One entry for each of the 49 cells.
		Assert.Equal(49, ColumnManager.instance.RandomLevelObjectArray.Length);
		Assert.False(CruncherBar.instance.cruncherMode);
		Assert.Equal(20, LevelHost.Moves);
	}

	[Fact]
	public void NinjaInALineMatchesAsItsColourAndClearsItsColumn()
	{
		LevelHost.Open(4);
		// Level 4 has a vertical ninja at (3,1), inside the column 3 line that swiping (4,3) left
		// makes.
		Assert.Equal(SpecialType.VerticalNinja, LevelHost.At(3, 1).specialType);
		Program.Swipe(4, 3, "left");
		LevelHost.UntilBurst();
		for (int row = 0; row < 7; row++)
			Assert.Null(LevelHost.At(3, row));
	}

	[Fact]
	public void NinjaBurstByAnythingSetsOffItsRow()
	{
		LevelHost.Open(4);
		PlayingObject ninja = LevelHost.At(0, 6);
		Assert.Equal(SpecialType.HorizontalNinja, ninja.specialType);
		// The horizontal ninja on the bottom row is set off without being part of a line, and only
		// the 7 cells of row 6 are cleared.
		ninja.brust = true;
		GameOperations.instance.AssignNeighbours();
		EngineHost.Run(0.15f);
		for (int col = 0; col < 7; col++)
			Assert.Null(LevelHost.At(col, 6));
		Assert.Equal(7, LevelHost.Empty());
	}

	[Fact]
	public void BlackPieceSwappedWithAColourClearsThatColourAsAMove()
	{
		LevelHost.Open(6);
		// The colour is read before the swap moves the piece at (4,3) into the black piece's
		// place.
		int color = LevelHost.At(4, 3).MatchColor();
		Program.Swipe(3, 3, "right");
		LevelHost.UntilBurst();
		foreach (ColumnScript c in ColumnManager.instance.gameColumns)
			foreach (PlayingObject p in c.playingObjectsScript)
				Assert.True(p == null || (p.MatchColor() != color && p.specialType != SpecialType.Destroyer));
		// This swap is charged as a move once the board settles.
		EngineHost.Run(3);
		Assert.Equal(19, LevelHost.Moves);
	}

	[Fact]
	public void HintShowsAfterARestAndGoesAtTheNextTouch()
	{
		LevelHost.Open(2);
		Assert.False(HintManager.instance.hintIndicator1.renderer.enabled);
		// After 1.5 seconds without input both hint indicators show.
		EngineHost.Run(1.5f);
		Assert.True(HintManager.instance.hintIndicator1.renderer.enabled);
		Assert.True(HintManager.instance.hintIndicator2.renderer.enabled);
		// A tap hides the hint at once, with no time run.
		Program.Tap(0, 0);
		Assert.False(HintManager.instance.hintIndicator1.renderer.enabled);
	}

	[Fact]
	public void BoardWithNoMoveLeftIsReshuffled()
	{
		LevelHost.Open(11);
		// Level 11 opens with no move possible; by the end of Open the board has been reshuffled,
		// a move exists and the level is not busy.
		Assert.Equal(49, ColumnManager.instance.RandomLevelObjectArray.Length);
		Assert.NotNull(GameOperations.instance.FindMove());
		Assert.False(GameManager.instance.isBusy);
	}
}

public class LevelSceneTests
{
	[Fact]
	public void PauseStopsTimeAndResumeGoesOn()
	{
		LevelHost.Open(2);
		LevelHost.Click("PauseButton", 1);
		// Time.time is read once the pause has taken effect; a further second of Run must not
		// advance it.
		float time = Time.time;
		Assert.True(PauseMenu.instance.Paused);
		Assert.Equal(0f, GameObject.Find("PausePanel").transform.position.x, 1);
		EngineHost.Run(1);
		Assert.Equal(time, Time.time);
		LevelHost.Click("ResumeButton", 1);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(PauseMenu.instance.Paused);
		// The pause panel sits at x 0 while shown and back at x 10 after resume.
		Assert.Equal(10f, GameObject.Find("PausePanel").transform.position.x, 1);
	}

	[Fact]
	public void PausedResetReloadsTheLevelAndHomeOpensTheLevelMenu()
	{
		LevelHost.Open(2);
		GameRules old = GameRules.instance;
		LevelHost.Click("PauseButton", 0.5f);
		// The reset from the pause menu reloads level 2 with a new GameRules and time scale back
		// at 1, and the home button does the same.
		LevelHost.Click("ResetButton", 1);
		Assert.Equal("2", Application.loadedLevelName);
		Assert.NotEqual(old, GameRules.instance);
		Assert.Equal(1f, Time.timeScale);
		LevelHost.Click("PauseButton", 0.5f);
		LevelHost.Click("HomeButton", 1);
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void WinMenuLevelMenuButtonOpensTheLevelMenu()
	{
		LevelHost.Open(3);
		LevelHost.Click("LevelMenuButton", 1);
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
	}

	[Fact]
	public void NextOpensTheNextLevel()
	{
		LevelHost.Open(1);
		// Unlocking level 2 lets Next from level 1 open scene "2".
		GameControl.instance.UnlockedLevels[1] = 1;
		LevelHost.Click("NextButton", 1);
		Assert.Equal("2", Application.loadedLevelName);
	}

	[Fact]
	public void NextToAnUnpaidCoinLevelOpensTheLevelMenuWithTheMessage()
	{
		LevelHost.Open(5);
		// Level 6 is unlocked but not paid, so Next falls back to the level menu with a message.
		GameControl.instance.UnlockedLevels[5] = 1;
		LevelHost.Click("NextButton", 1);
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
		Assert.Contains("unlocked", LevelHost.Text(GameObject.Find("InfoText1")));
	}

	[Fact]
	public void NextAfterTheLastLevelOpensWinStat()
	{
		// After level 12, the last, Next opens the WinStat scene.
		LevelHost.Open(12);
		LevelHost.Click("NextButton", 1);
		Assert.Equal("WinStat", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialLetsOnlyTheShownMoveThrough()
	{
		LevelHost.Open(1);
		Assert.Equal(1, TutorialScript.instance.ActualTutorialNr);
		// In the first tutorial step only swiping (4,3) left is let through: these two swipes and
		// the tap leave the counter at level 1's starting 15.
		Program.Swipe(4, 3, "right");
		Program.Swipe(0, 0, "right");
		Program.Tap(3, 3);
		EngineHost.Run(1);
		Assert.Equal(15, LevelHost.Moves);
		Program.Swipe(4, 3, "left");
		EngineHost.Run(3);
		Assert.Equal(14, LevelHost.Moves);
		// The second step only shows information and moves on by itself.
		Assert.True(TutorialScript.instance.Tutorials[1].OnlyInfo);
		Assert.Equal(2, TutorialScript.instance.ActualTutorialNr);
		// A tap step may name no other pieces at all.
		TutorialScript.instance.Tutorials[2].AdditionalObjects = null;
		// Six seconds bring the third step, a tap step, whose hand is checked within a range of
		// heights.
		EngineHost.Run(6);
		Assert.Equal(3, TutorialScript.instance.ActualTutorialNr);
		Assert.InRange(TutorialScript.instance.Hand.transform.localPosition.y, -0.41f, -0.1f);
		// A swipe during the tap step is ignored; only the tap on (0,6) spends a move and ends the
		// tutorial.
		Program.Swipe(1, 6, "up");
		EngineHost.Run(1);
		Assert.Equal(14, LevelHost.Moves);
		Program.Tap(0, 6);
		EngineHost.Run(4);
		Assert.Equal(13, LevelHost.Moves);
		Assert.False(GameRules.instance.isTutorialOn);
	}
}

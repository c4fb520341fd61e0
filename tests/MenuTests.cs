using System;
using System.IO;
using UnityEngine;
using Xunit;

static class MenuHost
{
	public static void Open(string scene, string save = null, RuntimePlatform platform = RuntimePlatform.WindowsPlayer)
	{
		EngineHost.Reset();
		// The platform decides input handling: the Android tests check that a tap opens a level
		// but a drag does not, and that the Home and Menu keys quit.
		EngineHost.Platform = platform;
		// A given folder reuses progress written by Saved; null gives a new empty folder, so the
		// game starts from no progress.
		EngineHost.PersistentDataPath = save ?? Directory.CreateTempSubdirectory("menu").FullName;
		Scenes.Register();
		EngineHost.LoadLevelNow(scene);
		EngineHost.Step();
	}

	// A save folder holding the progress that change makes.
	public static string Saved(Action<GameControl> change)
	{
		// Logo is opened only to have a GameControl to change and save.
		Open("Logo");
		change(GameControl.instance);
		GameControl.instance.Save();
		return EngineHost.PersistentDataPath;
	}

	public static void Click(string name, float wait) { EngineHost.Click(GameObject.Find(name)); EngineHost.Run(wait); }
	public static string Text(string name) { return GameObject.Find(name).GetComponent<tk2dTextMesh>().text; }
	/// <summary>
	/// Stars, crosses and coin blockers are hidden by disabling their renderers, so this reads
	/// whether one is drawn.
	/// </summary>
	public static bool Shown(string name) { return GameObject.Find(name).renderer.enabled; }
	public static LevelManagerButton Level(int n) { return GameObject.Find("Level " + n).GetComponent<LevelManagerButton>(); }
	public static Transform Part(int n, string child) { return GameObject.Find("Level " + n).transform.Find(child); }
	public static SoundFxManager Sound { get { return GameObject.Find("SoundFxManager").GetComponent<SoundFxManager>(); } }
	public static float CameraX { get { return Camera.main.transform.position.x; } }
	/// <summary>
	/// Both points are screen pixels at height 320; a drag from a larger x to a smaller one pages
	/// forward.
	/// </summary>
	public static void Drag(float fromX, float toX) { EngineHost.Drag(new Vector2(fromX, 320), new Vector2(toX, 320)); }
}

public class MenuLevelTests
{
	[Fact]
	public void MenuShowsLevelOneOpenTheRestLockedAndTheTotals()
	{
		MenuHost.Open("ChooseLevel");
		Assert.False(MenuHost.Level(1).locked);
		// Only level 1 opens on a new save, and 12 levels of 3 stars give the 36 in "0/36".
		for (int n = 2; n <= 12; n++) Assert.True(MenuHost.Level(n).locked);
		Assert.Equal("0", MenuHost.Text("BarCoins"));
		Assert.Equal("0/36", MenuHost.Text("BarStars"));
	}

	[Fact]
	public void LockedLevelDoesNothing()
	{
		MenuHost.Open("ChooseLevel");
		MenuHost.Click("Level 2", 2);
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
	}

	[Fact]
	public void AfterWinningLevelOneItShowsItsStarsAndLevelTwoIsOpen()
	{
		MenuHost.Open("1");
		// What GameRules records on a two-star win of level 1.
		GameControl.instance.StarsLevels[0] = 2;
		GameControl.instance.UnlockedLevels[1] = 1;
		// Leaving level 1 by its level menu button shows its 2 stars as two on and one off, and
		// the next level open.
		MenuHost.Click("LevelMenuButton", 0.6f);
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
		Assert.Equal(new[] { "star_on", "star_on", "star_off" }, Array.ConvertAll(MenuHost.Level(1).Stars, s => s.CurrentSprite));
		Assert.False(MenuHost.Level(2).locked);
		Assert.True(MenuHost.Level(3).locked);
		Assert.Equal("2/36", MenuHost.Text("BarStars"));
	}

	[Fact]
	public void CoinLevelAsksForMoreCoinsThenTakesThemAndOpens()
	{
		string save = MenuHost.Saved(gc => { for (int i = 0; i < 6; i++) gc.UnlockedLevels[i] = 1; gc.Coins = 4; });
		MenuHost.Open("ChooseLevel", save);
		// With 4 coins the click only slides the info panel in, with texts naming the price of 10
		// and the coins held.
		MenuHost.Click("Level 6", 1.6f);
		Assert.Contains("spend 10 coins", MenuHost.Text("InfoText1"));
		Assert.Contains("only 4 coins", MenuHost.Text("InfoText2"));
		Assert.Equal(0, GameObject.Find("InfoSlider").transform.position.y, 2);

		GameControl.instance.Coins = 12;
		// With 12 coins the second click pays 10, leaving 2, but the level loads only 0.3 seconds
		// later.
		MenuHost.Click("Level 6", 1.8f);
		Assert.Equal("2", MenuHost.Text("BarCoins"));
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
		EngineHost.Run(0.3f);
		// Level 1 loads as scene index 3 and level 6 as 8, so level n is index n plus 2.
		Assert.Equal(8, Application.loadedLevel);
		// Reopening from the Logo scene reads the save again, so the payment must have been
		// written to disk.
		MenuHost.Open("Logo", save);
		Assert.Equal(2, GameControl.instance.Coins);
		Assert.Equal(1, GameControl.instance.PaidCoinLevels[5]);
	}

	[Fact]
	public void DragPagesToTheSecondPageAndBack()
	{
		MenuHost.Open("ChooseLevel");
		// A 500-pixel drag leftward moves the camera to the second page at x -9.6 within 0.6
		// seconds, and the paging has ended by then.
		MenuHost.Drag(800, 300);
		EngineHost.Run(0.6f);
		Assert.Equal(-9.6f, MenuHost.CameraX, 3);
		Assert.False(SimpleLevelManager.instance.isMovingLevel);
		MenuHost.Drag(300, 800);
		EngineHost.Run(0.6f);
		Assert.Equal(0, MenuHost.CameraX, 3);
	}

	[Fact]
	public void OnAndroidATapOpensALevelAndADragDoesNot()
	{
		MenuHost.Open("ChooseLevel", null, RuntimePlatform.Android);
		Vector2 level1 = EngineHost.ToScreen(MenuHost.Level(1).transform.position);
		// A drag that starts on level 1 does not open it; the later click loads scene index 3,
		// level 1.
		EngineHost.Drag(level1, level1 - new Vector2(400, 0));
		EngineHost.Run(1);
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
		MenuHost.Click("Level 1", 0.6f);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void ProgressIsThereWhenTheGameStartsAgain()
	{
		string save = MenuHost.Saved(gc => { gc.UnlockedLevels[1] = 1; gc.Coins = 7; });
		// The Logo scene loads the save, and the level menu then shows level 2 open and the 7
		// coins.
		MenuHost.Open("Logo", save);
		MenuHost.Open("ChooseLevel", save);
		Assert.False(MenuHost.Level(2).locked);
		Assert.Equal("7", MenuHost.Text("BarCoins"));
	}

	[Fact]
	public void PagingStaysWithinThePagesAndWaitsForTheMove()
	{
		MenuHost.Open("ChooseLevel");
		// A rightward drag on the first page starts no paging.
		MenuHost.Drag(300, 800);
		Assert.False(SimpleLevelManager.instance.isMovingLevel);
		MenuHost.Drag(800, 300);
		Assert.True(SimpleLevelManager.instance.isMovingLevel);
		// This drag comes while the camera is still moving and is ignored, so it ends on the
		// second page.
		MenuHost.Drag(300, 800);
		EngineHost.Run(1);
		Assert.Equal(-9.6f, MenuHost.CameraX, 3);
		// A further leftward drag keeps the camera at -9.6, so there is no page past the second.
		MenuHost.Drag(800, 300);
		EngineHost.Run(1);
		Assert.Equal(-9.6f, MenuHost.CameraX, 3);
	}

	[Fact]
	public void CoinLevelPaysWithExactlyItsPrice()
	{
		// Coins equal to the price of 10 are enough: the level is paid and the coins drop to 0.
		string save = MenuHost.Saved(gc => { for (int i = 0; i < 6; i++) gc.UnlockedLevels[i] = 1; gc.Coins = 10; });
		MenuHost.Open("ChooseLevel", save);
		MenuHost.Click("Level 6", 0.6f);
		Assert.Equal(0, GameControl.instance.Coins);
		Assert.True(MenuHost.Level(6).Paid);
	}

	[Fact]
	public void StarsShowOnlyOnOpenLevelsAndCoinPricesOnlyOnUnpassedCoinLevels()
	{
		// Levels 1 to 7 open, level 6 paid with one star; level 8 stays locked and level 11 is a
		// locked coin level.
		string save = MenuHost.Saved(gc => { for (int i = 0; i < 7; i++) gc.UnlockedLevels[i] = 1; gc.PaidCoinLevels[5] = 1; gc.StarsLevels[5] = 1; });
		MenuHost.Open("ChooseLevel", save);
		Assert.True(MenuHost.Part(1, "Star1").renderer.enabled);
		Assert.False(MenuHost.Part(1, "CoinBlockerBg").renderer.enabled);
		Assert.True(MenuHost.Part(6, "Star1").renderer.enabled);
		Assert.Equal("star_on", MenuHost.Level(6).Stars[0].CurrentSprite);
		Assert.False(MenuHost.Part(6, "Coin_pt").renderer.enabled);
		Assert.False(MenuHost.Part(8, "Star1").renderer.enabled);
		Assert.False(MenuHost.Part(11, "Star1").renderer.enabled);
		// A locked coin level shows its blocker and its price, 20 for level 11, but no stars.
		Assert.True(MenuHost.Part(11, "CoinBlockerBg").renderer.enabled);
		Assert.Equal("20", MenuHost.Part(11, "Coin_pt").GetComponent<tk2dTextMesh>().text);
	}
}

public class MenuSceneTests
{
	[Fact]
	public void LogoMovesFadesAndOpensStart()
	{
		MenuHost.Open("Logo");
		// By 3 seconds the logo has moved to z -10; by 8 seconds Start is loaded.
		EngineHost.Run(3);
		Assert.Equal(-10, GameObject.Find("Logo").transform.position.z, 3);
		EngineHost.Run(5);
		Assert.Equal("Start", Application.loadedLevelName);
	}

	[Fact]
	public void StartOpensTheLevelMenuAfterItsPunch()
	{
		MenuHost.Open("Start");
		// The button's punch delays the load: still Start at 0.8 seconds, the level menu by 1.2.
		MenuHost.Click("StartButton", 0.8f);
		Assert.Equal("Start", Application.loadedLevelName);
		EngineHost.Run(0.4f);
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
	}

	[Fact]
	public void ExitQuitsAndOnAndroidHomeOrMenuQuit()
	{
		MenuHost.Open("Start");
		// The Exit click requests the quit with no time run.
		MenuHost.Click("ExitButton", 0);
		Assert.True(EngineHost.QuitRequested);
		foreach (KeyCode key in new[] { KeyCode.Home, KeyCode.Menu })
		{
			// Each key gets a fresh Open, since the reset clears the quit flag that the key before
			// it set.
			MenuHost.Open("Start", null, RuntimePlatform.Android);
			EngineHost.Key(key);
			Assert.True(EngineHost.QuitRequested);
		}
	}

	[Fact]
	public void SoundAndMusicButtonsSwitchAndShowTheirCrosses()
	{
		MenuHost.Open("Start");
		Assert.False(MenuHost.Shown("SoundCross"));
		MenuHost.Click("SoundButton", 0.6f);
		MenuHost.Click("MusicButton", 0.6f);
		Assert.False(MenuHost.Sound.SoundEnabled);
		Assert.True(MenuHost.Sound.MenuSong.mute);
		Assert.True(MenuHost.Shown("SoundCross") && MenuHost.Shown("MusicCross"));
		MenuHost.Click("SoundButton", 0.6f);
		Assert.True(MenuHost.Sound.SoundEnabled);
		Assert.False(MenuHost.Shown("SoundCross"));
	}

	[Fact]
	public void LinkButtonsOpenTheirLinks()
	{
		MenuHost.Open("Start");
		// One link is opened; the Open below resets the list, so the two level-menu links count as
		// 2 with Facebook's first.
		MenuHost.Click("OtherGamesButton", 0.6f);
		Assert.Single(EngineHost.OpenedUrls);
		MenuHost.Open("ChooseLevel");
		MenuHost.Click("Facebook", 0.6f);
		MenuHost.Click("MoreGames", 0.6f);
		Assert.Equal(2, EngineHost.OpenedUrls.Count);
		Assert.Contains("facebook", EngineHost.OpenedUrls[0]);
	}

	[Fact]
	public void BackButtonsGoBack()
	{
		MenuHost.Open("ChooseLevel");
		// Back in the level menu goes to Start, while WinStat's BackButton leads to the level menu
		// and LevelBackButton to Start.
		MenuHost.Click("Back", 0.6f);
		Assert.Equal("Start", Application.loadedLevelName);
		MenuHost.Open("WinStat");
		MenuHost.Click("BackButton", 0);
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
		MenuHost.Open("WinStat");
		MenuHost.Click("LevelBackButton", 0.6f);
		Assert.Equal("Start", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeQuitsFromLogoAndStartAndLeavesTheLevelMenu()
	{
		foreach (string scene in new[] { "Logo", "Start" })
		{
			MenuHost.Open(scene);
			// Escape in the Logo and Start scenes requests the quit.
			EngineHost.Key(KeyCode.Escape);
			Assert.True(EngineHost.QuitRequested);
		}
		MenuHost.Open("ChooseLevel");
		// In the level menu Escape does not quit but loads scene index 1.
		EngineHost.Key(KeyCode.Escape);
		Assert.False(EngineHost.QuitRequested);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void EachScenePlaysItsTheme()
	{
		MenuHost.Open("Start");
		Assert.True(MenuHost.Sound.MenuSong.isPlaying);
		// Loading level 1 switches to the main song and stops the menu song; WinStat brings the
		// menu song back.
		EngineHost.LoadLevelNow("1");
		EngineHost.Step();
		Assert.True(MenuHost.Sound.MainSong.isPlaying);
		Assert.False(MenuHost.Sound.MenuSong.isPlaying);
		EngineHost.LoadLevelNow("WinStat");
		EngineHost.Step();
		Assert.True(MenuHost.Sound.MenuSong.isPlaying);
	}

	[Fact]
	public void WinStatShowsTheTotalsPadded()
	{
		string save = MenuHost.Saved(gc => { gc.Coins = 57; gc.Score = 1234; gc.StarsLevels[0] = 3; gc.StarsLevels[1] = 2; });
		MenuHost.Open("WinStat", save);
		// Coins are padded to 6 digits and score to 8, and stars add up the levels' counts, 3 plus
		// 2 giving "5/36".
		Assert.Equal("000057", MenuHost.Text("Coins"));
		Assert.Equal("00001234", MenuHost.Text("Score"));
		Assert.Equal("5/36", MenuHost.Text("Stars"));
		Assert.Equal("57", MenuHost.Text("BarCoins"));
	}
}

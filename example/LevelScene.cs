/*
 * Builds a level scene entirely in code. Build picks the level's entry from Levels and gets the
 * shared objects and camera from Scenes.Common. It then creates the prefabs, the board layout, the
 * rules, the bars and the menus, filling each component's fields with the objects it creates.
 * Board, jelly and spawn strings become per-column arrays through Kind, while Piece, Particle,
 * Burst, Sash and Button make the repeated parts. Objects made early, such as the gray backdrop
 * and the rules' DownBar, are handed to components made later, so the steps must keep their order.
 */
using UnityEngine;

/// <summary>
/// The level scenes, built in code from a short table. A board is 7 rows of 7 cells, top row first,
/// column 0 at the screen's left: '.' a random colour, ' ' no cell, rgobvw a colour, c a coin,
/// k the black piece, * a bomber, ? a shuffler, | and - random ninjas, RGOBVW vertical ninjas of that
/// colour, A any special. Jelly: i ice, b a box. spawn: the kinds that come in after bursts, one
/// string a column (or one for all), then random colours.
/// </summary>
public static class LevelScene
{
	/// <summary>
	/// One level's settings. Any field an entry in Levels leaves out keeps the default here: an
	/// entry without moves gets 20, without coins gets 2, and without board or jelly gets null,
	/// which Build reads as all random colours and no jelly.
	/// </summary>
	class Level
	{
		public int moves = 20, coins = 2;
		public FurrColor[] goals;
		public int[] counts;
		public string[] board, jelly;
		/// <summary>
		/// With this single empty string, Build's index col % 1 picks it for every column, so by
		/// default no column gets a spawn list.
		/// </summary>
		public string[] spawn = { "" };
	}

	/// <summary>
	/// The board used when a level gives none.
	/// </summary>
	static readonly string[] Random7 = { ".......", ".......", ".......", ".......", ".......", ".......", "......." };

	/// <summary>
	/// Entry n is level n, since Build reads Levels[level - 1], and the 12 entries match
	/// Scenes.NumberOfLevels. goals and counts are parallel arrays: in the second entry the player
	/// collects 12 red and 6 blue.
	/// </summary>
	static readonly Level[] Levels =
	{
		new Level { moves = 15, coins = 0, goals = new[] { FurrColor.Red }, counts = new[] { 10 },
			board = new[] { "rgobvwr", "obvrrgo", "vwrrobv", "rgobrbr", "obvwrgo", "vwrgobv", "*gobvwr" },
			spawn = new[] { "", "", "", "rgrr", "r", "g", "" } },
		new Level { coins = 3, goals = new[] { FurrColor.Red, FurrColor.Blue }, counts = new[] { 12, 6 },
			board = new[] { "rgobvwr", "obvrrgo", "vwrrobv", "cgobrbr", "vbvwrgo", "vwrgobv", "gvobvwr" } },
		new Level { goals = new[] { FurrColor.JellyIce, FurrColor.Blue }, counts = new[] { 9, 10 },
			jelly = new[] { ".......", ".......", "..iii..", "..iii..", "..iii..", ".......", "......." } },
		new Level { goals = new[] { FurrColor.Orange }, counts = new[] { 15 },
			board = new[] { "rgobvwr", "obvRrgo", "vwrrobv", "rgobrbr", "obvwrgo", "vwrgobv", "-gobvwr" } },
		new Level { moves = 3, goals = new[] { FurrColor.JellyIce }, counts = new[] { 3 },
			jelly = new[] { "iiiiiii", "iiiiiii", "iiiiiii", "iiiiiii", "iiiiiii", "iiiiiii", "iiiiiii" } },
		new Level { goals = new[] { FurrColor.Violet, FurrColor.Red }, counts = new[] { 12, 12 },
			board = new[] { ".......", ".......", ".......", "...k...", ".......", ".......", "......." } },
		new Level { goals = new[] { FurrColor.White }, counts = new[] { 15 },
			board = new[] { ".......", ".?.....", ".......", ".......", ".......", ".....?.", "......." } },
		new Level { goals = new[] { FurrColor.JellyBox }, counts = new[] { 7 },
			jelly = new[] { ".......", ".......", ".......", ".......", ".......", "bbbbbbb", "......." } },
		new Level { goals = new[] { FurrColor.Red, FurrColor.Green, FurrColor.Blue }, counts = new[] { 10, 10, 10 },
			board = new[] { " ..... ", ".......", ".......", "... ...", ".......", ".......", " ..... " } },
		new Level { spawn = new[] { "....|....-" }, goals = new[] { FurrColor.Orange, FurrColor.Violet }, counts = new[] { 20, 20 } },
		new Level { moves = 25, goals = new[] { FurrColor.Red }, counts = new[] { 15 },
			board = new[] { "rgobrgo", "gobrgob", "obrgobr", "brgobrg", "rgobrgo", "gobrgob", "obrgobr" } },
		new Level { coins = 2, goals = new[] { FurrColor.Green, FurrColor.Blue, FurrColor.JellyIce }, counts = new[] { 15, 15, 6 },
			board = new[] { ".......", "..A.A..", ".......", ".c...c.", ".......", "..k.*..", "......." },
			jelly = new[] { ".......", ".......", ".......", "iiiiiii", ".......", ".......", "......." } },
	};

	/// <summary>
	/// Position here equals prefab index, so slot i of playingObjectPrefabs holds the piece named
	/// ColorNames[i], with sprite "f_" plus that name; black is 5 and white 6.
	/// </summary>
	static string[] ColorNames = { "red", "green", "orange", "blue", "violet", "black", "white" };

	/// <summary>
	/// level counts from 1; a value outside 1 to 12 throws at the array index before any object is
	/// made.
	/// </summary>
	public static void Build(int level)
	{
		Level table = Levels[level - 1];
		GameObject cam = Scenes.Common();
		cam.AddComponent<MainCameraScript>();

		// Each particle prefab is made once and kept on GamePrefabs; Particle names it after its
		// type, so ParticlesType.Points gives an object named "PointsParticle".
		GamePrefabs prefabs = new GameObject("GamePrefabs").AddComponent<GamePrefabs>();
		prefabs.pointsParticle = Particle(ParticlesType.Points);
		prefabs.endParticle = Particle(ParticlesType.EndParticlesPuff);
		prefabs.basicExplosionParticle = Particle(ParticlesType.BasicExplosion);
		prefabs.fiestaExplosionParticle = Particle(ParticlesType.FiestaExplosion);
		prefabs.strongerExplosionParticle = Particle(ParticlesType.StrongerExplosion);
		prefabs.strongerTextExplosionParticle = Particle(ParticlesType.StrongerTextExplosion);
		prefabs.coinPointsParticle = Particle(ParticlesType.CoinPoints);
		prefabs.coinExplosionParticle = Particle(ParticlesType.CoinExplosion);
		prefabs.coinEndParticle = Particle(ParticlesType.CoinEnd);
		prefabs.SpecialExplosionParticle = Particle(ParticlesType.SpecialExplosion);
		prefabs.fiestaParticle = Burst("FiestaParticle");
		prefabs.bombExplosionParticlePrefab = Burst("BombExplosionParticle");
		prefabs.comboParticle2 = Burst("ComboParticle");
		prefabs.cruncherParticle = Burst("CruncherParticle");
		prefabs.SmallStarParticles = Burst("SmallStarParticles");
		GameObject cruncher = EngineHost.Prefab("Cruncher");
		cruncher.AddComponent<tk2dSprite>().SetSprite("cruncher");
		prefabs.cruncherPrefab = cruncher.AddComponent<CruncherBar>();

		// One gray backdrop is shared by the start target, the win menu, the pause menu and the
		// tutorial. The camera sits at z 10 facing -z, so z 5 is nearer the camera than the board
		// object at z 0, and the panels at z 6 are nearer still.
		GameObject gray = Scenes.Sprite<tk2dSprite>("GrayBack", null, new Vector3(10, 0, 5), "gray").gameObject;

		GameObject managerObject = new GameObject("GameManager");
		GameManager manager = managerObject.AddComponent<GameManager>();
		GameOperations operations = managerObject.AddComponent<GameOperations>();
		managerObject.AddComponent<SwapTwoObject>();
		// Prefabs are looked up by index, so the slots carry meaning: 0 to 6 the plain colours, 8
		// the coin, 9 the bomber, 10 the jelly box, 11 the jelly ice, 12 the shuffler and 13 to 24
		// the ninjas; 25 slots fit the last index, 24.
		manager.playingObjectPrefabs = new GameObject[25];
		for (int i = 0; i < 7; i++)
			manager.playingObjectPrefabs[i] = Piece(ColorNames[i], i, i == 5 ? SpecialType.Destroyer : SpecialType.None).gameObject;
		manager.playingObjectPrefabs[8] = Piece("coin", 8, SpecialType.None).gameObject;
		manager.playingObjectPrefabs[9] = Piece("bomber", 9, SpecialType.Bomber).gameObject;
		manager.playingObjectPrefabs[9].AddComponent<BomberTouch>();
		manager.playingObjectPrefabs[12] = Piece("shuffler", 12, SpecialType.Shuffler).gameObject;
		manager.playingObjectPrefabs[12].AddComponent<ShufflerTouch>();
		// Scenes.Sprite returns the child sprite, so .transform.parent is the layer prefab, and
		// that layer is what goes into the slot.
		manager.playingObjectPrefabs[10] = Scenes.Sprite<tk2dSprite>("JellyBox", EngineHost.Prefab("JellyBoxLayer").transform, Vector3.zero, "block_box").transform.parent.gameObject;
		manager.playingObjectPrefabs[11] = Scenes.Sprite<tk2dSprite>("JellyIce", EngineHost.Prefab("JellyIceLayer").transform, Vector3.zero, "block_ice").transform.parent.gameObject;
		for (int i = 0; i < 12; i++)
		{
			// Maps twelve steps onto six colours without black: i % 6 runs 0 to 5 and 5 becomes 6,
			// so i = 5 makes white_vertical in slot 18 and i = 11 makes white_horizontal in slot
			// 24.
			int color = i % 6 == 5 ? 6 : i % 6;
			SpecialType type = i < 6 ? SpecialType.VerticalNinja : SpecialType.HorizontalNinja;
			// The ninja's PrefabIndex is its colour, not its slot: a red vertical ninja has index
			// 0 like a red piece.
			GameObject ninja = Piece(ColorNames[color] + (i < 6 ? "_vertical" : "_horizontal"), color, type).gameObject;
			ninja.AddComponent<SpecialObjectScript>();
			manager.playingObjectPrefabs[13 + i] = ninja;
		}

		LevelStructure structure = new GameObject("LevelStructure").AddComponent<LevelStructure>();
		// The board sets the grid's shape: the row count from the number of strings, the column
		// count from the first string's length.
		string[] board = table.board ?? Random7;
		structure.numberOfRows = board.Length;
		for (int col = 0; col < board[0].Length; col++)
		{
			ColumnStructure column = new GameObject("ColumnStructure" + col).AddComponent<ColumnStructure>();
			column.transform.parent = structure.transform;
			column.itemAvailability = new PlayingObjectAllTypes[board.Length];
			column.jelly = new int[board.Length];
			column.jelly2 = new int[board.Length];
			// Rows run top first, so itemAvailability[0] is the column's top cell.
			for (int row = 0; row < board.Length; row++)
			{
				column.itemAvailability[row] = Kind(board[row][col]);
				// Jelly is read with the board's row and column, so a jelly table needs at least
				// the board's rows and columns. 'i' sets jelly and 'b' sets jelly2; on the board,
				// 'b' means blue instead.
				char jelly = table.jelly == null ? '.' : table.jelly[row][col];
				column.jelly[row] = jelly == 'i' ? 1 : 0;
				column.jelly2[row] = jelly == 'b' ? 1 : 0;
			}
			// One spawn string serves every column, and seven strings give one per column. In the
			// first level, column 3 gets "rgrr": red, green, red, red.
			string spawn = table.spawn[col % table.spawn.Length];
			column.spawnThisAfterBoom = new PlayingObjectAllTypes[spawn.Length];
			// Each character goes through Kind, so a character Kind does not know becomes None.
			for (int i = 0; i < spawn.Length; i++)
				column.spawnThisAfterBoom[i] = Kind(spawn[i]);
		}

		new GameObject("ObjectPool").AddComponent<ObjectPoolingManager>();
		new GameObject("ParticlePool").AddComponent<PerticlesPoolingManager>();
		new GameObject("Board").AddComponent<ColumnManager>().transform.position = new Vector3(0, -0.4f, 0);

		GameRules rules = new GameObject("GameRules").AddComponent<GameRules>();
		rules.CollectItemColors = table.goals;
		rules.ToCollect = table.counts;
		rules.AllMoves = table.moves;
		rules.MaxCoinsOnStage = table.coins;
		rules.CameraTk = cam;
		rules.UpBar = new GameObject("UpBar");
		rules.UpBar.transform.position = new Vector3(0, 2.7f, 2);
		Scenes.Sprite<tk2dSprite>("UpBarBack", rules.UpBar.transform, Vector3.zero, "up_bar");
		// The camera's turn makes world +x the screen's left: the level label at x 3.6 is on the
		// left and the moves text at -3.6 on the right.
		Scenes.Text("LevelLabel", rules.UpBar.transform, new Vector3(3.6f, 0, 0.1f), "");
		Scenes.Text("MovesVar", rules.UpBar.transform, new Vector3(-3.6f, 0, 0.1f), "");
		Transform movesBar = new GameObject("MovesBar").transform;
		movesBar.parent = rules.UpBar.transform;
		movesBar.localPosition = new Vector3(0, -0.5f, 0.1f);
		Scenes.Sprite<tk2dSprite>("MovesBarBack", movesBar, Vector3.zero, "moves_bar_back");
		Scenes.Sprite<tk2dClippedSprite>("MovesBarFill", movesBar, Vector3.zero, "moves_bar");
		// Stars go at x 1, 0 and -1 for i = 0, 1, 2, so MovesStar1 is leftmost on screen.
		for (int i = 0; i < 3; i++)
			Scenes.Sprite<tk2dSprite>("MovesStar" + (i + 1), movesBar, new Vector3(1 - i, 0, 0.1f), "star_on");
		Scenes.Sprite<tk2dSprite>("PauseButton", rules.UpBar.transform, new Vector3(-4.3f, 0, 0.2f), "PauseButton").gameObject.AddComponent<PauseButton>().gameObject.AddComponent<BoxCollider>();
		rules.DownBar = new GameObject("DownBar");
		rules.DownBar.transform.position = new Vector3(0, -2.9f, 2);
		Scenes.Sprite<tk2dSprite>("DownBarBack", rules.DownBar.transform, Vector3.zero, "down_bar");
		GameObject goal = EngineHost.Prefab("Goal");
		goal.AddComponent<CollectItemScript>();
		Scenes.Sprite<tk2dSprite>("GoalSprite", goal.transform, Vector3.zero, "f_white");
		Scenes.Text("GoalText", goal.transform, new Vector3(0.4f, 0, 0), "");
		rules.collectItemObject = goal;
		rules.sashPrefab = Sash();
		rules.waypointManagerPrefab = EngineHost.Prefab("Waypoints").AddComponent<SWS.WaypointManager>();

		StartTargetObject target = Scenes.Sprite<tk2dSprite>("StartTarget", null, new Vector3(0, 8, 6), "target_panel").gameObject.AddComponent<StartTargetObject>();
		target.GrayBack = gray;
		target.TitleLabel = Scenes.Sprite<tk2dSprite>("TitleLabel", target.transform, new Vector3(0, 1, 0.1f), "target_label").gameObject;
		target.InfoLabel = Scenes.Sprite<tk2dSprite>("InfoLabel", target.transform, new Vector3(0, 0.5f, 0.1f), "no_moves_info").gameObject;
		// The no-moves info starts hidden with its renderer off; Program.Visible also leaves such
		// objects out of the printed screen.
		target.InfoLabel.renderer.enabled = false;
		GameObject noMovesButton = EngineHost.Prefab("NoMovesButton");
		noMovesButton.AddComponent<tk2dSprite>();
		noMovesButton.AddComponent<BoxCollider>();
		noMovesButton.AddComponent<UniversalButton>().spriteObject = noMovesButton;
		target.UniversalButtonPrefab = noMovesButton;
		rules.startTargetShowObject = target.gameObject;

		WinMenu win = new GameObject("WinMenu").AddComponent<WinMenu>();
		win.GrayBack = gray;
		win.WinMenuObject = Scenes.Sprite<tk2dSprite>("WinPanel", win.transform, new Vector3(0, 8, 6), "win_panel").gameObject;
		Transform panel = win.WinMenuObject.transform;
		win.Stars = new GameObject[3];
		for (int i = 0; i < 3; i++)
			win.Stars[i] = Scenes.Sprite<tk2dSprite>("WinStar" + (i + 1), panel, new Vector3(1 - i, 1.2f, 0.1f), "big_star_off").gameObject;
		win.LevelLabel = Scenes.Text("WinLevel", panel, new Vector3(0, 2, 0.1f), "").gameObject;
		win.ScoreVarLabel = Scenes.Text("WinScore", panel, new Vector3(0, 0.3f, 0.1f), "").gameObject;
		win.CoinsVarLabel = Scenes.Text("WinCoins", panel, new Vector3(0, -0.3f, 0.1f), "").gameObject;
		// The buttons sit at x -1.2, 0 and 1.2, so with +x on the screen's left, NextButton is on
		// the right.
		Button("NextButton", panel, new Vector3(-1.2f, -1.3f, 0.1f), ButtonType.NextLevel);
		Button("WinResetButton", panel, new Vector3(0, -1.3f, 0.1f), ButtonType.Reset);
		Button("LevelMenuButton", panel, new Vector3(1.2f, -1.3f, 0.1f), ButtonType.LevelMenu);

		PauseMenu pause = new GameObject("PauseMenu").AddComponent<PauseMenu>();
		pause.GrayBack = gray;
		pause.PauseMenuObject = Scenes.Sprite<tk2dSprite>("PausePanel", pause.transform, new Vector3(10, 0, 6), "pause_panel").gameObject;
		// panel now points to the pause panel, and the buttons below are its children.
		panel = pause.PauseMenuObject.transform;
		Button("ResumeButton", panel, new Vector3(0, 1.2f, 0.1f), ButtonType.Pause);
		Button("ResetButton", panel, new Vector3(1, 0, 0.1f), ButtonType.Reset);
		Button("HomeButton", panel, new Vector3(-1, 0, 0.1f), ButtonType.Home);
		// panel.Find looks up the button just made by its name, so each button must exist before
		// its cross is added.
		Button("SoundButton", panel, new Vector3(1, -1.2f, 0.1f), ButtonType.SoundOnOff).ButtonCrossSprite =
			Scenes.Sprite<tk2dSprite>("SoundCross", panel.Find("SoundButton"), new Vector3(0, 0, 0.1f), "cross").gameObject;
		Button("MusicButton", panel, new Vector3(-1, -1.2f, 0.1f), ButtonType.MusicOnOff).ButtonCrossSprite =
			Scenes.Sprite<tk2dSprite>("MusicCross", panel.Find("MusicButton"), new Vector3(0, 0, 0.1f), "cross").gameObject;

		HintManager hint = new GameObject("HintManager").AddComponent<HintManager>();
		hint.hintIndicator1 = Scenes.Sprite<tk2dSprite>("Hint1", hint.transform, Vector3.zero, "hint");
		hint.hintIndicator2 = Scenes.Sprite<tk2dSprite>("Hint2", hint.transform, Vector3.zero, "hint");

		ComboScript combo = new GameObject("Combo").AddComponent<ComboScript>();
		combo.transform.position = new Vector3(0, -2.4f, 3);
		combo.ComboSpriteMain = new GameObject("ComboMain");
		combo.ComboSpriteMain.AddComponent<tk2dSprite>();
		combo.ComboSpriteMain.transform.parent = combo.transform;
		combo.ComboSpriteMultiplayer = new GameObject("ComboMultiplier");
		combo.ComboSpriteMultiplayer.AddComponent<tk2dSprite>();
		combo.ComboSpriteMultiplayer.transform.parent = combo.transform;
		// The combo display goes to GameOperations on the manager object, not to GameManager.
		operations.comboScript = combo;

		// The tutorial reuses the DownBar and the gray backdrop, so it can only be built after
		// both exist.
		if (level == 1)
			Tutorial(rules.DownBar, gray);
	}

	/// <summary>
	/// Builds the tutorial's text box, hand and swap bar, then fills in three steps, each on its
	/// own child object under the tutorial.
	/// </summary>
	static void Tutorial(GameObject downBar, GameObject gray)
	{
		TutorialScript tutorial = new GameObject("Tutorial").AddComponent<TutorialScript>();
		tutorial.DownBar = downBar;
		tutorial.GrayQuad = gray;
		tutorial.Furrie = Scenes.Sprite<tk2dSprite>("TutorialFurrie", tutorial.transform, new Vector3(3, -4.8f, 4), "tutorial_furrie");
		tutorial.TextBox = Scenes.Sprite<tk2dSprite>("TutorialTextBox", tutorial.transform, new Vector3(0, -2.2f, 4), "text_box");
		tutorial.Text = Scenes.Text("TutorialText", tutorial.transform, new Vector3(0, -2.2f, 4.1f), "");
		tutorial.HandObject = new GameObject("HandObject");
		tutorial.HandObject.transform.parent = tutorial.transform;
		tutorial.Hand = Scenes.Sprite<tk2dSprite>("Hand", tutorial.HandObject.transform, Vector3.zero, "hand");
		tutorial.SwapBar = Scenes.Sprite<tk2dSprite>("SwapBar", tutorial.HandObject.transform, Vector3.zero, "swap_bar");
		tutorial.Tutorials = new TutorialSettings[3];
		for (int i = 0; i < 3; i++)
		{
			tutorial.Tutorials[i] = new GameObject("TutorialStep" + (i + 1)).AddComponent<TutorialSettings>();
			tutorial.Tutorials[i].transform.parent = tutorial.transform;
		}
		// Read as (column, row) on the first level's board, (4,3) is red and (3,3) blue. Swapping
		// them puts red below the reds at (3,1) and (3,2), which makes three red cells in column
		// 3.
		tutorial.Tutorials[0].MoveFrom = new Vector2(4, 3);
		tutorial.Tutorials[0].MoveTo = new Vector2(3, 3);
		tutorial.Tutorials[0].AdditionalObjects = new[] { new Vector2(3, 1), new Vector2(3, 2) };
		tutorial.Tutorials[0].TutorialText = "Swipe to make a line of three.";
		// This step only shows text and gives no move.
		tutorial.Tutorials[1].OnlyInfo = true;
		tutorial.Tutorials[1].TutorialText = "Collect the goals before your moves run out.";
		tutorial.Tutorials[2].ShowPush = true;
		// Read the same way, (0,6) is the '*' bomber at the bottom-left of the first level's
		// board.
		tutorial.Tutorials[2].MoveFrom = new Vector2(0, 6);
		tutorial.Tutorials[2].TutorialText = "Tap the bomber to blow it up.";
	}

	/// <summary>
	/// A character's position in the key string is its index into kinds, and the two line up one to
	/// one: '.' at 0 gives NormalRandom, 'r' at 1 gives NormalRed, 'R' at 14 gives
	/// SpecialVerticalRed. Any other character, the space among them, gives None, an empty cell.
	/// </summary>
	static PlayingObjectAllTypes Kind(char c)
	{
		int i = ".rgobvwc|-k*?ARGOBVW".IndexOf(c);
		PlayingObjectAllTypes[] kinds = { PlayingObjectAllTypes.NormalRandom, PlayingObjectAllTypes.NormalRed, PlayingObjectAllTypes.NormalGreen,
			PlayingObjectAllTypes.NormalOrange, PlayingObjectAllTypes.NormalBlue, PlayingObjectAllTypes.NormalViolet, PlayingObjectAllTypes.NormalWhite,
			PlayingObjectAllTypes.NormalCoin, PlayingObjectAllTypes.SpecialVerticalRandom, PlayingObjectAllTypes.SpecialHorizontalRandom,
			PlayingObjectAllTypes.SpecialBlack, PlayingObjectAllTypes.SpecialBomber, PlayingObjectAllTypes.SpecialShuffler, PlayingObjectAllTypes.AllSpecialsRandom,
			PlayingObjectAllTypes.SpecialVerticalRed, PlayingObjectAllTypes.SpecialVerticalGreen, PlayingObjectAllTypes.SpecialVerticalOrange,
			PlayingObjectAllTypes.SpecialVerticalBlue, PlayingObjectAllTypes.SpecialVerticalViolet, PlayingObjectAllTypes.SpecialVerticalWhite };
		return i < 0 ? PlayingObjectAllTypes.None : kinds[i];
	}

	/// <summary>
	/// For name "red" this makes an object named red with sprite f_red and a 0.6 by 0.6 collider;
	/// isSpecial is true for every type except None.
	/// </summary>
	static PlayingObject Piece(string name, int prefabIndex, SpecialType type)
	{
		GameObject go = EngineHost.Prefab(name);
		go.AddComponent<tk2dSprite>().SetSprite("f_" + name);
		go.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 1);
		PlayingObject piece = go.AddComponent<PlayingObject>();
		piece.PrefabIndex = prefabIndex;
		piece.specialType = type;
		piece.isSpecial = type != SpecialType.None;
		return piece;
	}

	/// <summary>
	/// The object is named after the enum value's name, so CoinEnd gives "CoinEndParticle".
	/// </summary>
	static ParticleEffect Particle(ParticlesType type)
	{
		GameObject go = EngineHost.Prefab(type + "Particle");
		ParticleEffect effect = go.AddComponent<ParticleEffect>();
		effect.particleType = type;
		effect.particle = go.AddComponent<ParticleSystem>();
		return effect;
	}

	static GameObject Burst(string name)
	{
		GameObject go = EngineHost.Prefab(name);
		go.AddComponent<ParticleSystem>();
		return go;
	}

	/// <summary>
	/// The main sprite's ClipRect has width 0, so it starts clipped to nothing, which
	/// Program.Visible counts as hidden. Its ends at x 3 and -3 are on the screen's left and right.
	/// </summary>
	static Sash Sash()
	{
		GameObject go = EngineHost.Prefab("Sash");
		Sash sash = go.AddComponent<Sash>();
		sash.SashMain = Scenes.Sprite<tk2dClippedSprite>("SashMain", go.transform, Vector3.zero, "sash");
		sash.SashMain.ClipRect = new Rect(0, 0, 0, 1);
		sash.sashStart = Scenes.Sprite<tk2dSprite>("SashStart", go.transform, new Vector3(3, 0, 0.1f), "sash_end").gameObject.AddComponent<SashEnd>();
		sash.sashEnd = Scenes.Sprite<tk2dSprite>("SashEnd", go.transform, new Vector3(-3, 0, 0.1f), "sash_end").gameObject.AddComponent<SashEnd>();
		return sash;
	}

	/// <summary>
	/// Makes a clickable sprite with a collider and a UniversalButton of the given type, whose
	/// sprite object is the button itself.
	/// </summary>
	static UniversalButton Button(string name, Transform parent, Vector3 position, ButtonType type)
	{
		GameObject go = Scenes.Sprite<tk2dSprite>(name, parent, position, "button").gameObject;
		go.AddComponent<BoxCollider>();
		UniversalButton button = go.AddComponent<UniversalButton>();
		button.spriteObject = go;
		button.Type = type;
		return button;
	}
}

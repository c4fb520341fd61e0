/*
 * Builds the menu scenes in code. Each public method starts from Scenes.Common for the shared
 * objects and the camera, then adds its own sprites, texts and buttons. Button makes a sprite with
 * a collider, and Universal and LevelButtonOf build on it to attach their button scripts. MenuBar
 * adds the coin and star bar that ChooseLevel and WinStat share.
 */
using UnityEngine;

/// <summary>
/// The menu scenes: the logo, Start, the level menu and WinStat. The camera is turned, so the
/// screen's left is world +x.
/// </summary>
public static class MenuScenes
{
	public static void Logo()
	{
		Scenes.Common();
		LogoScript logo = Scenes.Sprite<tk2dSprite>("Logo", null, Vector3.zero, "logo").gameObject.AddComponent<LogoScript>();
		// At z 8 the fade is nearer the camera than the logo at z 0, so it covers the logo; alpha
		// 0 makes it start fully transparent.
		tk2dSprite fade = Scenes.Sprite<tk2dSprite>("Fade", null, new Vector3(0, 0, 8), "fade");
		fade.color = new Color(0, 0, 0, 0);
		logo.Fade = fade.gameObject;
	}

	public static void Start()
	{
		Scenes.Common();
		Scenes.Sprite<tk2dSprite>("Background", null, new Vector3(0, 0, -5), "start_background").gameObject.AddComponent<BackObjectScript>();
		new GameObject("EditorGuide").AddComponent<DestroyOnStart>();
		new GameObject("SpecialItemFormation").AddComponent<SpecialItemFormationScript>();
		// The cloud starts at y 2, the start value given to MoveUpDown, with 2.4 as its end.
		MoveUpDown cloud = Scenes.Sprite<tk2dSprite>("Cloud", null, new Vector3(1.5f, 2, -2), "cloud").gameObject.AddComponent<MoveUpDown>();
		cloud.start = 2;
		cloud.end = 2.4f;

		Button("StartButton", null, new Vector3(0, -0.5f, 1), "start_button").AddComponent<StartButton>();
		Button("ExitButton", null, new Vector3(-3.9f, 2.6f, 1), "exit_button").AddComponent<ExitButton>();
		// Sound and music get a cross sprite as a child, found by the name given here; OtherGames
		// passes null and gets none.
		Universal("SoundButton", null, new Vector3(3.9f, -2.6f, 1), ButtonType.SoundOnOff, "SoundCross");
		Universal("MusicButton", null, new Vector3(2.7f, -2.6f, 1), ButtonType.MusicOnOff, "MusicCross");
		Universal("OtherGamesButton", null, new Vector3(-3.9f, -2.6f, 1), ButtonType.OtherGamesSmall, null);

		// LevelButton is named for the scene before the one it opens: "1" opens the level menu.
		GameObject shortcut = Button("1", null, new Vector3(0, -2.6f, 1), "level_button");
		// The child's TextMesh is printed by Program.Screen as "1/Text".
		GameObject text = new GameObject("Text");
		text.transform.parent = shortcut.transform;
		text.AddComponent<TextMesh>();
		shortcut.AddComponent<LevelButton>();
	}

	public static void ChooseLevel()
	{
		// Objects that follow the view are parented to this camera, which gets CameraMove here.
		GameObject cam = Scenes.Common();
		cam.AddComponent<CameraMove>();

		// One level button is made as a prefab and handed to SimpleLevelManager. Its stars at x
		// 0.5, 0 and -0.5 put Star1 leftmost, since world +x is the screen's left.
		GameObject prefab = EngineHost.Prefab("LevelButton");
		prefab.AddComponent<tk2dSprite>().SetSprite("level_button");
		prefab.AddComponent<BoxCollider>().size = new Vector3(1.6f, 1.6f, 1);
		LevelManagerButton button = prefab.AddComponent<LevelManagerButton>();
		button.LevelLabel = Scenes.Text("Label", prefab.transform, new Vector3(0, 0.2f, 0.1f), "");
		button.Stars = new tk2dSprite[3];
		for (int i = 0; i < 3; i++)
			button.Stars[i] = Scenes.Sprite<tk2dSprite>("Star" + (i + 1), prefab.transform, new Vector3(0.5f - i * 0.5f, -0.5f, 0.1f), "star_off");
		Scenes.Sprite<tk2dSprite>("CoinBlockerBg", prefab.transform, new Vector3(0, 0, 0.2f), "coin_blocker");
		Scenes.Text("Coin_pt", prefab.transform, new Vector3(0, -0.4f, 0.3f), "");

		SimpleLevelManager manager = new GameObject("LevelManager").AddComponent<SimpleLevelManager>();
		manager.LevelButtonPrefab = prefab;
		manager.CameraObject = cam;

		MenuBar(cam);

		// The slider is placed at its HidePosition, so it starts in its hidden place.
		LevelsInfoSlider info = Scenes.Sprite<tk2dSprite>("InfoSlider", null, new Vector3(0, -8, 6), "info_panel").gameObject.AddComponent<LevelsInfoSlider>();
		info.ShowPosition = new Vector3(0, 0, 6);
		info.HidePosition = new Vector3(0, -8, 6);
		info.Text1 = Scenes.Text("InfoText1", info.transform, new Vector3(0, 0.8f, 0.1f), "");
		info.Text2 = Scenes.Text("InfoText2", info.transform, new Vector3(0, -0.2f, 0.1f), "");
		info.ButtonObject = Universal("LevelsSliderBack", info.transform, new Vector3(0, -1.4f, 0.1f), ButtonType.LevelsSliderBack, null);
		info.Camera = cam;

		// A camera's child uses the camera's own axes, where +x is the screen's right, so Back at
		// 3.9 is bottom right and the other two are bottom left, the reverse of objects placed in
		// world space.
		LevelButtonOf("Back", cam.transform, new Vector3(3.9f, -2.6f, -5), LevelButtonType.Back);
		LevelButtonOf("Facebook", cam.transform, new Vector3(-3.9f, -2.6f, -5), LevelButtonType.Facebook);
		LevelButtonOf("MoreGames", cam.transform, new Vector3(-2.7f, -2.6f, -5), LevelButtonType.MoreGames);
	}

	public static void WinStat()
	{
		GameObject cam = Scenes.Common();
		MenuBar(cam);
		WinStatManager stat = new GameObject("WinStat").AddComponent<WinStatManager>();
		stat.CoinVar = Scenes.Text("Coins", stat.transform, new Vector3(0, 1, 1), "");
		stat.StarVar = Scenes.Text("Stars", stat.transform, new Vector3(0, 0, 1), "");
		stat.ScoreVar = Scenes.Text("Score", stat.transform, new Vector3(0, -1, 1), "");
		Button("BackButton", null, new Vector3(3.9f, -2.6f, 1), "LevelsButton").AddComponent<BackButton>();
		Button("LevelBackButton", null, new Vector3(-3.9f, -2.6f, 1), "HomeButton").AddComponent<LevelBackButton>();
	}

	/// <summary>
	/// The bar is parented to the camera, so in the camera's axes the coins at 2.5 show on the
	/// right and the stars at -2.5 on the left.
	/// </summary>
	static void MenuBar(GameObject cam)
	{
		GameObject bar = new GameObject("LevelMenuBar");
		bar.transform.parent = cam.transform;
		bar.transform.localPosition = new Vector3(0, 2.7f, -5);
		LevelMenuBarScript script = bar.AddComponent<LevelMenuBarScript>();
		script.CoinVar = Scenes.Text("BarCoins", bar.transform, new Vector3(2.5f, 0, 0), "");
		script.StarVar = Scenes.Text("BarStars", bar.transform, new Vector3(-2.5f, 0, 0), "");
		script.CameraTk = cam;
	}

	/// <summary>
	/// A sprite with a collider; scripts add their own button component to it.
	/// </summary>
	static GameObject Button(string name, Transform parent, Vector3 position, string sprite)
	{
		GameObject go = Scenes.Sprite<tk2dSprite>(name, parent, position, sprite).gameObject;
		go.AddComponent<BoxCollider>();
		return go;
	}

	/// <summary>
	/// The button's sprite object is itself; a cross sprite is added as a child only when a cross
	/// name is given.
	/// </summary>
	static UniversalButton Universal(string name, Transform parent, Vector3 position, ButtonType type, string cross)
	{
		GameObject go = Button(name, parent, position, "button");
		UniversalButton button = go.AddComponent<UniversalButton>();
		button.spriteObject = go;
		button.Type = type;
		if (cross != null)
			button.ButtonCrossSprite = Scenes.Sprite<tk2dSprite>(cross, go.transform, new Vector3(0, 0, 0.1f), "cross").gameObject;
		return button;
	}

	/// <summary>
	/// Like Universal, but with a LevelUniversalButton and a LevelButtonType, and with no cross.
	/// </summary>
	static void LevelButtonOf(string name, Transform parent, Vector3 position, LevelButtonType type)
	{
		GameObject go = Button(name, parent, position, "button");
		LevelUniversalButton button = go.AddComponent<LevelUniversalButton>();
		button.spriteObject = go;
		button.Type = type;
	}
}

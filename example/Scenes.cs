/*
 * Registers the game's scenes with EngineHost and makes the objects each scene starts with.
 * Register ties each scene name to the method that builds it. Every builder calls Common first,
 * which creates the game control, the sound manager with its AudioSource pools, the scene manager
 * and the turned camera. Sprite and Text are the small helpers all the scene files use.
 */
using UnityEngine;

/// <summary>
/// The game's scene list in build order, and the objects that every scene holds.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Must match the entries in LevelScene.Levels, since scene "n" builds Levels[n - 1].
	/// </summary>
	public const int NumberOfLevels = 12;

	/// <summary>
	/// In the order added, Logo is scene 0, the one Program loads first, and the levels named "1"
	/// to "12" come after ChooseLevel and before WinStat.
	/// </summary>
	public static void Register()
	{
		EngineHost.AddScene("Logo", MenuScenes.Logo);
		EngineHost.AddScene("Start", MenuScenes.Start);
		EngineHost.AddScene("ChooseLevel", MenuScenes.ChooseLevel);
		for (int i = 1; i <= NumberOfLevels; i++)
		{
			// The copy gives each lambda its own value; a C# for loop shares one i across
			// iterations, so capturing i would give every scene the value 13.
			int level = i;
			EngineHost.AddScene(level.ToString(), () => LevelScene.Build(level));
		}
		EngineHost.AddScene("WinStat", MenuScenes.WinStat);
	}

	/// <summary>
	/// GameControl, SoundFxManager, SceneManager and the camera; returns the camera's object.
	/// </summary>
	public static GameObject Common()
	{
		GameControl control = new GameObject("GameControl").AddComponent<GameControl>();
		control.NumberOLevels = NumberOfLevels;
		control.CoinLockedLevels = new Vector2[] { new Vector2(6, 10), new Vector2(11, 20) };

		SoundFxManager sound = new GameObject("SoundFxManager").AddComponent<SoundFxManager>();
		// Sounds with several sources keep the array; single ones take element 0.
		sound.BoomSound = Sources(sound, "Boom", 5);
		sound.NinjaSound = Sources(sound, "Ninja", 2);
		sound.FallSound = Sources(sound, "Fall", 2);
		sound.ComboSound = Sources(sound, "Combo", 3);
		sound.RedySound = Sources(sound, "Ready", 2);
		sound.WinSound = Sources(sound, "Win", 2);
		sound.YesSound = Sources(sound, "Yes", 2);
		sound.CoinsSound = Sources(sound, "Coins", 2);
		sound.SpecialHit = Sources(sound, "SpecialHit", 2);
		sound.SwipeSound = Sources(sound, "Swipe", 1)[0];
		sound.WrongMoveSound = Sources(sound, "WrongMove", 1)[0];
		sound.ElectricSound = Sources(sound, "Electric", 1)[0];
		sound.BombSound = Sources(sound, "Bomb", 1)[0];
		sound.ShuffleSound = Sources(sound, "Shuffle", 1)[0];
		sound.BomberSound = Sources(sound, "Bomber", 1)[0];
		sound.CruncherSound = Sources(sound, "Cruncher", 1)[0];
		sound.CrunchSound = Sources(sound, "Crunch", 1)[0];
		sound.TimeEndSound = Sources(sound, "TimeEnd", 1)[0];
		sound.ButtonSound = Sources(sound, "Button", 1)[0];
		sound.FiestaSong = Sources(sound, "FiestaSong", 1)[0];
		sound.MainSong = Sources(sound, "MainSong", 1)[0];
		sound.MenuSong = Sources(sound, "MenuSong", 1)[0];
		sound.FiestaSong.loop = sound.MainSong.loop = sound.MenuSong.loop = true;

		new GameObject("SceneManager").AddComponent<SceneManager>();

		GameObject camera = new GameObject("Main Camera");
		// The tag lets Camera.main, used by Program.Screen, find this camera.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<tk2dCamera>();
		camera.transform.position = new Vector3(0, 0, 10);
		// Turned 180 degrees about y, the camera at z 10 faces -z, so larger z is nearer the
		// camera and world +x is the screen's left.
		camera.transform.rotation = Quaternion.Euler(0, 180, 0);
		return camera;
	}

	/// <summary>
	/// Makes count child objects named name + "Sound", each with an AudioSource: "Boom" with 5
	/// gives five BoomSound objects.
	/// </summary>
	static AudioSource[] Sources(SoundFxManager sound, string name, int count)
	{
		AudioSource[] sources = new AudioSource[count];
		for (int i = 0; i < count; i++)
		{
			GameObject source = new GameObject(name + "Sound");
			source.transform.parent = sound.transform;
			sources[i] = source.AddComponent<AudioSource>();
		}
		return sources;
	}

	/// <summary>
	/// A blank sprite: an object with a tk2dSprite that only has its name.
	/// </summary>
	public static T Sprite<T>(string name, Transform parent, Vector3 localPosition, string sprite) where T : tk2dSprite
	{
		GameObject go = new GameObject(name);
		// The parent is set before the local position, so the position is relative to the parent,
		// or to the world when parent is null.
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		T s = go.AddComponent<T>();
		s.SetSprite(sprite);
		return s;
	}

	/// <summary>
	/// A text mesh of 2D Toolkit on its own object.
	/// </summary>
	public static tk2dTextMesh Text(string name, Transform parent, Vector3 localPosition, string text)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		tk2dTextMesh mesh = go.AddComponent<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}
}

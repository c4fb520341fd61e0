/*
 * Drives the game from a console. Main takes --save and --seed as pairs, registers the scenes and
 * steps the engine once, then runs one command per line through Command and prints Screen after
 * each. This continues until input ends or the game asks to quit. Command turns words into
 * EngineHost input calls, and tap and swipe find pieces by column and row through Piece. Screen
 * lists visible texts and sprites in reading order and ends with Board, which draws the grid.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part on the stand-in. It opens scene 0, reads typed commands one a
/// line and prints the screen as text after each.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		// Flags are read in pairs, so a lone last argument is ignored; an unknown flag prints
		// usage and returns 2 before anything is loaded.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--save") EngineHost.PersistentDataPath = args[i + 1];
			else if (args[i] == "--seed") EngineHost.Seed = int.Parse(args[i + 1]);
			else { Console.Error.WriteLine("usage: Example [--save DIR] [--seed N]"); return 2; }
		}
		// The save directory exists before any scene runs.
		System.IO.Directory.CreateDirectory(EngineHost.PersistentDataPath);
		Scenes.Register();
		// Scene 0 is Logo, the first scene Scenes.Register adds.
		EngineHost.LoadLevelNow(0);
		EngineHost.Step();
		Console.Write(Screen());
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # are neither echoed nor followed by a screen.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			// A failing command prints its error and the loop goes on; the screen is printed
			// either way.
			try { Command(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			Console.Write(Screen());
		}
		return 0;
	}

	/// <summary>
	/// How many entries of EngineHost.OpenedUrls have been printed; kept across Screen calls so
	/// each URL shows once.
	/// </summary>
	static int urlsShown;

	public static void Command(string line)
	{
		// rest keeps inner spaces, so "click Main Camera" finds "Main Camera". A missing argument
		// throws, and Main prints it as an error.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Substring(w[0].Length).Trim();
		switch (w[0])
		{
			// The invariant culture makes "0.5" parse the same under any locale.
			case "wait": EngineHost.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "click":
				GameObject target = GameObject.Find(rest);
				if (target == null) throw new ArgumentException("nothing active is named " + rest);
				EngineHost.Click(target);
				break;
			case "tap": Tap(int.Parse(w[1]), int.Parse(w[2])); break;
			case "swipe": Swipe(int.Parse(w[1]), int.Parse(w[2]), w[3]); break;
			case "drag": EngineHost.Drag(new Vector2(float.Parse(w[1]), float.Parse(w[2])), new Vector2(float.Parse(w[3]), float.Parse(w[4]))); break;
			case "touch": EngineHost.Touch(new Vector2(float.Parse(w[1]), float.Parse(w[2]))); break;
			case "key": EngineHost.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
			case "platform": EngineHost.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), w[1], true); break;
			case "rate": MobileNativeRateUs.Answer = (MNDialogResult)Enum.Parse(typeof(MNDialogResult), w[1], true); break;
			// Does nothing; Main prints the screen after every command.
			case "show": break;
			default: throw new ArgumentException("unknown command " + w[0]);
		}
	}

	public static PlayingObject Piece(int col, int row)
	{
		// Returns null for an empty cell; an index past the grid throws.
		return ColumnManager.instance.gameColumns[col].playingObjectsScript[row];
	}

	public static void Tap(int col, int row)
	{
		PlayingObject piece = Piece(col, row);
		if (piece == null) throw new ArgumentException("no piece at " + col + " " + row);
		EngineHost.Click(piece.gameObject);
	}

	/// <summary>
	/// A drag by one cell from the piece, the way the player sees the screen.
	/// </summary>
	public static void Swipe(int col, int row, string dir)
	{
		PlayingObject piece = Piece(col, row);
		if (piece == null) throw new ArgumentException("no piece at " + col + " " + row);
		Vector2 from = EngineHost.ToScreen(piece.transform.position);
		// One cell's width on screen is the projection of one gap along world +x. The camera's
		// turn makes that x negative, hence Abs: if the gap projects to -50 pixels, d is 50, and
		// "left" drags from (x, y) to (x - 50, y).
		Vector2 cell = EngineHost.ToScreen(piece.transform.position + new Vector3(GameManager.instance.gapBetweenObjects, 0, 0)) - from;
		float d = Mathf.Abs(cell.x);
		Vector2 step = dir == "up" ? new Vector2(0, d) : dir == "down" ? new Vector2(0, -d) : dir == "left" ? new Vector2(-d, 0) : dir == "right" ? new Vector2(d, 0) : Vector2.zero;
		if (step == Vector2.zero) throw new ArgumentException("direction is up, down, left or right");
		EngineHost.Drag(from, from + step);
	}

	static bool Visible(GameObject go, Vector2 p)
	{
		Renderer r = go.GetComponent<Renderer>();
		tk2dClippedSprite clipped = go.GetComponent<tk2dClippedSprite>();
		// A clipped sprite with width no larger than its x, like the sash's (0, 0, 0, 1), counts
		// as hidden.
		if (!go.activeInHierarchy || (r != null && !r.enabled) || (clipped != null && clipped.ClipRect.width <= clipped.ClipRect.x)) return false;
		return p.x >= 0 && p.x <= UnityEngine.Screen.width && p.y >= 0 && p.y <= UnityEngine.Screen.height;
	}

	/// <summary>
	/// The screen as text: the scene, the visible texts, sprites and board, links opened and a quit.
	/// </summary>
	public static string Screen()
	{
		StringBuilder s = new StringBuilder();
		// Scene index, scene name and time, with ", paused" when timeScale is 0.
		s.AppendFormat("== scene {0} \"{1}\", {2:F2} s{3}\n", Application.loadedLevel, Application.loadedLevelName, Time.time, Time.timeScale == 0 ? ", paused" : "");
		List<GameObject> shown = new List<GameObject>();
		Dictionary<GameObject, Vector2> at = new Dictionary<GameObject, Vector2>();
		Camera camera = Camera.main;
		foreach (GameObject go in EngineHost.Objects)
		{
			at[go] = camera.WorldToScreenPoint(go.transform.position);
			// Pieces are left out here because Board draws them.
			if (Visible(go, at[go]) && go.GetComponent<PlayingObject>() == null) shown.Add(go);
		}
		// Screen y grows upward, so rows go from highest y down; positions that round to the same
		// y, such as 300.2 and 299.8, form one row ordered left to right by x.
		shown.Sort((a, b) => Mathf.RoundToInt(at[a].y) != Mathf.RoundToInt(at[b].y) ? at[b].y.CompareTo(at[a].y) : at[a].x.CompareTo(at[b].x));
		StringBuilder sprites = new StringBuilder();
		foreach (GameObject go in shown)
		{
			// Adding the parent's name separates children such as UpBar/LevelLabel and
			// WinPanel/WinLevel.
			string name = go.transform.parent == null ? go.name : go.transform.parent.name + "/" + go.name;
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			TextMesh mesh = go.GetComponent<TextMesh>();
			tk2dSprite sprite = go.GetComponent<tk2dSprite>();
			if (text != null) s.AppendFormat("  {0}: \"{1}\"\n", name, text.text.Replace("\n", "\\n"));
			else if (mesh != null) s.AppendFormat("  {0}: \"{1}\"\n", name, mesh.text);
			// Objects named Jelly... are kept off the sprite line; Board marks jelly with i and b.
			if (sprite != null && !string.IsNullOrEmpty(sprite.CurrentSprite) && !go.name.StartsWith("Jelly"))
				sprites.AppendFormat(" {0}={1}", name, sprite.CurrentSprite);
		}
		if (sprites.Length > 0) s.Append("  sprites:").Append(sprites).Append('\n');
		if (ColumnManager.instance != null && ColumnManager.instance.gameColumns != null) s.Append(Board());
		for (; urlsShown < EngineHost.OpenedUrls.Count; urlsShown++) s.Append("  opened URL ").Append(EngineHost.OpenedUrls[urlsShown]).Append('\n');
		if (EngineHost.QuitRequested) s.Append("  the game quits\n");
		return s.ToString();
	}

	/// <summary>
	/// One cell a piece, rows from the top, column 0 at the left: the colour's letter (C a coin),
	/// then | or - for a ninja, * for a bomber, ? for a shuffler, ! for a hint, then i or b under ice or a box.
	/// </summary>
	public static string Board()
	{
		StringBuilder s = new StringBuilder();
		ColumnScript[] columns = ColumnManager.instance.gameColumns;
		int rows = 0;
		// The longest column sets the row count; cells past a shorter or null column print as ".".
		foreach (ColumnScript c in columns) if (c != null && c.playingObjectsScript != null) rows = Math.Max(rows, c.playingObjectsScript.Length);
		for (int row = 0; row < rows; row++)
		{
			s.Append("  ");
			foreach (ColumnScript c in columns)
			{
				PlayingObject p = c != null && c.playingObjectsScript != null && row < c.playingObjectsScript.Length ? c.playingObjectsScript[row] : null;
				string cell = p == null ? "." : Letter(p);
				if (p != null && (Hinted(HintManager.instance.hintIndicator1, p) || Hinted(HintManager.instance.hintIndicator2, p))) cell += "!";
				if (c != null && c.jellyObjects != null && row < c.jellyObjects.Length && c.jellyObjects[row] != null) cell += "i";
				if (c != null && c.jellyObjects2 != null && row < c.jellyObjects2.Length && c.jellyObjects2[row] != null) cell += "b";
				// PadRight(4) keeps columns aligned: "R" becomes "R" and three spaces, and "R|!i"
				// fills the width exactly.
				s.Append(cell.PadRight(4));
			}
			s.Append('\n');
		}
		return s.ToString();
	}

	static bool Hinted(tk2dSprite hint, PlayingObject p)
	{
		// The 2D distance ignores z, so a visible hint sprite within 0.1 of the piece in x and y
		// counts as on it.
		return hint.renderer.enabled && Vector2.Distance(hint.transform.position, p.transform.position) < 0.1f;
	}

	static string Letter(PlayingObject p)
	{
		string mark = p.specialType == SpecialType.VerticalNinja ? "|" : p.specialType == SpecialType.HorizontalNinja ? "-"
			: p.specialType == SpecialType.Bomber ? "*" : p.specialType == SpecialType.Shuffler ? "?" : "";
		// Indices 0 to 6 follow LevelScene.ColorNames, so black is K. A ninja carries its colour's
		// index, so a red vertical one shows "R|"; the bomber, index 9 and special, shows "*"; and
		// the coin, index 8 with type None, shows "C".
		return (p.PrefabIndex >= 0 && p.PrefabIndex < 7 ? "RGOBVKW"[p.PrefabIndex].ToString() : p.specialType == SpecialType.None ? "C" : "") + mark;
	}
}

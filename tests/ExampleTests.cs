/*
 * Runs the console game end to end: typed commands replace standard input and standard output is
 * captured while Program.Main plays from the logo scene with a fixed save folder and seed. A
 * second test sends a screen touch through the camera to a level's pause button.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ExampleTests
{
	[Fact]
	public void TypedCommandsPlayFromTheLogoUntilTheGameQuits()
	{
		EngineHost.Reset();
		string save = Directory.CreateTempSubdirectory("example").FullName;
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// The two waits let the logo run on to the Start scene, the click on a name nothing
		// carries must print an error and go on, and ExitButton ends the game.
		Console.SetIn(new StringReader("wait 8\nclick Nothing\nclick ExitButton\nwait 1\n"));
		Console.SetOut(output);
		try { Assert.Equal(0, Program.Main(new[] { "--save", save, "--seed", "3" })); }
		finally { Console.SetOut(console); }
		string text = output.ToString();
		Assert.Contains("== scene 1 \"Start\"", text);
		Assert.Contains("error: nothing active is named Nothing", text);
		Assert.EndsWith("the game quits\n", text);
		// The last command is never echoed, so Main stops reading input once the game quits.
		Assert.DoesNotContain("> wait 1", text);
	}

	[Fact]
	public void TouchReachesAButtonThroughTheCamera()
	{
		LevelHost.Open(2);
		EngineHost.Touch(EngineHost.ToScreen(GameObject.Find("PauseButton").transform.position));
		Assert.True(PauseMenu.instance.Paused);
	}
}

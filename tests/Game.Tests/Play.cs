using System;
using System.IO;
using UnityEngine;

// Drives the engine stand-in as the start does: a data folder of its own, level Title, frames of 1/30 s, and
// what the program printed.
public static class Play
{
	public const float Frame = 1f / 30f;
	static StringWriter output;

	// A new start of the program; with a data folder given, the one a previous start saved into.
	public static string Start(string dataDir = null)
	{
		dataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		Engine.Reset();
		output = new StringWriter();
		Console.SetOut(output);
		Application.LoadLevel("Title");
		Run(2 * Frame);
		return dataDir;
	}

	// Runs the body with the system language Korean.
	public static void InKorean(Action body)
	{
		Environment.SetEnvironmentVariable("GAME_LANGUAGE", "Korean");
		try
		{
			body();
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_LANGUAGE", null);
		}
	}

	public static void Run(float seconds)
	{
		for (float t = 0; t < seconds - Frame / 2; t += Frame)
			Engine.Frame(Frame);
		Xunit.Assert.True(Engine.errors.Count == 0, string.Join("\n", Engine.errors));
	}

	// A button press: the message goes to the object, then one frame runs.
	public static void Press(string target, string method, object argument = null)
	{
		GameObject go = Engine.Find(target);
		Xunit.Assert.NotNull(go);
		go.SendMessage(method, argument);
		Run(Frame);
	}

	public static void Key(KeyCode key)
	{
		Engine.PressKey(key);
		Run(Frame);
	}

	// From the main menu through game n's item select (onItemSelect presses there) to its level, past ready and go.
	public static void StartRound(int game, Action onItemSelect = null)
	{
		string itemSelect = "UIGame0" + game + "Item";
		Press("UIMainmenu", "OnPressGame0" + game);
		if (onItemSelect != null)
			onItemSelect();
		Press(itemSelect, "OnPressStart");
		Press(itemSelect, "OnPressHelpScreen");
		Run(0.5f);
		Press("GameReady", "OnAnimationEnd");
		Press("GameGo", "OnAnimationEnd");
		Run(0.5f);
	}

	// What was printed since the last call.
	public static string Printed()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}
}

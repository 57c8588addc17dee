// The start: does what the engine's player does for a phone, and no more. It loads the first level, then reads typed
// lines from standard input, each followed by one frame (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

static class Program
{
	const float FrameTime = 1f / 30f;

	static void Main()
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		Application.LoadLevel("Title");
		Engine.Frame(FrameTime);
		Engine.Frame(FrameTime);
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Console.WriteLine("> " + line);
			if (words[0] == "quit")
				break;
			if (words[0] == "wait")
			{
				for (float t = 0; t < Number(words[1]) && !Engine.quitRequested; t += FrameTime)
					Engine.Frame(FrameTime);
				continue;
			}
			Do(words);
			Engine.Frame(FrameTime);
		}
	}

	static void Do(string[] words)
	{
		switch (words[0])
		{
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				return;
			case "tilt":
				string[] xyz = (words[1] + " " + words[2]).Split(' ');
				Engine.SetAcceleration(new Vector3(Number(xyz[0]), Number(xyz[1]), Number(xyz[2])));
				return;
			case "pause":
			case "resume":
				Engine.SendToAll("OnApplicationPause", words[0] == "pause");
				return;
			case "contact":
				GameObject target = Target(words[1]), other = Target(words[2]);
				if (target != null && other != null)
					Engine.Contact(target, other);
				return;
		}
		GameObject go = Target(words[0]);
		if (go != null && words.Length > 1)
			go.SendMessage(words[1], words.Length > 2 ? words[2] : null);
	}

	// "name[n]" picks the n-th active object of that name where several share it (from 0; -1 the newest).
	static GameObject Target(string name)
	{
		int open = name.LastIndexOf('[');
		GameObject go = open > 0 && name.EndsWith("]") ? Nth(name.Substring(0, open), int.Parse(name.Substring(open + 1, name.Length - open - 2))) : Engine.Find(name);
		if (go == null)
			Console.WriteLine("no active object or script named " + name);
		return go;
	}

	static GameObject Nth(string name, int n)
	{
		List<GameObject> found = new List<GameObject>(Engine.liveObjects).FindAll(g => g.active && g.name == name);
		n = n < 0 ? found.Count + n : n;
		return n >= 0 && n < found.Count ? found[n] : null;
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
}

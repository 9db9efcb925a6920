// The host's part: loads a scene (default Station_Orbit), then plays one command a line from standard
// input as a player would: key NAME, hold NAME SECONDS, type TEXT, click X Y, mouse DX DY,
// wait SECONDS, screen.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "Station_Orbit");
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	public static void Start(string scene)
	{
		Scenes.Register();
		Engine.Reset();
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	public static void Run(string line)
	{
		string[] words = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string rest = words.Length > 1 ? words[1] : "";
		string[] args = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words[0])
			{
				case "key": Engine.Key(rest); return;
				case "hold": Engine.Hold(args[0], Number(args[1])); return;
				case "type": Engine.Type(rest); return;
				case "click": Engine.Click(Number(args[0]), Number(args[1])); return;
				case "mouse": Engine.MoveMouse(Number(args[0]), Number(args[1])); return;
				case "wait": Engine.RunSeconds(Number(rest)); return;
				case "screen": Console.WriteLine(Engine.ScreenText()); return;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			Console.WriteLine("Cannot read \"" + line.Trim() + "\": " + (e is IndexOutOfRangeException ? "a value is missing" : e.Message));
			return;
		}
		Console.WriteLine("Unknown command \"" + words[0] + "\": use key, hold, type, click, mouse, wait or screen.");
	}

	private static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
}

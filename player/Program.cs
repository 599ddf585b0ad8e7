// The start program: plays the part of the built app and of its scene files. It registers the scenes
// and prefabs (Scenes.Register), loads LoadingStart with Common.loadName = "MainMenu" as the built app
// does, then reads typed commands that stand in for the touch screen:
//   tap PATH | down PATH | up PATH | wait SECONDS | key NAME | pause | show [PATH] | quit
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string argument = space < 0 ? null : line.Substring(space + 1).Trim();
			if (command == "quit")
				break;
			try
			{
				Run(command, argument);
			}
			catch (Exception e)
			{
				Console.WriteLine("! " + e.Message);
			}
		}
	}

	/// <summary>What the built app does on launch.</summary>
	public static void Start()
	{
		Scenes.Register();
		Common.loadName = "MainMenu";
		Host.LoadScene("LoadingStart");
	}

	static void Run(string command, string argument)
	{
		switch (command)
		{
			case "tap": Covered(Host.Tap(argument)); break;
			case "down": Covered(Host.Down(argument)); break;
			case "up": Covered(Host.Up(argument)); break;
			case "wait": Host.Wait(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture)); break;
			case "key": Host.Key(argument); break;
			case "pause": Host.Pause(); break;
			case "show": Console.Write(Host.Show(argument)); break;
			default: Console.WriteLine("! unknown command: " + command); break;
		}
	}

	static void Covered(GameObject cover)
	{
		if (cover != null)
			Console.WriteLine("! covered by " + cover.transform.parent.name + "/" + cover.name + ": the tap reaches nothing");
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Base of the tests that run the game: a fresh prefs folder, a fresh engine and Common as at
/// launch, then the start program's own launch (LoadingStart loading MainMenu).
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
		Host.Reset();
		CommonAtLaunch.Restore();
		TalkingDataGA.Records.Clear();
		AndroidJavaObject.PayAnswersPaid = false;
	}

	/// <summary>Launches as a player does and waits on the title screen.</summary>
	protected void Launch()
	{
		Program.Start();
		Host.Wait(2);
	}

	/// <summary>Title, NormalMode, Go, as a player who has finished the guide.</summary>
	protected static void GoAfterTheGuide()
	{
		Common.basePlayerData.IsHelp = 1;
		Common.basePlayerData.HelpStep = 24;
		Host.Tap("Begin");
		Host.Wait(1);
		Host.Tap("NormalMode");
		Host.Wait(1);
		Host.Tap("Go");
	}

	protected static void Until(Func<bool> done, float seconds = 60)
	{
		for (int i = 0; i < seconds * 30 && !done(); i++)
			Host.Step();
		Xunit.Assert.True(done(), "still waiting after " + seconds + " s");
	}

	protected static GameObject Find(string path)
	{
		return GameObject.Find(path);
	}

	protected static string Text(string path)
	{
		return Find(path).GetComponent<UnityEngine.UI.Text>().text;
	}

	public void Dispose()
	{
		Host.Reset();
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}
}

/// <summary>Common's static fields as at launch, kept when the test assembly loads (a type's
/// initialisers run only once).</summary>
static class CommonAtLaunch
{
	static Dictionary<FieldInfo, object> values;

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Keep()
	{
		values = typeof(Common).GetFields(BindingFlags.Public | BindingFlags.Static).ToDictionary(f => f, f => f.GetValue(null));
	}

	/// <summary>Values and strings as kept; arrays copied; lists and records new.</summary>
	public static void Restore()
	{
		foreach (KeyValuePair<FieldInfo, object> p in values)
		{
			object v = p.Value;
			p.Key.SetValue(null, v == null || v is string || v.GetType().IsValueType ? v : v is Array ? ((Array)v).Clone() : Activator.CreateInstance(v.GetType()));
		}
	}
}

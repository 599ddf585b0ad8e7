using System;
using System.IO;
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
		typeof(Common).TypeInitializer.Invoke(null, null);
		AndroidJavaObject.PayAnswersPaid = false;
	}

	/// <summary>Launches as a player does and waits on the title screen.</summary>
	protected void Launch()
	{
		Program.Start();
		Host.Wait(2);
	}

	protected static GameObject Find(string path)
	{
		return GameObject.Find(path);
	}

	public void Dispose()
	{
		Host.Reset();
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}
}

// What the scene files and prefabs of the built app hold, registered with the engine stand-in: each
// scene by the name the scripts load, each prefab by the path the scripts load.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("LoadingStart", LoadingStart);
		Host.RegisterScene("MainMenu", MainMenu);
		Host.RegisterScene("MainGame", MainGame);
		RegisterMenuPrefabs();
		RegisterGamePrefabs();
	}

	/// <summary>An object under parent (a root when parent is null), active unless said.</summary>
	public static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform);
		if (!active)
			go.SetActive(false);
		return go;
	}

	static void LoadingStart()
	{
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject loading = Make("Loading");
		loading.AddComponent<Loading>();
		loading.AddComponent<GameInit>().gameReset = false;
	}
}

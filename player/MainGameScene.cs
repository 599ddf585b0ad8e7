// The MainGame scene and the game's prefabs, as the scene file and the prefabs of the built app hold them:
// the objects that carry a script or start inactive, the fields set in the inspector, and what the scripts
// index (Floor's two first tiles, the FangPi target). Leaves that the scripts only look up come from the
// engine (Transform.FindChild). The two canvases (MainGame, ButtonCt) and the effects layer are at scale
// 0.01: 1280 x 720 units make 12.8 x 7.2 world units, which the scripts' world-unit checks assume.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using cn.sharesdk.unity3d;

public static partial class Scenes
{
	static readonly string[] roles = { "ZhaiNan", "FeiZhuLiu", "JiRouNan", "HuaZhuangShi", "TuHao", "YaoGunNan" };
	static readonly string[] backgrounds = { "City", "Viaduct", "Seaside" };

	/// <summary>The prefabs of MainGame's ObjectPool, with the copies each is buffered with.</summary>
	static GameObject[] gamePoolPrefabs;
	static int[] gamePoolBuffer;
	static GameObject[] shellPoolPrefabs;

	static void MainGame()
	{
		// The game layer: the role's background with the scrolling floor and backgrounds, the nodes the
		// role and GoldNess slide to, GoldNess, and the magnet and dance effects that follow the role.
		GameObject mainGame = Make("MainGame");
		mainGame.AddComponent<MainGameInit>();
		mainGame.AddComponent<GameInit>();
		mainGame.AddComponent<AudioSource>();
		GameObject gameLayer = Make("GameLayer", mainGame);
		GameObject background = Make("Background1", gameLayer);
		Tile("CityDVBG", Make("Distanview", background), 0);
		Tile("CityMSBG", Make("MediumShot", background), 0);
		Make("Moon", background);
		GameObject floor = Make("Floor", background);
		Tile("CityFloor", floor, 0);
		Tile("CityFloor", floor, 1280);
		Make("PlayerNode", gameLayer);
		GameObject goldNessNode = Make("GoldNessNode", gameLayer);
		goldNessNode.AddComponent<AudioSource>();
		goldNessNode.transform.localPosition = new Vector3(1000, -100, 0);
		GameObject goldNess = Make("GoldNess", gameLayer);
		goldNess.AddComponent<GoldNessCT>();
		goldNess.transform.localPosition = new Vector3(-500, -100, 0);
		Make("MangetForward", gameLayer, false).AddComponent<RawImage>();
		Make("Array", gameLayer, false).AddComponent<RawImage>();
		Make("CollisionGO", gameLayer);

		// The UI canvas: the run's controls (shown when the run starts), the ready and bonus-game layers,
		// the pause, death and results dialogs, and the resume countdown.
		GameObject buttonCt = Make("ButtonCt");
		buttonCt.AddComponent<AdsMOGOAnidroid>();
		GameObject control = Make("Control", buttonCt, false);
		GameObject up = Make("Up", control);
		Make("Text", Make("cc", up)).AddComponent<Text>().text = "0";
		Make("Text", Make("Haogandu", up)).AddComponent<Text>().text = "0";
		GameObject down = Make("Down", control);
		Make("ABtnEft", Make("Attack", down), false).AddComponent<BtnEnableEft>();
		Make("DBtnEft", Make("Dance", down), false).AddComponent<BtnEnableEft>();
		GameObject driving = Make("Driving", down);
		Make("CBtnEft", driving, false).AddComponent<BtnEnableEft>();
		Make("BtnCDEft", driving).AddComponent<BtnCDeft>();
		GameObject beginShow = Make("BeginShow", control);
		Make("Dance", beginShow, false);
		Make("Shop_DrivingBtn", beginShow, false);
		Make("JieLi", Make("DeathShow", control), false);
		GameObject propsShow = Make("PropsShow", control);
		foreach (string prop in new[] { "Shop_Dance", "Shop_Driving", "Shop_ChenGuan", "Shop_GuLongShui", "Shop_Death", "Shop_JieLi" })
			Make(prop, propsShow, false);
		Make("Tips", control, false);
		Make("Face", control, false);

		GameObject readyLayer = Make("ReadyLayer", buttonCt, false);
		Make("Effects", readyLayer, false);

		GameObject shellLayer = Make("ShellLayer", buttonCt, false);
		shellLayer.AddComponent<AudioSource>();
		GameObject thumbUp = Make("ThumbUp", shellLayer, false);
		thumbUp.AddComponent<ThumbUp>();
		Make("ThumbUpBtn", thumbUp).transform.localPosition = new Vector3(-200, 0, 0);
		Make("ThreadBtn", thumbUp).transform.localPosition = new Vector3(200, 0, 0);
		GameObject fangPi = Make("FangPi", shellLayer, false);
		fangPi.AddComponent<FangPiControl>();
		Make("Target", Make("Point", Make("Background", Make("Slider", fangPi))));
		Make("HelpDialog", shellLayer, false).AddComponent<HelpCtrl>();
		Make("PauseMenu", shellLayer, false);

		Make("PauseMenu", buttonCt, false);
		Make("DeathMenu", buttonCt, false);
		GameObject jieSuan = Make("JieSuanDialog", buttonCt, false);
		jieSuan.AddComponent<JieSuanControl>();
		Make("ShareUI", jieSuan, false);
		Make("GameGoOn", buttonCt, false);

		// The effects that the role's states show, animated by PublicCtrl.
		GameObject effects = Make("Effects");
		effects.AddComponent<PublicCtrl>();
		Make("LuoYe", effects, false);
		foreach (string effect in new[] { "HuDun", "QiChe", "Smoke", "Decline", "Run", "PfEat", "Magnet", "Dance" })
			Make(effect, effects, false);
		GameObject gameTips = Make("GameTips", effects, false);
		GameTipS tips = gameTips.AddComponent<GameTipS>();
		tips.carTips = Sprites("CarTips", 4);
		tips.danceTips = Sprites("DanceTips", 4);

		ObjectPool pool = Make("ObjectPool").AddComponent<ObjectPool>();
		pool.objectPrefabs = gamePoolPrefabs;
		pool.amountToBuffer = gamePoolBuffer;
		Make("ShellObjectPool").AddComponent<ObjectPool>().objectPrefabs = shellPoolPrefabs;

		// The canvases' scale, set last: Make keeps the world scale of what it places under a parent.
		foreach (GameObject layer in new[] { mainGame, buttonCt, effects })
			layer.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<ShareSDK>();
	}

	/// <summary>A tile of the scene (an instance of its pool prefab, by that name) at x in parent.</summary>
	static void Tile(string prefab, GameObject parent, float x)
	{
		GameObject tile = Object.Instantiate(System.Array.Find(gamePoolPrefabs, p => p.name == prefab));
		tile.name = prefab;
		tile.transform.SetParent(parent.transform, false);
		tile.transform.localPosition = new Vector3(x, 0, 0);
	}

	/// <summary>The inspector's sprite list of the run's tips (art that is missing here: blank sprites).</summary>
	static Sprite[] Sprites(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
			sprites[i] = new Sprite { name = name + i };
		return sprites;
	}

	static void RegisterGamePrefabs()
	{
		List<GameObject> prefabs = new List<GameObject>();
		List<int> buffer = new List<int>();
		System.Action<GameObject, int> pool = (prefab, copies) => { prefabs.Add(prefab); buffer.Add(copies); };

		// Shared with the menu's pool: the bubble and the guide's overlay.
		pool(System.Array.Find(menuPoolPrefabs, p => p.name == "BayWindow"), 3);
		pool(System.Array.Find(menuPoolPrefabs, p => p.name == "NewbieGuide"), 2);

		GameObject rose = Prefab("Rose", null, 60, 60, typeof(RoseControl));
		rose.AddComponent<Rigidbody2D>();
		pool(rose, 3);
		GameObject roseIcon = Host.NewPrefab("RoseIcon");
		roseIcon.AddComponent<Image>();
		pool(roseIcon, 5);
		GameObject boom = Host.NewPrefab("BoomEft");
		boom.AddComponent<BoomEftCtl>();
		boom.AddComponent<RawImage>();
		pool(boom, 3);

		// The heart GoldNess throws and the coins' bonus heart; the red line and what it throws.
		GameObject redLips = Prefab("RedLips", "redLips", 60, 60, typeof(GoldnThrow));
		Host.RegisterPrefab("GamePrefab/RedLips", redLips);
		pool(redLips, 3);
		// Saved inactive: its script looks up the run's controls, which exist only once the run is on.
		GameObject redLine = Host.NewPrefab("DurainRedLine");
		redLine.AddComponent<RedLineCtrl>();
		redLine.SetActive(false);
		pool(redLine, 2);
		foreach (string hazard in new[] { "Durian", "HighHeels", "IronBall", "Scissors", "Saw" })
			pool(Prefab(hazard, "durian", 60, 60, typeof(DurianCtrl)), 1);

		// The tiles of each background: floor, middle and far view; and the pieces that change with it.
		foreach (string bg in backgrounds)
		{
			pool(Host.NewPrefab(bg + "Floor"), 3);
			pool(Host.NewPrefab(bg + "MSBG"), 2);
			pool(Host.NewPrefab(bg + "DVBG"), 2);
			pool(Prefab(bg + "Subsidence", "roadblock", 100, 120), 1);
			// Hanging blocks: the bottom edge at y -40 on the floor, above a sliding role, below a running one.
			GameObject gouZi = Prefab(bg + "GouZi", "DownBlock", 100, 400, typeof(DownBlockCt));
			gouZi.GetComponent<BoxCollider2D>().offset = new Vector2(0, 200 - 40 - (bg == "City" ? 10 : 181));
			Make("Open", gouZi);
			Make("Close", gouZi, false);
			pool(gouZi, 1);
			float downY = bg == "City" ? -167.5f : bg == "Viaduct" ? -165f : -182f;
			GameObject wall = Prefab(bg + "Down", "DownBlock", 100, 400, typeof(DownBlockCt));
			wall.GetComponent<BoxCollider2D>().offset = new Vector2(0, 200 - 40 - downY);
			pool(wall, 1);
		}

		// The props: picked up on the road (the floor draws one of them for each "Props" item).
		foreach (string prop in new[] { "Props_Rose", "Props_Chenguan", "Props_Dance", "Props_Driving", "Props_Magnet" })
		{
			GameObject p = Prefab(prop, "props", 60, 60);
			Host.RegisterPrefab("PropsPrefab/" + prop, p);
			pool(p, 1);
		}

		// The road items of road.txt, tagged as PlayerControl reads them, at sizes that a running, jumping
		// or sliding role meets as the roads place them (the floor's ground items at y -100 to -120).
		pool(Prefab("coins", "coins", 50, 50, typeof(CoinsCtrl), typeof(MagnetControl)), 40);
		pool(Prefab("YinBi", "coins", 50, 50, typeof(CoinsCtrl), typeof(MagnetControl)), 20);
		pool(Prefab("ZuanShi", "coins", 50, 50, typeof(MagnetControl)), 2);
		pool(Prefab("QuestionMark", "QuestionMark", 40, 400), 2);
		pool(Prefab("LuZhang", "roadblock", 60, 60), 2);
		GameObject dog = Prefab("Dog", "assailable", 60, 80, typeof(DogControl));
		Make("Down", dog);
		Make("StandUp", dog, false);
		pool(dog, 2);
		pool(Prefab("Granny", "assailable", 60, 80, typeof(GrannyControl)), 1);
		pool(Prefab("Ugly", "assailable", 60, 80, typeof(UglyCtr)), 1);
		GameObject piton = Prefab("Piton", "assailable", 60, 80, typeof(Piton));
		Make("Thorn", piton, false);
		pool(piton, 1);
		pool(Prefab("Spider", "assailable", 80, 80, typeof(SpiderCtrl)), 1);
		GameObject fire = Prefab("Fire", "assailable", 60, 80);
		Make("Flame", fire).AddComponent<Image>();
		fire.AddComponent<FireCtrl>();
		pool(fire, 1);
		// A spring: the role lands on its pad, whose parent carries the tag.
		GameObject spring = Prefab("TanHuang", "tanhuang", 0, 0, typeof(TangHuangCtrl));
		BoxCollider2D pad = Make("Pad", spring).AddComponent<BoxCollider2D>();
		pad.size = new Vector2(100, 60);
		pad.isTrigger = true;
		pool(spring, 1);

		gamePoolPrefabs = prefabs.ToArray();
		gamePoolBuffer = buffer.ToArray();

		// The bonus games' pool: ThumbUp's combo text and FangPi's circle.
		GameObject combo = Host.NewPrefab("Combo");
		combo.AddComponent<Image>();
		GameObject circle = Host.NewPrefab("Circle");
		circle.AddComponent<RawImage>();
		shellPoolPrefabs = new[] { combo, circle };

		// The six roles: placed by MainGameInit (and the relay), which add PlayerControl on arrival.
		foreach (string role in roles)
		{
			GameObject r = Host.NewPrefab(role);
			r.AddComponent<Rigidbody2D>();
			BoxCollider2D box = r.AddComponent<BoxCollider2D>();
			box.offset = new Vector2(0, 6);
			box.size = new Vector2(120, 250);
			r.AddComponent<MeshRenderer>();
			r.AddComponent<Spine.Unity.SkeletonAnimation>();
			r.AddComponent<AudioSource>();
			Host.RegisterPrefab("RolePrefab/" + role, r);
		}
	}

	/// <summary>A prefab with its tag, a trigger BoxCollider2D of that size (none when width is 0) and its scripts.</summary>
	static GameObject Prefab(string name, string tag, float width, float height, params System.Type[] scripts)
	{
		GameObject prefab = Host.NewPrefab(name);
		if (tag != null)
			prefab.tag = tag;
		if (width > 0)
		{
			BoxCollider2D box = prefab.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.isTrigger = true;
		}
		foreach (System.Type script in scripts)
			prefab.AddComponent(script);
		return prefab;
	}
}

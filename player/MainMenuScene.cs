// The MainMenu scene and the menu's prefabs, as the scene file and the prefabs of the built app hold
// them: the objects that carry a script or start inactive, the fields set in the inspector, and what
// the scripts index. Leaves that the scripts only look up come from the engine (Transform.FindChild).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The prefabs of the menu's ObjectPool, by the names the scripts ask for.</summary>
	static GameObject[] menuPoolPrefabs;

	static void MainMenu()
	{
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		camera.AddComponent<MusicInit>();

		Make("ObjectPool").AddComponent<ObjectPool>().objectPrefabs = menuPoolPrefabs;

		GameObject dialog = Make("MainDialog");
		dialog.AddComponent<AudioSource>();

		// The title: Begin, Set, the logo effect; the settings dialog and the team panel; the secrets button.
		GameObject mainMenu = Make("MainMenu", dialog);
		mainMenu.AddComponent<MainMenuDialogCtl>();
		SetDialogControl set = Make("SetDialog", mainMenu, false).AddComponent<SetDialogControl>();
		Toggle music = Make("Toggle", Make("Music", set.gameObject)).AddComponent<Toggle>();
		Toggle sound = Make("Toggle", Make("Sound", set.gameObject)).AddComponent<Toggle>();
		music.onValueChanged.AddListener(on => set.MusicToggleClick());
		sound.onValueChanged.AddListener(on => set.SoundToggleClick());
		Make("Team", mainMenu, false);
		GameObject secrets = Make("Secrets", mainMenu);
		secrets.AddComponent<SecretsCtrl>();
		Make("Eye", secrets, false);
		Make("SecretsDialog", dialog, false);

		// The mode menu: the attribute panel shows while the role picture is held; the prop shop shows first.
		GameObject scMenu = Make("SCMenu", dialog, false);
		scMenu.AddComponent<SCMenuDialogControl>();
		Make("AttributeUI", Make("Left", scMenu), false);
		GameObject shopView = Make("ShopScrollView", Make("ShopScrollViewBG", Make("Right", scMenu)));
		Make("ShopCommodity", shopView);
		Make("ScShopCommodity", shopView, false);

		// The top bar: its two counts start as "0", which GuiUpdate parses.
		GameObject top = Make("Top", dialog, false);
		top.AddComponent<TopMenuControl>();
		Make("Count", Make("Liking", top)).AddComponent<Text>().text = "0";
		Make("Count", Make("Gold", top)).AddComponent<Text>().text = "0";

		Make("RoleChioces", dialog, false).AddComponent<RoleChiocesControl>();

		GameObject roleLvUp = Make("RoleLvUp", dialog, false);
		roleLvUp.AddComponent<RoleLvUpControl>();
		Make("LvUpHalo", Make("Left", roleLvUp), false).AddComponent<LvUpEftCtrl>();

		// The pay dialog: four packs "0" to "3", and the loading cover beside it.
		GameObject pay = Make("PayDialog", dialog, false);
		pay.AddComponent<IosBuyCtrl>();
		GameObject packs = Make("Packs", pay);
		for (int i = 0; i < 4; i++)
			Make(i.ToString(), packs).AddComponent<IAPBtnCtrl>();
		Make("LoadingBG", dialog, false);
	}

	static void RegisterMenuPrefabs()
	{
		GameObject bayWindow = Host.NewPrefab("BayWindow");
		bayWindow.AddComponent<BayWindowCtrl>();
		Make("Text", bayWindow).AddComponent<Text>();
		GameObject newbieGuide = Host.NewPrefab("NewbieGuide");
		newbieGuide.AddComponent<NewbieGuideCtrl>();
		Host.MarkCover(newbieGuide);
		GameObject secretsHeart = Host.NewPrefab("SecretsHeart");
		secretsHeart.AddComponent<SecretsHeartCtrl>();
		menuPoolPrefabs = new GameObject[] { bayWindow, newbieGuide, secretsHeart };

		// A card of the role strip, named by its role id: what only some cards show starts hidden.
		GameObject roleItem = Host.NewPrefab("RoleItem");
		roleItem.AddComponent<RoleItemControl>();
		Make("TickOff", roleItem, false);
		Make("IsSelect", Make("LvUpBtn", roleItem), false);
		Make("LvLimitTips", roleItem, false);
		Make("BuyBtn", roleItem, false);
		Make("Lock", roleItem, false);
		Make("Black", roleItem, false);
		Make("Last", roleItem, false);
		Host.RegisterPrefab("UIPrefab/RoleItem", roleItem);

		// A shop row, named by its index in Common.propsData; its buy button carries PropsBuyControl.
		GameObject shopItem = Host.NewPrefab("ShopItem");
		Make("BuyBG", shopItem).AddComponent<PropsBuyControl>();
		Make("InUse", shopItem, false);
		Make("Count", shopItem, false);
		Host.RegisterPrefab("UIPrefab/ShopItem", shopItem);
	}
}

/*
 * Drives the menu screens through Host taps and steps, then checks the screen, Common's state,
 * PlayerPrefs and the analytics records. Begin builds the usual starting point. After Launch it
 * edits Common.basePlayerData and moves roles from locked to owned, and only then taps Begin, so
 * the mode menu and top bar are built from those values. Saved reads one comma-separated field of
 * the player's PlayerPrefs record, and Shows matches a whole quoted text in the dump of
 * MainDialog. The shop tests rest on prices the assertions pin down: prop 1 costs 300, and liking
 * pack 7 costs 500 coins for 100 liking.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menus: title, settings, secrets, mode menu, shops, top bar, pay dialog.</summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Path prefix shared by both shop lists: ShopCommodity holds the props and ScShopCommodity the
	/// liking packs, and only one of them is present at a time.
	/// </summary>
	const string Shop = "MainDialog/SCMenu/Right/ShopScrollViewBG/ShopScrollView/";

	/// <summary>Launches, sets a player who finished the guide with these coins and the roles owned (ids), and Begins.</summary>
	void Begin(int coins = 1000, params int[] owned)
	{
		Launch();
		Common.basePlayerData.IsHelp = 1;
		Common.basePlayerData.CoinsCount = coins;
		// ToList collects the matches first, so removing from LockRoleData below does not change
		// the sequence being walked. Ids that are not in the locked list are ignored, and with no
		// ids given no role moves.
		foreach (BaseRoleData role in Common.LockRoleData.Where(r => owned.Contains(r.RoleID)).ToList())
		{
			Common.HaveRoleData.Add(role);
			Common.LockRoleData.Remove(role);
		}
		// The edits above must come before Begin, because the mode menu and top bar read them when
		// they are built.
		Host.Tap("MainDialog/MainMenu/Begin");
		Host.Step();
	}

	/// <summary>
	/// Field 2 holds the coins, 5 the chosen role index, 6 music and 7 sound, as the tests below
	/// assert; an index past the last field throws.
	/// </summary>
	static string Saved(int field) { return PlayerPrefs.GetString(Common.playerName).Split(',')[field]; }
	/// <summary>
	/// The surrounding quotes make this a whole-text match, so a message that merely contains the
	/// text does not count.
	/// </summary>
	static bool Shows(string text) { return Host.Show("MainDialog").Contains("\"" + text + "\""); }

	[Fact]
	public void TitleLogoMovesAndBeginShowsModeMenuAndTopBar()
	{
		Launch();
		RectTransform logo = Find("MainDialog/MainMenu/GameLogo/Effect").GetComponent<RectTransform>();
		float x = logo.anchoredPosition3D.x;
		Host.Step();
		// A single Step must move the logo's effect, which shows the title animates every frame.
		Assert.NotEqual(x, logo.anchoredPosition3D.x);
		Host.Tap("MainDialog/MainMenu/Begin");
		Host.Step();
		Assert.Null(Find("MainDialog/MainMenu"));
		Assert.NotNull(Find("MainDialog/SCMenu/Right/NormalMode"));
		// Launch's defaults give 1000 coins and 100 liking, and the top bar shows them once Begin
		// has run.
		Assert.Equal("1000", Text("MainDialog/Top/Gold/Count"));
		Assert.Equal("100", Text("MainDialog/Top/Liking/Count"));
	}

	[Fact]
	public void SettingsSaveMusicAndSoundAndOpenTheTeam()
	{
		Launch();
		Host.Tap("MainDialog/MainMenu/Set");
		Toggle music = Find("MainDialog/MainMenu/SetDialog/Music/Toggle").GetComponent<Toggle>();
		Assert.True(music.isOn);
		Assert.Null(Find("MainDialog/MainMenu/Begin"));
		// While the settings dialog is open, Begin is hidden and the title backdrop is dimmed to
		// 0.4 grey.
		Assert.Equal(new Color(0.4f, 0.4f, 0.4f, 1), Find("MainDialog/MainMenu").GetComponent<Image>().color);
		Host.Tap("MainDialog/MainMenu/SetDialog/Music/Toggle");
		// Each toggle is saved at once: unticking music writes 0 into field 6 and mutes the
		// camera's AudioSource, and ticking it again restores both.
		Assert.Equal("0", Saved(6));
		Assert.True(Camera.main.GetComponent<AudioSource>().mute);
		Host.Tap("MainDialog/MainMenu/SetDialog/Music/Toggle");
		Assert.Equal("1", Saved(6));
		Assert.False(Camera.main.GetComponent<AudioSource>().mute);
		Host.Tap("MainDialog/MainMenu/SetDialog/Sound/Toggle");
		Assert.Equal("0", Saved(7));
		Host.Tap("MainDialog/MainMenu/SetDialog/About");
		// Closing the team panel and then opening it again checks that About still works after a
		// close.
		Host.Tap("MainDialog/MainMenu/Team/Close");
		Assert.Null(Find("MainDialog/MainMenu/Team"));
		Host.Tap("MainDialog/MainMenu/SetDialog/About");
		Assert.NotNull(Find("MainDialog/MainMenu/Team"));
		Host.Tap("MainDialog/MainMenu/SetDialog/Close");
		Assert.Null(Find("MainDialog/MainMenu/SetDialog"));
		Assert.NotNull(Find("MainDialog/MainMenu/Begin"));
		Assert.NotNull(Find("MainDialog/MainMenu/Set"));
	}

	[Fact]
	public void SecretsOpenLinksAndSendHeartsBackToThePool()
	{
		Launch();
		Host.Tap("MainDialog/MainMenu/Secrets");
		Host.Tap("MainDialog/SecretsDialog/WeiBo");
		Host.Tap("MainDialog/SecretsDialog/YouYaoQi");
		Assert.Contains("OnEvent 按钮点击 新浪微博=女神的秘密", TalkingDataGA.Records);
		Assert.Contains("OnEvent 按钮点击 有妖气=女神的秘密", TalkingDataGA.Records);
		Host.Tap("MainDialog/SecretsDialog/Close");
		Assert.Null(Find("MainDialog/SecretsDialog"));
		// The heart only appears about half a second after the dialog closes.
		Host.Wait(0.5f);
		GameObject heart = Find("MainDialog/MainMenu/Secrets/SecretsHeart");
		Assert.NotNull(heart);
		float grown = 0;
		// At most 90 steps, about three seconds at 30 steps a second, recording the largest scale
		// the heart reaches before it switches off.
		for (int i = 0; i < 90 && heart.activeSelf; i++, Host.Step())
			grown = Math.Max(grown, heart.transform.localScale.x);
		Assert.False(heart.activeSelf);
		Assert.True(grown >= 1);
		// A parent that has no parent of its own means the heart has left the menu for a root
		// object.
		Assert.Null(heart.transform.parent.parent);
	}

	[Fact]
	public void ModeMenuShowsAttributesSwitchesRolesAndGoes()
	{
		// Role 1 is owned as well, so RightArrow has a role to move to.
		Begin(1000, 1);
		// The attribute panel shows only while the picture is held down.
		Host.Down("MainDialog/SCMenu/Left/RolePic");
		Assert.Contains("宅男", Text("MainDialog/SCMenu/Left/AttributeUI/Tag"));
		Host.Up("MainDialog/SCMenu/Left/RolePic");
		Assert.Null(Find("MainDialog/SCMenu/Left/AttributeUI"));
		Host.Tap("MainDialog/SCMenu/Left/RightArrow");
		// Field 5 now stores index 1, and the picture's voice clip changes to the one named 1.
		Assert.Equal("1", Saved(5));
		Assert.Equal("1", Find("MainDialog/SCMenu/Left/RolePic").GetComponent<AudioSource>().clip.name);
		Host.Tap("MainDialog/SCMenu/Right/NormalMode");
		// Once a mode is picked the arrows are gone, so the role can no longer change.
		Assert.Null(Find("MainDialog/SCMenu/Left/RightArrow"));
		// Owning prop 3 sets isShop_Driving on Go; prop 1 stays at 0, so isShop_Dance stays false.
		Common.propsData[3].Count = 1;
		Host.Tap("MainDialog/SCMenu/Right/Go");
		Assert.Equal("FeiZhuLiu", Common.currentRole);
		Assert.True(Common.isShop_Driving);
		Assert.False(Common.isShop_Dance);
		Assert.Equal(PlayMode.一般模式, Common.playMode);
		Assert.Equal("MainGame", Common.loadName);
		// Go passes through LoadingStart, with loadName holding MainGame as the scene that follows
		// it.
		Assert.Equal("LoadingStart", Host.CurrentScene);
	}

	[Fact]
	public void ShopsSellPropsAndLikingPacks()
	{
		Begin();
		// Prop 1 costs 300: 1000 becomes 700 on screen, in field 2 and in the purchase record.
		Host.Tap(Shop + "ShopCommodity/1/BuyBG");
		Assert.Equal("700", Text("MainDialog/Top/Gold/Count"));
		Assert.Equal("1", Text(Shop + "ShopCommodity/1/Count/Text"));
		Assert.NotNull(Find(Shop + "ShopCommodity/1/InUse"));
		Assert.Equal("700", Saved(2));
		// The prop's own PlayerPrefs record ends with its new count.
		Assert.EndsWith(",1", PlayerPrefs.GetString("diaosiAnd Props开局跳舞"));
		Assert.True(Shows("获得开局跳舞"));
		Assert.Contains("OnPurchase 开局跳舞 x1 300", TalkingDataGA.Records);
		// Prop 6 costs more than the 700 left, so the buy is refused and the coins stay.
		Host.Tap(Shop + "ShopCommodity/6/BuyBG");
		Assert.True(Shows("金币不足"));
		Assert.Equal(700, Common.basePlayerData.CoinsCount);
		Host.Tap("MainDialog/SCMenu/Right/ScShop");
		Assert.Null(Find(Shop + "ShopCommodity"));
		// Pack 7 trades 500 coins for 100 liking: gold goes from 700 to 200 and liking from 100 to
		// 200.
		Host.Tap(Shop + "ScShopCommodity/7/BuyBG");
		Assert.Equal("200", Text("MainDialog/Top/Liking/Count"));
		Assert.Equal("200", Text("MainDialog/Top/Gold/Count"));
		Assert.True(Shows("获得100好感度"));
	}

	[Fact]
	public void PayDialogFailsUnpaidAndAddsCoinsWhenPaid()
	{
		Begin();
		Host.Tap("MainDialog/Top/Gold/Add");
		// The pay stub answers unpaid until PayAnswersPaid is set, so pack 0 fails and the coins
		// stay at 1000.
		Host.Tap("MainDialog/PayDialog/Packs/0/Button");
		Assert.True(Shows("购买失败"));
		Assert.Equal(1000, Common.basePlayerData.CoinsCount);
		AndroidJavaObject.PayAnswersPaid = true;
		Host.Tap("MainDialog/PayDialog/Packs/1/Button");
		// Pack 1 adds 7200: 1000 + 7200 = 8200, both shown and saved.
		Assert.True(Shows("获得7200金币"));
		Assert.Equal("8200", Text("MainDialog/Top/Gold/Count"));
		Assert.Equal("8200", Saved(2));
	}

	[Fact]
	public void PropsAndPacksSellAtExactlyTheirPrice()
	{
		// 299 is one short of prop 1's 300, so the buy is refused and the count stays 0. At
		// exactly 300 it goes through and leaves 0, so coins equal to the price are enough.
		Begin(299);
		Host.Tap(Shop + "ShopCommodity/1/BuyBG");
		Assert.True(Shows("金币不足"));
		Assert.Equal(0, Common.propsData[1].Count);
		Common.basePlayerData.CoinsCount = 300;
		Host.Tap(Shop + "ShopCommodity/1/BuyBG");
		Assert.Equal(0, Common.basePlayerData.CoinsCount);
		// 500 is exactly pack 7's price, and liking goes from 100 + 100 to 200.
		Common.basePlayerData.CoinsCount = 500;
		Host.Tap("MainDialog/SCMenu/Right/ScShop");
		Host.Tap(Shop + "ScShopCommodity/7/BuyBG");
		Assert.Equal(200, Common.basePlayerData.LikingCount);
	}

	[Fact]
	public void RandomBoxGivesThePropItsChancesDraw()
	{
		Begin();
		// Function holds six weights split by ';'. With all the weight on the fourth, the box
		// gives prop 4, so the weights cover props 1 to 6 in order.
		Common.propsData[0].Function = "0;0;0;1;0;0";
		Host.Tap(Shop + "ShopCommodity/0/BuyBG");
		Assert.Equal(1, Common.propsData[4].Count);
		Assert.Equal("1", Text(Shop + "ShopCommodity/4/Count/Text"));
		// The box costs 200, so 1000 becomes 800.
		Assert.Equal(800, Common.basePlayerData.CoinsCount);
		// With every weight at zero nothing can be drawn: the buy fails and the 200 is not taken.
		Common.propsData[0].Function = "0;0;0;0;0;0";
		Host.Tap(Shop + "ShopCommodity/0/BuyBG");
		Assert.True(Shows("购买失败"));
		Assert.Equal(800, Common.basePlayerData.CoinsCount);
	}

	[Fact]
	public void HardModeIsLockedUntilTheFourthRole()
	{
		// Roles 2 and 3 plus the starting role make three, one short of unlocking hard mode.
		Begin(3000, 2, 3);
		Host.Tap("MainDialog/SCMenu/Right/HeavyMode");
		Assert.True(Shows("拥有四个角色解锁"));
		Assert.Null(Find("MainDialog/SCMenu/Right/Go"));
		Host.Tap("MainDialog/SCMenu/Left/Role");
		// Buying role 1 with the 3000 coins makes the fourth role, and after Back the padlock on
		// HeavyMode is gone.
		Host.Tap("MainDialog/RoleChioces/Scrollview/Role/1/BuyBtn");
		Host.Tap("MainDialog/Top/Back");
		Assert.Null(Find("MainDialog/SCMenu/Right/HeavyMode/Suo"));
		Host.Tap("MainDialog/SCMenu/Right/HeavyMode");
		Assert.NotNull(Find("MainDialog/SCMenu/Right/Go"));
		Assert.Equal(PlayMode.困难模式, Common.playMode);
		Host.Tap("MainDialog/SCMenu/Right/Go");
		// Four seconds cover the loading scene into MainGame, and the hard-mode run must start
		// with no logged errors.
		Host.Wait(4);
		Assert.Equal("MainGame", Host.CurrentScene);
		Assert.Empty(Host.Errors);
		Assert.NotEqual("0", Text("ButtonCt/Control/Up/cc/Text"));
	}

	[Fact]
	public void BackStepsFromEachScreenAndClosesThePayDialogFirst()
	{
		Begin();
		Host.Tap("MainDialog/SCMenu/Right/NormalMode");
		// Back from a chosen mode returns to role choice, with the arrows shown and Go gone.
		Host.Tap("MainDialog/Top/Back");
		Assert.Null(Find("MainDialog/SCMenu/Right/Go"));
		Assert.NotNull(Find("MainDialog/SCMenu/Left/LeftArrow"));
		Host.Tap("MainDialog/SCMenu/Left/Role");
		Host.Tap("MainDialog/RoleChioces/Scrollview/Role/0/LvUpBtn");
		Host.Tap("MainDialog/Top/Gold/Add");
		// With the pay dialog over the level-up screen, Back closes only the dialog.
		Host.Tap("MainDialog/Top/Back");
		Assert.Null(Find("MainDialog/PayDialog"));
		Assert.NotNull(Find("MainDialog/RoleLvUp"));
		Host.Tap("MainDialog/Top/Back");
		Assert.NotNull(Find("MainDialog/RoleChioces"));
		// The liking Add button leaves the role strip and opens the liking pack list.
		Host.Tap("MainDialog/Top/Liking/Add");
		Assert.Null(Find("MainDialog/RoleChioces"));
		Assert.NotNull(Find(Shop + "ScShopCommodity"));
		// Back from the mode menu removes the top bar and returns to the title.
		Host.Tap("MainDialog/Top/Back");
		Assert.Null(Find("MainDialog/Top"));
		Assert.NotNull(Find("MainDialog/MainMenu/Begin"));
	}

	[Fact]
	public void CourseReplaysTheTutorialRun()
	{
		Begin();
		// Course restarts the tutorial run: newbie mode at help step 4, with the first award off,
		// loaded through LoadingStart.
		Host.Tap("MainDialog/SCMenu/Left/Course");
		Assert.Equal(PlayMode.NewbieMode, Common.playMode);
		Assert.Equal(4, Common.helpStep);
		Assert.False(Common.isFirstAward);
		Assert.Equal("LoadingStart", Host.CurrentScene);
	}
}

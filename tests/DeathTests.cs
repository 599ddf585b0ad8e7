/*
 * Plays the end of a run through the real game loop. The GameTest base resets the engine and
 * Common's statics for each test. Each test then sets coins, best distance and prop counts, and
 * steps frames until the role dies. Taps and waits then drive the death dash, relay, revive or
 * results screen. The assertions read Common's statics, the PlayerPrefs save strings and on-screen
 * texts. Tests that reach the results screen must call Rematch first, because the dialog only
 * appears after it.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The end of a run: the death dash, the relay, the revive, then Rematch with its results screen,
/// Share and Back to menu.</summary>
public class DeathTests : GameTest
{
	/// <summary>Title, NormalMode, Go as a player who finished the guide with these coins, best distance and
	/// death-dash and relay props, until the role dies on the road.</summary>
	void DieInRun(int coins = 5000, int history = 0, int dash = 0, int relay = 0)
	{
		Launch();
		Common.basePlayerData.CoinsCount = coins;
		Common.basePlayerData.History = history;
		// Slot 5 holds the death-dash count and slot 6 the relay count.
		Common.propsData[5].Count = dash;
		Common.propsData[6].Count = relay;
		GoAfterTheGuide();
		// Until steps 30 frames per simulated second for up to 60 seconds and fails the test if
		// death never comes.
		Until(() => Common.playerState == Common.PlayerState.Death);
	}

	static string Saved(string key)
	{
		return PlayerPrefs.GetString(key);
	}

	/// <summary>Rematch from the death menu, with the run's raw coins as GButtonControl counted them.</summary>
	static int Rematch()
	{
		Until(() => Find("ButtonCt/DeathMenu") != null);
		GButtonControl gbc = Find("ButtonCt/Control").GetComponent<GButtonControl>();
		// The field is private, so it is read by reflection, and it is read before the tap that
		// turns it into the reward.
		int gameCoins = (int)typeof(GButtonControl).GetField("gameCoins", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gbc);
		Host.Tap("ButtonCt/DeathMenu/Rmrematch");
		return gameCoins;
	}

	[Fact]
	public void DeathDashDrivesOnForThePropsMetresThenTheDeathMenuShows()
	{
		DieInRun(dash: 1);
		PlayerControl player = Find("Player").GetComponent<PlayerControl>();
		Assert.Equal(Common.DeathState.begin, Common.deathState);
		Assert.Equal("死亡冲刺", Text("ButtonCt/Control/Tips/Text"));

		Until(() => Common.deathState != Common.DeathState.begin);
		// The dash ends only after at least 100 metres of driving.
		Assert.True(player.drivingMeter >= 100);
		Assert.Equal(Common.DeathState.end, Common.deathState);
		Assert.NotNull(Find("ButtonCt/DeathMenu"));
		Assert.False(Common.isShop_Death);
		// The saved prop record ends in a count of 0, so the single dash was spent.
		Assert.EndsWith(",0", Saved("diaosiAnd Props死亡冲刺"));
	}

	[Fact]
	public void RelayReplacesTheRoleByAnotherAndSpendsTheProp()
	{
		DieInRun(relay: 1);
		Assert.Equal(Common.DeathState.mid, Common.deathState);
		Host.Wait(1);
		// One second in, the relay bar's fill must fall inside a range, because frame steps make
		// the timing only approximate.
		Assert.InRange(Find("ButtonCt/Control/DeathShow/JieLi/Progress/Image").GetComponent<Image>().fillAmount, 0.6f, 0.7f);

		Host.Tap("ButtonCt/Control/DeathShow/JieLi");
		Host.Step();
		// The role's position in this list must match the relay role's ID and be above 0, so the
		// first role was replaced; for example "TuHao" gives 4.
		int role = Array.IndexOf(new[] { "ZhaiNan", "FeiZhuLiu", "JiRouNan", "HuaZhuangShi", "TuHao", "YaoGunNan" }, Common.currentRole);
		Assert.True(role > 0);
		Assert.Equal(role, Common.JieLiRoleData.RoleID);
		// Skill digit "1" turns on the triple jump and "2" turns on gliding.
		Assert.Equal(Common.JieLiRoleData.RoleSkill.Contains("1"), Common.isThreeJump);
		Assert.Equal(Common.JieLiRoleData.RoleSkill.Contains("2"), Common.isGliding);
		Assert.True(Find("Player").activeSelf);
		Assert.Equal(Common.PlayerState.Run, Common.playerState);
		Assert.Equal(Common.DeathState.defaul, Common.deathState);
		Assert.Null(Find("ButtonCt/Control/DeathShow/JieLi"));
		Assert.EndsWith(",0", Saved("diaosiAnd Props好基友接力"));
	}

	[Fact]
	public void ReviveTakesAGrowingPriceAndRefusesWhenCoinsAreShort()
	{
		// The first revive costs 2000, which leaves 5000 − 2000 = 3000.
		DieInRun(coins: 5000);
		Assert.Equal("2000", Text("ButtonCt/DeathMenu/GameObject/Price"));
		Host.Tap("ButtonCt/DeathMenu/Resurgence");
		Assert.Equal(3000, Common.basePlayerData.CoinsCount);
		// The first 14 characters of the save are the name, a field and the new coin total.
		Assert.Equal("diaosi,1,3000,", Saved("diaosi").Substring(0, 14));
		Assert.Null(Find("ButtonCt/DeathMenu"));
		Assert.True(Find("Player").activeSelf);
		// The revived role must be driving again within one second.
		Until(() => Common.playerState == Common.PlayerState.Driving, 1);

		Until(() => Find("ButtonCt/DeathMenu") != null);
		// The second death doubles the price to 4000, which is more than the 3000 left, so the
		// revive is refused and the coins and menu stay.
		Assert.Equal("4000", Text("ButtonCt/DeathMenu/GameObject/Price"));
		Host.Tap("ButtonCt/DeathMenu/Resurgence");
		Assert.Equal("金币不足", Text("ButtonCt/DeathMenu/BayWindow/Text"));
		Assert.Equal(3000, Common.basePlayerData.CoinsCount);
		Assert.NotNull(Find("ButtonCt/DeathMenu"));
	}

	[Fact]
	public void RematchAddsTheRunToThePlayerAndShowsTheResults()
	{
		DieInRun(coins: 5000, history: 0);
		int meters = int.Parse(Text("ButtonCt/Control/Up/meter/Text"));
		int gameCoins = Rematch();
		// The default coefficient is 0.2, so 100 raw coins give 20.
		int coins = Mathf.RoundToInt(gameCoins * 0.2f);
		Assert.Equal(5000 + coins, Common.basePlayerData.CoinsCount);
		// With history 0, this run becomes both the accumulated total and the record.
		Assert.Equal(meters, Common.basePlayerData.AccumulateMeters);
		Assert.Equal(meters, Common.basePlayerData.History);
		Assert.Equal(Common.basePlayerData.ToString(), Saved("diaosi"));

		Assert.Equal(meters.ToString(), Text("ButtonCt/JieSuanDialog/Left/Text/Count"));
		Assert.Equal("才跑这么一点 女神都看不见你了", Text("ButtonCt/JieSuanDialog/Left/Text"));
		Assert.StartsWith("小贴士", Text("ButtonCt/JieSuanDialog/Left/Tips/Text"));
		Assert.Equal(coins.ToString(), Text("ButtonCt/JieSuanDialog/Left/GetCoin/Count"));
		Assert.Equal("0", Text("ButtonCt/JieSuanDialog/Left/GetLiking/Count"));
		Assert.NotNull(Find("ButtonCt/JieSuanDialog/Left/HistroyTag"));
		Assert.Equal(meters.ToString(), Text("ButtonCt/JieSuanDialog/Left/HistroyTxt/Meters"));
		Assert.Equal(Common.GameState.Over, Common.gameState);
	}

	[Fact]
	public void ShareHidesTheButtonsShowsThePictureAndCallsTheShareMenu()
	{
		DieInRun();
		Rematch();
		// Console output is captured to see the screenshot and share-menu messages, and the
		// finally block restores the real console for later tests.
		StringWriter console = new StringWriter();
		TextWriter before = Console.Out;
		Console.SetOut(console);
		try
		{
			Host.Tap("ButtonCt/JieSuanDialog/ShareBtn");
			// The picture that the share sends is taken in the frame that hides the buttons.
			Assert.Contains("[CaptureScreenshot]", console.ToString());
			Assert.Null(Find("ButtonCt/JieSuanDialog/ShareBtn"));
			Assert.Null(Find("ButtonCt/JieSuanDialog/Left/GoMainMenu"));
			Assert.NotNull(Find("ButtonCt/JieSuanDialog/ShareUI/SharePic").GetComponent<RawImage>().texture);
			// Half a second later the buttons are back and the share menu has reported a cancel.
			Host.Wait(0.5f);
			Assert.NotNull(Find("ButtonCt/JieSuanDialog/ShareBtn"));
			Assert.NotNull(Find("ButtonCt/JieSuanDialog/Left/GoMainMenu"));
			Assert.Contains("cancel !", console.ToString());
			Host.Wait(3);
			Assert.Null(Find("ButtonCt/JieSuanDialog/ShareUI"));
		}
		finally { Console.SetOut(before); }
	}

	[Fact]
	public void BackToMenuShowsTheNewTotalsOnTheTopBar()
	{
		DieInRun(coins: 5000);
		int gameCoins = Rematch();
		Host.Tap("ButtonCt/JieSuanDialog/Left/GoMainMenu");
		// Three seconds give MainMenu time to load.
		Host.Wait(3);
		Assert.Equal("MainMenu", Host.CurrentScene);
		Assert.Equal((5000 + Mathf.RoundToInt(gameCoins * 0.2f)).ToString(), Text("MainDialog/Top/Gold/Count"));
		Assert.Equal("100", Text("MainDialog/Top/Liking/Count"));
		Assert.NotNull(Find("MainDialog/SCMenu"));
	}

	[Theory]
	[InlineData(-1, true)]
	[InlineData(0, false)]
	[InlineData(1, false)]
	public void TheRecordIsKeptOnlyWhenTheRunBeatsIt(int historyOffset, bool record)
	{
		DieInRun();
		int meters = int.Parse(Text("ButtonCt/Control/Up/meter/Text"));
		Common.basePlayerData.History = meters + historyOffset;
		Rematch();
		Assert.Equal(record ? meters : meters + historyOffset, Common.basePlayerData.History);
		Assert.Equal(record, Find("ButtonCt/JieSuanDialog/Left/HistroyTag") != null);
		Assert.Equal((record ? meters : meters + historyOffset).ToString(), Text("ButtonCt/JieSuanDialog/Left/HistroyTxt/Meters"));
	}

	[Theory]
	[InlineData(0.2f, 0f)]
	[InlineData(0.2f, 0.5f)]
	[InlineData(1f, 0.1f)]
	public void TheCoinRewardIsTheRunsCoinsTimesTheCoefficientAndTheRolesGoldBonus(float coefficient, float bonus)
	{
		// Starting with no coins makes the final total the reward alone: 100 raw coins with a
		// coefficient of 0.2 and a bonus of 0.5 give 30, and with 1 and 0.1 they give 110.
		DieInRun(coins: 0);
		Common.coinsCoefficient = coefficient;
		Common.HaveRoleData[Common.currentIndex].GoldBonus = bonus;
		int gameCoins = Rematch();
		Assert.True(gameCoins > 0);
		Assert.Equal(Mathf.RoundToInt(gameCoins * coefficient * (1 + bonus)), Common.basePlayerData.CoinsCount);
	}
}

/*
 * Checks the role strip and the level-up screen by tapping through Host, then reading the cards,
 * Common.HaveRoleData and each role's own PlayerPrefs record. OpenStrip sets coins, liking and
 * metres before Begin and then opens the strip, so every card is built from those values.
 * SavedRole splits a role's record at its commas. Fields 2, 3, 12 and 13 are read below as the
 * level, the owned flag, a decimal value and the unlock flag. Role 1 costs 3000 and role 2 unlocks
 * at 2000 metres, the figures the tests pin down.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The roles: role strip, choose, buy, unlock, level up.</summary>
public class RoleTests : GameTest
{
	/// <summary>
	/// Cards are children named by their position. Next is the level-up screen's column for the
	/// coming level.
	/// </summary>
	const string Strip = "MainDialog/RoleChioces/Scrollview/Role/";
	const string Next = "MainDialog/RoleLvUp/Right/Next/";


	/// <summary>Launches a player who finished the guide with these coins, liking and metres, and opens the role strip.</summary>
	void OpenStrip(int coins = 1000, int liking = 1000, int meters = 0)
	{
		Launch();
		Common.basePlayerData.IsHelp = 1;
		Common.basePlayerData.CoinsCount = coins;
		Common.basePlayerData.LikingCount = liking;
		Common.basePlayerData.AccumulateMeters = meters;
		Host.Tap("MainDialog/MainMenu/Begin");
		Host.Step();
		Host.Tap("MainDialog/SCMenu/Left/Role");
		Host.Step();
	}

	static bool Shows(string text) { return Host.Show("MainDialog").Contains("\"" + text + "\""); }
	static string[] SavedRole(string name) { return PlayerPrefs.GetString(name + "And" + Common.playerName).Split(','); }

	[Fact]
	public void StripListsOwnedThenLockedThenTheClosingCard()
	{
		// 3000 metres is enough for card 2's unlock but not for card 3's 5000.
		OpenStrip(meters: 3000);
		Transform strip = Find(Strip.TrimEnd('/')).transform;
		// There are seven children, named 0 to 6, with the closing card last.
		Assert.Equal(new[] { "0", "1", "2", "3", "4", "5", "6" }, Enumerable.Range(0, strip.childCount).Select(i => strip.GetChild(i).name));
		Assert.Equal("1", Text("MainDialog/RoleChioces/HaveRoleCount/Text"));
		Assert.NotNull(Find(Strip + "0/TickOff"));
		Assert.Equal("1", Text(Strip + "0/LV/Text"));
		Assert.NotNull(Find(Strip + "0/LvUpBtn"));
		Assert.Equal("3000", Text(Strip + "1/BuyBtn/Price"));
		Assert.NotNull(Find(Strip + "2/Lock/UnlockBtn"));
		Assert.Equal("达到5000米即可解锁人物", Text(Strip + "3/Lock/UnlockConditions/Text"));
		Assert.NotNull(Find(Strip + "6/Last"));
	}

	[Fact]
	public void ChoosingAnOwnedCardMarksAndSavesIt()
	{
		OpenStrip(5000);
		// Only an owned card can be chosen, so role 1 is bought first.
		Host.Tap(Strip + "1/BuyBtn");
		Host.Tap(Strip + "1");
		Assert.NotNull(Find(Strip + "1/TickOff"));
		Assert.Null(Find(Strip + "0/TickOff"));
		Assert.Equal("1", PlayerPrefs.GetString(Common.playerName).Split(',')[5]);
		Host.Tap("MainDialog/Top/Back");
		// transform.Find reaches the tag even while the attribute panel is not shown, which the
		// test's Find does not.
		Assert.Contains("非主流", Find("MainDialog/SCMenu").transform.Find("Left/AttributeUI/Tag").GetComponent<Text>().text);
	}

	[Fact]
	public void BuyingMovesTheRoleToTheOwnedOnes()
	{
		// A device whose culture writes decimals with a comma reads and saves the tables as they are.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		// 5000 − 3000 leaves 2000 on the top bar.
		OpenStrip(5000);
		Host.Tap(Strip + "1/BuyBtn");
		Assert.True(Shows("购买成功"));
		Assert.Equal("2000", Text("MainDialog/Top/Gold/Count"));
		// The bought role joins after the starting one, giving ids 0, 1 in that order.
		Assert.Equal(new[] { 0, 1 }, Common.HaveRoleData.Select(r => r.RoleID));
		Assert.Equal("1", SavedRole("非主流")[3]);
		// Even under de-DE the decimal must be written with a dot.
		Assert.Equal("0.05", SavedRole("非主流")[12]);
		Assert.NotNull(Find(Strip + "1/LvUpBtn"));
		// Role 4 costs more than the 2000 left, so the coins are untouched.
		Host.Tap(Strip + "4/BuyBtn");
		Assert.True(Shows("金币不足"));
		Assert.Equal(2000, Common.basePlayerData.CoinsCount);
	}

	[Fact]
	public void UnlockingAtTheMetresTurnsTheLockIntoBuy()
	{
		OpenStrip(meters: 2000);
		// 2000 metres meets card 2's condition: the lock gives way to a buy button, field 13
		// becomes 1, and no coins are spent.
		Host.Tap(Strip + "2/Lock/UnlockBtn");
		Assert.True(Shows("解锁成功"));
		Assert.Null(Find(Strip + "2/Lock"));
		Assert.NotNull(Find(Strip + "2/BuyBtn"));
		Assert.Equal("1", SavedRole("肌肉男")[13]);
		Assert.Equal(1000, Common.basePlayerData.CoinsCount);
	}

	[Fact]
	public void LevelUpTakesTheCostsAndRaisesTheRole()
	{
		// Going from level 1 to 2 costs 200 gold and 100 liking, leaving 100 and 200.
		OpenStrip(300, 300);
		Host.Tap(Strip + "0/LvUpBtn");
		Assert.Equal("2", Text(Next + "LV/Text"));
		Assert.Contains(">200<", Text(Next + "LvUpBtnBG/UseGold/Text"));
		Assert.Contains(">100<", Text(Next + "LvUpBtnBG/UseLiking/Text"));
		Host.Tap(Next + "LvUpBtnBG/LvUpButton");
		Assert.True(Shows("升级成功"));
		Assert.NotNull(Find("MainDialog/RoleLvUp/Left/LvUpHalo"));
		Assert.Equal("2", Text("MainDialog/RoleLvUp/Right/Current/LV/Text"));
		Assert.Equal("100", Text("MainDialog/Top/Gold/Count"));
		Assert.Equal("200", Text("MainDialog/Top/Liking/Count"));
		Assert.Equal("2", SavedRole("宅男")[2]);
		// 100 gold is below the next level's cost, so this attempt fails.
		Host.Tap(Next + "LvUpBtnBG/LvUpButton");
		Assert.True(Shows("金币不足"));
		Common.basePlayerData.CoinsCount = 1000;
		Common.basePlayerData.LikingCount = 50;
		// With enough gold but only 50 liking, the level-up screen closes and the liking pack list
		// opens instead; the level stays at 2.
		Host.Tap(Next + "LvUpBtnBG/LvUpButton");
		Assert.True(Shows("好感度不足"));
		Assert.Null(Find("MainDialog/RoleLvUp"));
		Assert.NotNull(Find("MainDialog/SCMenu/Right/ShopScrollViewBG/ShopScrollView/ScShopCommodity"));
		Assert.Equal(2, Common.HaveRoleData[0].RoleLV);
	}

	[Fact]
	public void CostsGrowByLevelAndARoseComesEveryRoseAddLevels()
	{
		OpenStrip(5000, 5000);
		BaseRoleData role = Common.HaveRoleData[0];
		// The expected costs fit 200 and 100 growing 10% a level, rounded. Level 3 gives 200 ×
		// 1.1² = 242 and 121, level 9 gives 429, and level 10 gives 472.
		role.RoleLV = 3;
		// In the cap test the role keeps its own Playpv and stops at 10; here Playpv is 30 and the
		// role passes 10.
		role.Playpv = 30;
		Host.Tap(Strip + "0/LvUpBtn");
		Assert.Contains(">242<", Text(Next + "LvUpBtnBG/UseGold/Text"));
		Assert.Contains(">121<", Text(Next + "LvUpBtnBG/UseLiking/Text"));
		Host.Tap("MainDialog/Top/Back");
		role.RoleLV = 9;
		Host.Tap(Strip + "0/LvUpBtn");
		Assert.Contains(">4<", Text(Next + "Rose/Text"));
		Host.Tap(Next + "LvUpBtnBG/LvUpButton");
		Host.Tap(Next + "LvUpBtnBG/LvUpButton");
		Assert.Equal(11, role.RoleLV);
		Assert.Equal(4, role.RoseLimit);
		// The two steps are summed: 5000 − 429 − 472 = 4099.
		Assert.Equal(5000 - 429 - 472, Common.basePlayerData.CoinsCount);
	}

	[Fact]
	public void AtTheCapTheNextColumnHidesAndTheCapNoticeShows()
	{
		OpenStrip();
		// From level 9 a single level-up reaches the cap here. The Next column then goes and the
		// cap notice shows, and back on the strip the cap tip replaces the level-up button.
		Common.HaveRoleData[0].RoleLV = 9;
		Host.Tap(Strip + "0/LvUpBtn");
		Host.Tap(Next + "LvUpBtnBG/LvUpButton");
		Assert.Null(Find(Next.TrimEnd('/')));
		Assert.NotNull(Find("MainDialog/RoleLvUp/Right/ManJiTips"));
		Host.Tap("MainDialog/Top/Back");
		Assert.NotNull(Find(Strip + "0/LvLimitTips"));
		Assert.Null(Find(Strip + "0/LvUpBtn"));
	}

	[Fact]
	public void ARoleSellsAtExactlyItsPrice()
	{
		// Exactly 3000 buys role 1 and leaves 0.
		OpenStrip(3000);
		Host.Tap(Strip + "1/BuyBtn");
		Assert.True(Shows("购买成功"));
		Assert.Equal(0, Common.basePlayerData.CoinsCount);
	}
}

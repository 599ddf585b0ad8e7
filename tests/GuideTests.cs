using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>The newbie guide: a new player's first start to IsHelp 1, typed as the start program's commands.</summary>
public class GuideTests : GameTest
{
	// The mode menu's first steps (Say, NormalMode, Say, Go) to the tutorial run, where each QuestionMark holds
	// the run until the lifted button is pressed (Jump, slide, jump, double jump, attack, dance, drive), then the
	// Say and the JieSuan.
	const string Tutorial = "tap MainDialog/MainMenu/Begin; wait 2; tap MainDialog/NewbieGuide; wait 0.5; tap MainDialog/NewbieGuide;"
		+ "wait 0.5; tap MainDialog/NormalMode; wait 1; tap MainDialog/NewbieGuide; wait 0.5; tap MainDialog/NewbieGuide; wait 0.5;"
		+ "tap MainDialog/Go; wait 5;" + Run4To12;
	const string Run4To12 = "tap ButtonCt/Jump; wait 3; tap ButtonCt/Down; wait 3; tap ButtonCt/Jump; wait 0.5; tap ButtonCt/Jump; wait 4;"
		+ "tap ButtonCt/Attack; wait 4; tap ButtonCt/Dance; wait 15; tap ButtonCt/Driving; wait 11;"
		+ "tap ButtonCt/NewbieGuide; wait 0.5; tap ButtonCt/NewbieGuide; wait 1";
	// The menu part (box buy, Role, LvUpBtn, LvUpButton, Back, Back, Say, NormalMode, Go) and the normal run's
	// opening drive, then Pause and Exits back to the menu.
	const string MenuAndRun = "tap MainDialog/BuyBG; wait 1; tap MainDialog/NewbieGuide; wait 0.5; tap MainDialog/NewbieGuide; wait 0.5;"
		+ "tap MainDialog/Role; wait 1; tap MainDialog/LvUpBtn; wait 1; tap MainDialog/LvUpButton; wait 1; tap MainDialog/Back; wait 1;"
		+ "tap MainDialog/Back; wait 1; tap MainDialog/NewbieGuide; wait 0.5; tap MainDialog/NewbieGuide; wait 0.5;"
		+ "tap MainDialog/NormalMode; wait 1; tap MainDialog/Go; wait 5; tap ButtonCt/Shop_DrivingBtn; wait 10;"
		+ "tap ButtonCt/Control/Up/Pause; wait 1; tap ButtonCt/PauseMenu/Exits; wait 5";

	static void Run(string commands)
	{
		foreach (string command in commands.Split(';'))
		{
			string[] parts = command.Trim().Split(' ');
			if (parts[0] == "wait")
				Host.Wait(float.Parse(parts[1], CultureInfo.InvariantCulture));
			else
				Host.Tap(parts[1]);
		}
	}

	static string Saved(int field) { return PlayerPrefs.GetString(Common.playerName).Split(',')[field]; }

	/// <summary>Starts again on the saved prefs, as a player who closed the app.</summary>
	void Relaunch()
	{
		Host.Reset();
		CommonAtLaunch.Restore();
		Launch();
	}

	[Fact]
	public void NewPlayerFollowsTheGuideFromFirstStartToIsHelp()
	{
		Launch();
		Run(Tutorial);
		Assert.NotNull(Find("ButtonCt/Control/Down/Jump"));
		Assert.Equal("500", Text("ButtonCt/NewbieGuide/JieSuan/Image/Image/Coins/Text"));
		Run("tap ButtonCt/NewbieGuide/JieSuan/Over; wait 5");
		Assert.Equal("1500", Text("MainDialog/Top/Gold/Count"));
		Run(MenuAndRun);
		Assert.Equal(2, Common.HaveRoleData[0].RoleLV);
		Assert.Equal("2333", Text("MainDialog/NewbieGuide/Over/GetCoin/Count"));
		Assert.Equal("1", Saved(11));
		Assert.Equal(Saved(2), Text("MainDialog/Top/Gold/Count"));
		// The guide is gone and the role arrows switch to a role bought after it.
		Run("tap MainDialog/NewbieGuide/Over/GoMainMenu; wait 1; tap MainDialog/SCMenu/Left/Role; wait 1;"
			+ "tap MainDialog/RoleChioces/Scrollview/Role/1/BuyBtn; tap MainDialog/Top/Back; tap MainDialog/SCMenu/Left/RightArrow");
		Assert.Null(Find("MainDialog/NewbieGuide"));
		Assert.Equal(1, Common.basePlayerData.CurrentRoleID);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FirstAwardIsGivenOnceAndTheSavedStepResumesTheGuide()
	{
		Launch();
		Run(Tutorial);
		Assert.Equal("13", Saved(10));
		Assert.Equal("1500", Saved(2));
		// Again replays the tutorial from step 4; its JieSuan gives nothing.
		Run("tap ButtonCt/NewbieGuide/JieSuan/Again; wait 5;" + Run4To12);
		Assert.Null(Find("ButtonCt/NewbieGuide/JieSuan/Image/Image/Coins"));
		Assert.Equal("1500", Saved(2));
		Assert.Equal("600", Saved(3));
		// A restart resumes at the saved step 13: the box's buy button is lifted.
		Relaunch();
		Run("tap MainDialog/MainMenu/Begin; wait 1");
		Assert.Equal("买一个神秘礼盒试试手气", Text("MainDialog/NewbieGuide/ForcedClicks/Duibai"));
		Assert.NotNull(Find("MainDialog/BuyBG"));
		// A button drawn under the overlay takes no tap.
		string screen = Host.Show("MainDialog");
		Host.Tap("MainDialog/SCMenu/Left/Role");
		Assert.Equal(13, Common.helpStep);
		Assert.Equal(screen, Host.Show("MainDialog"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SavedOverStepGivesTheLastAwardOnceAndEndsTheGuide()
	{
		Launch();
		Common.basePlayerData.HelpStep = 24;
		PlayerPrefs.SetString(Common.playerName, Common.basePlayerData.ToString());
		Relaunch();
		Run("tap MainDialog/MainMenu/Begin; wait 1");
		Assert.Equal("3333", Text("MainDialog/Top/Gold/Count"));
		Assert.Equal("1", Saved(11));
		Relaunch();
		Run("tap MainDialog/MainMenu/Begin; wait 1");
		Assert.Null(Find("MainDialog/NewbieGuide"));
		Assert.Equal("3333", Saved(2));
		Assert.Empty(Host.Errors);
	}
}

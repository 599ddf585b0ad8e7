/*
 * Drives a run into a bonus game and back out, checking the ready layer, ThumbUp and FangPi
 * through taps, holds and clock readings. StartRun leaves a live run, and FillGauge sends in as
 * many hearts as Common.goShellNeed asks for at the current goShellTimes. The ready layer then
 * opens one game: ThumbUp, unless shellProb[0] is set to 0 before the run, which gives FangPi.
 * WaitForRun steps until control is back and checks that the gauge has restarted. WholeSecond and
 * Seconds read the clock text, so time costs can be measured in whole seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The bonus games: a full heart gauge opens the ready layer, which opens ThumbUp or FangPi; at the
/// end the ready layer hands the liking back to the run.
/// </summary>
public class ShellTests : GameTest
{
	const string Shell = "ButtonCt/ShellLayer/";


	/// <summary>Title, NormalMode, Go, as a player who has finished the guide, until the run is on.</summary>
	void StartRun()
	{
		Launch();
		GoAfterTheGuide();
		// Three seconds cover loading into MainGame until the run state is on.
		Host.Wait(3);
		Assert.Equal(Common.GameState.Run, Common.gameState);
	}

	/// <summary>Hearts reach the role as the run's pickups do, as many as the gauge needs.</summary>
	static void FillGauge()
	{
		PlayerControl player = Find("Player").GetComponent<PlayerControl>();
		ObjectPool pool = Find("ObjectPool").GetComponent<ObjectPool>();
		for (int i = 0; i < Common.goShellNeed[player.goShellTimes]; i++)
		{
			GameObject heart = pool.GetObjectForType("RedLips", false);
			heart.transform.SetParent(Find("CollisionGO").transform);
			// Each heart is placed on the role under CollisionGO, as thrown hearts are, and the
			// single Step lets all of them be picked up.
			heart.transform.position = player.transform.position;
		}
		Host.Step();
	}

	/// <summary>Steps until the ready layer has handed back to the run.</summary>
	static void WaitForRun(float seconds)
	{
		// Thirty steps make a second, and the loop stops early once both the run state and the
		// controls are back.
		for (int i = 0; i < seconds * 30 && !(Common.gameState == Common.GameState.Run && Find("ButtonCt/Control") != null); i++)
			Host.Step();
		Assert.Equal(Common.GameState.Run, Common.gameState);
		Assert.Null(Find(Shell.TrimEnd('/')));
		// The gauge restarts empty and now asks for 40, and the background has moved on from City.
		Assert.Equal("0/40", Text("ButtonCt/Control/Up/GoodImpression/GITXT"));
		Assert.NotEqual(Common.BackgroundName.City, Common.backgroundName);
	}

	/// <summary>Steps until the clock stands on a whole second (half a second after its text turns) and returns it.</summary>
	static int WholeSecond()
	{
		string shown = Text(Shell + "Time/Text");
		while (Text(Shell + "Time/Text") == shown)
			Host.Step();
		// Fifteen steps are half a second, so the reading sits mid-second and a wait a little over
		// a second moves it by exactly one.
		Host.Step(15);
		return Seconds();
	}

	static int Seconds()
	{
		// The trailing S is trimmed before parsing; any other text would throw.
		return int.Parse(Text(Shell + "Time/Text").TrimEnd('S'));
	}

	[Fact]
	public void AFullGaugeHidesTheControlsAndTheReadyLayerOpensTheBonusGame()
	{
		StartRun();
		FillGauge();
		Assert.Null(Find("ButtonCt/Control"));
		Image mask = Find("ButtonCt/ReadyLayer/BackMask").GetComponent<Image>();
		Assert.NotNull(Find("ButtonCt/ReadyLayer/Effects"));
		// The ready state comes after 0.2 s; then the mask steps a sprite every 0.1 s.
		Sprite[] frames = Resources.LoadAll<Sprite>("Effects/GoShell");
		Host.Wait(0.4f);
		Assert.NotSame(frames[frames.Length - 1], mask.sprite);

		Host.Wait(1);
		// By 1.4 s the mask has reached its last frame, and the ready layer has given way to
		// ThumbUp.
		Assert.Same(frames[frames.Length - 1], mask.sprite);
		Assert.Null(Find("ButtonCt/ReadyLayer"));
		Assert.Equal(Common.GameState.Shell, Common.gameState);
		Assert.NotNull(Find(Shell + "ThumbUp"));
		Assert.Null(Find(Shell + "FangPi"));
		Assert.Null(Find("ButtonCt/Control"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ThumbUpScoresHelpsPausesAndHandsItsLikingBackToTheRun()
	{
		StartRun();
		FillGauge();
		Host.Wait(1);
		for (int i = 0; i < 3; i++)
			Host.Tap(Shell + "ThumbUp/ThumbUpBtn");
		Host.Tap(Shell + "ThumbUp/ThreadBtn");
		// Three thumbs followed by a thread make 6 liking.
		Assert.Equal("6", Text(Shell + "Liking/Text"));

		// Help pauses the game: for the next two seconds the clock text and the liking stay put,
		// and a thumb tap is ignored.
		Host.Tap(Shell + "Help");
		Assert.Equal(Common.GameState.Pause, Common.gameState);
		Assert.Equal(Common.shellData[0].Description, Text(Shell + "HelpDialog/Description"));
		Assert.Equal(Common.shellData[0].Rule, Text(Shell + "HelpDialog/Rule"));
		string time = Text(Shell + "Time/Text");
		Host.Wait(2);
		Host.Tap(Shell + "ThumbUp/ThumbUpBtn");
		Assert.Equal(time, Text(Shell + "Time/Text"));
		Assert.Equal("6", Text(Shell + "Liking/Text"));
		Host.Tap(Shell + "HelpDialog/Close");
		Assert.Null(Find(Shell + "HelpDialog"));
		Assert.Equal(Common.GameState.Shell, Common.gameState);

		Host.Tap(Shell + "Pause");
		Assert.NotNull(Find(Shell + "PauseMenu"));
		// The pause menu freezes the clock in the same way.
		Host.Wait(2);
		Assert.Equal(time, Text(Shell + "Time/Text"));
		Host.Tap(Shell + "PauseMenu/Continue");
		Assert.Null(Find(Shell + "PauseMenu"));
		Assert.Equal(Common.GameState.Shell, Common.gameState);

		WaitForRun(20);
		Assert.Equal("36", Text("ButtonCt/Control/Up/Haogandu/Text"));
		Host.Step();
		Assert.Equal(Common.PlayerState.Run, Common.playerState);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FangPiHoldsDropsACircleSettlesItAndQuitsBackToTheRun()
	{
		// Setting shellProb[0] to 0 selects FangPi; it must be set before the run starts.
		Common.shellProb[0] = 0;
		StartRun();
		FillGauge();
		Host.Wait(1);
		Assert.Null(Find(Shell + "ThumbUp"));
		Slider slider = Find(Shell + "FangPi/Slider").GetComponent<Slider>();
		Transform fightPoint = Find(Shell + "FangPi/Slider/FightPoint").transform;

		Host.Down(Shell + "FangPi/Left");
		Host.Wait(0.5f);
		// Holding Left fills the slider by fp_addSpeed a step, so half a second gives 16 steps'
		// worth.
		Assert.Equal(16 * Common.fp_addSpeed, slider.value);
		Host.Up(Shell + "FangPi/Left");
		Assert.Equal(1, fightPoint.childCount);
		// Letting go drops one circle at value / 10 − 300, which maps the slider value to a
		// position.
		Assert.Equal(slider.value / 10 - 300, fightPoint.GetChild(0).localPosition.x);
		// After 1.1 s the circle is gone and the slider is back at 0.
		Host.Wait(1.1f);
		Assert.Equal(0, fightPoint.childCount);
		Assert.Equal(0, slider.value);

		Host.Tap(Shell + "Help");
		Assert.Equal(Common.shellData[1].Rule, Text(Shell + "HelpDialog/Rule"));
		Host.Tap(Shell + "HelpDialog/Close");
		Host.Tap(Shell + "Pause");
		Host.Tap(Shell + "PauseMenu/Continue");
		Assert.Equal(Common.GameState.Shell, Common.gameState);
		Host.Tap(Shell + "Pause");
		Host.Tap(Shell + "PauseMenu/Exits");
		WaitForRun(2);
		Assert.Empty(Host.Errors);
	}

	/// <summary>Releases the hold d units from the target and returns the circle's colour.</summary>
	static Color Drop(int d)
	{
		Slider slider = Find(Shell + "FangPi/Slider").GetComponent<Slider>();
		float target = Find(Shell + "FangPi/Slider/Background/Point").transform.GetChild(0).localPosition.x;
		Host.Down(Shell + "FangPi/Left");
		// This inverts x = value / 10 − 300. For a target at 20 and d = 4, value = (20 + 4 + 300)
		// × 10 = 3240, which drops the circle at 24.
		slider.value = (target + d + 300) * 10;
		Host.Up(Shell + "FangPi/Left");
		return Find(Shell + "FangPi/Slider/FightPoint").transform.GetChild(0).GetComponent<RawImage>().color;
	}

	[Fact]
	public void FangPiColoursGoldGreenOrRedByDistanceAndSettlesEachBand()
	{
		Common.shellProb[0] = 0;
		StartRun();
		FillGauge();
		Host.Wait(1);
		Color gold = new Color(1, 0.863f, 0, 1), green = new Color(0, 1, 0, 1), red = new Color(1, 0, 0, 1);
		int liking = 0;
		// The distances sit on either side of the band edges 5 and 25, and on both sides of the
		// target.
		foreach (int d in new[] { 4, -4, 5, -24, 25, -25 })
		{
			int abs = Math.Abs(d);
			Color expected = abs < 5 ? gold : abs < 25 ? green : red;
			// Gold scores AddScore[1], green AddScore[0] and red nothing, and liking keeps the
			// running total.
			int score = abs < 5 ? Common.shellData[1].AddScore[1] : abs < 25 ? Common.shellData[1].AddScore[0] : 0;
			int time = WholeSecond();
			Assert.Equal(expected, Drop(d));
			Host.Wait(1.1f);
			liking += score;
			Assert.Equal("好感度 X" + liking, Text(Shell + "Liking/Text"));
			// A second and a bit pass; a red costs SubTime more.
			Assert.Equal(expected == red ? 1 - Common.shellData[1].SubTime : 1, time - Seconds());
		}
	}

	[Fact]
	public void ThumbUpAMissCostsTimeAndTheButtonsTradePlaces()
	{
		StartRun();
		FillGauge();
		Host.Wait(1);
		Transform thumb = Find(Shell + "ThumbUp/ThumbUpBtn").transform, thread = Find(Shell + "ThumbUp/ThreadBtn").transform;
		float a = thumb.localPosition.x, b = thread.localPosition.x;

		// Tapping the thread with no thumbs first is a miss: the clock shifts by SubTime, liking
		// stays at 0, and the combo shows the fail sprite.
		int time = WholeSecond();
		Host.Tap(Shell + "ThumbUp/ThreadBtn");
		Assert.Equal(-Common.shellData[0].SubTime, time - Seconds());
		Assert.Equal("0", Text(Shell + "Liking/Text"));
		Assert.Same(Resources.Load<Sprite>("ShellSprite/FailText"), Find(Shell + "Combo").GetComponent<Image>().sprite);

		bool swapped = false;
		// Ten presses of the thumb button, alternating Down and Up. The two buttons only ever hold
		// the two starting x values, so they trade places rather than move, and they must trade at
		// least once.
		for (int i = 0; i < 20; i++)
		{
			if (i % 2 == 0) Host.Down(Shell + "ThumbUp/ThumbUpBtn");
			else Host.Up(Shell + "ThumbUp/ThumbUpBtn");
			Assert.Equal(a + b, thumb.localPosition.x + thread.localPosition.x);
			Assert.Contains(thumb.localPosition.x, new[] { a, b });
			swapped |= thumb.localPosition.x == b;
		}
		Assert.True(swapped);
		// Each of the ten presses scores AddScore[0].
		Assert.Equal((10 * Common.shellData[0].AddScore[0]).ToString(), Text(Shell + "Liking/Text"));
	}
}

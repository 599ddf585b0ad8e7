using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

/// <summary>The bonus games: the ready layer that a full heart gauge opens, ThumbUp and FangPi.</summary>
public class ShellTests : GameTest
{
	readonly ITestOutputHelper output;
	public ShellTests(ITestOutputHelper output) { this.output = output; }

	/// <summary>Title, NormalMode, Go as a player who finished the guide, until the run is on.</summary>
	void StartRun()
	{
		Launch();
		Common.basePlayerData.IsHelp = 1;
		Common.basePlayerData.HelpStep = 24;
		Host.Tap("Begin");
		Host.Wait(1);
		Host.Tap("NormalMode");
		Host.Wait(1);
		Host.Tap("Go");
		Host.Wait(3);
	}

	/// <summary>Hearts reach the role as the run's pickups do, until the gauge is full.</summary>
	void FillGauge()
	{
		PlayerControl player = Find("Player").GetComponent<PlayerControl>();
		ObjectPool pool = Find("ObjectPool").GetComponent<ObjectPool>();
		int need = (int)Common.goShellNeed[player.goShellTimes];
		for (int i = 0; i < need; i++)
		{
			GameObject heart = pool.GetObjectForType("RedLips", false);
			heart.transform.SetParent(Find("CollisionGO").transform);
			heart.transform.position = player.transform.position;
		}
		Host.Step();
	}

	[Fact]
	public void Explore()
	{
		StartRun();
		output.WriteLine(Host.Show("ButtonCt"));
		FillGauge();
		output.WriteLine(Common.gameState + " " + Common.nextGameState);
		output.WriteLine(Host.Show("ButtonCt"));
		Host.Wait(1);
		output.WriteLine(Common.gameState + " " + Common.nextGameState);
		output.WriteLine(Host.Show("ButtonCt"));
		for (int i = 0; i < 3; i++) Host.Tap("ButtonCt/ShellLayer/ThumbUp/ThumbUpBtn");
		Host.Tap("ButtonCt/ShellLayer/ThumbUp/ThreadBtn");
		output.WriteLine(Host.Show("ButtonCt"));
		Host.Tap("ButtonCt/ShellLayer/Help");
		output.WriteLine(Common.gameState + Host.Show("ButtonCt"));
		Host.Tap("ButtonCt/ShellLayer/HelpDialog/Close");
		Host.Tap("ButtonCt/ShellLayer/Pause");
		output.WriteLine(Common.gameState + Host.Show("ButtonCt"));
		Host.Tap("ButtonCt/ShellLayer/PauseMenu/Continue");
		Transform pl = Find("Player").transform;
		for (int k = 0; k < 700; k++) {
			Host.Step();
			if (Common.gameState != Common.GameState.Shell) output.WriteLine(k + " " + Common.gameState + " " + Common.playerState + " " + pl.localPosition + " " + pl.position + " " + Find("Floor").transform.localPosition);
			if (Common.playerState == Common.PlayerState.Death) break;
		}
		output.WriteLine(Host.Show("MainGame"));
		output.WriteLine(string.Join("\n", Host.Errors));
	}
}

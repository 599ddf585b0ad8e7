using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The run: its start, the controls, pickups and hazards, pause; then the rules they rest on.</summary>
public class RunTests : GameTest
{
	/// <summary>Title, NormalMode, Go as a player who finished the guide, with these opening dances and
	/// shields bought, until the controls are up.</summary>
	void StartRun(bool stillRoad = false, int dances = 0, int shields = 0)
	{
		Launch();
		Common.propsData[1].Count = dances;
		Common.propsData[2].Count = shields;
		GoAfterTheGuide();
		Until(() => Find("ButtonCt/Control") != null);
		Host.Step();
		// A still road brings nothing to the role but what a test puts in front of it.
		if (stillRoad)
			Common.floorMoveSpeed = 0;
	}

	static PlayerControl Player { get { return Find("Player").GetComponent<PlayerControl>(); } }

	/// <summary>A road item from the pool, on the newest floor tile, ahead of the role by that many world
	/// units, at that height on the floor.</summary>
	static GameObject Place(string name, float ahead = 0, float y = -100)
	{
		GameObject item = Find("ObjectPool").GetComponent<ObjectPool>().GetObjectForType(name, false);
		Transform floor = Find("Floor").transform;
		item.transform.SetParent(floor.GetChild(floor.childCount - 1));
		item.transform.localScale = Vector3.one;
		item.transform.position = new Vector3(Player.transform.position.x + ahead, 0, 0);
		item.transform.localPosition = new Vector3(item.transform.localPosition.x, y, 0);
		Host.Step();
		return item;
	}

	static void Press(string button)
	{
		Host.Tap("ButtonCt/Control/Down/" + button);
	}

	[Fact]
	public void RunStartsWithTheRoleInPlaceAndTheRoadScrolling()
	{
		StartRun(dances: 1);
		PlayerControl player = Player;
		Assert.Equal(Common.GameState.Run, Common.gameState);
		Assert.Equal(Find("PlayerNode").transform.localPosition, player.transform.localPosition);
		Assert.Null(Find("GameLayer/GoldNess"));
		Assert.NotNull(Find("Floor").GetComponent<FloorMove>());
		Assert.NotNull(Find("MediumShot").GetComponent<MediumShotMove>());
		Assert.NotNull(Find("Distanview").GetComponent<DistaviewMove>());
		Assert.NotNull(Find("ButtonCt").transform.Find("ReadyLayer").GetComponent<GameReadyControl>());
		Assert.NotNull(Find("ButtonCt/Control/Down/Jump"));
		// An owned opening dance is offered as the run starts.
		Assert.NotNull(Find("ButtonCt/Control/BeginShow/Dance"));
		Assert.True(Common.isShop_Dance);
		// The role runs at time scale 2; the launch and the scene reached analytics and the ad SDK.
		Assert.Equal("paobu", player.sa.state.Tracks[0].Animation);
		Assert.Equal(2f, player.sa.timeScale);
		Assert.Contains("OnStart YOUR_TALKINGDATA_APP_ID 移动mm", TalkingDataGA.Records);
		Assert.Equal("initialised:YOUR_MOGO_APP_ID", AndroidJavaObject.InterstitialState);
		// The two first tiles hold road.txt's first tiles of the first road.
		Transform floor = Find("Floor").transform;
		Assert.Equal(Common.roadData[0].RoadInfo[1].Split('#').Length - 1, floor.GetChild(1).childCount);

		// A third tile follows as the first leaves the screen; then the first goes back to the pool.
		Until(() => floor.childCount == 3);
		Assert.Equal("CityFloor", floor.GetChild(2).name);
		Assert.Equal(2560, floor.GetChild(2).localPosition.x);
		Until(() => floor.childCount == 2);
		Assert.Equal(1280, floor.GetChild(0).localPosition.x);
		Assert.True(int.Parse(Text("ButtonCt/Control/Up/meter/Text")) > 5);
	}

	[Fact]
	public void ControlsJumpSlideAttackAndDance()
	{
		StartRun(stillRoad: true);
		Press("Jump");
		Press("Jump");
		Assert.Equal(Common.PlayerState.JumpTwo, Common.playerState);
		Until(() => Common.playerState == Common.PlayerState.Run);

		Host.Down("ButtonCt/Control/Down/Down");
		Host.Wait(1);
		Assert.Equal(Common.PlayerState.Decline, Common.playerState);
		Host.Up("ButtonCt/Control/Down/Down");
		Host.Wait(0.2f);
		Assert.Equal(Common.PlayerState.Run, Common.playerState);

		Place("Props_Rose", 0, -60);
		GameObject dog = Place("Dog", 3, -110);
		Press("Attack");
		Host.Wait(0.5f);
		Assert.False(dog.activeInHierarchy);
		Assert.Equal(0, Player.roseCount);
		Assert.Equal(Common.PlayerState.Run, Common.playerState);
		// Two roses thrown at one dog: once the first sends it back to the pool, the second flies on.
		dog = Place("Dog", 3, -110);
		ObjectPool pool = Find("ObjectPool").GetComponent<ObjectPool>();
		GameObject[] roses = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			roses[i] = pool.GetObjectForType("Rose", false);
			roses[i].transform.SetParent(Player.transform);
			roses[i].transform.localPosition = new Vector3(150 - 100 * i, 130, 0);
			roses[i].transform.localScale = Vector3.one;
		}
		Until(() => !dog.activeInHierarchy, 5);
		float x = roses[1].transform.position.x;
		Host.Wait(1);
		Assert.True(roses[1].transform.position.x > x);

		Press("Dance");
		Assert.Equal(Common.PlayerState.Run, Common.playerState);
		Place("Props_Dance", 0, -60);
		Press("Dance");
		Assert.Equal(Common.PlayerState.Dance, Common.playerState);
		Until(() => Common.playerState == Common.PlayerState.Run);
	}

	[Fact]
	public void PickupsCountAndARoadblockKills()
	{
		StartRun(stillRoad: true);
		Place("coins");
		Assert.Equal("0", Text("ButtonCt/Control/Up/cc/Text"));
		Place("ZuanShi");
		Assert.Equal("2", Text("ButtonCt/Control/Up/cc/Text"));
		// A heart flies in as GoldThrow throws it, under CollisionGO.
		GameObject heart = Find("ObjectPool").GetComponent<ObjectPool>().GetObjectForType("RedLips", false);
		heart.transform.SetParent(Find("CollisionGO").transform);
		heart.transform.position = Player.transform.position;
		Host.Step();
		Assert.Equal("1/30", Text("ButtonCt/Control/Up/GoodImpression/GITXT"));
		Place("Props_Magnet", 0, -60);
		Assert.True(Common.isMagnet);
		Assert.NotNull(Find("Effects/Magnet"));

		Place("LuZhang", 0, -120);
		Assert.Equal(Common.PlayerState.Death, Common.playerState);
		Assert.Equal("2000", Text("ButtonCt/DeathMenu/GameObject/Price"));
	}

	[Fact]
	public void PauseContinuesRestartsAndExits()
	{
		StartRun();
		Host.Tap("ButtonCt/Control/Up/Pause");
		Assert.Equal(Common.GameState.Pause, Common.gameState);
		Assert.Null(Find("Player"));
		Host.Tap("ButtonCt/PauseMenu/Continue");
		Assert.NotNull(Find("ButtonCt/GameGoOn"));
		Until(() => Common.gameState == Common.GameState.Run);
		Assert.NotNull(Find("Player"));

		Host.Key("Home");
		Assert.NotNull(Find("ButtonCt/PauseMenu"));
		Host.Tap("ButtonCt/PauseMenu/Restart");
		Until(() => Find("ButtonCt/Control") != null);
		Host.Step();
		Assert.Equal(Common.GameState.Run, Common.gameState);

		Host.Pause();
		Assert.NotNull(Find("ButtonCt/PauseMenu"));
		Host.Tap("ButtonCt/PauseMenu/Exits");
		Until(() => Host.CurrentScene == "MainMenu");
	}

	[Fact]
	public void JumpPhasesEndOnTheGroundLine()
	{
		StartRun(stillRoad: true);
		PlayerControl player = Player;
		Press("Jump");
		Until(() => player.hangTime > 0);
		Assert.Equal(player.floorPoint + player.jumpHigh, player.transform.localPosition.y, 1);
		Until(() => Common.playerState == Common.PlayerState.Run);
		Assert.Equal(player.floorPoint, player.transform.localPosition.y);
		Assert.Equal(0, player.background.localPosition.y);

		// A third press is a third jump only for a role with skill 1 (ZhaiNan); without it the role
		// with skill 2 glides until Jump is let go.
		Press("Jump");
		Press("Jump");
		Press("Jump");
		Assert.Equal(Common.PlayerState.JumpThree, Common.playerState);
		Until(() => Common.playerState == Common.PlayerState.Run);
		Assert.Equal(player.floorPoint, player.transform.localPosition.y);

		Common.isThreeJump = false;
		Common.isGliding = true;
		Press("Jump");
		Press("Jump");
		Host.Down("ButtonCt/Control/Down/Jump");
		Assert.Equal(Common.PlayerState.Gliding, Common.playerState);
		Host.Up("ButtonCt/Control/Down/Jump");
		Assert.Equal(Common.PlayerState.JumpThree, Common.playerState);
		Until(() => Common.playerState == Common.PlayerState.Run);
		Assert.Equal(player.floorPoint, player.transform.localPosition.y);
	}

	[Fact]
	public void ShieldsAreSpentBeforeDeathButNotUnderAHangingBlock()
	{
		StartRun(stillRoad: true, shields: 1);
		PlayerControl player = Player;
		Assert.True(Common.isShop_ChengGuan);
		Assert.NotNull(Find("Effects/HuDun"));

		// The bought shield goes first, and is saved spent; a picked one does not stack on it.
		Place("Props_Chenguan", 0, -60);
		Assert.False(player.isHaveCG);
		Place("LuZhang", 0, -120);
		Assert.Equal(Common.PlayerState.Run, Common.playerState);
		Assert.False(Common.isShop_ChengGuan);
		Assert.EndsWith(",0", PlayerPrefs.GetString("diaosiAnd Props城管护盾"));

		Place("Props_Chenguan", 0, -60);
		Assert.True(player.isHaveCG);
		Place("Dog", 0, -110);
		Assert.Equal(Common.PlayerState.Run, Common.playerState);
		Assert.False(player.isHaveCG);
		Assert.Null(Find("Effects/HuDun"));

		Place("Props_Chenguan", 0, -60);
		Place("CityGouZi", 0, 10);
		Assert.False(player.isHaveCG);
		Assert.Equal(Common.PlayerState.Death, Common.playerState);
	}

	[Fact]
	public void MagnetPullsCoinsForTheRolesMagnetTime()
	{
		StartRun(stillRoad: true);
		float magnetTime = Common.HaveRoleData[Common.currentIndex].MagnetTime;
		Place("Props_Magnet", 0, -60);
		GameObject high = Place("coins", 3, 300);
		Host.Wait(0.5f);
		Assert.False(high.activeInHierarchy);

		Host.Wait(magnetTime - 1);
		Place("Props_Magnet", 0, -60);
		Assert.True(Common.isMagnet);
		Host.Wait(0.6f);
		Assert.False(Common.isMagnet);
		Assert.Null(Find("Effects/Magnet"));
	}

	[Fact]
	public void CoinsCountByKindAndEvery45ThrowAHeart()
	{
		StartRun(stillRoad: true);
		Place("YinBi");
		Place("coins");
		Place("ZuanShi");
		Assert.Equal("2", Text("ButtonCt/Control/Up/cc/Text"));
		Assert.Empty(Find("CollisionGO").GetComponentsInChildren<GoldnThrow>());

		for (int i = 0; i < 3; i++)
			Place("ZuanShi");
		Place("coins");
		Assert.Equal("7", Text("ButtonCt/Control/Up/cc/Text"));
		GoldnThrow heart = Find("CollisionGO").GetComponentInChildren<GoldnThrow>();
		Assert.True(heart.CompareTag("redLips"));
	}

	[Fact]
	public void SpeedRisesEverySBonuceMeterUpTo11()
	{
		StartRun();
		Assert.Equal(5, Common.floorMoveSpeed);
		Common.sBonuceMeter = 1;
		Host.Wait(0.5f);
		Assert.Equal(5 + Common.fmsBonuce, Common.floorMoveSpeed);
		Assert.Equal(101, Common.sBonuceMeter);

		Common.floorMoveSpeed = 11;
		Common.sBonuceMeter = 1;
		Host.Wait(0.5f);
		Assert.Equal(11, Common.floorMoveSpeed);
	}

	[Fact]
	public void DrivingWaitsForItsCooldownAndLastsTheRolesDrivingTime()
	{
		StartRun(stillRoad: true);
		Press("Driving");
		Assert.Equal(Common.PlayerState.Run, Common.playerState);
		Host.Wait(Common.drivingCD - 1);
		Press("Driving");
		Assert.Equal(Common.PlayerState.Run, Common.playerState);

		Host.Wait(1);
		// After a revive (deathState end) the rival joins the drive: one heart an arm cycle (1.5 s).
		Common.deathState = Common.DeathState.end;
		Press("Driving");
		Host.Step();
		Assert.Equal(Common.PlayerState.Driving, Common.playerState);
		Assert.Equal(10, Common.SpeedUpgrade);
		Transform gameLayer = Find("GameLayer").transform;
		GoldnThrow[] before = new GoldnThrow[0];
		int throws = 0;
		for (int i = 0; i < 45; i++)
		{
			Host.Step();
			GoldnThrow[] now = gameLayer.GetComponentsInChildren<GoldnThrow>().Where(t => t.transform.parent == gameLayer).ToArray();
			throws += now.Count(t => !before.Contains(t));
			before = now;
		}
		Assert.InRange(throws, 1, 2);
		Host.Wait(Common.HaveRoleData[Common.currentIndex].DrivingTime - 2f);
		Assert.Equal(Common.PlayerState.Driving, Common.playerState);
		Until(() => Common.playerState == Common.PlayerState.Run);
		Assert.Equal(0, Common.SpeedUpgrade);
		Press("Driving");
		Assert.Equal(Common.PlayerState.Run, Common.playerState);
	}
}

using UnityEngine;


/// <summary>
/// Holds one player's profile values as settable properties; Init fills every property in one call,
/// and ToString joins them with commas in the same order as Init's parameters.
/// </summary>
public class BasePlayerData {
	
	public BasePlayerData()
	{
	}

	public string PlayerName { get; set;}
	public string RoleCount { get; set;}
	public int CoinsCount { get; set;}
	public int LikingCount { get; set;}
	public string Props { get; set;}
	public int CurrentRoleID { get; set;}
	public int IsMusic { get; set;}
	public int IsSound { get; set;}
	public int AccumulateMeters { get; set;}//累计跑的米数
	public int History { get; set;}//最远距离
	public int HelpStep { get; set;}//引导进度
	public int IsHelp { get; set;}//是否体验过引导
	
	public void Init(string PlayerName, string RoleCount, int CoinsCount, int LikingCount, string Props, int CurrentRoleID, int IsMusic, int IsSound, int AccumulateMeters, int History, int HelpStep, int IsHelp)
	{
		this.PlayerName = PlayerName;
		this.RoleCount = RoleCount;
		this.CoinsCount = CoinsCount;
		this.LikingCount = LikingCount;
		this.Props = Props;
		this.CurrentRoleID = CurrentRoleID;
		this.IsMusic = IsMusic;
		this.IsSound = IsSound;
		this.AccumulateMeters = AccumulateMeters;
		this.History = History;
		this.HelpStep = HelpStep;
		this.IsHelp = IsHelp;
	}

	public override string ToString()
	{
		// Strings are joined without escaping, so a Props value such as "a,b" turns the usual 12
		// comma-separated pieces into 13 and shifts every later field when the text is split on
		// commas.
		return  PlayerName + "," + RoleCount + "," + CoinsCount + "," + LikingCount + "," + Props + "," + CurrentRoleID+ "," + IsMusic+ "," + IsSound + "," + AccumulateMeters + "," + History + ","+ HelpStep + "," + IsHelp;
	}
}

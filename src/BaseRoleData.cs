using UnityEngine;

/// <summary>
/// Holds one role's stats, prices and unlock values; Init sets every property at once, and ToString
/// writes them comma-separated in Init's parameter order.
/// </summary>
public class BaseRoleData {
	
	public BaseRoleData()
	{
		
	}
	
	public int RoleID { get; set;}
	public int RoleLV { get; set;}
	public string RoleName { get; set;}
	public int IsCanUse { get; set;}
	public string RoleIntroduce { get; set;}
	public string UnlockNeedLiking { get; set;}
	public string RoleSkill { get; set;}
	public int Playpv { get; set;}
	public int BuyNeedCoin { get; set;}
	public float DrivingTime { get; set;}
	public float DanceTime { get; set;}
	public float MagnetTime { get; set;}
	public float GoldBonus { get; set;}
	public int IsUnlock { get; set;}
	public int RoseLimit { get; set;}
	
	/// <summary>
	/// The parameter order puts RoleName before RoleLV, unlike the property declarations, so
	/// callers must pass arguments in this order.
	/// </summary>
	public void Init(int RoleID, string RoleName, int RoleLV, int IsCanUse, string RoleIntroduce, string UnlockNeedLiking, string RoleSkill, int Playpv, int BuyNeedCoin, float DrivingTime, float DanceTime, float MagnetTime, float GoldBonus, int IsUnlock, int RoseLimit)
	{
		this.RoleID = RoleID;
		this.RoleName = RoleName;
		this.RoleLV = RoleLV;
		this.IsCanUse = IsCanUse;
		this.RoleIntroduce = RoleIntroduce;
		this.UnlockNeedLiking = UnlockNeedLiking;
		this.RoleSkill = RoleSkill;
		this.Playpv = Playpv;
		this.BuyNeedCoin = BuyNeedCoin;
		this.DrivingTime = DrivingTime;
		this.DanceTime = DanceTime;
		this.MagnetTime = MagnetTime;
		this.GoldBonus = GoldBonus;
		this.IsUnlock = IsUnlock;
		this.RoseLimit = RoseLimit;
	}
	
	public override string ToString()
	{
		// Fifteen values give fourteen commas; float fields use the current culture's formatting,
		// so a DrivingTime of 2.5 can print as "2,5" on a comma-decimal culture and add an extra
		// piece when the text is split.
		return  RoleID + "," + RoleName + "," + RoleLV + "," + IsCanUse + "," + RoleIntroduce + "," + UnlockNeedLiking + "," + RoleSkill + "," + Playpv + "," + BuyNeedCoin + "," + DrivingTime + "," + DanceTime + "," + MagnetTime + "," + GoldBonus+ "," + IsUnlock+ "," + RoseLimit;
	}
}

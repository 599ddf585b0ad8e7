/// <summary>
/// One level's upgrade row: the liking and gold needed to level up, three durations and a gold
/// bonus, all set by Init in one call.
/// </summary>
public class LvUpData {
	public int Level { get; set; }
	public int LvUpNeedLiking { get; set; }
	public int LvUpNeedGold { get; set; }
	public float DrivingTime { get; set; }
	public float DanceTime { get; set; }
	public float MagnetTime { get; set; }
	public float GoldBonus { get; set; }
	
	public void Init (int Level  ,  int LvUpNeedLiking  ,  int LvUpNeedGold  ,  float DrivingTime  ,  float DanceTime  ,  float MagnetTime  ,  float GoldBonus )
	{ 
		this.Level = Level ;
		this.LvUpNeedLiking = LvUpNeedLiking ;
		this.LvUpNeedGold = LvUpNeedGold ;
		this.DrivingTime = DrivingTime ;
		this.DanceTime = DanceTime ;
		this.MagnetTime = MagnetTime ;
		this.GoldBonus = GoldBonus ;
	}
	
	public override string ToString ()
	{ 
		// Joins the seven values with commas in declaration order.
		return this.Level + "," +this.LvUpNeedLiking + "," +this.LvUpNeedGold + "," +this.DrivingTime + "," +this.DanceTime + "," +this.MagnetTime + "," +this.GoldBonus ; 
	}
}

/// <summary>
/// One newbie-guide step row: Function holds the command that NGFunction matches by substring and
/// splits on a colon, and DuiBai is the dialogue text handed to the guide overlay.
/// </summary>
public class NewbieGuideData {
	public int StepID { get; set; }
	public string Function { get; set; }
	public string DuiBai { get; set; }
	public string Awarrd { get; set; }
	public int IsSave { get; set; }
	
	public void Init (int StepID  ,  string Function  ,  string DuiBai  ,  string Awarrd  ,  int IsSave )
	{ 
		this.StepID = StepID ;
		this.Function = Function ;
		this.DuiBai = DuiBai ;
		this.Awarrd = Awarrd ;
		this.IsSave = IsSave ;
	}
	
	public override string ToString ()
	{ 
		return this.StepID + "," + this.Function + "," + this.DuiBai + "," + this.Awarrd + "," +this.IsSave ; 
	}
}

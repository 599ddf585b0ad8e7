/// <summary>
/// Plain record of one prop's six values; Init assigns each argument to the property of the same
/// name without checks, and ToString joins them with commas in that order.
/// </summary>
public class PropsData {
	public int PropsID { get; set; }
	public string PropsName { get; set; }
	public string Description { get; set; }
	public int Price { get; set; }
	public string Function { get; set; }
	public int Count { get; set; }
	
	public void Init (int PropsID  ,  string PropsName  ,  string Description  ,  int Price  ,  string Function  ,  int Count )
	{ 
		this.PropsID = PropsID ;
		this.PropsName = PropsName ;
		this.Description = Description ;
		this.Price = Price ;
		this.Function = Function ;
		this.Count = Count ;
	}
	
	public override string ToString ()
	{ 
		return this.PropsID + "," +this.PropsName + "," +this.Description + "," +this.Price + "," +this.Function + "," +this.Count ; 
	}
}

/*
 * Plain record of one shell entry with eight values set together by Init.
 */
using System.Collections.Generic;

public class ShellData {
	public int ID { get; set; }
	public string Name { get; set; }
	public int GaiLv { get; set; }
	public string Description { get; set; }
	public string Rule { get; set; }
	public List<int> AddScore { get; set; }
	public int SubTime { get; set; }
	public int GameTime { get; set; }
	
	public void Init (int ID  ,  string Name  ,  int GaiLv  ,  string Description  ,  string Rule  ,  List<int> AddScore  ,  int SubTime ,
		int GameTime )
	{ 
		this.ID = ID ;
		this.Name = Name ;
		this.GaiLv = GaiLv ;
		this.Description = Description ;
		this.Rule = Rule ;
		// Stores the caller's list reference, not a copy, so later changes to that list show here.
		this.AddScore = AddScore ;
		this.SubTime = SubTime ;
		this.GameTime = GameTime ;
	}
}

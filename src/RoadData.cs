/*
 * Plain record of a road: a name, a list of road info strings and a difficulty, all assigned
 * together by Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadData {
	public string Name { get; set; }
	public List<string> RoadInfo { get; set; }
	public string Difficulty { get; set; }
	
	public void Init (string Name  ,  List<string> RoadInfo  ,  string Difficulty )
	{ 
		this.Name = Name ;
		this.RoadInfo = RoadInfo ;
		this.Difficulty = Difficulty ;
	}
	
	public override string ToString ()
	{ 
		return this.Name + "," +this.RoadInfo + "," +this.Difficulty ; 
	}
}

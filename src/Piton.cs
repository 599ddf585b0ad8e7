using UnityEngine;

public class Piton : MonoBehaviour {
	
	private Transform mtr;
	
	private Transform player;
	
	// Use this for initialization	
	void Awake () {
		
		mtr = transform.GetChild(0);
		
	}
	void OnEnable(){
		
		mtr.gameObject.SetActive(false);
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(player==null){
			
			player = GameObject.Find("Player").transform;
			
		}else if(player.transform.position.x>(transform.position.x-5) && !mtr.gameObject.activeSelf){
			
			mtr.gameObject.SetActive(true);
			
		}
		
	}
}

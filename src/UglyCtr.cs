/*
 * While the game runs or a death is beginning, slides left once the player is within 15 units and
 * plays its sound once. It returns itself to the ObjectPool after the player has moved more than
 * 10 units past it.
 */
using UnityEngine;

public class UglyCtr : MonoBehaviour {
	
	private Transform player;
	
	private ObjectPool op;
	
	private AudioSource myAs;

	private bool isSay;

	private CommonFunction cf = new CommonFunction();

	// Use this for initialization
	void Start () {
		
		op = GameObject.Find("ObjectPool").GetComponent<ObjectPool>();
		
		myAs = transform.GetComponent<AudioSource>();
		
	}
	
	void OnEnable(){

		isSay = true;

	}

	void LateUpdate(){
		
		if(Common.gameState==Common.GameState.Run||Common.deathState == Common.DeathState.begin){
			
			if(player==null){
				
				player = GameObject.Find("Background1").transform.FindChild("Player");
				
			}else{
				
				if(player.transform.position.x+15>transform.position.x){
					
					if(isSay){
						
						isSay = false;
						
						cf.AudioPlay(myAs,"Sound");
						
					}
					
					// Scaling by smoothDeltaTime keeps the speed near 3 units per second at any
					// frame rate.
					transform.position+= Vector3.left*3*Time.smoothDeltaTime;
					
				}
				
				if(player.transform.position.x-10>transform.position.x){
					
					op.AddPoolObject(gameObject);
					
				}
			}
		}
	}
}

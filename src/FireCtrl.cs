/*
 * Animates a fire sprite on its first child Image once the player's x passes the fire's x minus
 * 10. Frame 0 appears only on enable, because the loop restarts at frame 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireCtrl : MonoBehaviour {


	private Image myri;
	
	private Sprite[] mysp;
	
	private int current;
	
	private float fps;
	
	private Transform player;
	
	// Use this for initialization
	void Awake () {
		
		myri = transform.GetChild(0).GetComponent<Image>();
		
		mysp = Resources.LoadAll<Sprite>("GameSprite/Assailable/Fire");		
		
	}
	
	void OnEnable(){
		
		myri.sprite = mysp[0];
		
	}
	
	// Use this for initialization
	void Start () {
		
		

	}
	
	// Update is called once per frame
	void Update () {
		
		if(player==null){
			
			player = GameObject.Find("Player").transform;
			
		}if(transform.position.x-10<player.position.x)
		 
		Anim();
		
	}
	
	void Anim(){
		
		fps+=Time.deltaTime;
		
		// The timer resets to 0 instead of subtracting 0.1, so leftover time is dropped and frames
		// change slightly less often than every 0.1 s.
		if(fps>0.1f){
			
			fps = 0;
			
			current++;
			
			if(current>=mysp.Length){
				
				current = 1;
				
			}
			
			myri.sprite = mysp[current];
			
		}
	}
}

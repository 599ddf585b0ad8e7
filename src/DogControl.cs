/*
 * Obstacle that swaps its lying-down child for a standing child and plays its sound once when the
 * player comes within 5 units of it. OnEnable shows the lying child again and re-arms the sound,
 * so a reused object starts over.
 */
using UnityEngine;

public class DogControl : MonoBehaviour {
	
	
	private Transform down;
	
	private Transform standUp;
	
	private Transform player;

	private AudioSource myAs;

	private bool isSay;
	
	private CommonFunction cf=new CommonFunction();
	// Use this for initialization
	void Awake () {
		
		down = down!=null?down:transform.FindChild("Down");
		
		standUp = standUp!=null?standUp:transform.FindChild("StandUp");

		myAs = transform.GetComponent<AudioSource>();

	}
	// Use this for initialization
	void Start () {

	}
	
	void OnEnable(){
		
		down.gameObject.SetActive(true);
		
		standUp.gameObject.SetActive(false);

		isSay = true;

	}
	
	// Update is called once per frame
	void Update () {
		
		if(player==null){
			
			player = cf.FindPlayer();
			
		}else if(transform.position.x>player.position.x){
			
			// The dog reacts only while its x is between the player's x and the player's x + 5;
			// with the player at 10, that is dog x in (10, 15).
			if(transform.position.x<(player.position.x+5)){
				
				down.gameObject.SetActive(false);
				
				standUp.gameObject.SetActive(true);

				if(isSay){

					isSay = false;

					cf.AudioPlay(myAs,"Sound");

				}

			}
			
		}
		
	}
	
}

/*
 * Loops the sprites from the Granny folder on this Image and plays the sound once when the player
 * comes within 5 units of it. OnEnable restarts the animation and re-arms the sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrannyControl : MonoBehaviour {

	private Transform player;

	private Image mRi;
	
	private Sprite[] mRt;
	
	private AudioSource myAs;
	
	private int current;
	
	private float fpsTime;

	private bool isSay;

	private CommonFunction cf = new CommonFunction();

	// Use this for initialization
	void Awake () {
		
		mRi = transform.GetComponent<Image>();
		
		mRt = Resources.LoadAll<Sprite>("GameSprite/Assailable/Granny");
		
		myAs = transform.GetComponent<AudioSource>();
		
	}
	
	void OnEnable(){
		
		current =0;
		
		fpsTime = 0;

		isSay = true;

	}
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		fpsTime+=Time.deltaTime;
		
		// One full loop takes about 0.4 s whatever the frame count; with 8 frames, each frame
		// shows for 0.05 s.
		if(fpsTime>=0.4f/mRt.Length){
			
			current++;
			
			if(current>=mRt.Length){
				
				current=0;
			}
			
			fpsTime = 0;
			
			mRi.sprite = mRt[current];
			
		}
		
		if(player==null){
			
			player = cf.FindPlayer();
			
		}else if(transform.position.x>player.position.x){
			
			if(transform.position.x<(player.position.x+5)){

				if(isSay){

					isSay = false;

					cf.AudioPlay(myAs,"Sound");

				}

			}

		}
		
	}
}

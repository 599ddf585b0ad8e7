/*
 * Runs the timed catch game. After a random delay, a marker (goldness) moves to one of six lanes,
 * plays its frame animation once, and then drops a pooled item into that lane. The Left and Right
 * buttons move the player one lane, and each falling CommdityMove calls ScoreCombo when it lands
 * on the player's lane. Init must run first: it resolves the UI references, loads the marker
 * frames and resets the timer and score. When spTime runs out, likingCount goes to the ready layer
 * and this object deactivates.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 创建商品
/// </summary>
public class ShoppingCt : MonoBehaviour {

	private Button left;
	private Button right;
	private Transform player;
	private RawImage goldness;
	private Transform commdityParent;
	System.Random ran = new System.Random();
	private Texture2D[] goldnessPic;
	private float spTime;

	private int likingCount;
	private Text timeText;
	private Text likingText;
	private float ctTime;//商品随机创建延迟
	private float throwTime = 0;
	private int createType;
	private ObjectPool objPool;
	private float animTime;
	private int currentFarm;
	private int wayType;

	private Transform readyLayer;
	/// <summary>
	/// Lane width. Lanes sit at x = -375 + 150 * n for n from 0 to 5, giving -375, -225, -75, 75,
	/// 225 and 375.
	/// </summary>
	private int wayWeight = 150;

	private bool isCreate = true;

	/// <summary>
	/// Init sets this so the end-of-round handoff below runs once per round.
	/// </summary>
	private bool isOver;
	// Use this for initialization
	void Start () {
		
	}

	public void Init(){
		readyLayer = readyLayer != null ? readyLayer : transform.parent.parent.FindChild ("ReadyLayer");
		objPool =  objPool!= null ? objPool :GameObject.Find ("ShellObjectPool").transform.GetComponent<ObjectPool>();
		left = left != null ? left : transform.FindChild ("Left").GetComponent<Button>();
		EventTriggerListener.Get (left.gameObject).onClick = OnButtonClick;
		right = right != null ? right : transform.FindChild ("Right").GetComponent<Button> ();
		EventTriggerListener.Get (right.gameObject).onClick = OnButtonClick;
		player = player != null ? player : transform.FindChild ("Player");
		goldness = goldness != null ? goldness : transform.FindChild ("GoldNess").GetComponent<RawImage> ();
		timeText = timeText != null ? timeText : transform.parent.FindChild ("Time").GetComponent<Text> ();
		likingText = likingText != null ? likingText : transform.parent.FindChild ("Liking").GetComponent<Text> ();
		spTime = Common.sp_gameTime;
		likingCount = 0;
		// The delay is in tenths of a second, and Next excludes its upper bound, so bounds of 10
		// and 30 give 1.0 to 2.9 s.
		ctTime = ran.Next (Common.sp_ctMinTime, Common.sp_ctMaxTime) * 0.1f;
		goldnessPic = Resources.LoadAll<Texture2D> ("ShellSprite/Shopping/GoldNess");
		commdityParent = commdityParent != null ? commdityParent : transform.FindChild ("Commdity");
		isOver = true;


	}
	// Update is called once per frame
	void Update () {
		if (Common.gameState == Common.GameState.Shell) {
			if (spTime <= 0&&isOver) {
				isOver = false;
				Common.nextGameState = Common.GameState.Run;
				Common.gameState =Common.GameState.Ready;
				readyLayer.gameObject.SetActive (true);
				readyLayer.GetComponent<GameReadyControl> ().GoToMainGame (likingCount);
				gameObject.SetActive (false);
			}
			if (spTime > 0) {
				spTime -= Time.deltaTime;
				throwTime += Time.deltaTime;
				if (throwTime > ctTime) {
					
					// isCreate keeps the lane fixed while the marker animation spans many frames;
					// ArrayAnim sets it back after the drop.
					if (isCreate) {
						isCreate = false;
						wayType = ran.Next (0, 6);
						// Next(0, 6) yields 0 to 5, one value per lane.
						goldness.transform.localPosition = new Vector3 (-375 + wayWeight * wayType, goldness.transform.localPosition.y, 0);
					}
					ArrayAnim (goldness, goldnessPic, 0.5f);
				}
				
			}

		}

		// The labels refresh on every frame, even outside the Shell state.
		timeText.text = Mathf.RoundToInt (spTime) + "S";
		likingText.text = "好感度 X" + likingCount;
	}

	void OnButtonClick(GameObject go){
		if (Common.gameState == Common.GameState.Shell) {
			if (go == left.gameObject) {
				// These bounds match the outer lanes, so the player stays between -375 and 375.
				// The y rotation turns the player to face the direction of the move.
				if(player.localPosition.x > -375){
					player.localPosition = new Vector3 (player.localPosition.x-wayWeight, player.localPosition.y, player.localPosition.z);
					player.localEulerAngles = new Vector3 (0, 180, 0);
				}

			}
			if (go == right.gameObject) {
				if(player.localPosition.x <375 ){
					player.localPosition = new Vector3 (player.localPosition.x+wayWeight, player.localPosition.y, player.localPosition.z);
					player.localEulerAngles = new Vector3 (0, 0, 0);
				}
			}
		}
	}
	/// <summary>
	/// 创建各种类型物品
	/// </summary>
	/// <param name="commdityName">Commdity name.</param>
	void CommdityCreate(string commdityName){
		GameObject temp =  objPool.GetObjectForType (commdityName, false);
		temp.transform.SetParent (commdityParent);
		temp.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
		// The item starts at y 250 in the marker's lane, shifted by the same Common.sp_commdityXos
		// that CommdityMove adds to the player's x when it checks for a catch.
		temp.transform.localPosition = new Vector3 (goldness.transform.localPosition.x+Common.sp_commdityXos, 250, 0);
		temp.GetComponent<CommdityMove> ().Init (ran.Next(Common.sp_minSpeed, Common.sp_maxSpeed));
	}

	/// <summary>
	/// Types 0 and 1 add the small and big item scores. Any other value subtracts the durian score,
	/// and the total is clamped at zero.
	/// </summary>
	public void ScoreCombo(int type){
		GameObject temp  = objPool.GetObjectForType ("Combo",false);
		temp.transform.SetParent (transform.parent);
		temp.transform.localScale = Vector3.one;
		temp.transform.localPosition = new Vector3 (0, 220, 0);
		if (type == 0) {
			likingCount += Common.sp_smScore;
			temp.transform.GetComponent<Text> ().text = "+ " + Common.sp_smScore;
			temp.transform.GetComponent<Text> ().color = Color.blue;
		} else if(type == 1) {
			likingCount += Common.sp_bigScore;
			temp.transform.GetComponent<Text> ().text = "+ " + Common.sp_bigScore;
			temp.transform.GetComponent<Text> ().color = Color.blue;
		}else{
			likingCount -= Common.sp_durianScore;
			if (likingCount < 0) {
				likingCount = 0;
			}
			temp.transform.GetComponent<Text> ().text = "- " + Common.sp_durianScore;
			temp.transform.GetComponent<Text> ().color = Color.red;
		}

	}

	/// <summary>
	/// Advances one frame every playerTime / tx.Length seconds; for example, 0.5 s over 5 frames is
	/// one frame every 0.1 s. currentFarm and animTime are fields, so the animation continues
	/// across calls.
	/// </summary>
	void ArrayAnim(RawImage ri,Texture2D[] tx,float playerTime){
		animTime += Time.deltaTime;
		ri.texture = tx[currentFarm];
		if (animTime >= playerTime / tx.Length) {
			animTime = 0;
			currentFarm++;
		}
		// After the last frame the index wraps, the item drops and throwTime resets, so a new lane
		// is picked only after a fresh ctTime.
		if (currentFarm > tx.Length - 1) {
			currentFarm = 0;
			if (ri == goldness) {
				// Next(0, 100) gives 0 to 99: 60% small items, 20% big items and 20% durian.
				createType = ran.Next (0, 100);
				if (createType < 60) {
					//小商品
					CommdityCreate ("SmCommdity");
				} else if (createType < 80) {
					//大商品
					CommdityCreate ("BigCommdity");
				} else {
					//The stinking thorn apple.
					CommdityCreate ("SP_Durian");
				}

				throwTime = 0;
				isCreate = true;
				ctTime = ran.Next (Common.sp_ctMinTime, Common.sp_ctMaxTime) * 0.1f;
			}
		}
	}

}

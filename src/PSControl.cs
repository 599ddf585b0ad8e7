/*
 * Runs a timed spot-the-difference round over five image slots. Each slot has a reference image
 * (meiZhuang, texture picked by mzIndex) and a clickable image (suYan, picked by syIndex), drawn
 * from textures loaded per slot from Resources. Init wires the UI, resets time and score and calls
 * PcCreate, which makes dfPoint slots differ. Clicks restore differing slots, and when none remain
 * SettleAccounts scores and builds the next round with one more difference, up to
 * Common.PS_DpLimit. When time runs out, likingCount goes to the ready layer and this object
 * deactivates.
 */
using UnityEngine;
using UnityEngine.UI;

public class PSControl : MonoBehaviour {
	private RawImage[] meiZhuang = new RawImage[5];
	private RawImage[] suYan = new RawImage[5];
	private Texture2D[][] td = new Texture2D[5][];
	/// <summary>
	/// Nothing in this class writes mzIndex, so every entry keeps its default 0 and each reference
	/// slot shows the first texture of its folder.
	/// </summary>
	private int[] mzIndex = new int[5];
	private int[] syIndex = new int[5];
	System.Random ran = new System.Random();
	private Text likingText;
	private Text timeText;
	private float gameTime;
	private int likingCount=0;
	private Transform readyLayer;

	private int differentPoints;//不同的点数

	private int dfPoint;//不同的点数限制
	private int dfPointCount;//不同点数的计数
	private int dfPointIndex;//随机到的不同点数
	private int dfTdIndex;

	private int changeIndex;//替换后的下标

	void Start () {
		
	}
	private ObjectPool objectPool;

	public void Init ()
	{
		objectPool = objectPool != null ? objectPool : GameObject.Find ("ShellObjectPool").GetComponent<ObjectPool> ();
		readyLayer = readyLayer != null ? readyLayer : transform.parent.parent.FindChild ("ReadyLayer");
		likingText = likingText != null ? likingText : transform.parent.FindChild ("Liking").GetComponent<Text> ();
		timeText = timeText != null ? timeText : transform.parent.FindChild ("Time").GetComponent<Text> ();
		gameTime = Common.PS_gameTime;
		likingCount = 0;
		likingText.text = "好感度 X "+likingCount;
		timeText.text = gameTime + " S";

		differentPoints = 1;
		for (int i = 0; i < td.Length; i++) {

			// Copying mzIndex makes every slot match before PcCreate chooses which ones differ.
			syIndex [i] = mzIndex [i];
			suYan [i] = transform.FindChild ("SuYan/"+i).GetComponent<RawImage> ();
			meiZhuang [i] = transform.FindChild ("MeiZhuang/"+i).GetComponent<RawImage> ();

			td [i] = Resources.LoadAll<Texture2D> ("ShellSprite/PS/" + i);
		}

		dfPoint = 0;
		PcCreate ();
	}

	void Update () {

		if (Common.gameState == Common.GameState.Shell) {
			if (gameTime < 0) {
				Common.nextGameState = Common.GameState.Run;
				Common.gameState =Common.GameState.Ready;
				readyLayer.gameObject.SetActive (true);
				readyLayer.GetComponent<GameReadyControl> ().GoToMainGame (likingCount);
				gameObject.SetActive (false);
				return;
			}

			gameTime -= Time.deltaTime;

			if (Input.GetMouseButtonDown (0)) {

				Vector2 mouseTouch = Camera.main.ScreenToWorldPoint (Input.mousePosition);	
				RaycastHit2D hit2d = Physics2D.Raycast (mouseTouch, Vector2.zero);
				if (hit2d.transform != null) {
					// The hit object's name must be a slot number from 0 to 4, because it is
					// parsed and used as an index.
					changeIndex = int.Parse (hit2d.transform.name);

					// A click on a slot that already matches does nothing, so only real
					// differences count down dfPointCount.
					if (syIndex [changeIndex] != mzIndex [changeIndex]) {
						syIndex [changeIndex] = mzIndex [changeIndex];
						suYan [changeIndex].texture = td [changeIndex] [syIndex[changeIndex]];
						dfPointCount--;
						if (dfPointCount <= 0) {
							SettleAccounts ();
						}
					}
					
				}


			}


			likingText.text = "好感度 X "+likingCount;
			timeText.text = Mathf.RoundToInt (gameTime)+" S";
		}
	}

	void PcCreate(){
		// The difference count rises by one per round (1, 2, 3 and so on) up to Common.PS_DpLimit.
		// Init resets it to 0, so the first round has one difference.
		if (dfPoint < Common.PS_DpLimit) {
			dfPoint++;
		}
		dfPointCount = dfPoint;
		//随机不同k个小图
		for (int i = 0; i < meiZhuang.Length; i++) {
			meiZhuang [i].texture = td [i] [mzIndex[i]];
		}

		for (int i = 0; i < dfPoint; i++) {

			dfPointIndex =RandomPoint();
			dfTdIndex = RandomTd ();

			syIndex [dfPointIndex] = dfTdIndex;
		}


		//赋值素颜图
		for (int i = 0; i < suYan.Length; i++) {

			suYan [i].texture = td [i] [syIndex [i]];

		
		}
	}

	/// <summary>
	/// Picks a slot that still matches by retrying at random, so each difference in a round lands
	/// on a separate slot. This requires dfPoint to be at most the five slots.
	/// </summary>
	int RandomPoint(){ 
		
		int index = ran.Next(0,mzIndex.Length);

		if (mzIndex [index] == syIndex [index]) {


			return index;
		}



		return RandomPoint ();

	}
	/// <summary>
	/// Picks a texture for slot dfPointIndex that is not the reference texture, retrying until one
	/// differs. The slot's folder needs at least two textures.
	/// </summary>
	int RandomTd(){
		
		int index = ran.Next(0,td[dfPointIndex].Length);

		if (mzIndex [dfPointIndex] ==index) {


			return RandomTd ();
		}

		return index;

	}

	/// <summary>
	/// Recounts the still-differing slots into dfPointCount. Only a count of zero scores and starts
	/// the next round.
	/// </summary>
	void SettleAccounts(){

		for (int i = 0; i < syIndex.Length; i++) {
			if (syIndex [i] != mzIndex [i]) {
				dfPointCount++;
			}
			
		}
			

		if (dfPointCount == 0) {
			ScoreCombo (true);
			PcCreate ();
		}
	}

	/// <summary>
	/// Shows a pooled "Combo" text above the board and changes likingCount. Only the true path is
	/// called in this class.
	/// </summary>
	void ScoreCombo(bool isAdd){
		GameObject temp = objectPool.GetObjectForType ("Combo", false);
		temp.transform.SetParent (transform.parent);
		temp.transform.localScale = Vector3.one;
		temp.transform.localPosition = new Vector3 (0, 220, 0);
		if (isAdd) {
			likingCount += Common.PS_AddScore;
			temp.transform.GetComponent<Text> ().text = "+ " + Common.PS_AddScore;
			temp.transform.GetComponent<Text> ().color = Color.blue;
		} else {
			likingCount -= Common.PS_AddScore;
			temp.transform.GetComponent<Text> ().text = "- " + Common.candidSubCombo;
			temp.transform.GetComponent<Text> ().color = Color.red;
		}

	}
}

/*
 * Runs the timed cat-teasing game. Each turn the cat raises a random paw (currentHand 0 or 1) and
 * plays its frames for catHUTime seconds. Pressing the opposite-side button scores and starts a
 * new turn with a shorter catHUTime. Pressing the same side, or letting the time pass, counts as a
 * failure: it costs score, fades the scratch overlay over scratchTime, and then the ScratchTime
 * coroutine starts the next turn. catFlags and failFlags gate the paw animation and the fade
 * during that pause, and at the end likingCount goes to the ready layer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
/// <summary>
/// 逗猫
/// </summary>
public class TeaseCat : MonoBehaviour {
	private RawImage cat;
	private Button left;
	private Button right;
	private Transform catBarRight;
	private Transform catBarLeft;
	private Transform scratch;

	private Text timeShow;
	private Text liking;
	private float gameTime = Common.catGameTime;
	public Texture2D[] catAnimLeft;
	public Texture2D[] catAnimRight;
	System.Random ran = new System.Random();

	private float animTime;
	private float fps = 5f;
	private float catHUTime;
	private float currentTime;

	private int currentFram;
	private int currentHand;
	private int likingCount;

	private Transform readyLayer;

	private ObjectPool objPool;

	private bool isOver;

	private bool catFlags = true;//false猫手抬起来的标记
	private bool failFlags = true;//失败的标记
	// Use this for initialization
	void Start () {

	}

	public void Init(){
		objPool = objPool != null ? objPool : GameObject.Find("ShellObjectPool").GetComponent<ObjectPool>();
		readyLayer = readyLayer != null ? readyLayer : transform.parent.parent.FindChild ("ReadyLayer");
		cat = cat != null ? cat : transform.FindChild ("Cat").GetComponent<RawImage> ();
		left = left != null ? left : transform.FindChild ("Left").GetComponent<Button> ();
		EventTriggerListener.Get (left.gameObject).onClick = OnCatButtonClick;
		right = right != null ? right : transform.FindChild ("Right").GetComponent<Button> ();
		EventTriggerListener.Get (right.gameObject).onClick = OnCatButtonClick;
		catBarLeft = catBarLeft != null ? catBarLeft : transform.FindChild ("CatBarLeft");
		catBarRight = catBarRight != null ? catBarRight : transform.FindChild ("CatBarRight");

		scratch = scratch != null ? scratch : transform.FindChild ("Scratch");

		timeShow = timeShow != null ? timeShow : transform.parent.FindChild ("Time").GetComponent<Text> ();
		liking = liking != null ? liking : transform.parent.FindChild ("Liking").GetComponent<Text> ();

		catAnimLeft = Common.LoadAnimPicture ("ShellSprite/TeaseCat/CatAnimLeft");
		catAnimRight = Common.LoadAnimPicture ("ShellSprite/TeaseCat/CatAnimRight");
		catHUTime = Common.catHUTime;

		gameTime = Common.catGameTime;
		scratch.gameObject.SetActive (false);
		failFlags = true;
		catFlags = true;
		isOver = true;

		
	}
	// Update is called once per frame
	void Update () {
		if (Common.gameState == Common.GameState.Shell) {

			if (gameTime <= 0&&isOver) {

				Common.nextGameState = Common.GameState.Run;
				Common.gameState = Common.GameState.Ready;
				readyLayer.gameObject.SetActive (true);
				readyLayer.GetComponent<GameReadyControl> ().GoToMainGame (likingCount);
				gameObject.SetActive (false);
				return;
			}

			if (gameTime > 0) {
				gameTime -= Time.deltaTime;
				currentTime += Time.deltaTime;


				// The paw stayed up for the whole window without a correct press. JudgFail clears
				// catFlags, so this fires once per turn.
				if (currentTime >= catHUTime&&catFlags) {

					JudgFail ();
				}

				if (currentTime < catHUTime&&catFlags) {

					if (currentHand == 0) {

						PlayerAnimtion (catAnimLeft);
					} else {
						
						PlayerAnimtion (catAnimRight);
					}
				}


				liking.text = "好感度 X " + likingCount;
				timeShow.text = Mathf.RoundToInt (gameTime) + " S";
				if (!failFlags) {

					ScratchAnim ();
				}
			}
		}

	}

	/// <summary>
	/// Advances a frame every catHUTime / fps seconds and holds on the last frame instead of
	/// looping; for example, catHUTime 1 s gives 0.2 s per frame.
	/// </summary>
	void PlayerAnimtion(Texture2D[] tx){
		animTime += Time.deltaTime;
		cat.texture = tx [currentFram];
		if (animTime >= catHUTime / fps) {
			currentFram++;
			animTime = 0;
		}
		if (currentFram >= tx.Length - 1) {
			currentFram = tx.Length - 1;

		}


	}
	/// <summary>
	/// Waits scratchTime, the same length as the overlay fade, then re-enables the flags and raises
	/// a new paw.
	/// </summary>
	IEnumerator ScratchTime(){

		yield return new WaitForSeconds(scratchTime);
		failFlags = true;
		catFlags = true;

		scratch.gameObject.SetActive (false);
		CatHandUp ();
	}


	IEnumerator BarTime(){
		yield return new WaitForSeconds (0.5f);
		catBarLeft.gameObject.SetActive (false);
		catBarRight.gameObject.SetActive (false);
	}
	/// <summary>
	/// Shortens the raise window by Common.catTimeOffset each turn and stops once it is 0.3 s or
	/// less. It also restarts the frame and timer and hides both side bars after 0.5 s.
	/// </summary>
	void CatHandUp(){
		if (catHUTime >0.3f) {

			catHUTime -= Common.catTimeOffset;
		}
		currentHand = ran.Next (0, 2);

		currentFram = 0;
		currentTime = 0;
		StartCoroutine (BarTime ());
	}


	/// <summary>
	/// ScoreCombo(false) only shows the text, so the score is subtracted here and clamped at zero.
	/// Setting currentHand to -1 makes button presses score nothing until CatHandUp picks a new
	/// paw.
	/// </summary>
	void JudgFail(){
		ScoreCombo (false);
		likingCount -= Common.catSubCombo;
		if (likingCount < 0) {
			likingCount = 0;
		}
		scratch.gameObject.SetActive (true);
		// The last fade left the overlay transparent; it shows opaque again before it fades.
		scratch.GetComponent<RawImage> ().CrossFadeColor (Color.white, 0, true, true);
		failFlags = false;
		catFlags = false;
		currentHand = -1;

		StartCoroutine (ScratchTime ());

	}

	/// <summary>
	/// Fades the overlay toward the zero alpha of colorEnd over scratchTime. Update calls this
	/// every frame while failFlags is false.
	/// </summary>
	void ScratchAnim(){
		scratch.GetComponent<RawImage> ().CrossFadeColor (colorEnd, scratchTime, true, true);
	}

	Color colorEnd = new Color (255, 255, 255, 0);

	float scratchTime = 1;

	/// <summary>
	/// Only shows the pooled text; callers change likingCount themselves.
	/// </summary>
	void ScoreCombo(bool isAdd){
		GameObject temp  = objPool.GetObjectForType ("Combo",false);
		temp.transform.SetParent (transform.parent);
		temp.transform.localScale = Vector3.one;
		temp.transform.localPosition = new Vector3 (0, 220, 0);
		if (isAdd) {
			temp.transform.GetComponent<Text> ().text = "+ " + Common.catAddCombo;
			temp.transform.GetComponent<Text> ().color = Color.blue;
		} else {
			temp.transform.GetComponent<Text> ().text = "- " + Common.catSubCombo;
			temp.transform.GetComponent<Text> ().color = Color.red;
		}
	}

	/// <summary>
	/// Left beats the right paw (1) and right beats the left paw (0); pressing the same side fails.
	/// Any other currentHand, such as -1 during a scratch, only toggles the bars.
	/// </summary>
	void OnCatButtonClick(GameObject go){
		
		if (go == left.gameObject) {
			catBarLeft.gameObject.SetActive (true);
			catBarRight.gameObject.SetActive (false);
			if (currentHand == 0) {
				
				JudgFail ();
			} else if (currentHand == 1) {
				
				likingCount += Common.catAddCombo;
				ScoreCombo (true);
				CatHandUp ();
			}
		}
		if (go == right.gameObject) {
			catBarLeft.gameObject.SetActive (false);
			catBarRight.gameObject.SetActive (true);
			if (currentHand == 0) {
				likingCount += Common.catAddCombo;
				ScoreCombo (true);
				CatHandUp ();
			} else if (currentHand == 1) {
				JudgFail (); 
			}

		}
	}
}

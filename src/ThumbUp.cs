/*
 * Runs a timed tapping mini-game with two buttons. A like press adds shellData[0].AddScore[0] to
 * the score, a dislike press adds shellData[0].SubTime to the remaining time, and each press shows
 * a result sprite under the pressed button. After a random number of presses the two buttons swap
 * places. The timer runs only while Common.gameState is Shell. Help and Pause switch to Pause, and
 * Continue returns to Shell. Exits or a run-out timer calls GameOver, which hands the score to
 * GameReadyControl and hides this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;//随机数
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ThumbUp : MonoBehaviour {
	//计时
	private AudioSource bgMusic;//背景音乐
	private AudioSource mySound;//物理音效
	private AudioSource thumbUpAs;
	private AudioSource missAs;
	private AudioClip missSound;//低落音效
	private AudioClip zanSound;//点赞音效
	private CommonFunction cf = new CommonFunction();

	private Button thumbUpBtn;//点赞按钮
	private Button threadBtn;//低落按钮
	private Button help;
	private Transform helpDialog;
	private Button pause;
	private Transform pauseDialog;
	private Button goOn;
	private Button quit;
	private Text likingText;//文字
	private Text gameTimeText;

	private float gameTime;//计时

	private Vector3 ps = Vector3.zero;//更换按钮坐标时的临时变量
	int changeTime;//更换的时间点
	int likingCount;//当前点赞数
	int clickTimes;
	private bool redFlags = true;//红光保护

	private RawImage redLight;//红光

	private Color colorEnd = new Color (1, 1, 1, 0);
	private Color colorStart = new Color (1f, 1f, 1f, 1f);

	System.Random ran = new System.Random ();//随机数

	private ObjectPool objPool;//对象池
	Transform readyLayer;//准备层

	/// <summary>
	/// Init sets this true and GameOver sets it false, so the run-out branch in Update ends a round
	/// only once.
	/// </summary>
	private bool isOver;//游戏是否结束

	private Sprite failText;
	private Sprite successText;

	void Start () {
		Init ();
	}

	public void Init () {
		bgMusic = transform.parent.GetComponent<AudioSource> ();
		cf.AudioPlay (bgMusic, "Music");

		mySound = transform.GetComponent<AudioSource> ();
		missSound = missSound != null ? missSound : Resources.Load<AudioClip> ("Sound/ShellSound/heng");
		zanSound = zanSound != null ? zanSound : Resources.Load<AudioClip> ("Sound/ShellSound/Laught");
		readyLayer = readyLayer != null ? readyLayer : transform.parent.parent.FindChild ("ReadyLayer");
		objPool = objPool != null ? objPool : GameObject.Find ("ShellObjectPool").GetComponent<ObjectPool> ();

		thumbUpBtn = thumbUpBtn != null ? thumbUpBtn : transform.FindChild ("ThumbUpBtn").GetComponent<Button> ();
		threadBtn = threadBtn != null ? threadBtn : transform.FindChild ("ThreadBtn").GetComponent<Button> ();
		// onDown is assigned, not added to, so calling Init again leaves one handler per button.
		// The ?: lookups reuse objects found before.
		EventTriggerListener.Get (thumbUpBtn.gameObject).onDown = OnButtonClick;
		EventTriggerListener.Get (threadBtn.gameObject).onDown = OnButtonClick;

		thumbUpAs = thumbUpBtn.GetComponent<AudioSource> ();
		missAs = threadBtn.GetComponent<AudioSource> ();

		likingText = likingText != null ? likingText : transform.parent.FindChild ("Liking/Text").GetComponent<Text> ();
		gameTimeText = gameTimeText != null ? gameTimeText : transform.parent.FindChild ("Time/Text").GetComponent<Text> ();

		likingCount = 0;
		// At least one row must be loaded into Common.shellData, and every round starts from its
		// GameTime.
		gameTime = Common.shellData [0].GameTime;
		// This gives 0 to 9. A value of 3 swaps the buttons after the third press, and 0 swaps
		// them on the next Shell frame.
		changeTime = ran.Next (0, 10);

		redFlags = true;
		isOver = true;

		help = help != null ? help : transform.parent.FindChild ("Help").GetComponent<Button>();
		EventTriggerListener.Get(help.gameObject).onDown = OnButtonClick;
		helpDialog = helpDialog != null ? helpDialog : transform.parent.FindChild ("HelpDialog");

		pause = pause != null ? pause : transform.parent.FindChild("Pause").GetComponent<Button>();
		EventTriggerListener.Get(pause.gameObject).onDown = OnButtonClick;
		pauseDialog = pauseDialog != null ? pauseDialog : transform.parent.FindChild ("PauseMenu");
		goOn = goOn != null ? goOn : pauseDialog.FindChild ("Continue").GetComponent<Button>();
		EventTriggerListener.Get(goOn.gameObject).onDown = OnButtonClick;
		quit = quit != null ? quit : pauseDialog.FindChild ("Exits").GetComponent<Button>();
		EventTriggerListener.Get(quit.gameObject).onDown = OnButtonClick;

		failText = failText != null ? failText : Resources.Load<Sprite>("ShellSprite/FailText");
		successText = successText != null ? successText : Resources.Load<Sprite>("ShellSprite/SeccText");
	}

	// Update is called once per frame
	void Update () {

		if (Common.gameState == Common.GameState.Shell) {
			if (gameTime <= 0 && isOver) {
				GameOver ();
			} else if (gameTime > 0) {
				gameTime -= Time.deltaTime;
				if (clickTimes >= changeTime) {
					ChangeBtnPs ();
					clickTimes = 0;
					changeTime = ran.Next (0, 10);
				}
			}
		}

		// The text is shown every frame in any state. RoundToInt gives "5S" for 4.6, and "0S" for
		// -0.01 after the last frame passes zero.
		gameTimeText.text = Mathf.RoundToInt (gameTime).ToString () + "S";
		likingText.text = likingCount.ToString ();
	}

	//统一单击事件
	private void OnButtonClick(GameObject go) {

		// Like, dislike, Help and Pause presses only count while playing. The Pause block below
		// runs in the same call, but only Continue and Exits act there.
		if (Common.gameState == Common.GameState.Shell) {
			if (go == thumbUpBtn.gameObject) {
				mySound.clip = zanSound;
				cf.AudioPlay(mySound, "Sound");
				cf.AudioPlay (thumbUpAs, "Sound");
				ScoreCombo (0);
				// Both kinds of press count toward the next swap.
				clickTimes++;
			} else if (go == threadBtn.gameObject) {
				mySound.clip = missSound;
				cf.AudioPlay(mySound, "Sound");
				cf.AudioPlay (missAs, "Sound");
				Fail ();
				clickTimes++;
			}

			if (go == help.gameObject) {
				Common.gameState = Common.GameState.Pause;
				helpDialog.gameObject.SetActive ( true );
			}
			if (go == pause.gameObject) {
				Common.gameState = Common.GameState.Pause;
				pauseDialog.gameObject.SetActive ( true );
			}
		}

		if (Common.gameState == Common.GameState.Pause) {
			if (go == goOn.gameObject) {
				pauseDialog.gameObject.SetActive ( false );
				Common.gameState = Common.GameState.Shell;
			}
			if (go == quit.gameObject) {
				pauseDialog.gameObject.SetActive ( false );
				GameOver ();
			}
		}

	}

	//更换按钮位置
	private void ChangeBtnPs() {
		// ps holds the like button's position while that button takes the dislike button's place,
		// and then the dislike button gets ps.
		ps= new Vector3 (
			thumbUpBtn.transform.localPosition.x,
			thumbUpBtn.transform.localPosition.y,
			thumbUpBtn.transform.localPosition.z);
		thumbUpBtn.transform.localPosition = new Vector3(
			threadBtn.transform.localPosition.x,
			threadBtn.transform.localPosition.y,
			threadBtn.transform.localPosition.z);
		threadBtn.transform.localPosition = new Vector3(
			ps.x,
			ps.y,
			ps.z);
	}

	/// <summary>
	/// 分数_连击
	/// </summary>
	/// <param name="type">成功为0失败为1</param>
	public void ScoreCombo(int type) {
		// Each press takes a "Combo" object from the pool and places it on the game panel at y =
		// -130.
		GameObject resultCombo = objPool.GetObjectForType ("Combo", false);
		resultCombo.transform.SetParent (transform.parent);
		resultCombo.transform.localScale = Vector3.one;
		resultCombo.transform.localPosition = new Vector3(0, -130, 0);
		if (type == 0) {
			likingCount += Common.shellData [0].AddScore [0];
			resultCombo.GetComponent<Image> ().sprite = successText;
			resultCombo.transform.localPosition = new Vector3(thumbUpBtn.transform.localPosition.x, -130, 0);
		} else {
			gameTime += Common.shellData [0].SubTime;
			if (likingCount < 0) {
				likingCount = 0;
			}
			resultCombo.GetComponent<Image> ().sprite = failText;
			resultCombo.transform.localPosition = new Vector3(threadBtn.transform.localPosition.x, -130, 0);
		}
	}

	private void Fail() {
		ScoreCombo (1);
	}

	/// <summary>
	/// Nothing starts this coroutine. It hides redLight, which this class never assigns, and
	/// resets redFlags.
	/// </summary>
	IEnumerator RedAnimTime() {
		yield return new WaitForSeconds (0.5f);
		redLight.gameObject.SetActive (false);
		redFlags = true;
	}

	//游戏结束
	private void GameOver() {
		// isOver is cleared first, and the ready layer is shown before GoToMainGame gets the
		// score. Deactivating this object last stops Update and its timer.
		isOver = false;
		Common.nextGameState = Common.GameState.Run;
		Common.gameState = Common.GameState.Ready;
		readyLayer.gameObject.SetActive (true);
		readyLayer.GetComponent<GameReadyControl> ().GoToMainGame (likingCount);
		this.gameObject.SetActive (false);
	}

}

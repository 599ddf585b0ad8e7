/*
 * Runs a timed hold-and-release slider mini-game. Init loads sounds, caches UI, hooks every button
 * to OnButtonDown/OnbuttonUp and places a random target through CircleCeate. While
 * Common.gameState is Shell, holding Left raises the slider each frame. Releasing it drops a
 * pooled marker at the slider position and colours it gold, green or red by its distance to the
 * target. One second after release, or when the slider reaches its cap while still held,
 * AccountsFunction scores the markers and Reset clears the slider and rolls a new target. Help and
 * pause switch the state to Pause; GameOver hands likingCount to the ready layer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FangPiControl : MonoBehaviour {

    /// <summary>
    /// Tracks whether the Left button is currently held.
    /// </summary>
    enum ButtonState
    {
        down,
        up,
    }
    private AudioSource myAudiosource;
    private AudioClip pishengSound;
    private AudioClip zanSound;
    /// <summary>
    /// An AudioSource on the slider, played half a second after each new target appears.
    /// </summary>
    private AudioSource gangaSound;
    private AudioClip hengSound;
    private CommonFunction cf = new CommonFunction();

    private Button left;
    private Button help;
    private Transform helpDialog;
    private Button pause;
    private Transform pauseDialog;
    private Button goOn;
    private Button quit;

    private Slider mSlider;
    private Text timeText;
    private Text liking;
    private float gameTime;

    private int subSpeed = 30;
    private int speedOffset = 1;
    /// <summary>
    /// Half-widths in marker units around the target: within perfectOffset is gold, within
    /// generalOffset is green, and anything else is red.
    /// </summary>
    private int perfectOffset = 5;
    private int generalOffset = 25;
    /// <summary>
    /// Seconds since the last release; scoring waits for it to pass one second.
    /// </summary>
    private float lateTime;
    /// <summary>
    /// True from a release until scoring, and it blocks new presses in that gap.
    /// </summary>
    private bool isReset;
    private int likingCount;
    ButtonState buttonState = ButtonState.up;

    /// <summary>
    /// Amount added to the slider per frame, not per second.
    /// </summary>
    private int addSpeed;
    private int fightCount;
    /// <summary>
    /// Parent of the placed markers; SettleAccounts reads their colours from its children.
    /// </summary>
    public Transform fightpoint;
    private int circlePsX;
    private System.Random ran = new System.Random();
    private ObjectPool objpool;
    public Transform readyLayer;
    /// <summary>
    /// A marker's colour is its grade, and SettleAccounts compares against these exact values.
    /// </summary>
    private Color gold = new Color(1, 0.863f, 0, 1);
    private Color green = new Color(0, 1, 0, 1);
    private Color red = new Color(1, 0, 0, 1);
    // Use this for initialization
    void Start () {        
        
	}
    //进入游戏初始化
    private bool isOver = true;
    /// <summary>
    /// Lookups keep cached references, so Init can run again each round. Help, Pause, Continue and
    /// Exits all share OnButtonDown, which tells them apart by the object passed in.
    /// </summary>
    public void Init()
    {
        myAudiosource = this.transform.GetComponent<AudioSource>();
        pishengSound = pishengSound != null ? pishengSound : (AudioClip)Resources.Load("Sound/ShellSound/fangpi");
        zanSound = zanSound != null ? zanSound : (AudioClip)Resources.Load("Sound/ShellSound/Right");
        hengSound = hengSound != null ? hengSound : (AudioClip)Resources.Load("Sound/ShellSound/heng");
        gangaSound = gangaSound != null ? gangaSound : transform.FindChild("Slider").GetComponent<AudioSource>();
        readyLayer = readyLayer != null ? readyLayer :transform.parent.parent.FindChild("ReadyLayer");
        objpool = objpool != null ? objpool : GameObject.Find("ShellObjectPool").GetComponent<ObjectPool>();
        left = left != null ? left : this.transform.FindChild("Left").GetComponent<Button>();
        EventTriggerListener.Get(left.gameObject).onDown = OnButtonDown;
        EventTriggerListener.Get(left.gameObject).onUp = OnbuttonUp;
        mSlider = mSlider != null ? mSlider : this.transform.FindChild("Slider").GetComponent<Slider>();
        fightpoint = fightpoint != null ? fightpoint : mSlider.transform.FindChild("FightPoint");
        liking = liking != null ? liking : this.transform.parent.FindChild("Liking/Text").GetComponent<Text>();
        timeText = timeText != null ? timeText : this.transform.parent.FindChild("Time/Text").GetComponent<Text>();
        // Index 1 of Common.shellData holds this game's settings, and the scoring reads the same
        // entry.
        gameTime = Common.shellData[1].GameTime;
        mSlider.value = 0;
        buttonState = ButtonState.up;
        CircleCeate();
        addSpeed = Common.fp_addSpeed;
        isOver = true;
        help = help != null ? help : this.transform.parent.FindChild("Help").GetComponent<Button>();
        EventTriggerListener.Get(help.gameObject).onDown = OnButtonDown;
        helpDialog = helpDialog != null ? helpDialog : this.transform.parent.FindChild("HelpDialog");
        lateTime = 0f;
        isReset = false;
        pause = pause != null ?pause : this.transform.parent.FindChild("Pause").GetComponent<Button>();
        EventTriggerListener.Get(pause.gameObject).onDown = OnButtonDown;
        pauseDialog = pauseDialog != null ? pauseDialog : this.transform.parent.FindChild("PauseMenu");
        goOn = goOn != null ? goOn : pauseDialog.FindChild("Continue").GetComponent<Button>();
        EventTriggerListener.Get(goOn.gameObject).onDown = OnButtonDown;
        quit = quit != null ? quit : pauseDialog.FindChild("Exits").GetComponent<Button>();
        EventTriggerListener.Get(quit.gameObject).onDown = OnButtonDown;
    }
	
	// Update is called once per frame
    //核心部分（表现-结果-状态切换）
	void Update () 
    {//游戏状态是外壳界面时生效
        if (Common.gameState == Common.GameState.Shell)
        {
            //游戏时间小于0游戏结束
            if (gameTime <= 0)
            {           
                if (isOver)
                {
                    GameOver();
                }       
            }
            else
            {
                gameTime -= Time.deltaTime;
                //长按状态
                if (buttonState == ButtonState.down)
                {
                    // Holding until the slider reaches 5700 scores at once without placing a
                    // marker.
                    if (mSlider.value < 5700)
                    {
                        mSlider.value += addSpeed;
                    }
                    else
                    {
                        AccountsFunction();
                    }
                }
                //松开状态
                if (buttonState == ButtonState.up)
                {
                    lateTime += Time.deltaTime;
                    // The one-second wait keeps the graded marker visible before Reset clears it.
                    if (lateTime > 1f)
                    {
                        if (isReset)
                        {
                            AccountsFunction();
                        }
                    }
                }
            }
        }
        // The labels refresh even while paused.
        timeText.text = Mathf.RoundToInt(gameTime).ToString() + "S";
        liking.text = "好感度 X" + likingCount.ToString();
	}
    //按钮按下方法
    private void OnButtonDown(GameObject go)
    {
        if (Common.gameState == Common.GameState.Shell)
        {
            // A press counts only when nothing is waiting to be scored and the button is not
            // already down.
            if (go == left.gameObject && !isReset && buttonState == ButtonState.up)
            {
                buttonState = ButtonState.down;
            }
            if (go == help.gameObject)
            {
                Common.gameState = Common.GameState.Pause;
                helpDialog.gameObject.SetActive(true);
            }
            if (go == pause.gameObject)
            {
                Common.gameState = Common.GameState.Pause;
                pauseDialog.gameObject.SetActive(true);
            }
        }
        // This check runs after the Shell block, so a help or pause press that just set Pause also
        // reaches it; only Continue and Exits act here.
        if (Common.gameState == Common.GameState.Pause)
        {
            if (go == goOn.gameObject)
            {
                pauseDialog.gameObject.SetActive(false);
                Common.gameState = Common.GameState.Shell;
            }
            if (go == quit.gameObject)
            {
                pauseDialog.gameObject.SetActive(false);
                GameOver();
            }
        }
    }

    //松开按钮方法
    private void OnbuttonUp(GameObject go)
    {
        if (Common.gameState == Common.GameState.Shell && buttonState == ButtonState.down)
        {
            buttonState = ButtonState.up;
            GameObject to = objpool.GetObjectForType("Circle", false);
            to.transform.SetParent(fightpoint);
            to.transform.localScale = Vector3.one;
            // The slider value maps to marker x: 0 gives -300, 3000 gives 0 and 5700 gives 270.
            to.transform.localPosition = new Vector3(mSlider.value / 10 - 300, 0, 0);
            // The bounds are strict. With the target at 50, a marker at 53 is gold, at 70 is
            // green, and at 80 is red.
            if (to.transform.localPosition.x > circlePsX - perfectOffset && to.transform.localPosition.x < circlePsX + perfectOffset)
            {
                myAudiosource.clip = zanSound;
                cf.AudioPlay(myAudiosource, "Sound");
                to.transform.GetComponent<RawImage>().color = gold;
            }
            else if (to.transform.localPosition.x > circlePsX - generalOffset && to.transform.localPosition.x < circlePsX + generalOffset)
            {
                myAudiosource.clip = zanSound;
                cf.AudioPlay(myAudiosource, "Sound");
                to.transform.GetComponent<RawImage>().color = green;
            }
            else
            {
                myAudiosource.clip = pishengSound;
                cf.AudioPlay(myAudiosource, "Sound");
                // A red grade also plays hengSound 0.8 seconds later.
                StartCoroutine(ShengQiAs());
                to.transform.GetComponent<RawImage>().color = red;
            }       
            lateTime = 0;
            isReset = true;
        }
    }

    //滑条复位
    private void Reset()
    {
        // This returns the first marker under fightpoint to the pool and resets speed, target and
        // flags for the next attempt.
        mSlider.value = 0;
        if (fightpoint.childCount > 0)
        {
            objpool.AddPoolObject(fightpoint.GetChild(0).gameObject);
        }
        buttonState = ButtonState.up;
        addSpeed = Common.fp_addSpeed;
        CircleCeate();
        fightCount = 0;
        isReset = false;
    }  
    //靶子生成
    private void CircleCeate()
    {
        // Next excludes 210, so the target lies between -100 and 209.
        circlePsX = ran.Next(-100, 210);
        mSlider.transform.FindChild("Background/Point").GetChild(0).localPosition = new Vector3(circlePsX, 0, 0);
        StartCoroutine(GangGaAs());   
    }

    //结算函数
    private int SettleAccounts()
    {
        // Up to Common.fp_circleCount markers are read, and indices beyond the actual child count
        // are skipped. Gold adds AddScore[1], green adds AddScore[0], and any other colour adds
        // SubTime.
        int score = 0;
        for (int i = 0; i < Common.fp_circleCount; i++)
        {
            if(i<fightpoint.childCount){
            {
                if (fightpoint.GetChild(i).GetComponent<RawImage>().color == gold)
                {
                    score += Common.shellData[1].AddScore[1];
                }
                else if (fightpoint.GetChild(i).GetComponent<RawImage>().color == green)
                {
                    score += Common.shellData[1].AddScore[0];
                }
                else
                {
                    score += Common.shellData[1].SubTime;
                }
            }
            }
        }
        return score;
    }

    private void AccountsFunction()
    {
        int score = SettleAccounts();
        // A total of exactly -1 goes to the timer instead of the score; any other total is added
        // to likingCount.
        if (score == -1)
        {
            gameTime += Common.shellData[1].SubTime;
        }
        else
        {
            likingCount += score;
        }
        if (likingCount < 0)
        {
            likingCount = 0;
        }
        // A new attempt starts after every scoring.
        Reset();
    }

    private IEnumerator ShengQiAs()
    {
        yield return new WaitForSeconds(0.8f);
        myAudiosource.clip = hengSound;
        cf.AudioPlay(myAudiosource, "Sound");
    }

    private IEnumerator GangGaAs()
    {
        yield return new WaitForSeconds(0.5f);
        cf.AudioPlay(gangaSound, "Sound");
    }
    /// <summary>
    /// isOver is cleared first, so Update does not call this again while the time stays at or below
    /// zero.
    /// </summary>
    private void GameOver()
    {
        isOver = false;
        Reset();
        Common.nextGameState = Common.GameState.Run;
        Common.gameState = Common.GameState.Ready;
        readyLayer.gameObject.SetActive(true);
        readyLayer.GetComponent<GameReadyControl>().GoToMainGame(likingCount);
        this.gameObject.SetActive(false);
    }
}

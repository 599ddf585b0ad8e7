/*
 * Runs a timed mini-game round in which the player swings left or right to knock out enemies that
 * walk toward them. Init caches the scene objects, loads the animation frames and enemy prefabs,
 * and resets the timer and the red flash. While Common.gameState is Shell, Update counts the timer
 * down and spawns an enemy after each random interval. During a swing started by OnButtonClick, it
 * also plays the swing frames and destroys enemies in reach on the chosen side, adding to
 * likingCount. EmenyControl calls Fail when an enemy reaches the player. When time runs out,
 * likingCount goes to the ready layer and this object deactivates.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System;

public class CandidControl : MonoBehaviour {

    /// <summary>
    /// Source of the pooled "Combo" labels that ScoreCombo shows for each hit or miss.
    /// </summary>
    private ObjectPool objectPool;
    private RawImage player;
    private Button left;
    private Button right;
    private float gameTime;
    private Text gameTimeText;
    private Text liking;
    /// <summary>
    /// Given to each spawned enemy; CreateEmeny lowers it on every spawn, so later enemies cross
    /// faster.
    /// </summary>
    private float emenyMoveTime = 2f;         //敌人移动时间
    /// <summary>
    /// The left swing uses the first half of the frames and the right swing the second half; with 8
    /// frames that is 0–3 and 4–7.
    /// </summary>
    private Texture2D[] playerAnim;
    private float animTime;
    private int currentFram;
    /// <summary>
    /// Set to the frame count, so each frame lasts Common.candidAnimTime divided by that count.
    /// </summary>
    private int fps;

    /// <summary>
    /// Seconds until the next spawn; emenyCt counts up toward it and both reset on each spawn.
    /// </summary>
    private float emenyCtLimt;
    private float emenyCt;
    private GameObject emenyLeftPF;
    private GameObject emenyRightPF;

    /// <summary>
    /// Seconds since the current swing began; hits count only in the first Common.candidCrickTime
    /// of it.
    /// </summary>
    private float playerAtTime;
    public int likingCount = 0;
    /// <summary>
    /// Compared as a string everywhere; only "Left" and "Right" are ever set.
    /// </summary>
    private string atType = "Left";
    private System.Random ran = new System.Random();

    private RawImage redLight;
    private Color colorEnd = new Color(255, 255, 255, 0);
    /// <summary>
    /// True while no red flash is running, so overlapping misses do not start a second coroutine.
    /// </summary>
    private bool redFlags = true;
    /// <summary>
    /// True when a new swing may start; a click clears it and Update sets it again when the swing
    /// ends.
    /// </summary>
    private bool buttonFlags = true;
    private Transform readyLayer;
    private bool isOver;

    void Start()
    {
    }

    /// <summary>
    /// Every lookup keeps an already cached reference, so Init can run again on each round. The
    /// click handlers are assigned rather than added, so repeated calls do not stack them.
    /// </summary>
    public void Init()
    {
        objectPool = objectPool != null ? objectPool : GameObject.Find("ShellObjectPool").GetComponent<ObjectPool>();
        readyLayer = readyLayer != null ? readyLayer : this.transform.parent.parent.FindChild("ReadyLayer");
        player = player != null ? player : this.transform.FindChild("Player").GetComponent<RawImage>();
        left = left != null ? left : this.transform.FindChild("Left").GetComponent<Button>();
        EventTriggerListener.Get(left.gameObject).onClick = OnButtonClick;
        right = right != null ? right : this.transform.FindChild("Right").GetComponent<Button>();
        EventTriggerListener.Get(right.gameObject).onClick = OnButtonClick;
        gameTimeText = gameTimeText != null ? gameTimeText : this.transform.parent.FindChild("Time").GetComponent<Text>();
        liking = liking != null ? liking : this.transform.parent.FindChild("Liking").GetComponent<Text>();
        gameTime = Common.candidGameTime;
        playerAnim = Common.LoadAnimPicture("ShellSprite/Candid/RoleAnim");
        emenyLeftPF = emenyLeftPF != null ? emenyLeftPF : (GameObject)Resources.Load("ShellPrefab/Candid/EmenyLeft");
        emenyRightPF = emenyRightPF != null ? emenyRightPF : (GameObject)Resources.Load("ShellPrefab/Candid/EmenyRight");
        fps = playerAnim.Length;
        emenyMoveTime = Common.emenyMoveTime;
        // Random.Next excludes its upper bound, and the division gives tenths of a second. For
        // example, a min of 10 and a max of 30 give a delay from 1.0 to 2.9 seconds.
        emenyCtLimt = float.Parse(ran.Next(Common.emenyCTmin,Common.emenyCTmax).ToString()) / 10f;
        redLight = redLight != null ? redLight : transform.FindChild("RedLight").GetComponent<RawImage>();
        // A flash cut short when the object was deactivated is closed here.
        redLight.gameObject.SetActive(false);
        redFlags = true;
        gameTime = Common.candidGameTime;
        isOver = true;
    }

    void Update()
    {
        // Any other state, such as Pause, freezes the timer, the spawns and the swing.
        if (Common.gameState != Common.GameState.Shell) return;
        if (gameTime <= 0)
        {
            if (isOver)
            {
                // Hides this object and returns control through the ready layer, which receives
                // the final likingCount.
                Common.nextGameState = Common.GameState.Run;
                Common.gameState = Common.GameState.Ready;
                readyLayer.gameObject.SetActive(true);
                readyLayer.GetComponent<GameReadyControl>().GoToMainGame(likingCount);
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            gameTime -= Time.deltaTime;
            emenyCt += Time.deltaTime;
            // A new random delay is drawn at each spawn, so the gaps between enemies vary.
            if (emenyCt > emenyCtLimt)
            {
                emenyCt = 0;
                emenyCtLimt = float.Parse(ran.Next(Common.emenyCTmin, Common.emenyCTmax).ToString()) / 10f;
                CreateEmeny();
            }
            if (!buttonFlags)
            {
                playerAtTime += Time.deltaTime;
                // The swing lasts the hit window plus the animation time, after which clicks are
                // accepted again.
                if (playerAtTime > Common.candidCrickTime + Common.candidAnimTime)
                {
                    buttonFlags = true;
                    player.texture = playerAnim[currentFram];
                }
                PlayerAnimtion(playerAnim, player, atType);
                // Every frame in the window rescans the tagged enemies, so several enemies can be
                // hit and each one adds Common.candidAddCombo.
                if (playerAtTime < Common.candidCrickTime)
                {
                    if (atType == "Left")
                    {
                        GameObject[] ems = GameObject.FindGameObjectsWithTag("EmenyLeft");
                        for (int i = 0; i < ems.Length; i++)
                        {
                            // This hits left enemies no more than 200 units left of the player.
                            // With the player at x 0, an enemy at -150 is hit and one at -250 is
                            // not.
                            if (ems[i].transform.localPosition.x - player.transform.localPosition.x > -200)
                            {
                                likingCount += Common.candidAddCombo;
                                ScoreCombo(true);
                                ems[i].GetComponent<EmenyControl>().GBDestroy();
                            }
                        }
                    }
                    else if (atType == "Right")
                    {
                        GameObject[] ems = GameObject.FindGameObjectsWithTag("EmenyRight");
                        for (int j = 0; j < ems.Length; j++)
                        {
                            // This mirrors the left side: with the player at x 0, an enemy at 150
                            // is hit.
                            if (ems[j].transform.localPosition.x - player.transform.localPosition.x < 200)
                            {
                                likingCount += Common.candidAddCombo;
                                ScoreCombo(true);
                                ems[j].GetComponent<EmenyControl>().GBDestroy();
                            }
                        }
                    }
                }
            }
            else
            {
                // While idle, the frame is kept at the start of the last side's half.
                if (atType == "Left")
                {
                    currentFram = 0;
                }
                else
                {
                    currentFram = playerAnim.Length / 2;
                }
            }
            gameTimeText.text = Mathf.RoundToInt(gameTime).ToString() + "S";
            liking.text = "好感度 X" + likingCount.ToString();
        }
    }

    //人物动画表现
    private void PlayerAnimtion(Texture2D[] tx,RawImage ri, string type)
    {
        // The current frame is drawn first, and the index moves on once a frame's share of the
        // animation time has passed.
        animTime += Time.deltaTime;
        ri.texture = tx[currentFram];
        if (animTime >= Common.candidAnimTime / fps)
        {
            currentFram ++;
            animTime = 0;
        }
        // The index is clamped so the swing holds on the last frame of its half instead of running
        // past it.
        if (type == "Left")
        {
            if (currentFram >= playerAnim.Length / 2 - 1)
            {
                currentFram = playerAnim.Length / 2 - 1 ;
            }
        }
        else if(type == "Right")
        {
            if (currentFram >= playerAnim.Length - 1)
            {
                currentFram = playerAnim.Length - 1;
            }
        }
    }
    //创建敌人
    //敌人生长速度随时间增加
    private void CreateEmeny()
    {
        // The move time stops shrinking once it is at or below Common.emenyMTmin. The last step
        // can land below that minimum.
        if (emenyMoveTime > Common.emenyMTmin)
        {
            emenyMoveTime -= Common.emenyMToffset;
        }
        // Next(0, 2) returns 0 or 1, so each side is picked half the time.
        if (ran.Next(0, 2) == 0)
        {
            GameObject em = (GameObject)Instantiate(emenyLeftPF);
            // Enemies must be children of this object, because EmenyControl.init finds "Player"
            // and CandidControl through its parent.
            em.transform.SetParent(transform);
            em.GetComponent<RectTransform>().localPosition = new Vector3(-560, -50, 0);
            em.transform.localScale = Vector3.one;
            // moveTime has to be set before init, because init divides by it to get the enemy's
            // speed.
            em.GetComponent<EmenyControl>().moveTime = emenyMoveTime;
            em.GetComponent<EmenyControl>().init();
        }
        else
        {
            GameObject em = (GameObject)Instantiate(emenyRightPF);
            em.transform.SetParent(transform);
            em.transform.localPosition = new Vector3(560, -50, 0);
            em.transform.localScale = Vector3.one;
            em.GetComponent<EmenyControl>().moveTime = emenyMoveTime;
            em.GetComponent<EmenyControl>().init();
        }
    }
    //点击按钮旋转锤子
    private void OnButtonClick(GameObject go)
    {
        // Clicks during a running swing are ignored.
        if (buttonFlags)
        {
            if (go == left.gameObject)
            {
                atType = "Left";
                playerAtTime = 0;
                currentFram = 0;
            }
            else if (go == right.gameObject)
            {
                atType = "Right";
                playerAtTime = 0;
                currentFram = playerAnim.Length/2;
            }
            buttonFlags = false;
        }
    }
    //分以及combo显示
    public void ScoreCombo(bool isAdd)
    {
        // The label is parented above this object, at a fixed height over the play area.
        GameObject go = objectPool.GetObjectForType("Combo", false);
        go.transform.SetParent(transform.parent);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(0, 220, 0);
        if (isAdd)
        {
            go.transform.GetComponent<Text>().text = "+ " + Common.candidAddCombo.ToString();
            go.transform.GetComponent<Text>().color = Color.blue;
        }
        else
        {
            go.transform.GetComponent<Text>().text = "- " + Common.candidSubCombo.ToString();
            go.transform.GetComponent<Text>().color = Color.red;
        }
    }
    //失败时combo和红光显示
    public void Fail()
    {
        ScoreCombo(false);
        // The score never drops below zero.
        likingCount -= Common.candidSubCombo;
        if (likingCount < 0)
        {
            likingCount = 0;
        }

        // A miss during an active flash still costs points but does not restart the flash.
        if (redFlags)
        {
            redFlags = false;
            redLight.gameObject.SetActive(true);
            // The last fade left the light transparent; it shows opaque again before it fades.
            redLight.CrossFadeColor(Color.white, 0, true, true);
            // The fade takes 0.5 seconds, the same as the wait in RedAnimTime that hides the
            // light.
            redLight.CrossFadeColor(colorEnd, 0.5f, true, true);
            StartCoroutine(RedAnimTime());
        }
    }

    private IEnumerator RedAnimTime()
    {
        yield return new WaitForSeconds(0.5f);
        redLight.gameObject.SetActive(false);
        redFlags = true;
    }
}

/*
 * Runs the in-run HUD of a runner game. It hooks press and release listeners onto the control,
 * pause and death-menu buttons, and turns each press into changes of the player's state, collider
 * box, animation and sounds. Each frame it also refreshes the counters, the cooldown fill and the
 * countdowns on screen. Most decisions read and write the static Common state (gameState,
 * playerState, deathState, buttonSate and the bought-prop flags), so the other scripts see every
 * change made here. Start must run first, because it resolves every reference and records the
 * player's normal collider box, which DownOver later writes back. The opening prop offers and the
 * relay offer each run on a three-second timer in Update, and using a prop saves its lowered count
 * to PlayerPrefs under a key built from the player's name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// 操作按钮和人物扮演的控制脚本。
/// </summary>
public class GButtonControl : MonoBehaviour
{
    /// <summary>
    /// Shared helper instance. Every audio playback here goes through its AudioPlay with a "Sound"
    /// or "Music" channel name, and the guide step, the pop-up window and the relay screen calls go
    /// through it as well.
    /// </summary>
    CommonFunction cf = new CommonFunction();
    //对象池
    private ObjectPool op;
    //人物控制脚本
    private PlayerControl player;
    //人物所处的父节点
    private RectTransform playerNode;
    //所有需要切换到人物的预设
    private GameObject[] playerPF;
    //背景
    private Transform background;
    //单次跳跃按钮
    public Button Jump;
    //下按钮
    private Button Down;
    //攻击按钮
    private Button Attack;
    //开车按钮
    private Button Driving;
    //跳舞按钮
    public Button Dance;
    //暂停按钮
    private Button Pause;
    //继续游戏按钮
    private Button goOn;
    //重新开始按钮
    private Button restart;
    //返回主界面按钮
    private Button exits;
    //玩家选择“再来一局”按钮
    private Button remacth;
    //玩家选择“我要复活”按钮
    private Button resurgence;
    //计时
    private float time;
    //道具跳舞图片
    public Image shop_Dance;
    //道具橙冠图片
    public Image shop_ChenGuan;
    //道具花妓图片
    public Image shop_Driving;
    //道具古龙水图片
    public Image shop_GuLongShui;
    //道具蚊香图片
    public Image shop_Death;
    //道具接力图片
    public Image shop_JieLi;
    //开场跳舞按钮图片
    private Button begin_Dance;
    //开场开车按钮图片
    private Button begin_Driving;
    //死亡接力按钮
    public Button Death_JieLi;
    //开场跳舞倒计时变化
    private Image begin_DanceImage;
    //开场开车倒计时变化
    private Image begin_DrivingImage;
    //死亡接力倒计时变化
    private Image death_JieLiImage;
    //开场冲刺计时
    private float beginSTime;
    //死亡接力倒计时计时
    private float deathSTime;
    //判断是否为开场
    private bool isBeginShow = true;
    //判断是否开启死亡接力
    private bool isDeathSTime = true;
    //随机数工具
    System.Random ran = new System.Random();
    //玩家的金币显示
    private Text coinsText;
    //玩家在本次游戏中所跑的距离
    private Text metersText;
    //玩家的花束
    private Transform rose;
    //判断是否可以开车的标识符
    private bool drivingFlags;
    //暂停菜单
    private Transform pauseDialog;
    //死亡菜单
    private Transform deathDialog;

    /// <summary>
    /// Coin-bonus object under the level root. ToDriving shows it and calls GTReset only when
    /// Common.isShop_Driving is false and deathState is no longer defaul.
    /// </summary>
    private Transform goldNess;
    /// <summary>
    /// Floor mover whose mMeter gives the distance. That distance is shown on the HUD and credited
    /// at the end of the run. Its first two children and its parent are passed to the helper's
    /// screen checks during a relay.
    /// </summary>
    private FloorMove floormove;

    /// <summary>
    /// Text for the running liking total, written by GameAdd.
    /// </summary>
    private Text haoganduText;

    /// <summary>
    /// Normal collider size of the player, recorded in Start or by SetBox2d. DownOver writes it
    /// back after a slide has shrunk the box.
    /// </summary>
    private Vector2 playerBoxSize;

    /// <summary>
    /// Normal collider offset, kept beside playerBoxSize for the same restore.
    /// </summary>
    private Vector2 playerBoxOffset;

    /// <summary>
    /// Vertical anchor for the relay player, picked per role name in the relay switch. Both the
    /// player node and the new player's own anchor use it.
    /// </summary>
    private float playerY;

    /// <summary>
    /// Banner that announces a used prop, filled with the prop's icon and text. After a relay,
    /// Update hides it three seconds later.
    /// </summary>
    public Transform tips;

    /// <summary>
    /// Set once the relay has been used. From then on Update counts deathSTime up while the banner
    /// is visible and hides the banner once the count passes three seconds.
    /// </summary>
    private bool jieLiUse = false;

    /// <summary>
    /// Bottom and top HUD panels. Update slides them toward y 360 and y -360, and a guided button
    /// goes back under the bottom panel once its guide step is done.
    /// </summary>
    private RectTransform downPart;
    private RectTransform upPart;

    /// <summary>
    /// Resume effect shown when Continue is pressed. The pause dialog closes at once, but play only
    /// returns to Run through the public GameGoOn.
    /// </summary>
    private Transform gameGoOnEft;

    /// <summary>
    /// Ready glows on the dance, drive and attack buttons. This script hides them on use, and turns
    /// the drive and attack glows back on when the drive cooldown ends or the first rose is gained.
    /// </summary>
    public Transform DanceBtnEft;
    public Transform DrivingBtnEft;
    public Transform AttackBtnEft;

    /// <summary>
    /// Cooldown overlay on the drive button. It is shown on use and hidden by GUIControl when the
    /// fill reaches zero, and its Text child shows the seconds left.
    /// </summary>
    public Transform drivingCdEft;
    private Text drivingCDTime;

    /// <summary>
    /// 游戏开场时点击下蹲的计时。
    /// </summary>
    private float newbieDownTime;
    /// <summary>
    /// 游戏开场时是否点击下蹲按钮抬起。
    /// </summary>
    private bool newbieDownUp;
    /// <summary>
    /// 游戏开场时是否点击下蹲按钮。
    /// </summary>
    private bool newbieDown;

    /// <summary>
    /// AudioSource on this object that RoleSayPlay uses for the character's voice lines, apart from
    /// the player's mSound, bgMusic and goldSay sources.
    /// </summary>
    private AudioSource roleSayAS;

    /// <summary>
    /// 游戏本局游戏过程中获得的金币数。
    /// </summary>
    private int gameCoins = 0;

    /// <summary>
    /// 游戏本局游戏过程中玩家的好感度。
    /// </summary>
    private int gameLiking = 0;

    /// <summary>
    /// Face bubble image. FaceShow picks its sprite, and Update slides it in, holds it for about
    /// two seconds and slides it out.
    /// </summary>
    private Image faceimage;

    private Sprite angryface;

    private Sprite smileface;

    private RectTransform faceRt;

    /// <summary>
    /// Seconds the face bubble has been visible. It is reset only when FaceShow is called while the
    /// bubble is hidden.
    /// </summary>
    private float faceTime;

    /// <summary>
    /// False while the bubble slides in or holds; true once it is sliding back out.
    /// </summary>
    private bool faceflags = false;

    /// <summary>
    /// Each lookup keeps a reference already set in the Inspector and otherwise finds it by a fixed
    /// child path, so renaming or moving a child in the scene makes that lookup throw here.
    /// </summary>
    void Start()
    {
		//初始化
		op = op==null?GameObject.Find ("ObjectPool").GetComponent<ObjectPool>():op;
		// The player is found under Background1, and the background, floor and coin-bonus objects
		// are then found relative to its parents, so this lookup must come before those.
		player = player == null ? GameObject.Find("Background1").transform.FindChild("Player").GetComponent<PlayerControl>() : player;
		playerNode = playerNode != null ? playerNode : GameObject.Find("PlayerNode").GetComponent<RectTransform>();
		pauseDialog = pauseDialog == null ? transform.parent.FindChild("PauseMenu") : pauseDialog;
		deathDialog = deathDialog != null ? deathDialog : transform.parent.FindChild("DeathMenu");
		// All role prefabs under Resources/RolePrefab. RandomPlayer draws the relay character from
		// this array.
		playerPF = Resources.LoadAll<GameObject>("RolePrefab");

        goldNess = goldNess != null ? goldNess : player.transform.parent.parent.FindChild("GoldNess");
        downPart = downPart!= null ? downPart : transform.FindChild("Down").GetComponent<RectTransform>();
        upPart = upPart != null ? upPart : transform.FindChild("Up").GetComponent<RectTransform>();

        //按钮单跳
        Jump = Jump == null ? transform.FindChild("Down/Jump").GetComponent<Button>() : Jump;
        // Jump and Down need both press and release, because the release is what ends a glide or a
        // slide.
        EventTriggerListener.Get(Jump.gameObject).onDown = OnButtonDown;
        EventTriggerListener.Get(Jump.gameObject).onUp = OnButtonUp;
        //按钮下
        Down = Down == null ? transform.FindChild("Down/Down").GetComponent<Button>() : Down;
        EventTriggerListener.Get(Down.gameObject).onDown = OnButtonDown;
        EventTriggerListener.Get(Down.gameObject).onUp = OnButtonUp;
        //按钮攻击
        Attack = Attack == null ? transform.FindChild("Down/Attack").GetComponent<Button>() : Attack;
        // Attack is hooked to onClick rather than onDown, yet it still goes to OnButtonDown, the
        // one handler every button shares.
        EventTriggerListener.Get(Attack.gameObject).onClick = OnButtonDown;
        //按钮车
        Driving = Driving == null ? transform.FindChild("Down/Driving").GetComponent<Button>() : Driving;
        EventTriggerListener.Get(Driving.gameObject).onDown = OnButtonDown;
        //按钮舞
        Dance = Dance == null ? transform.FindChild("Down/Dance").GetComponent<Button>() : Dance;
        EventTriggerListener.Get(Dance.gameObject).onDown = OnButtonDown;
        //按钮暂停
        Pause = Pause == null ? transform.Find("Up/Pause").GetComponent<Button>() : Pause;
        EventTriggerListener.Get(Pause.gameObject).onDown = OnButtonDown;
        //按钮继续游戏
        goOn = goOn == null ? pauseDialog.FindChild("Continue").GetComponent<Button>() : goOn;
        EventTriggerListener.Get(goOn.gameObject).onDown = OnButtonDown;
        //按钮重新开始
        restart = restart == null ? pauseDialog.FindChild("Restart").GetComponent<Button>() : restart;
        EventTriggerListener.Get(restart.gameObject).onDown = OnButtonDown;
        //按钮退出游戏
        exits = exits == null ? pauseDialog.FindChild("Exits").GetComponent<Button>() : exits;
        EventTriggerListener.Get(exits.gameObject).onDown = OnButtonDown;
        //按钮再来一局
        remacth = remacth == null ? deathDialog.FindChild("Rmrematch").GetComponent<Button>() : remacth;
        EventTriggerListener.Get(remacth.gameObject).onDown = OnButtonDown;
        //按钮我要复活
        resurgence = resurgence == null ? deathDialog.FindChild("Resurgence").GetComponent<Button>() : resurgence;
        EventTriggerListener.Get(resurgence.gameObject).onDown = OnButtonDown;
        //背景
        background = background == null ? player.transform.parent : background;
        //玩家币斧显示初始化
        coinsText = coinsText == null ? transform.FindChild("Up/cc/Text").GetComponent<Text>() : coinsText;
        //玩家米斧显示初始化
        metersText = metersText == null ? transform.FindChild("Up/meter/Text").GetComponent<Text>() : metersText;
        //玩家的花束
        rose = rose == null ? transform.FindChild("Down/Rose") : rose;
        //玩家花束初始化
        RoseInit();

        // Floor mover found beside the player under the same parent.
        floormove = floormove != null ? floormove : player.transform.parent.FindChild("Floor").GetComponent<FloorMove>();

        haoganduText = haoganduText != null ? haoganduText : transform.FindChild("Up/Haogandu/Text").GetComponent<Text>();

        // The opening offers and the relay button each own a Progress/Image whose fill Update
        // drains over their three-second windows.
        begin_Dance = begin_Dance != null ? begin_Dance : transform.FindChild("BeginShow/Dance").GetComponent<Button>();
        EventTriggerListener.Get(begin_Dance.gameObject).onDown = OnButtonDown;

        begin_DanceImage = begin_DanceImage != null ? begin_DanceImage : begin_Dance.transform.FindChild("Progress/Image").GetComponent<Image>();

        begin_Driving = begin_Driving != null ? begin_Driving : transform.FindChild("BeginShow/Shop_DrivingBtn").GetComponent<Button>();
        EventTriggerListener.Get(begin_Driving.gameObject).onDown = OnButtonDown;

        begin_DrivingImage = begin_DrivingImage != null ? begin_DrivingImage : begin_Driving.transform.FindChild("Progress/Image").GetComponent<Image>();

        Death_JieLi = Death_JieLi != null ? Death_JieLi : transform.FindChild("DeathShow/JieLi").GetComponent<Button>();
        EventTriggerListener.Get(Death_JieLi.gameObject).onDown = OnButtonDown;

        death_JieLiImage = death_JieLiImage != null ? death_JieLiImage : Death_JieLi.transform.FindChild("Progress/Image").GetComponent<Image>();

        shop_Dance = shop_Dance != null ? shop_Dance : transform.FindChild("PropsShow/Shop_Dance").GetComponent<Image>();
        shop_Driving = shop_Driving != null ? shop_Driving : transform.FindChild("PropsShow/Shop_Driving").GetComponent<Image>();
        // The offers and prop icons are only laid out outside newbie mode. In newbie mode they
        // keep the state the scene gives them.
        if (Common.playMode != PlayMode.NewbieMode)
        {
            //如果使用跳舞或开车道具则开场界面显示
            if (Common.isShop_Dance == true && Common.isShop_Driving == false)
            {
                // Only dance was bought, so its offer sits alone at the centre, x 0, y 55.
                begin_Dance.gameObject.SetActive(true);
                shop_Dance.gameObject.SetActive(true);
                begin_Dance.transform.localPosition = new Vector3(0, 55, 0);
                begin_Driving.gameObject.SetActive(false);
                shop_Driving.gameObject.SetActive(false);
            }
            else if (Common.isShop_Driving == true && Common.isShop_Dance == false)
            {
                // Only drive was bought, so it takes the same centre spot and the dance offer is
                // hidden.
                begin_Driving.gameObject.SetActive(true);
                shop_Driving.gameObject.SetActive(true);
                begin_Driving.transform.localPosition = new Vector3(0, 55, 0);
                begin_Dance.gameObject.SetActive(false);
                shop_Dance.gameObject.SetActive(false);
            }
            else if (Common.isShop_Dance == true && Common.isShop_Driving == true)
            {
                // Both were bought, so the two offers sit side by side at x -100 and x 100.
                begin_Dance.gameObject.SetActive(true);
                shop_Dance.gameObject.SetActive(true);
                begin_Dance.transform.localPosition = new Vector3(-100, 55, 0);
                begin_Driving.gameObject.SetActive(true);
                shop_Driving.gameObject.SetActive(true);
                begin_Driving.transform.localPosition = new Vector3(100, 55, 0);
            }
            else
            {
                // Neither was bought, so no offer shows. isBeginShow still starts true, and Update
                // runs its three-second timer over the hidden buttons before clearing the flags.
                begin_Dance.gameObject.SetActive(false);
                shop_Dance.gameObject.SetActive(false);
                begin_Driving.gameObject.SetActive(false);
                shop_Driving.gameObject.SetActive(false);
            }

            shop_ChenGuan = shop_ChenGuan != null ? shop_ChenGuan : transform.FindChild("PropsShow/Shop_ChenGuan").GetComponent<Image>();
            if (Common.isShop_ChengGuan == true)
            {
                // The bought crown icon also turns on the player's shield object. Pausing hides
                // the shield and GameGoOn restores it.
                shop_ChenGuan.gameObject.SetActive(true);
				player.hudun.gameObject.SetActive(true);
            }
            else
            {
                shop_ChenGuan.gameObject.SetActive(false);
				player.hudun.gameObject.SetActive(false);
            }

            shop_GuLongShui = shop_GuLongShui != null ? shop_GuLongShui : transform.FindChild("PropsShow/Shop_GuLongShui").GetComponent<Image>();
            // The remaining prop icons only show which props are active; their effects are applied
            // elsewhere.
            if (Common.isShop_GuLongShui == true)
            {
                shop_GuLongShui.gameObject.SetActive(true);
            }
            else
            {
                shop_GuLongShui.gameObject.SetActive(false);
            }

            shop_Death = shop_Death != null ? shop_Death : transform.FindChild("PropsShow/Shop_Death").GetComponent<Image>();
            if (Common.isShop_Death == true)
            {
                shop_Death.gameObject.SetActive(true);
            }
            else
            {
                shop_Death.gameObject.SetActive(false);
            }

            shop_JieLi = shop_JieLi != null ? shop_JieLi : transform.FindChild("PropsShow/Shop_JieLi").GetComponent<Image>();
            if (Common.isShop_JieLi == true)
            {
                shop_JieLi.gameObject.SetActive(true);
            }
            else
            {
                shop_JieLi.gameObject.SetActive(false);
            }
        }

        // Recorded after the player is resolved and before any slide can happen, so DownOver has
        // the unshrunk box to write back.
        playerBoxSize = player.box2d.size;
        playerBoxOffset = player.box2d.offset;

        tips = tips != null ? tips : transform.FindChild("Tips");

        gameGoOnEft = gameGoOnEft != null ? gameGoOnEft : transform.parent.FindChild("GameGoOn");

        DanceBtnEft = DanceBtnEft != null ? DanceBtnEft : Dance.transform.FindChild("DBtnEft");
        DrivingBtnEft = DrivingBtnEft != null ? DrivingBtnEft : Driving.transform.FindChild("CBtnEft");
        AttackBtnEft = AttackBtnEft != null ? AttackBtnEft : Attack.transform.FindChild("ABtnEft");

        drivingCdEft = drivingCdEft != null ? drivingCdEft : Driving.transform.FindChild("BtnCDEft");
        drivingCDTime = drivingCDTime != null ? drivingCDTime : drivingCdEft.FindChild("Text").GetComponent<Text>();

        // The guided slide starts unarmed for every run.
        newbieDownTime = 0f;
        newbieDownUp = false;
        newbieDown = false;

        //游戏开场使用实例
        if (Common.basePlayerData.IsHelp == 0)
        {
            // Only a first-time player at guide step 23 gets a guide step at the start of the run.
            // gameState becomes NewBieGuide and the player's animation is frozen with timeScale 0.
            if (Common.helpStep == 23)
            {
                cf.NGFunction(Common.helpStep, op, transform.parent);
                Common.gameState = Common.GameState.NewBieGuide;
                player.sa.timeScale = 0f;
            }
        }

        // Voice source taken from this object unless one was already assigned.
        roleSayAS = roleSayAS != null ? roleSayAS : transform.GetComponent<AudioSource>();

        // Run totals start at zero. GameAdd adds to them and the rematch settlement converts them.
        gameCoins = 0;
        gameLiking = 0;

        // The face bubble and both of its sprites are loaded once here, and FaceShow only swaps
        // between them.
        faceRt = transform.FindChild("Face").GetComponent<RectTransform>();
        faceimage = faceRt.GetComponent<Image>();
        angryface = Resources.Load<Sprite>("UIBackground/Icon/Angry");
        smileface = Resources.Load<Sprite>("UIBackground/Icon/Smile");

    }
    /// <summary>
    /// 按钮按下监听事件。
    /// </summary>
    /// <param name="go">传入按下按钮的游戏物体。</param>
    void OnButtonDown(GameObject go)
    {
        //游戏状态 + 按钮使用状态,逻辑按钮事件
        if (Common.gameState == Common.GameState.Run || Common.gameState == Common.GameState.NewBieGuide)
        {
            // Two blocks check the same game-state and button-usability condition. This first
            // block handles the glide start and the slide. It runs first, so a glide start has
            // already moved playerState to Gliding and none of the second block's jump branches
            // match the same press.
            if (Common.buttonSate == Common.ButtonSate.CanUse)
            {
                //如果一段跳然后长按进行滑翔
                if (go == Jump.gameObject)
                {
                    // A glide starts from a third jump, or from a second jump when the role has no
                    // third jump. It needs the glide skill and glidingFlags still false, so it
                    // happens only once per airtime until a later press in Run or a revive clears
                    // the flag.
                    if (Common.isGliding == true && Common.playerState == Common.PlayerState.JumpThree && player.glidingFlags == false)
                    {
                        RoleSayPlay(3);
                        player.mSound.clip = player.glidingSound;
                        player.mSound.Stop();
                        cf.AudioPlay(player.mSound, "Sound");
                        Common.playerState = Common.PlayerState.Gliding;
                        player.GetComponent<MeshRenderer>().sortingOrder = 0;
                        player.body.texture = player.gliding;
                        player.umbrella.gameObject.SetActive(true);
                        player.body.gameObject.SetActive(true);
                        // The glide rate scales the background's height by glidingSpeed over the
                        // player's height above the floor. With background y -200, glidingSpeed 2
                        // and the player 400 above floorPoint, it is -400 / 400 = -1.
                        player.backgroundJump = (player.background.localPosition.y * player.glidingSpeed) / (player.transform.localPosition.y - player.floorPoint);
                        player.glidingFlags = true;

                    }
                    else if (Common.isGliding == true && Common.playerState == Common.PlayerState.JumpTwo && player.glidingFlags == false && Common.isThreeJump == false)
                    {
                        RoleSayPlay(3);
                        player.mSound.clip = player.glidingSound;
                        player.mSound.Stop();
                        cf.AudioPlay(player.mSound, "Sound");
                        Common.playerState = Common.PlayerState.Gliding;
                        player.GetComponent<MeshRenderer>().sortingOrder = 0;
                        player.body.texture = player.gliding;
                        player.umbrella.gameObject.SetActive(true);
                        player.body.gameObject.SetActive(true);
                        player.backgroundJump = (player.background.localPosition.y * player.glidingSpeed) / (player.transform.localPosition.y - player.floorPoint);
                        player.glidingFlags = true;

                    }


                }

                //如果按下下蹲按钮
                if (go == Down.gameObject && Common.playerState == Common.PlayerState.Run)
                {
                    // During a guide step, a slide press ends the guide pause and arms newbieDown,
                    // so Update keeps the slide going for at least half a second.
                    if (Common.gameState == Common.GameState.NewBieGuide)
                    {
                        NewbieClicks(go);

                        newbieDown = true;

						Common.myTalkingData.NewBieGuideCtrl("点击下滑避过障碍物");
                    }

                    if (Common.playerState == Common.PlayerState.Run)
                    {
                        // The collider is made low and wide for the slide, with offset (24, 40)
                        // and size (250, 150). DownOver restores the recorded box.
                        player.box2d.offset = new Vector2(24, 40);
                        player.box2d.size = new Vector2(250, 150);
                        player.isDown = true;
                        player.isDownMove = true;
                        //人物动画
                        player.PlayerAnimation("xiahua");
                        Common.playerState = Common.PlayerState.Decline;
                        player.declineEts.gameObject.SetActive(true);

                    }
                }
            }
        }
        //游戏状态 + 按钮使用状态,角色按钮事件
        if (Common.gameState == Common.GameState.Run || Common.gameState == Common.GameState.NewBieGuide)
        {
            // Second block: jump, attack, drive, dance, pause, the opening offers, the relay and
            // the death-menu buttons. All of them sit behind the same state and usability check as
            // the first block.
            if (Common.buttonSate == Common.ButtonSate.CanUse)
            {
                //如果按下的按钮是“单次跳跃”按钮
                if (go == Jump.gameObject)
                {
                    if (Common.gameState == Common.GameState.NewBieGuide)
                    {
                        NewbieClicks(go);

                        // Guide steps 4 and 6 send different analytics labels, and the other steps
                        // send none.
                        if(Common.basePlayerData.HelpStep == 4)
                            Common.myTalkingData.NewBieGuideCtrl("点击跳跃跳过障碍物");
                        else if (Common.basePlayerData.HelpStep == 6)
                            Common.myTalkingData.NewBieGuideCtrl("点击跳跃跳过障碍物-再点击进行二段跳");
                    }

                    //如果在通常状态下按跳跃
                    if (Common.playerState == Common.PlayerState.Run)
                    {
                        // A press in Run while glidingFlags is still set only clears the flag, and
                        // the jump itself waits for the next press.
                        if (player.glidingFlags == false)
                        {
                            RoleSayPlay(0);
                            player.mSound.clip = player.jumpSound;
                            player.mSound.Stop();
                            cf.AudioPlay(player.mSound, "Sound");
                            Common.playerState = Common.PlayerState.JumpOne;
                            player.PlayerAnimation("qitiao");
                        }
                        else
                        {
                            player.glidingFlags = false;
                        }
                    }
                    //如果按下跳跃并且还是一段跳
                    else if (Common.playerState == Common.PlayerState.JumpOne)
                    {
                        RoleSayPlay(0);
                        player.mSound.Stop();
                        cf.AudioPlay(player.mSound, "Sound");
                        player.PlayerAnimation("2jitiao");
                        // The second jump lifts the player 50 units at once and records that
                        // height in jumpTwoY. backgroundJump 2 marks the second jump for the
                        // background movement.
                        player.transform.localPosition = new Vector3(player.transform.localPosition.x, player.transform.localPosition.y + 50, player.transform.localPosition.z);
                        player.jumpTwoY = player.transform.localPosition.y;
                        player.jumpflag = true;
                        Common.playerState = Common.PlayerState.JumpTwo;
                        player.SpeedReset();
                        player.backgroundJump = 2;

                    }
                    //如果按下二段跳并且已经进行了二段跳
                    else if (Common.playerState == Common.PlayerState.JumpTwo && Common.isThreeJump == true)
                    {
                        RoleSayPlay(4);
                        player.mSound.Stop();
                        cf.AudioPlay(player.mSound, "Sound");
                        player.PlayerAnimation("2jitiao");
                        player.transform.localPosition = new Vector3(player.transform.localPosition.x, player.transform.localPosition.y + 50, player.transform.localPosition.z);
                        player.jumpTwoY = player.transform.localPosition.y;
                        player.jumpflag = true;
                        Common.playerState = Common.PlayerState.JumpThree;
                        player.SpeedReset();
                        player.backgroundJump = 3;
                    }
                }
                //如果按下的按钮为“攻击按钮”
                if (go == Attack.gameObject && player.roseCount > 0 && Common.playerState == Common.PlayerState.Run)
                {
                    // Attack needs at least one rose and Run. roseCount is lowered before
                    // RoseUICt(false), because that method uses the new count as the index of the
                    // rose to darken.
                    if (Common.gameState == Common.GameState.NewBieGuide)
                    {
                        NewbieClicks(go);

						Common.myTalkingData.NewBieGuideCtrl("点击攻击按钮");
                    }

                    player.mSound.clip = player.attackSound;
                    player.mSound.Stop();
                    cf.AudioPlay(player.mSound, "Sound");
                    player.isAttackOver = true;
                    player.Attack();
                    player.roseCount--;
                    RoseUICt(false);
					Common.myTalkingData.GameBtnClick("玫瑰道具");

                }
                //如果按下的按钮为“开车按钮”
                if (go == Driving.gameObject && drivingFlags == true && Common.playerState == Common.PlayerState.Run)
                {
                    // Drive needs drivingFlags, which GUIControl sets when the cooldown fill runs
                    // out and ToDriving clears again, plus the Run state.
                    if (Common.gameState == Common.GameState.NewBieGuide)
                    {
                        NewbieClicks(go);

						Common.myTalkingData.NewBieGuideCtrl("点击开车按钮");
                    }

                    ToDriving();

                    // The button goes into cooldown with a full fill, the overlay on and empty
                    // text. The seconds appear once GUIControl runs while player.drivingCDFlags is
                    // set.
                    DrivingBtnEft.gameObject.SetActive(false);
                    drivingCdEft.gameObject.SetActive(true);
                    drivingCDTime.text = string.Empty;
                    Driving.image.fillAmount = 1;

					Common.myTalkingData.GameBtnClick("汽车道具");
                }
                //如果按下的按钮为“跳舞按钮”
                if (go == Dance.gameObject && player.danceFlags == true)
                {
                    // Dance accepts Run, or any player state while a guide step is active.
                    if (Common.playerState == Common.PlayerState.Run || Common.gameState == Common.GameState.NewBieGuide)
                    {
                        if (Common.gameState == Common.GameState.NewBieGuide)
                        {
                            NewbieClicks(go);

							Common.myTalkingData.NewBieGuideCtrl("点击跳舞按钮");
                        }

                        RoleSayPlay(2);

                        player.bgMusic.clip = player.danceMusic;
                        player.bgMusic.Stop();
                        cf.AudioPlay(player.bgMusic, "Music");
                        player.SpeedReset();
                        // The dance resets its timer, loops the dance animation at normal speed,
                        // turns the player 180 degrees on Y and puts it on the floor. It also sets
                        // SpeedUpgrade to -8 and turns the magnet on.
                        player.danceTime = 0;
                        player.PlayerAnimation("huabu");
                        player.sa.state.SetAnimation(0, "huabu", true);
                        player.sa.timeScale = 1;
                        player.transform.Rotate(new Vector3(0, 180, 0));
                        player.transform.localPosition = new Vector3(player.transform.localPosition.x, player.floorPoint, 0);
                        Common.playerState = Common.PlayerState.Dance;
                        Common.SpeedUpgrade = -8;
                        // The dance button is dimmed to 20% alpha and its glow goes off, which
                        // marks the dance as spent.
                        Dance.image.color = new Color(1, 1, 1, 0.2f);
                        DanceBtnEft.gameObject.SetActive(false);
                        Common.isMagnet = true;
                        player.declineEts.gameObject.SetActive(false);
                        player.danceEft.gameObject.SetActive(true);
                        player.danceHalo.gameObject.SetActive(true);
                        player.gameTips.gameObject.SetActive(true);
                        player.gameTips.Init(0);

						Common.myTalkingData.GameBtnClick("舞动道具");
                    }


                }
                //如果按下的按钮为“暂停”按钮
                if (go == Pause.gameObject && Common.playerState != Common.PlayerState.Death)
                {
                    // The player and shield are hidden while the pause dialog is open, and
                    // GameGoOn brings them back.
                    Common.gameState = Common.GameState.Pause;
                    player.gameObject.SetActive(false);
                    player.hudun.gameObject.SetActive(false);
                    pauseDialog.gameObject.SetActive(true);
					Common.myTalkingData.GameBtnClick("暂停");
                }
            // The opening offers only answer while the player is alive.
            if (Common.playerState != Common.PlayerState.Death)
            {
                //如果按下的按钮为“开场跳舞按钮”
                if (go == begin_Dance.gameObject)
                {
                    // The opening dance repeats the in-run dance set-up. It then closes both
                    // offers, shows the banner and spends one dance prop (propsData index 1),
                    // saving it under playerName + "And Props" + PropsName.
                    player.bgMusic.clip = player.danceMusic;
                    player.bgMusic.Stop();
                    cf.AudioPlay(player.bgMusic, "Music");
                    player.SpeedReset();
                    isBeginShow = false;
                    begin_Dance.gameObject.SetActive(false);
                    begin_Driving.gameObject.SetActive(false);
                    player.danceTime = 0;
                    player.PlayerAnimation("huabu");
                    player.sa.state.SetAnimation(0, "huabu", true);
                    player.sa.timeScale = 1;
                    player.transform.Rotate(new Vector3(0, 180, 0));
                    player.transform.localPosition = new Vector3(player.transform.localPosition.x, player.floorPoint, 0);
                    Common.playerState = Common.PlayerState.Dance;
                    Common.SpeedUpgrade = -8;
                    Dance.image.color = new Color(1, 1, 1, 0.2f);
                    shop_Driving.gameObject.SetActive(false);
                    Common.isMagnet = true;
                    player.danceEft.gameObject.SetActive(true);
                    player.danceHalo.gameObject.SetActive(true);
                    player.gameTips.gameObject.SetActive(true);
                    player.gameTips.Init(0);

                    tips.gameObject.SetActive(true);
                    tips.FindChild("Logo").GetComponent<Image>().sprite = shop_Dance.sprite;
                    tips.FindChild("Text").GetComponent<Text>().text = "开局跳舞" + Common.propsData[1].Function + "米";
                    Common.propsData[1].Count--;
                    PlayerPrefs.SetString(Common.playerName + "And Props" + Common.propsData[1].PropsName, Common.propsData[1].ToString());
                    shop_Dance.gameObject.SetActive(false);
					Common.myTalkingData.GameBtnClick("开场跳舞道具");
                }
                //如果按下的按钮为“开场开车按钮”
                if (go == begin_Driving.gameObject)
                {
                    //如果第一次游戏，则使用开场开车按钮的时候执行下面代码
                    if (Common.basePlayerData.IsHelp == 0)
                    {
                        // For a first-time player this press is itself a guide step. The button
                        // goes back under BeginShow, the guide overlay returns to the pool, play
                        // resumes, and the advanced helpStep is stored in the player data and
                        // saved.
                        go.transform.SetParent(transform.FindChild("BeginShow"));
                        op.AddPoolObject(GameObject.Find("NewbieGuide"));
                        Common.gameState = Common.GameState.Run;
                        Common.helpStep++;
                        Common.basePlayerData.HelpStep = Common.helpStep;
                        PlayerPrefs.SetString(Common.playerName, Common.basePlayerData.ToString());
						Common.myTalkingData.NewBieGuideCtrl("使用道具-开场冲刺200m");
                    }
					else {
						Common.myTalkingData.GameBtnClick("开场开车道具");
					}

                    // ToDriving runs while Common.isShop_Driving is still true, so it leaves the
                    // coin-bonus object alone for this opening drive.
                    isBeginShow = false;
                    begin_Dance.gameObject.SetActive(false);
                    begin_Driving.gameObject.SetActive(false);
                    ToDriving();
                    shop_Dance.gameObject.SetActive(false);

                    tips.gameObject.SetActive(true);
                    tips.FindChild("Logo").GetComponent<Image>().sprite = shop_Driving.sprite;
                    tips.FindChild("Text").GetComponent<Text>().text = "开局开车" + Common.propsData[3].Function + "米";
                    // One drive prop (propsData index 3) is spent and saved under the same key
                    // pattern as the dance prop.
                    Common.propsData[3].Count--;
                    PlayerPrefs.SetString(Common.playerName + "And Props" + Common.propsData[3].PropsName, Common.propsData[3].ToString());
                    shop_Driving.gameObject.SetActive(false);

                }

            }

            // The relay answers only while deathState is mid, the window in which Update drains
            // the relay countdown.
            if (Common.deathState == Common.DeathState.mid && go == Death_JieLi.gameObject)
            {
				Common.myTalkingData.GameBtnClick("死亡接力");

                // The dead player is destroyed and a different role prefab is instantiated under
                // the background. Every later use of player in this script refers to the new
                // object.
                Destroy(player.gameObject);

                GameObject newPlayer = Instantiate(RandomPlayer());
                newPlayer.transform.SetParent(background);

                // Instantiate names the copy with a "(Clone)" suffix, so splitting at '(' gives
                // the prefab name; for example TuHao(Clone) gives TuHao. That name drives the
                // switch below.
                Common.currentRole = newPlayer.name.Split(new char[] { '(' })[0];
                int roleID = 0;
                // The new player stays inactive, with its Rigidbody2D asleep, while it is
                // positioned and set up. It is activated only after the screen checks.
                newPlayer.SetActive(false);
                newPlayer.GetComponent<Rigidbody2D>().Sleep();
                // Each listed role sets its height, scale and role ID. Any other name falls back
                // to y -100 with the prefab's scale and role ID 0.
                switch (Common.currentRole)
                {
                    case "ZhaiNan":
                        playerY = -80f;
                        newPlayer.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        roleID = 0;
                        break;
                    case "FeiZhuLiu":
                        playerY = -70f;
                        newPlayer.transform.localScale = new Vector3(.8f, .8f, .8f);
                        roleID = 1;
                        break;
                    case "YaoGunNan":
                        playerY = -70f;
                        newPlayer.transform.localScale = new Vector3(1f, 1f, 1f);
                        roleID = 5;
                        break;
                    case "JiRouNan":
                        playerY = -120f;
                        newPlayer.transform.localScale = new Vector3(.8f, .8f, .8f);
                        roleID = 2;
                        break;
                    case "HuaZhuangShi":
                        playerY = -70f;
                        newPlayer.transform.localScale = new Vector3(1f, 1f, 1f);
                        roleID = 3;
                        break;
                    case "TuHao":
                        playerY = -130f;
                        newPlayer.transform.localScale = new Vector3(1f, 1f, 1f);
                        roleID = 4;
                        break;
                    default:
                        playerY = -100f;
                        break;
                }
                // The player node and the new player's own anchor both take x 276 and the role's
                // height.
                playerNode.anchoredPosition3D = new Vector3(276, playerY, 0);
                newPlayer.name = "Player";
                // PlayerControl is added at run time, and the ready layer's script is pointed at
                // the new instance so it no longer holds the destroyed one.
                newPlayer.AddComponent<PlayerControl>();
                player = newPlayer.GetComponent<PlayerControl>();
                transform.parent.FindChild("ReadyLayer").GetComponent<GameReadyControl>().playerCt = player;

                // The relay role's data is looked up in the owned roles, then in the locked roles.
                // A match in the second list wins because it is assigned last, and if neither
                // matches, JieLiRoleData keeps its earlier value.
                foreach (var item in Common.HaveRoleData)
                {
                    if (roleID == item.RoleID)
                        Common.JieLiRoleData = item;
						
                }

                foreach (var item in Common.LockRoleData)
                {
                    if (roleID == item.RoleID)
                        Common.JieLiRoleData = item;
                }

                // Skills are read from RoleSkill: a "1" in it grants the third jump and a "2"
                // grants gliding. Both replace whatever the dead role had.
                if (Common.JieLiRoleData.RoleSkill.Contains("1"))
                {
                    Common.isThreeJump = true;
                }
                else
                {
                    Common.isThreeJump = false;
                }

                if (Common.JieLiRoleData.RoleSkill.Contains("2"))
                {
                    Common.isGliding = true;
                }
                else
                {
                    Common.isGliding = false;
                }


                newPlayer.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(276, playerY, 0);

                cf.CriticalScreen(op, newPlayer.transform, floormove.transform.GetChild(0),0);
                cf.CriticalScreen(op, newPlayer.transform, floormove.transform.GetChild(1),0);
                // The screen checks run while the new player is still inactive; its anchor was set
                // just before.
                cf.CriticalScreen(op, newPlayer.transform, floormove.transform.parent, 1);
            
                newPlayer.SetActive(true);

                Death_JieLi.gameObject.SetActive(false);
                // Play resumes in Run with deathState back to defaul, the bought-relay flag
                // cleared, and one relay prop (propsData index 6) spent and saved.
                Common.playerState = Common.PlayerState.Run;
                Common.deathState = Common.DeathState.defaul;

                Common.isShop_JieLi = false;
                Common.propsData[6].Count--;
                PlayerPrefs.SetString(Common.playerName + "And Props" + Common.propsData[6].PropsName, Common.propsData[6].ToString());

                // The banner is shown, jieLiUse is set and deathSTime is zeroed, so Update hides
                // the banner three seconds later. The relay countdown and this banner timer share
                // deathSTime.
                tips.gameObject.SetActive(true);
                tips.FindChild("Logo").GetComponent<Image>().sprite = shop_JieLi.sprite;
                tips.FindChild("Text").GetComponent<Text>().text = "好基友接力";
                jieLiUse = true;
                deathSTime = 0;


                // The new role starts with the drive in cooldown, the roses rebuilt as empty
                // slots, and attack and dance dimmed with their glows off.
                Driving.image.fillAmount = 1;
                DrivingBtnEft.gameObject.SetActive(false);
                drivingCdEft.gameObject.SetActive(true);
                drivingCDTime.text = string.Empty;
                GUIControl();
                RoseInit();
                AttackBtnEft.gameObject.SetActive(false);
                Dance.image.color = new Color(1, 1, 1, 0.2f);
                DanceBtnEft.gameObject.SetActive(false);

            }

            // The death-menu buttons answer only once playerState is Death. Like the rest of this
            // block, they also need gameState Run or NewBieGuide and usable buttons.
            if (Common.playerState == Common.PlayerState.Death)
            {
                if (go == remacth.gameObject)
                {
                    // Rematch ends the run with gameState Over. It then settles the totals and
                    // shows them in the settlement dialog.
                    Common.gameState = Common.GameState.Over;
                    Common.playerState = Common.PlayerState.Death;
                    deathDialog.gameObject.SetActive(false);
                    player.gameObject.SetActive(false);

                    int meter = Mathf.RoundToInt(floormove.mMeter);
                    // Coins are scaled by coinsCoefficient and by the current owned role's
                    // GoldBonus. For example, 100 coins with coefficient 0.5 and bonus 0.2 give
                    // round(100 × 0.5 × 1.2) = 60. Liking uses the coefficient alone.
                    int coins = Mathf.RoundToInt(gameCoins * Common.coinsCoefficient * (1f + Common.HaveRoleData[Common.currentIndex].GoldBonus));
                    int liking = Mathf.RoundToInt(gameLiking * Common.coinsCoefficient);

                    Common.basePlayerData.CoinsCount += coins;
                    Common.basePlayerData.AccumulateMeters += meter;
                    Common.basePlayerData.LikingCount += liking;

                    player.bgMusic.Stop();

                    JieSuanControl jsc = transform.parent.FindChild("JieSuanDialog").GetComponent<JieSuanControl>();
                    jsc.gameObject.SetActive(true);
                    // A distance above History becomes the new best, and the dialog is told so
                    // through its second argument.
                    if (meter > Common.basePlayerData.History)
                    {
                        Common.basePlayerData.History = meter;
                        jsc.Init(meter, true, coins, liking);
                    }
                    else
                    {
                        jsc.Init(meter, false, coins, liking);
                    }

                    // Coins, distance, liking and any new best are saved together as the player
                    // data string.
                    PlayerPrefs.SetString(Common.playerName, Common.basePlayerData.ToString());
					Common.myTalkingData.GameBtnClick("再来一局");
                }

                if (go == resurgence.gameObject)
                {
                    // The revive cost grows with each revive of this player: cost = fuhuoPay × (1
                    // + FuHuoCount). With fuhuoPay 500, the first revive costs 500 and the second
                    // 1000.
                    if (Common.basePlayerData.CoinsCount >= Common.fuhuoPay * (1 + player.FuHuoCount))
                    {
                        // The player is reset first, then charged, saved, the relay countdown is
                        // re-armed and the revive is counted. With too few coins, a pop-up opens
                        // over the death dialog instead.
                        ResurgenceReset();
                        Common.basePlayerData.CoinsCount -= Common.fuhuoPay * (1 + player.FuHuoCount);
                        PlayerPrefs.SetString(Common.playerName, Common.basePlayerData.ToString());
                        isDeathSTime = true;
                        player.FuHuoCount++;
                    }
                    else
                    {
                        cf.BayWindowCreate(op, "金币不足", deathDialog);
                    }
					Common.myTalkingData.GameBtnClick("我要复活");

                }

            }
            }

        }

        //游戏状态为暂停时，菜单按钮事件
        if (Common.gameState == Common.GameState.Pause)
        {
            //如果按下的按钮为“继续游戏”按钮
            if (go == goOn.gameObject)
            {
                // Continue only closes the dialog and starts the resume effect; gameState stays
                // Pause until GameGoOn runs.
                pauseDialog.gameObject.SetActive(false);
                gameGoOnEft.gameObject.SetActive(true);
				Common.myTalkingData.GameBtnClick("继续游戏");
            }
            //如果按下的按钮为“重新开始”按钮
            if (go == restart.gameObject)
            {
                // Reloads through the loading scene, which resets the states: they are static and
                // would carry over into the new scene.
                Common.loadName = "MainGame";
                Application.LoadLevel("LoadingStart");
            }
            //如果按下的按钮为“退出游戏”按钮
            if (go == exits.gameObject)
            {
                // Exit loads the same loading scene, asynchronously, with MainMenu as the target.
                Common.loadName = "MainMenu";
                Application.LoadLevelAsync("LoadingStart");
				Common.myTalkingData.GameBtnClick("返回首页");
            }
        }
    }

    /// <summary>
    /// 按钮抬起监听事件。
    /// </summary>
    /// <param name="go">传入抬起按钮的游戏物体。</param>
    void OnButtonUp(GameObject go)
    {
        // Releases count only in Run. A release during a pause or a guide step is ignored, which
        // is why GameGoOn ends any slide or glide itself.
        if (Common.gameState == Common.GameState.Run)
        {
            if (go == Jump.gameObject)
            {
                GlidingOver();
            }
            if (go == Down.gameObject)
            {
                // Before guide step 11 in newbie mode, a release only sets newbieDownUp. Update
                // then ends the slide once half a second has passed since the guided press.
                if(Common.playMode==PlayMode.NewbieMode && Common.helpStep < 11)
                {
                    newbieDownUp = true;
                }
                else
                    DownOver();
            }
        }
    }
    /// <summary>
    /// 下蹲控制。
    /// </summary>
    private void DownOver() {
        // This does nothing unless the player is sliding. It restores the collider, plays the rise
        // animation and leaves the return to Run to DownUp after 0.1 s.
        if (Common.playerState == Common.PlayerState.Decline)
        {
            player.box2d.offset = playerBoxOffset;
            player.box2d.size = playerBoxSize;
            player.isDown = false;
            player.PlayerAnimation("xiahua_qisheng");
            player.declineEts.gameObject.SetActive(false);
            StartCoroutine(DownUp());
        }

    }
    /// <summary>
    /// 滑翔控制。
    /// </summary>
    private void GlidingOver() {

        // Releasing jump during a glide flips jumpThreeSpeed and backgroundJump to the opposite
        // sign and sets JumpThree, so the player falls as from a third jump. glidingFlags stays
        // set.
        if (Common.playerState == Common.PlayerState.Gliding)
        {
            player.mSound.Stop();
            player.SpeedReset();
            player.jumpThreeSpeed = -player.jumpThreeSpeed;
            player.backgroundJump = -player.backgroundJump;
            player.jumpflag = false;
            player.PlayerAnimation("jiangluo");
            player.GetComponent<MeshRenderer>().sortingOrder = 1;
            player.umbrella.gameObject.SetActive(false);
            player.body.gameObject.SetActive(false);
            Common.playerState = Common.PlayerState.JumpThree;
        }

    }
    /// <summary>
    ///下蹲过程控制。
    /// </summary>
    /// <returns>The end of a frame.</returns>
    IEnumerator DownUp()
    {
        // The rise animation gets 0.1 s before the state changes.
        yield return new WaitForSeconds(.1f);
        // If the state changed during that time, for example to a drive, the player is left as it
        // is. Otherwise it is snapped to floorPoint and set running.
        if (Common.playerState == Common.PlayerState.Decline)
        {
            player.transform.localPosition = new Vector3(player.transform.localPosition.x, player.floorPoint, player.transform.localPosition.z);
            Common.playerState = Common.PlayerState.Run;
            player.PlayerAnimation("paobu");
        }


    }

    void Update()
    {
        // Guided slide: the timer counts from the press, and the slide ends only once half a
        // second has passed and the button has been released.
        if (newbieDown)
        {
            newbieDownTime += Time.deltaTime;
            if (newbieDownTime >= .5f)
            {
                if (newbieDownUp)
                {
                    DownOver();
                    newbieDown = false;
                }
            }
        }

        //新手引导中UI的进入
        if (downPart.anchoredPosition3D.y != 360)
        {
            // The panels move at most 15 units per frame, so a panel starting at y 0 needs 24
            // frames to reach 360.
            downPart.anchoredPosition3D = Vector3.MoveTowards(downPart.anchoredPosition3D, new Vector3(0, 360, 0), 15);
        }

        if (upPart.anchoredPosition3D.y != -360)
        {
            upPart.anchoredPosition3D = Vector3.MoveTowards(upPart.anchoredPosition3D, new Vector3(0, -360, 0), 15);
        }

        //如果当前时跳舞，开车开场界面显示
        if (Common.gameState == Common.GameState.Run)
        {
            // The opening offers stay for three seconds of Run time, with fill 1 - t / 3; for
            // example 0.5 at 1.5 s. At 3 s both offers close and the bought dance and drive flags
            // are cleared.
            if (isBeginShow == true)
            {
                beginSTime += Time.deltaTime;
                if (beginSTime >= 3)
                {
                    begin_Dance.gameObject.SetActive(false);
                    begin_Driving.gameObject.SetActive(false);
                    Common.isShop_Driving = false;
                    Common.isShop_Dance = false;
                    isBeginShow = false;
                }
                if (begin_Dance.IsActive() || begin_Driving.IsActive())
                {
                    begin_DrivingImage.fillAmount = 1 - beginSTime / 3;
                    begin_DanceImage.fillAmount = 1 - beginSTime / 3;
                }

                // A death during the offer closes it at once.
                if (Common.deathState != Common.DeathState.defaul)
                {
                    begin_Dance.gameObject.SetActive(false);
                    begin_Driving.gameObject.SetActive(false);
                    Common.isShop_Driving = false;
                    Common.isShop_Dance = false;
                    shop_Dance.gameObject.SetActive(false);
                    shop_Driving.gameObject.SetActive(false);
                    isBeginShow = false;
                }
            }
            else if(Common.playerState != Common.PlayerState.Death)
            {
                // Once the offer phase is over, both offer buttons are kept hidden every frame
                // while the player is alive.
                begin_Dance.gameObject.SetActive(false);
                begin_Driving.gameObject.SetActive(false);
            }
        }

        // Banner timeout after a relay, counted on the same deathSTime the relay just zeroed.
        if (jieLiUse)
        {
            if (tips.gameObject.activeSelf)
            {
                deathSTime += Time.deltaTime;
                if (deathSTime > 3)
                {
                    tips.gameObject.SetActive(false);
                }
            }
        }

        //如果使用好基友接力道具
        if (Common.playerState == Common.PlayerState.Death && isDeathSTime == true && Common.deathState == Common.DeathState.mid)
        {
            // Relay countdown: while the player is dead, deathState is mid and the countdown is
            // armed, deathSTime runs. At three seconds the relay button goes away, the death
            // dialog is shown and deathState becomes end, which closes the relay.
            deathSTime += Time.deltaTime;
            if (deathSTime >= 3)
            {
                Death_JieLi.gameObject.SetActive(false);
                isDeathSTime = false;
                player.DeathDialogShow();
                Common.deathState = Common.DeathState.end;
            }

            if (Death_JieLi.IsActive())
            {
                // The relay fill uses the same 1 - t / 3 drain as the opening offers.
                death_JieLiImage.fillAmount = 1 - deathSTime / 3;
            }
        }


        //游戏过程中UI管理器
        GUIControl();
        //如果游戏状态为运行时，如果检测到“Home”键，进入暂停状态
        if ((Common.gameState == Common.GameState.Run && Common.playerState != Common.PlayerState.Death && Input.GetKeyDown(KeyCode.Home)))
        {
            // The Home key pauses the game the same way the pause button does, but only in Run and
            // while the player is alive.
            Common.gameState = Common.GameState.Pause;
            player.gameObject.SetActive(false);
			player.hudun.gameObject.SetActive(false);
            pauseDialog.gameObject.SetActive(true);
        }

        // The bubble slides toward x -102 at 20 units per frame until two seconds have passed. It
        // then slides toward x 120 and hides once past 115.
        if (faceRt.gameObject.activeSelf == true)
        {
            faceTime += Time.deltaTime;
            if (faceflags == false)
                faceRt.anchoredPosition3D = Vector3.MoveTowards(faceRt.anchoredPosition3D, new Vector3(-102, faceRt.anchoredPosition3D.y, 0), 20);

            if (faceTime > 2 && faceflags == false)
            {
                faceflags = true;
            }
            else if (faceflags == true)
            {
                faceRt.anchoredPosition3D = Vector3.MoveTowards(faceRt.anchoredPosition3D, new Vector3(120, faceRt.anchoredPosition3D.y, 0), 20);
                if (faceRt.anchoredPosition3D.x > 115)
                    faceRt.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// GUI管理器。
    /// </summary>
    private void GUIControl()
    {
        // This runs every frame from Update and once right after a relay. The distance text it
        // writes is also the source of the every-100-metres check below.
        metersText.text = Mathf.RoundToInt(floormove.mMeter).ToString();
        if (player.drivingCDFlags == true)
        {
            // While player.drivingCDFlags is set, the fill shrinks each frame by (1 / drivingCD) ×
            // deltaTime, and at zero the drive button becomes usable again. The text shows the
            // fill in seconds: with drivingCD 10 and fill 0.42, it reads round(4.2) = 4.
            Driving.image.fillAmount -= (1 / Common.drivingCD) * Time.deltaTime;
            if (Driving.image.fillAmount <= 0)
            {
                drivingFlags = true;
                player.drivingCDFlags = false;
                DrivingBtnEft.gameObject.SetActive(true);
                drivingCdEft.gameObject.SetActive(false);
            }

            drivingCDTime.text = Mathf.RoundToInt(Driving.image.fillAmount * Common.drivingCD).ToString();

        }

        // Each nonzero multiple of 100 metres, such as 200, triggers a random coin line. The check
        // repeats on every frame the rounded distance stays there, and GoldRandomSay skips while a
        // line is still playing.
        if (Int32.Parse(metersText.text) % 100 == 0 && Int32.Parse(metersText.text) != 0)
        {
            GoldRandomSay();
        }
    }
    /// <summary>
    /// 玫瑰控制。　
    /// </summary>
    /// <param name="flags">传入是否为增加玫瑰的标识符，true为增加，false为减少。</param>
    public void RoseUICt(bool flags)
    {
        // Gaining a rose caps roseCount at the current owned role's RoseLimit, then lights the
        // slot at index roseCount - 1. With limit 5 and count 2, the count becomes 3 and child 2
        // lights up. A count reaching 1 re-enables the attack button.
        if (flags == true)
        {
            if (player.roseCount >= Common.HaveRoleData[Common.currentIndex].RoseLimit)
            {
                player.roseCount = Common.HaveRoleData[Common.currentIndex].RoseLimit;
            }
            else
            {
                player.roseCount++;
            }

            rose.GetChild(player.roseCount - 1).GetComponent<Image>().color = Color.white;

            if (player.roseCount == 1)
            {
                Attack.image.color = Color.white;
                AttackBtnEft.gameObject.SetActive(true);
            }

        }
        else
        {
            // Losing a rose expects the caller to have lowered roseCount already, so the new count
            // is the index of the slot just emptied. For example, going from 3 roses to 2 darkens
            // child 2.
            rose.GetChild(player.roseCount).GetComponent<Image>().color = Color.black;
            if (player.roseCount == 0)
            {
                AttackBtnEft.gameObject.SetActive(false);
                Attack.image.color = new Color(1, 1, 1, 0.2f);
            }
        }
    }
    /// <summary>
    /// 玫瑰花束初始化。
    /// </summary>
    private void RoseInit()
    {
        // Picks the owned role whose RoleID matches CurrentRoleID. If none matches, it falls back
        // to index 0, and that role's RoseLimit sets how many slots are built.
        int index = 0;
        for (int i = 0; i < Common.HaveRoleData.Count; i++)
        {
            if (Common.HaveRoleData[i].RoleID == Common.basePlayerData.CurrentRoleID)
            {
                index = i;
            }
        }

        // Adds one pooled icon per rose slot; calling this again, as the relay does, first sends
        // the earlier icons back to the pool.
        for (int i = rose.childCount - 1; i >= 0; i--)
            op.AddPoolObject(rose.GetChild(i).gameObject);
        for (int i = 0; i < Common.HaveRoleData[index].RoseLimit; i++)
        {
            // Every slot starts black, meaning empty; RoseUICt lights them as roses are gained.
            GameObject go = op.GetObjectForType("RoseIcon", false);
            go.transform.SetParent(rose);
            go.transform.localScale = Vector3.one;
            // Slots are laid out from x -70 in steps of 35, so with RoseLimit 5 they land at -70,
            // -35, 0, 35 and 70.
            go.transform.localPosition = new Vector3(-70 + i * 35, -300, 0);
            go.GetComponent<Image>().color = Color.black;
        }

    }
    /// <summary>
    /// 重生控制。
    /// </summary>
    private void ResurgenceReset()
    {
        // Brings the player back through the smoke-then-drive sequence. The player and background
        // return to the floor, the glide and dance effects go off, the drive becomes unavailable,
        // the magnet turns on and deathSTime is zeroed for the relay countdown.
        player.gameObject.SetActive(true);
        player.GetComponent<MeshRenderer>().sortingOrder = 0;
        player.bgMusic.clip = player.drivingMusic;
        player.bgMusic.Stop();
        cf.AudioPlay(player.bgMusic, "Music");
        deathDialog.gameObject.SetActive(false);
        player.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(276, player.floorPoint, player.transform.localPosition.z);
        background.localPosition = new Vector3(background.transform.localPosition.x, 0, background.localPosition.z);
        player.arrAnimCurrent = 0;
        player.smokeIm.gameObject.SetActive(true);
        if (player.umbrella.gameObject.activeSelf)
        {
            player.umbrella.gameObject.SetActive(false);
        }
        if (player.danceEft.gameObject.activeSelf )
        {
            player.danceEft.gameObject.SetActive(false);
        }
        // Smoke with Driving queued in nextPlayerState is the same entry into a drive that
        // ToDriving uses.
        Common.nextPlayerState = Common.PlayerState.Driving;
        Common.playerState = Common.PlayerState.Smoke;
        player.glidingFlags = false;
        drivingFlags = false;
        player.qicheEts.gameObject.SetActive(true);
        player.SpeedReset();
        deathSTime = 0;
        Common.isMagnet = true;

    }
    /// <summary>
    /// 开车控制。
    /// </summary>
    public void ToDriving()
    {
        // Starts a drive from the drive button, the opening offer or a guided press. playerState
        // becomes Smoke with Driving queued, and the player is pinned to (276, floorPoint).
        RoleSayPlay(1);
        player.bgMusic.clip = player.drivingMusic;
        player.bgMusic.Stop();
        cf.AudioPlay(player.bgMusic, "Music");
        player.SpeedReset();
        // A slide's effect is switched off here because the Decline state is replaced directly
        // rather than through DownOver.
        if (Common.playerState == Common.PlayerState.Decline)
        {
            player.declineEts.gameObject.SetActive(false);
        }
        player.transform.localPosition = new Vector3(player.transform.localPosition.x, player.floorPoint, player.transform.localPosition.z);
        Common.playerState = Common.PlayerState.Smoke;
        Common.nextPlayerState = Common.PlayerState.Driving;
        drivingFlags = false;
        player.arrAnimCurrent = 0;
        player.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(276, player.floorPoint, 0);
        // The background goes to the origin, and the drive distance and time counters restart.
        background.localPosition = Vector3.zero;
        player.qicheEts.gameObject.SetActive(true);
        player.drivingMeter = 0;
        player.drivingTime = 0;
        Common.isMagnet = true;
        player.gameTips.gameObject.SetActive(true);
        player.gameTips.Init(1);

        // The coin-bonus object appears only when the drive is not from the opening offer and
        // deathState is no longer defaul.
        if (Common.isShop_Driving == false && Common.deathState != Common.DeathState.defaul)
        {
            goldNess.gameObject.SetActive(true);
            goldNess.GetComponent<GoldNessCT>().GTReset();
        }
    }
    /// <summary>
    /// 随机出现与主角不同的横板人物(切换横版人物时使用)
    /// </summary>
    /// <returns>返回与主角不同的横板人物</returns>
    private GameObject RandomPlayer()
    {

        // Draws a random prefab and draws again whenever its name equals currentRole, so the
        // returned role differs from the current one.
        int number = ran.Next(0, playerPF.Length);
        if (playerPF[number].name == Common.currentRole)
        {
            return RandomPlayer();
        }
        else
        {
            return playerPF[number];
        }

    }
    /// <summary>
    /// 从暂停状态中继续游戏(玩家从暂停状态中选择继续游戏)
    /// </summary>
    public void GameGoOn()
    {
        // The shield reappears if the player holds one or the crown prop was bought. Play then
        // returns to Run, and any slide or glide held over the pause is ended, since OnButtonUp
        // ignored releases while paused.
        player.gameObject.SetActive(true);
        if (player.isHaveCG == true || Common.isShop_ChengGuan == true)
        {
            player.hudun.gameObject.SetActive(true);
        }
        Common.gameState = Common.GameState.Run;
        DownOver();
        GlidingOver();
    }
    /// <summary>
    /// 新手引导游戏点击事件(游戏过程中进行新手引导控制，增加控制写在里面)
    /// </summary>
    /// <param name="go">传入新手引导过程中点击的按钮游戏物体</param>
    private void NewbieClicks(GameObject go)
    {
        // Each guided button branch calls this. Outside a guide step it has no effect, so later
        // presses after the step has moved on only do their normal action.
        if (Common.gameState == Common.GameState.NewBieGuide)
        {
            // The first press on the highlighted button ends the pause for that guide step, moves
            // to the next step, puts the button back under the Down panel and returns the overlay to
            // the pool.
            Common.gameState = Common.GameState.Run;
            Common.helpStep++;
            go.transform.SetParent(downPart);
            op.AddPoolObject(GameObject.Find("NewbieGuide"));
            Common.ButtonIsUse(false);
        }
    }
    /// <summary>
    /// 人物说话(根据index的值进行判断，人物说的话和微表情，在函数中控制)
    /// </summary>
    /// <param name="index">传入标识符，查看是哪一种说话类型和微表情类型</param>
    private void RoleSayPlay(int index)
    {
        // The index selects the clip in player.roleSaySound: the callers use 0 for jumps, 1 for
        // driving, 2 for dancing, 3 for gliding and 4 for the third jump. Stopping first cuts off
        // any line still playing.
        roleSayAS.Stop();
        roleSayAS.clip = player.roleSaySound[index];
        cf.AudioPlay(roleSayAS, "Sound");
    }
    /// <summary>
    /// 人物偶尔说话(偶尔说话函数)
    /// </summary>
    private void GoldRandomSay()
    {
        // A new random coin line starts only when goldSay is silent, so repeated calls on the same
        // 100-metre mark do not restart it.
        if (player.goldSay.isPlaying == false)
        {
            player.goldSay.clip = player.goldSayRound[ran.Next(0, player.goldSayRound.Length)];
            cf.AudioPlay(player.goldSay, "Sound");
        }
    }

    public void GameAdd(int count,string type)
    {
        // Adds a pickup to the run totals by type, and any other type string is ignored. The coin
        // text shows 15% of the raw total; for example, 45 raw coins show round(6.75) = 7. Each
        // time the running total lands exactly on a multiple of 45, the player throws RedLips.
        if (type == "Coins")
        {
            gameCoins += count;
            coinsText.text = Mathf.RoundToInt(gameCoins * 0.15f).ToString();
            if (gameCoins % 45 == 0)
            {
                player.GoldThrow("RedLips");
            }
        }
        else if (type == "Liking")
        {
            // Liking is shown raw; coinsCoefficient is applied only at settlement.
            gameLiking += count;
            haoganduText.text = gameLiking.ToString();
        }
    }

    public void SetBox2d()
    {
        // Lets another script record the player's current box as the normal one, so the next
        // DownOver restores that box instead of the one recorded in Start.
        playerBoxOffset = player.box2d.offset;
        playerBoxSize = player.box2d.size;
    }

    public void FaceShow(int type)
    {
        // The timer is reset only when the bubble is hidden. A call while it shows keeps the
        // elapsed time, so after two seconds it starts sliding out again almost at once. Type 0
        // shows the angry sprite and any other value the smile.
        if (faceRt.gameObject.activeSelf == false)
        {
            faceTime = 0;
        }
        if (type == 0)
        {
            faceimage.sprite = angryface;
        }
        else
        {
            faceimage.sprite = smileface;
        }
        faceflags = false;
        faceRt.gameObject.SetActive(true);
    }

    void OnApplicationPause()
    {
        // Outside newbie mode, each time Unity calls this the game is put in the same paused state
        // as the pause button. The analytics session end is reported in every mode.
        if (Common.playMode != PlayMode.NewbieMode)
        {
            Common.gameState = Common.GameState.Pause;
            player.gameObject.SetActive(false);
            player.hudun.gameObject.SetActive(false);
            pauseDialog.gameObject.SetActive(true);
        }
		Common.myTalkingData.OnEnd ();
    }
    void OnApplicationKill()
    {
     
    }
}

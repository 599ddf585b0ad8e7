/*
 * Runs the player character of a side-scrolling runner. Awake calls Init, which finds scene
 * objects, loads textures and sounds from Resources and applies per-role tuning. Each frame,
 * Update reads the shared Common.playerState and calls the matching routine: jump, glide, slide,
 * drive, dance, smoke or spring bounce. Most of these put the state back to Run when they finish.
 * Trigger callbacks change shared Common flags for props, shields, magnet and death, award coins
 * and hearts through GButtonControl, and return picked-up objects to the ObjectPool. DeathSet
 * chooses a death dash, a relay or the death dialog. While airborne, backgroundJump moves the
 * background against the player, and the texture-frame animations share arrAnimCurrent, animTime
 * and fps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

//脚本 玩家控制
//name    PlayerControl  
public class PlayerControl : MonoBehaviour {

    // 游戏操作方式调用脚本
    private Transform gbc;
    // 相机
    public Camera mCamera;
    // 金币数
    public int mCoins;
    // 巴拉计数器
    public float hangTime;
    /// <summary>
    /// Helper instance used for audio playback, background recolouring (CriticalScreen) and
    /// newbie-guide steps.
    /// </summary>
    private CommonFunction cf = new CommonFunction();
    //爱心控件
    public Image GoodImpression;
    //爱心文本
    public Text giTxt;
    // 爱心计数器
    public int giCount;
    // 玫瑰数量
    public int roseCount;
    /// <summary>
    /// Index into Common.goShellNeed, the number of hearts needed to fill the bar. GIReset clamps
    /// it to the last entry so the lookup stays in range.
    /// </summary>
    public int goShellTimes;
    // 移动速度
    public float runSpeed = 2.0f;
    /// <summary>
    /// The three jump speeds are overwritten with 10, 6 and 6 by SpeedReset, which Init calls, so
    /// these initial values only last until then.
    /// </summary>
    public float jumpOneSpeed = 8f;
    public float jumpTwoSpeed = 3f;
    public float jumpThreeSpeed = 3f;
    /// <summary>
    /// Downward speed in units per second while gliding under the umbrella; it also sets how fast
    /// the background returns in Gliding.
    /// </summary>
    public float glidingSpeed = 1f;
    /// <summary>
    /// Upward speed at the start of a spring bounce; SpeedReset restores it to 10 after each
    /// landing.
    /// </summary>
    public float bounceSpeed = 10;
    /// <summary>
    /// Rise above floorPoint at which the first jump stops climbing; Init replaces it per role.
    /// </summary>
    public float jumpHigh = 80f;
    /// <summary>
    /// Local y of the ground line. Every landing snaps the player back to this value, and Init sets
    /// it per role.
    /// </summary>
    public float floorPoint = -150f;
    /// <summary>
    /// Second and third jumps stop rising at jumpTwoY + jumpHigh / 3. For example, jumpTwoY -50
    /// with jumpHigh 210 stops them at y 20.
    /// </summary>
    public float jumpTwoY;
    /// <summary>
    /// Added to the falling jump and bounce speeds once per frame, not per second, so how fast the
    /// fall speeds up depends on frame count.
    /// </summary>
    public float speedOffet = -1;
    public float drivingSpeed = 6f;
    public float danceSpeed = 5f;
    // 跳跃开关
    public bool jumpflag = true;
    private int mRoad = 1;
    // 驾车冷却开关
    public bool drivingCDFlags = true;
    /// <summary>
    /// Random source used by GoldThrow to pick the vertical spawn slot.
    /// </summary>
    private System.Random ran = new System.Random();
    // 地面
    public Transform background;
    /// <summary>
    /// Speed of the background in the direction opposite to the player while airborne. Jump and
    /// Gliding recompute it so the background reaches y 0 when the player lands; SpeedReset puts it
    /// back to 1.
    /// </summary>
    public float backgroundJump = 1;
    // 驾车时间池
    public float drivingTime;
    // 驾车里程
    public float drivingMeter = 0;
    // 是否跳舞
    public bool danceFlags = false;
    // 跳舞时间池
    public float danceTime = 0;
    // 跳舞路程
    public float danceMeter = 0;
    // 对象池
    private ObjectPool objectPool;
    // 死亡UI
    private Transform deathDialog;
    // 复活计数
    public int FuHuoCount = 0;
    private Transform coinsArray;
    private int randomNum;
    // 烟雾
    private bool smokeFlags = true;
    /// <summary>
    /// Spine skeleton of the character. PlayerAnimation sets its track-0 animation and timeScale,
    /// and a timeScale of 0 freezes it.
    /// </summary>
    public SkeletonAnimation sa;
    /// <summary>
    /// Image that shows the smoke frames; ArrayAnimtion hides it again after the last frame.
    /// </summary>
    public RawImage smokeIm;
    /// <summary>
    /// Smoke frames, reloaded from Resources in every Init.
    /// </summary>
    public Texture2D[] smokeAnim;
    // 弹簧贴图
    public Texture2D[] tanhuangPic;
    // 当前动画播放帧
    public int arrAnimCurrent;
    // 帧动画FPS
    private int fps;
    /// <summary>
    /// Time since the last frame step in ArrayAnimtion. The smoke and spring animations share it.
    /// </summary>
    private float animTime;
    // 车轮
    public Transform leftWheel;
    /// <summary>
    /// Wheels rotate 20 degrees per frame in every Driving branch and are only shown for roles that
    /// use the car sprite.
    /// </summary>
    public Transform rightWheel;
    /// <summary>
    /// Car sprite shown during driving for roles other than ZhaiNan and YaoGunNan.
    /// </summary>
    private Transform car;
    /// <summary>
    /// Flat picture shown in place of the skeleton, for example the spring-bounce image. Whenever
    /// it appears, the skeleton's sorting order drops to 0.
    /// </summary>
    public RawImage body;
    /// <summary>
    /// Loaded by Init only for roles other than ZhaiNan and YaoGunNan.
    /// </summary>
    public Texture2D stayCar;
    public Texture2D gliding;
    public Texture2D bounceJumpPic;
    // 雨伞
    public Transform umbrella;
    /// <summary>
    /// Cleared when a glide or a third jump lands.
    /// </summary>
    public bool glidingFlags;
    /// <summary>
    /// Player collider. Reset restores offset (0, 6) and size (120, 250) after a non-Run state.
    /// </summary>
    public BoxCollider2D box2d;
    private Transform goldNess;
    /// <summary>
    /// Image of the spring touched last; BounceJump plays tanhuangPic frames on it.
    /// </summary>
    private RawImage tanhuang;

    // 判断是否快落地 留给滑铲动作用
    public bool isDown = true;
    /// <summary>
    /// Down clears this once the slide reaches decline, which stops further downward movement.
    /// </summary>
    public bool isDownMove = true;
    /// <summary>
    /// Layer opened by CreateShellDialog to show one of the two shell outcomes.
    /// </summary>
    private Transform ShellLayer;
    /// <summary>
    /// Shown when the heart bar fills, before the shell game starts.
    /// </summary>
    private Transform ReadyLayer;
    // 好感度计数
    public int haoganduCount = 0;
    /// <summary>
    /// Shield picked up during the run, as opposed to one bought in the shop. A hit uses the shop
    /// shield first, then this one.
    /// </summary>
    public bool isHaveCG = false;
    // 磁力时间池
    private float magnetTime = 0;
    /// <summary>
    /// Home anchored position. In Run, Driving and the death dash the player's x is pulled back
    /// toward its x at 1 unit per frame.
    /// </summary>
    private RectTransform playernode;
    // 攻击动画开关
    public bool isAttackOver = true;
    //四个角色爆堆动画时间
    public float duiHuaBe = 0.25f;
    /// <summary>
    /// AttackAnimTime waits duiHuaBe before spawning the rose, then duihuaEn before returning to
    /// the run; Init swaps the two values for some roles.
    /// </summary>
    public float duihuaEn = 0.4f;
    //滚动条停留位置
    public float decline = -100f;
    // 弹跳上升
    private bool bounceUP = true;
    // 是否死亡
    public bool isDeath = false;
    // 地面节点
    private Transform floorTf;
    // 金币音效
    private AudioSource getCoinSound;
    /// <summary>
    /// Sound played when a heart is collected; it is stopped and restarted for each pickup.
    /// </summary>
    private AudioSource getLikingSound;
    // 角色音效
    public AudioSource mSound;
    /// <summary>
    /// Background music source on the great-grandparent. Drive, dance and death swap its clip, and
    /// localMusic is put back when they end.
    /// </summary>
    public AudioSource bgMusic;
    /// <summary>
    /// Voice source that plays goldThrowSay for thrown items other than hearts, and plays once at
    /// the end of Init.
    /// </summary>
    public AudioSource goldSay;
    public AudioClip jumpSound;
    public AudioClip danceMusic;
    public AudioClip drivingMusic;
    public AudioClip attackSound;
    public AudioClip glidingSound;
    public AudioClip goldThrowSay;
    public AudioClip goldGoSay;
    public AudioClip[] goldSayRound;
    public AudioClip goldArrowSay;
    // 本地背景音乐
    public AudioClip localMusic;

    // 特效
    public Transform effects;
    // 护盾
    public Transform hudun;
    /// <summary>
    /// Vertical offset of the shield effect from the player, set per role.
    /// </summary>
    public float hudunPosY;
    // 气泡
    public Transform qicheEts;
    /// <summary>
    /// Speed-up effect inside the drive bubble; while the bubble is active, Update pins its x to
    /// qiche_SpeedUpX.
    /// </summary>
    public Transform qiche_SpeedUp;
    /// <summary>
    /// Absolute world x, not an offset. Init computes it from the player's x at that moment minus a
    /// per-role amount, for example x - 2 for ZhaiNan.
    /// </summary>
    public float qiche_SpeedUpX;
    // 零食滑倒
    public Transform declineEts;
    /// <summary>
    /// Offset used once in Init to place the slide effect relative to the player.
    /// </summary>
    public float declineEtsX;
    // 笑声特效
    public Transform runEts;
    /// <summary>
    /// Time the laugh effect has been hidden. Once it passes 0.5 s the effect is shown again and
    /// the timer restarts.
    /// </summary>
    public float runEtsLT = 0;
    // 喷粉特效
    public Transform pfEat;
    /// <summary>
    /// Horizontal offset of the powder effect, which follows the player while active.
    /// </summary>
    public float pfEatX;
    // 磁场
    public Transform magnetEts;
    /// <summary>
    /// Height above the player at which both magnet effects are kept.
    /// </summary>
    public float magnetEtsY;
    /// <summary>
    /// Second magnet effect, always shown and hidden together with magnetEts.
    /// </summary>
    public Transform magnetFEts;
    // 骨骼
    private Bone leftHand;
    /// <summary>
    /// Set per role from named skeleton bones; TuHao and unknown roles leave both hands unset.
    /// </summary>
    private Bone rightHand;
    // 舞蹈特效
    public RectTransform danceEft;
    /// <summary>
    /// Dance aura; it is hidden, together with danceEft, when a dance ends.
    /// </summary>
    public Transform danceHalo;
    // 提示
    public GameTipS gameTips;
    // 人物技能提示
    public AudioClip[] roleSaySound;

    /// <summary>
    /// Init runs in Awake, so every reference below is filled before Update or a trigger callback
    /// can use it.
    /// </summary>
    void Awake()
    {
        Init();
    }

    /// <summary>
    /// Most lines keep a reference already set in the Inspector and only search the hierarchy or
    /// Resources when it is null. mCamera, GoodImpression, background and the arrays loaded with
    /// LoadAll are reassigned on every call.
    /// </summary>
    void Init()
    {
        gbc = gbc == null ? GameObject.Find("ButtonCt").transform.FindChild("Control") : gbc;
        mCamera = Camera.main;
        GoodImpression = gbc.FindChild("Up/GoodImpression/Background").GetComponent<Image>();
        giTxt = giTxt == null ? GoodImpression.transform.parent.FindChild("GITXT").GetComponent<Text>() : giTxt;
        // GIReset writes to GoodImpression and giTxt, so it must run after both are found.
        GIReset();
        objectPool = GameObject.Find("ObjectPool").transform.GetComponent<ObjectPool>();
        // The player's parent is the scrolling background that Jump, Gliding and BounceJump move
        // up and down.
        background = transform.parent;
        playernode = playernode == null ? transform.parent.parent.FindChild("PlayerNode").GetComponent<RectTransform>() : playernode;
        deathDialog = deathDialog == null ? gbc.transform.parent.FindChild("DeathMenu") : deathDialog;
        FuHuoCount = 0;
        sa = sa == null ? GetComponent<SkeletonAnimation>() : sa;
        smokeIm = smokeIm == null ? GameObject.Find("Effects").transform.FindChild("Smoke").GetComponent<RawImage>() : smokeIm;
        smokeAnim = Resources.LoadAll<Texture2D>("Animation/Smoke");
        leftWheel = leftWheel == null ? transform.FindChild("LeftWheel") : leftWheel;
        leftWheel.gameObject.SetActive(false);
        rightWheel = rightWheel == null ? transform.FindChild("RightWheel") : rightWheel;
        rightWheel.gameObject.SetActive(false);
        // ZhaiNan and YaoGunNan drive through the skeleton's qiche animation instead of the car
        // sprite (see SmokeLate and DeathSet), so they skip this texture.
        if (Common.currentRole != "ZhaiNan" && Common.currentRole != "YaoGunNan")
        {
            stayCar = stayCar == null ? Resources.Load<Texture2D>("RoleSprite/StayCar") : stayCar;
        }
        car = car == null ? transform.FindChild("Car") : car;
        car.gameObject.SetActive(false);
        body = body == null ? transform.FindChild("Body").GetComponent<RawImage>() : body;
        body.gameObject.SetActive(false);
        // Glide and bounce pictures are loaded per role from a path that ends in the role name.
        gliding = gliding == null ? Resources.Load<Texture2D>("RoleSprite/Gliding/" + Common.currentRole) : gliding;
        bounceJumpPic = bounceJumpPic == null ? Resources.Load<Texture2D>("RoleSprite/BounceJump/" + Common.currentRole) : bounceJumpPic;
        umbrella = umbrella == null ? transform.FindChild("umbrella") : umbrella;
        umbrella.gameObject.SetActive(false);
        box2d = box2d == null ? GetComponent<BoxCollider2D>() : box2d;
        // GButtonControl.SetBox2d is called only when the control object has that component.
        if (gbc.GetComponent<GButtonControl>() != null)
        {
            gbc.GetComponent<GButtonControl>().SetBox2d();
        }
        goldNess = goldNess == null ? transform.parent.FindChild("GoldNess") : goldNess;
        // 加载弹簧资源
        tanhuangPic = Resources.LoadAll<Texture2D>("Animation/TanHuang");
        ShellLayer = ShellLayer == null ? gbc.parent.FindChild("ShellLayer") : ShellLayer;
        ReadyLayer = ReadyLayer == null ? gbc.parent.FindChild("ReadyLayer") : ReadyLayer;
        // The player always starts in Run with the looping run animation. Sorting order 1 is the
        // normal layer, and states that show the car or the flat picture lower it to 0.
        Common.playerState = Common.PlayerState.Run;
        PlayerAnimation("paobu");
        GetComponent<MeshRenderer>().sortingOrder = 1;
        // 舞蹈
        danceEft = danceEft == null ? transform.parent.parent.FindChild("Array").GetComponent<RectTransform>() : danceEft;
        // 角色技能语音
        roleSaySound = Resources.LoadAll<AudioClip>("Sound/RoleSay/" + Common.currentRole);

        // Per-role tuning of ground height, jump height, slide depth, attack timing, effect
        // offsets, hand bones and dance-effect position. An unknown role keeps the field defaults.
        switch (Common.currentRole)
        {
            case "ZhaiNan":
                jumpHigh = 200f;
                floorPoint = -80f;
                duiHuaBe = 0.25f;
                duihuaEn = 0.4f;
                decline = -170f;
                hudunPosY = 0f;
                // qiche_SpeedUpX depends on where the player stands when Init runs, because it is
                // taken from the current world x.
                qiche_SpeedUpX = transform.position.x - 2f;
                declineEtsX = -0.5f;
                pfEatX = -2.5f;
                magnetEtsY = 0.5f;

                leftHand = sa.Skeleton.FindBone("bone17");
                rightHand = sa.Skeleton.FindBone("bone12");
                danceEft.anchoredPosition3D = new Vector3(270f, 30f, 0f);
                break;
            case "FeiZhuLiu":
                jumpHigh = 220f;
                floorPoint = -70f;
                duiHuaBe = 0.25f;
                duihuaEn = 0.4f;
                decline = -170f;
                qiche_SpeedUpX = transform.position.x - 2f;
                hudunPosY = 0f;
                declineEtsX = -0.5f;
                pfEatX = -2.5f;
                magnetEtsY = 0.5f;


                leftHand = sa.Skeleton.FindBone("bone8");
                rightHand = sa.Skeleton.FindBone("bone3");
                danceEft.anchoredPosition3D = new Vector3(280f, 20f, 0f);
                break;
            case "YaoGunNan":
                jumpHigh = 190f;
                floorPoint = -70f;
                decline = -180f;
                duiHuaBe = 0.4f;
                duihuaEn = 0.25f;
                qiche_SpeedUpX = transform.position.x - 1f;
                hudunPosY = 0f;
                declineEtsX = 0f;
                pfEatX = -2.5f;
                magnetEtsY = 0.5f;

                leftHand = sa.Skeleton.FindBone("bone30");
                rightHand = sa.Skeleton.FindBone("bone41");
                danceEft.anchoredPosition3D = new Vector3(295f, 25f, 0f);
                break;
            case "JiRouNan":
                jumpHigh = 220f;
                floorPoint = -120f;
                decline = -180f;
                duiHuaBe = 0.25f;
                duihuaEn = 0.4f;
                hudunPosY = 0.5f;
                qiche_SpeedUpX = transform.position.x - 1.2f;
                declineEtsX = -1f;
                pfEatX = -2.5f;
                magnetEtsY = 0.5f;

                leftHand = sa.Skeleton.FindBone("bone11");
                rightHand = sa.Skeleton.FindBone("bone23");
                danceEft.anchoredPosition3D = new Vector3(275f, 35f, 0f);
                break;
            case "HuaZhuangShi":
                jumpHigh = 200f;
                floorPoint = -70f;
                decline = -180f;
                duiHuaBe = 0.4f;
                duihuaEn = 0.25f;
                qiche_SpeedUpX = transform.position.x - 2f;
                hudunPosY = 0f;
                declineEtsX = 0f;
                pfEatX = -2.5f;
                magnetEtsY = 0.5f;


                leftHand = sa.Skeleton.FindBone("bone39");
                rightHand = sa.Skeleton.FindBone("bone38");
                danceEft.anchoredPosition3D = new Vector3(285f, 25f, 0f); ;
                break;
            case "TuHao":
                jumpHigh = 220f;
                floorPoint = -130f;
                decline = -180;
                duiHuaBe = 0.4f;
                duihuaEn = 0.25f;
                // TuHao uses the player's own x and sets no hand bones.
                qiche_SpeedUpX = transform.position.x;
                hudunPosY = 0f;
                declineEtsX = 0f;
                pfEatX = -2.5f;
                magnetEtsY = 0.5f;

                danceEft.anchoredPosition3D = new Vector3(305f, 5f, 0f);
                break;
            default:
                break;
        }
        gameObject.GetComponent<Rigidbody2D>().WakeUp();
        // SpeedReset overwrites the declared jump speeds, so a jump always starts from 10, 6 and
        // 6.
        SpeedReset();
        // Driving and Dance recolour this floor's first two children and its parent when they end.
        floorTf = background.FindChild("Floor");

        getCoinSound = getCoinSound == null ? gbc.FindChild("Up/cc").GetComponent<AudioSource>() : getCoinSound;
        getLikingSound = getLikingSound == null ? gbc.FindChild("Up/Haogandu").GetComponent<AudioSource>() : getLikingSound;
        mSound = mSound == null ? transform.GetComponent<AudioSource>() : mSound;
        bgMusic = bgMusic == null ? transform.parent.parent.parent.GetComponent<AudioSource>() : bgMusic;
        jumpSound = jumpSound == null ? Resources.Load<AudioClip>("Sound/PlayerSound/Jump") : jumpSound;
        danceMusic = danceMusic == null ? Resources.Load<AudioClip>("Sound/PlayerSound/Dance") : danceMusic;
        drivingMusic = drivingMusic == null ? Resources.Load<AudioClip>("Sound/PlayerSound/Driving") : drivingMusic;
        attackSound = attackSound == null ? Resources.Load<AudioClip>("Sound/PlayerSound/Attack") : attackSound;
        glidingSound = glidingSound == null ? Resources.Load<AudioClip>("Sound/PlayerSound/Gliding") : glidingSound;
        localMusic = localMusic == null ? Resources.Load<AudioClip>("Music/BGMusic") : localMusic;

        // 特效
        effects = effects == null ? GameObject.Find("Effects").transform : effects;
        // 护盾
        hudun = hudun == null ? effects.FindChild("HuDun") : hudun;
        // 气泡
        qicheEts = qicheEts == null ? effects.FindChild("QiChe") : qicheEts;
        qiche_SpeedUp = qiche_SpeedUp == null ? qicheEts.FindChild("SpeedUp") : qiche_SpeedUp;
        // 零食滑倒
        declineEts = declineEts == null ? effects.FindChild("Decline") : declineEts;
        // Only the x of the slide effect is set, once, relative to the player; y and z stay as
        // they are in the scene.
        declineEts.position = new Vector3(transform.position.x + declineEtsX, declineEts.position.y, declineEts.position.z);
        // 笑声
        runEts = runEts == null ? effects.FindChild("Run") : runEts;
        runEtsLT = 0;
        // 喷粉
        pfEat = pfEat == null ? effects.FindChild("PfEat") : pfEat;
        // 磁场
        magnetEts = magnetEts == null ? effects.FindChild("Magnet") : magnetEts;
        magnetFEts = magnetFEts == null ? transform.parent.parent.FindChild("MangetForward").GetComponent<RectTransform>() : magnetFEts;
        danceHalo = danceHalo == null ? effects.FindChild("Dance") : danceHalo;
        // 提示
        gameTips = gameTips == null ? effects.FindChild("GameTips").GetComponent<GameTipS>() : gameTips;
        // 角色发音
        goldSay = goldSay == null ? transform.parent.parent.FindChild("GoldNessNode").GetComponent<AudioSource>() : goldSay;
        goldGoSay = goldGoSay == null ? Resources.Load<AudioClip>("Sound/GoldNess/go") : goldGoSay;
        goldThrowSay = goldThrowSay == null ? Resources.Load<AudioClip>("Sound/GoldNess/GoldThrow") : goldThrowSay;
        goldSayRound = Resources.LoadAll<AudioClip>("Sound/RoleSay/GoldNess");
        goldArrowSay = goldArrowSay == null ? Resources.Load<AudioClip>("Sound/GoldNess/Arrow") : goldArrowSay;
        // Plays goldSay with whatever clip it holds at this point, through the same AudioPlay
        // helper used for music and effects.
        cf.AudioPlay(goldSay, "Sound");
    }

    //角色复位
    public void Reset()
    {
        // Returns the player to the run pose at floor level. Frame, speed bonus, drive cooldown,
        // rotation, collider and smoke are cleared only when coming from a non-Run state. Unity
        // also calls a method named Reset in the editor when the component is added or reset.
        if (Common.playerState != Common.PlayerState.Run)
        {
            arrAnimCurrent = 0;
            Common.SpeedUpgrade = 0;
            drivingCDFlags = true;

            transform.localEulerAngles = new Vector3(0, 0, 0);
            box2d.offset = new Vector2(0, 6);
            box2d.size = new Vector2(120, 250);
            smokeIm.gameObject.SetActive(false);
        }
        if (qicheEts.gameObject.activeSelf)
        {
            qicheEts.gameObject.SetActive(false);
        }
        car.gameObject.SetActive(false);
        leftWheel.gameObject.SetActive(false);
        rightWheel.gameObject.SetActive(false);
        // x comes from the home node, y from the role's ground line.
        transform.localPosition = new Vector3(playernode.anchoredPosition3D.x, floorPoint, 0);
        Common.playerState = Common.PlayerState.Run;
        PlayerAnimation("paobu");
        // PlayerAnimation has just set timeScale to 2; setting it to 0 here leaves the run
        // animation frozen until something sets the speed again.
        sa.timeScale = 0;
        GetComponent<MeshRenderer>().sortingOrder = 1;

    }

    void Update()
    {
        // Nothing moves unless the game state is Run. The handlers below run in sequence in the
        // same frame, so a state change made by one can trigger the next. For example, Driving
        // switching to Smoke makes the Smoke block start SmokeLate in that same Update.
        if (Common.gameState == Common.GameState.Run)
        {
            // 不是死亡状态时时判断状态
            if (Common.playerState != Common.PlayerState.Death)
            {
                // 判断各特效飞跟随情况
                if (qicheEts.gameObject.activeSelf)
                {
                    // Keeps the speed-up effect at a fixed screen x while the drive bubble is
                    // active.
                    qiche_SpeedUp.position = new Vector3(qiche_SpeedUpX, qiche_SpeedUp.position.y, qiche_SpeedUp.position.z);
                }
                if (hudun.gameObject.activeSelf)
                {
                    hudun.position = new Vector3(transform.position.x, transform.position.y + hudunPosY, transform.position.z);
                }
                if (pfEat.gameObject.activeSelf)
                {
                    pfEat.position = new Vector3(transform.position.x + pfEatX, transform.position.y, transform.position.z);
                }
                if (magnetEts.gameObject.activeSelf)
                {
                    // The magnet effects are hidden during Driving and Dance, but their positions
                    // keep following the player below.
                    if (Common.playerState == Common.PlayerState.Driving || Common.playerState == Common.PlayerState.Dance)
                    {
                        magnetEts.gameObject.SetActive(false);
                        magnetFEts.gameObject.SetActive(false);
                    }
                    magnetEts.position = new Vector3(transform.position.x, transform.position.y + magnetEtsY, transform.position.z);
                    magnetFEts.position = new Vector3(transform.position.x, transform.position.y + magnetEtsY, transform.position.z);
                }
                // 满足 有磁力 不是驾车或者 未在跳舞时 进入磁力倒数
                if (Common.isMagnet && Common.playerState != Common.PlayerState.Driving && Common.playerState != Common.PlayerState.Dance)
                {
                    // The magnet countdown pauses during Driving and Dance. With a role MagnetTime
                    // of 10, the magnet lasts about 10 s of other states.
                    magnetTime += Time.deltaTime;
                    if (magnetTime >= Common.HaveRoleData[Common.currentIndex].MagnetTime)
                    {
                        Common.isMagnet = false;
                        magnetEts.gameObject.SetActive(false);
                        magnetFEts.gameObject.SetActive(false);
                        magnetTime = 0;
                    }
                }

                // 判断角色是否靠近屏幕左侧 如果是 消耗城管后进入死亡
                if (GetComponent<RectTransform>().anchoredPosition3D.x < 50 && !isDeath)
                {
                    // Reaching anchored x below 50 means being pushed to the left edge. isDeath
                    // makes this run once, and any shield is spent here but does not stop the
                    // death that follows.
                    if (Common.isShop_ChengGuan)
                    {
                        Common.isShop_ChengGuan = false;
                        Common.propsData[2].Count -= 1;
                        PlayerPrefs.SetString(Common.playerName + "And Props" + Common.propsData[2].PropsName, Common.propsData[2].ToString());
                        gbc.GetComponent<GButtonControl>().shop_ChenGuan.gameObject.SetActive(false);

                    }
                    else if (isHaveCG)
                    {
                        isHaveCG = false;
                        gbc.GetComponent<GButtonControl>().shop_ChenGuan.gameObject.SetActive(false);
                    }
                    // isDeath is set after DeathSet. Driving clears it when a later drive ends,
                    // which lets this edge check fire again.
                    Common.playerState = Common.PlayerState.Death;
                    DeathSet();
                    isDeath = true;
                }
            }
            // Smoke frames advance and the player drifts back toward the home x, both in Run and
            // during the death dash.
            if (Common.playerState == Common.PlayerState.Run || Common.deathState == Common.DeathState.begin)
            {
                SmokeAnimation();
                if (GetComponent<RectTransform>().anchoredPosition3D.x < playernode.anchoredPosition3D.x)
                {
                    GetComponent<RectTransform>().anchoredPosition3D = Vector3.MoveTowards(GetComponent<RectTransform>().anchoredPosition3D, playernode.anchoredPosition3D, 1f);
                }
                // The laugh effect is re-shown after it has been hidden for more than 0.5 s; while
                // it is visible the timer does not run.
                if (runEtsLT > 0.5f && !runEts.gameObject.activeSelf)
                {
                    runEtsLT = 0;
                    runEts.gameObject.SetActive(true);
                }
                else if (!runEts.gameObject.activeSelf)
                {
                    runEtsLT += Time.deltaTime;
                }
            }
            // Any of the three jump phases goes through Jump, which reads the state itself.
            if (Common.playerState == Common.PlayerState.JumpOne || Common.playerState == Common.PlayerState.JumpTwo || Common.playerState == Common.PlayerState.JumpThree)
            {
                Jump();
            }
            if (Common.playerState == Common.PlayerState.Gliding)
            {
                Gliding();
            }
            // 切换到飞车状态
            if (Common.playerState == Common.PlayerState.Driving)
            {
                Driving();
                if (GetComponent<RectTransform>().anchoredPosition3D.x < playernode.anchoredPosition3D.x)
                {
                    GetComponent<RectTransform>().anchoredPosition3D = Vector3.MoveTowards(GetComponent<RectTransform>().anchoredPosition3D, playernode.anchoredPosition3D, 1f);
                }
            }
            // 切换到跳舞状态
            if (Common.playerState == Common.PlayerState.Dance)
            {
                Dance();
                // During a dance the background rises back at backgroundJump units per second and
                // snaps to exactly zero once it is no longer below 0.
                if (background.localPosition.y < 0)
                {
                    background.Translate(Vector3.up * backgroundJump * Time.deltaTime);
                }
                else
                {
                    background.localPosition = Vector3.zero;
                }
                SmokeAnimation();
            }
            // smokeFlags makes sure SmokeLate starts once per smoke phase; ArrayAnimtion sets it
            // again when the smoke's last frame is reached.
            if (Common.playerState == Common.PlayerState.Smoke && smokeFlags)
            {
                smokeFlags = false;
                StartCoroutine(SmokeLate());
            }
            if (smokeIm.gameObject.activeSelf)
            {
                SmokeAnimation();
            }
            // 滑铲状态
            if (Common.playerState == Common.PlayerState.Decline)
            {
                Down();
            }
            if (Common.playerState == Common.PlayerState.BounceJump)
            {
                BounceJump();
            }


            // 死亡 驾车状态
            if (Common.playerState == Common.PlayerState.Death && Common.deathState == Common.DeathState.begin)
            {
                // The death dash reuses Driving, which measures the dash distance and ends it.
                Driving();
            }
        }
    }

    // 起跳
    public void Jump()
    {
        // 一段跳跳
        if (Common.playerState == Common.PlayerState.JumpOne)
        {
            // 直接进入 跳跃第一阶段
            if (!jumpflag && jumpOneSpeed > -20)
            {
                // A jump phase rises at its speed until the apex, then holds for 0.08 s
                // (hangTime). After that jumpflag becomes false and the speed falls by speedOffet
                // each frame. For the first jump: 10 up, apex at floorPoint + jumpHigh, then -5,
                // -6 and so on until -20.
                jumpOneSpeed += speedOffet;
                // Sets backgroundJump so the background reaches y 0 just as the player reaches the
                // floor. For example, background at -40, player 100 above the floor falling at
                // -10: time = 100 / -10 = -10, so backgroundJump = 40 / -10 = -4, and translating
                // down by -4 moves the background up 4 per second for 10 s.
                backgroundJump = -background.localPosition.y / ((transform.localPosition.y - floorPoint) / jumpOneSpeed);
            }

            transform.Translate(Vector3.up * jumpOneSpeed * Time.deltaTime);
            background.transform.Translate(Vector3.down * backgroundJump * Time.deltaTime);

            // The hold check runs before the apex check, so hang time added on one frame is tested
            // on the next.
            if (hangTime > 0.08f && jumpflag == true)
            {
                PlayerAnimation("jiangluo");
                if (jumpOneSpeed > 0)
                {
                    jumpOneSpeed = -5;
                }
                jumpflag = false;
            }
            // At the apex the speed is held at 0 and hang time builds up until the check above
            // switches to falling.
            if (transform.localPosition.y >= floorPoint + jumpHigh && jumpflag == true)
            {
                jumpOneSpeed = 0;
                hangTime += Time.deltaTime;

            }

            // Landing snaps the player to the ground line and the background to y 0, restores all
            // speeds and goes back to Run.
            if (transform.localPosition.y < floorPoint && jumpflag == false)
            {
                PlayerAnimation("paobu");
                transform.localPosition = new Vector3(transform.localPosition.x, floorPoint, 0);

                background.localPosition = new Vector3(background.transform.localPosition.x, 0, 0);
                jumpflag = true;
                SpeedReset();

                Common.playerState = Common.PlayerState.Run;
            }
        }
        // 二次跳
        if (Common.playerState == Common.PlayerState.JumpTwo)
        {
            // The first jump's speed is still in jumpOneSpeed. If the player was already falling
            // when the second jump started, the background direction is flipped once so that it
            // follows the new rise.
            if (jumpOneSpeed < 0)
            {
                backgroundJump = -backgroundJump;
                jumpOneSpeed = 0;
            }
            // 直接进入 跳跃第一阶段
            if (!jumpflag && jumpTwoSpeed > -15)
            {
                // Same fall pattern as the first jump, but the speed stops at -15.
                jumpTwoSpeed += speedOffet;
                backgroundJump = -background.localPosition.y / ((transform.localPosition.y - floorPoint) / jumpTwoSpeed);
            }

            transform.Translate(Vector3.up * jumpTwoSpeed * Time.deltaTime);
            background.transform.Translate(Vector3.down * backgroundJump * Time.deltaTime);

            if (hangTime > 0.08f && jumpflag == true)
            {
                PlayerAnimation("jiangluo");
                jumpflag = false;
            }

            // The second jump's apex is measured from jumpTwoY instead of the floor.
            if (transform.localPosition.y >= (jumpTwoY + jumpHigh / 3) && jumpflag == true)
            {
                jumpTwoSpeed = 0;
                hangTime += Time.deltaTime;
                // With the speed just set to 0, the divisor becomes infinite in float division, so
                // backgroundJump becomes 0 and the background holds still during the hang.
                backgroundJump = -background.localPosition.y / ((transform.localPosition.y - floorPoint) / jumpTwoSpeed);
            }
            else if (transform.localPosition.y < floorPoint && jumpflag == false)
            {
                PlayerAnimation("paobu");
                SpeedReset();
                transform.localPosition = new Vector3(transform.localPosition.x, floorPoint, 0);

                background.localPosition = new Vector3(background.transform.localPosition.x, 0, 0);
                jumpflag = true;
                Common.playerState = Common.PlayerState.Run;
            }
        }
        // 三次跳
        if (Common.playerState == Common.PlayerState.JumpThree)
        {
            // If the second jump was already falling when the third started, the background
            // direction is flipped once and the second jump's speed is cleared.
            if (jumpTwoSpeed < 0)
            {
                backgroundJump = -backgroundJump;
                jumpTwoSpeed = 0;
            }
            // 直接进入 跳跃第一阶段
            if (!jumpflag && jumpThreeSpeed > -15)
            {
                // The third jump falls a little faster: -1.1 per frame (0, -1.1, -2.2, and so on)
                // until it passes -15.
                jumpThreeSpeed += speedOffet - 0.1f;
                backgroundJump = -background.localPosition.y / ((transform.localPosition.y - floorPoint) / jumpThreeSpeed);
            }

            transform.Translate(Vector3.up * jumpThreeSpeed * Time.deltaTime);
            background.transform.Translate(Vector3.down * backgroundJump * Time.deltaTime);

            if (hangTime > 0.08f && jumpflag == true)
            {
                PlayerAnimation("jiangluo");
                jumpflag = false;
            }

            // Same apex rule as the second jump; backgroundJump becomes 0 here for the same
            // reason.
            if (transform.localPosition.y >= (jumpTwoY + jumpHigh / 3) && jumpflag == true)
            {
                jumpThreeSpeed = 0;
                backgroundJump = -background.localPosition.y / ((transform.localPosition.y - floorPoint) / jumpThreeSpeed);
                hangTime += Time.deltaTime;
            }
            else if (transform.localPosition.y < floorPoint && jumpflag == false)
            {
                // Landing from the third jump also clears glidingFlags.
                PlayerAnimation("paobu");
                SpeedReset();
                transform.localPosition = new Vector3(transform.localPosition.x, floorPoint, 0);

                jumpflag = true;
                glidingFlags = false;
                Common.playerState = Common.PlayerState.Run;
            }
        }
    }

    // 雨伞
    void Gliding()
    {
        // The glide descends at glidingSpeed, and the background is brought back to y 0 over the
        // same time.
        transform.Translate(Vector3.down * glidingSpeed * Time.deltaTime);
        // The sign is the reverse of the jump formula because the glide's time to the floor is
        // positive. For example, background -30, player 60 above the floor, glidingSpeed 1: time
        // 60, backgroundJump -0.5, so the background rises 0.5 per second.
        backgroundJump = background.localPosition.y / ((transform.localPosition.y - floorPoint) / glidingSpeed);
        background.transform.Translate(Vector3.down * backgroundJump * Time.deltaTime);

        // On touchdown, the normal sorting order, the run animation and a zeroed background are
        // restored, the umbrella and picture are hidden, and the glide sound on mSound is stopped.
        if (transform.localPosition.y <= floorPoint)
        {
            PlayerAnimation("paobu");
            GetComponent<MeshRenderer>().sortingOrder = 1;
            umbrella.gameObject.SetActive(false);
            body.gameObject.SetActive(false);
            transform.localPosition = new Vector3(transform.localPosition.x, floorPoint, 0);

            background.localPosition = new Vector3(background.transform.localPosition.x, 0, 0);
            Common.playerState = Common.PlayerState.Run;
            SpeedReset();
            glidingFlags = false;
            mSound.Stop();
        }
    }

    // 滑铲
    public void Down()
    {
        // Down never changes the state itself. While isDown is true the player sinks 20 units per
        // second to decline and is pinned there. While it is false the player rises 10 per second
        // as long as it is at or below floorPoint.
        if (isDown)
        {
            if (transform.localPosition.y >= decline && isDownMove)
            {
                transform.Translate(Vector3.down * 20f * Time.deltaTime);
            }
            else if (isDownMove)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, decline, transform.localPosition.z);
                isDownMove = false;
            }
        }
        else if (!isDown)
        {
            // The rise stops after the first frame that lifts y above floorPoint, so it can
            // overshoot by one frame's step.
            if (transform.localPosition.y <= floorPoint)
            {
                transform.Translate(Vector3.up * 10f * Time.deltaTime);
            }
        }
    }

    // 飞车
    void Driving()
    {
        // 如果 死亡状态是开始 更改车速为10 计算距离 飞距离到达死亡道具所用距离 重置死亡状态 重置车速
        if (Common.deathState == Common.DeathState.begin && Common.playerState == Common.PlayerState.Death)
        {
            // The speed bonus is forced to 10 on every frame of the dash.
            Common.SpeedUpgrade = 10;
            // Distance grows by (floorMoveSpeed + SpeedUpgrade) × dt × 10 / 18. With
            // floorMoveSpeed 8 and the bonus of 10, that is 18 × 10 / 18 = 10 per second.
            drivingMeter += ((Common.floorMoveSpeed + Common.SpeedUpgrade) * Time.deltaTime) * 10 / 18;
            // The dash length is parsed from the prop's Function text on every frame.
            if (drivingMeter >= float.Parse(Common.propsData[5].Function))
            {
                Common.SpeedUpgrade = 0;
                Common.isShop_Death = false;
                // One death-dash prop is used up and the new count is saved to PlayerPrefs under
                // the player name + "And Props" + prop name.
                Common.propsData[5].Count -= 1;
                PlayerPrefs.SetString(Common.playerName + "And Props" + Common.propsData[5].PropsName, Common.propsData[5].ToString());
                // If a relay prop is active, the relay button is shown and the death state becomes
                // mid; otherwise the death state becomes end and the death dialog opens.
                if (Common.isShop_JieLi)
                {
                    gbc.GetComponent<GButtonControl>().Death_JieLi.gameObject.SetActive(true);
                    Common.deathState = Common.DeathState.mid;
                }
                else
                {
                    Common.deathState = Common.DeathState.end;
                    DeathDialogShow();
                }
                // Ending a dash also ends the magnet and restarts the local background music.
                Common.isMagnet = false;
                bgMusic.clip = localMusic;
                bgMusic.Stop();
                cf.AudioPlay(bgMusic, "Music");
                // 更改角色飞行状态 去掉提示
                gbc.GetComponent<GButtonControl>().tips.gameObject.SetActive(false);
                qicheEts.gameObject.SetActive(false);
            }
            // Wheels turn 20 degrees per frame in all three branches, so their spin follows the
            // frame rate.
            leftWheel.Rotate(new Vector3(0, 0, 20f));
            rightWheel.Rotate(new Vector3(0, 0, 20f));
        }
        // 不是通过道具启动技能的 飞车
        else if (!Common.isShop_Driving)
        {
            // Skill drive, started without a shop prop: it lasts the role's DrivingTime in
            // seconds, then hands over to Smoke, which switches back to Run through SmokeLate.
            Common.SpeedUpgrade = 10;
            drivingTime += Time.deltaTime;
            // drivingTime is reset to 0 by SmokeLate when a drive starts, so this measures the
            // current drive only.
            if (drivingTime > Common.HaveRoleData[Common.currentIndex].DrivingTime)
            {
                arrAnimCurrent = 0;
                smokeIm.gameObject.SetActive(true);
                Common.playerState = Common.PlayerState.Smoke;
                Common.nextPlayerState = Common.PlayerState.Run;
                Common.SpeedUpgrade = 0;
                // Clearing isDeath lets the left-edge death check in Update fire again.
                if (isDeath)
                {
                    isDeath = false;
                }
                // 更换背景颜色
                cf.CriticalScreen(objectPool, transform, floorTf.GetChild(0), 0);
                cf.CriticalScreen(objectPool, transform, floorTf.GetChild(1), 0);
                cf.CriticalScreen(objectPool, transform, floorTf.parent, 1);
                Common.isMagnet = false;
                bgMusic.clip = localMusic;
                bgMusic.Stop();
                cf.AudioPlay(bgMusic, "Music");
                qicheEts.gameObject.SetActive(false);
            }
            leftWheel.Rotate(new Vector3(0, 0, 20f));
            rightWheel.Rotate(new Vector3(0, 0, 20f));

        }
        else
        {
            // Prop drive: it ends by distance (propsData[3]) instead of time and clears both shop
            // drive and shop dance flags.
            Common.SpeedUpgrade = 10;
            // 驾车计算里程
            drivingMeter += ((Common.floorMoveSpeed + Common.SpeedUpgrade) * Time.deltaTime) * 10 / 18;
            if (drivingMeter >= float.Parse(Common.propsData[3].Function))
            {
                arrAnimCurrent = 0;
                smokeIm.gameObject.SetActive(true);
                Common.playerState = Common.PlayerState.Smoke;
                Common.nextPlayerState = Common.PlayerState.Run;
                Common.SpeedUpgrade = 0;
                if (isDeath)
                {
                    isDeath = false;
                }
                Common.isShop_Driving = false;
                Common.isShop_Dance = false;
                // 更换背景颜色
                cf.CriticalScreen(objectPool, transform, floorTf.GetChild(1), 0);
                cf.CriticalScreen(objectPool, transform, floorTf.GetChild(0), 0);
                cf.CriticalScreen(objectPool, transform, floorTf.parent, 1);
                Common.isMagnet = false;
                bgMusic.clip = localMusic;
                bgMusic.Stop();
                cf.AudioPlay(bgMusic, "Music");
                qicheEts.gameObject.SetActive(false);
                gbc.GetComponent<GButtonControl>().tips.gameObject.SetActive(false);
            }
            leftWheel.Rotate(new Vector3(0, 0, 20f));
            rightWheel.Rotate(new Vector3(0, 0, 20f));
        }
    }

    //跳舞
    void Dance()
    {
        // 不是技能启动跳舞
        if (!Common.isShop_Dance)
        {
            // 计算跳舞时间
            danceTime += Time.deltaTime;
            // Skill dance: it adds a speed bonus of 3 and ends after the role's DanceTime seconds.
            // The ending turns the character 180 degrees about y, returns to Run, recolours the
            // floor and restores the music and effects.
            Common.SpeedUpgrade = 3;
            // 跳舞时间超时
            if (danceTime > Common.HaveRoleData[Common.currentIndex].DanceTime)
            {
                // danceTime is not reset here.
                transform.Rotate(new Vector3(0f, 180f, 0f));
                Common.playerState = Common.PlayerState.Run;
                PlayerAnimation("paobu");
                Common.SpeedUpgrade = 0;
                danceFlags = false;
                // 更换背景颜色
                cf.CriticalScreen(objectPool, transform, floorTf.GetChild(0), 0);
                cf.CriticalScreen(objectPool, transform, floorTf.GetChild(1), 0);
                cf.CriticalScreen(objectPool, transform, floorTf.parent, 1);
                Common.isMagnet = false;
                bgMusic.clip = localMusic;
                bgMusic.Stop();
                cf.AudioPlay(bgMusic, "Music");
                // 关闭舞蹈气氛特效
                danceEft.gameObject.SetActive(false);
                danceHalo.gameObject.SetActive(false);
            }
        }
        else
        {
            // 出发道具后跳舞距离
            danceMeter += ((Common.floorMoveSpeed + Common.SpeedUpgrade) * Time.deltaTime) * 10 / 18;
            // Prop dance: the distance was just measured with the bonus from the previous frame.
            // With floorMoveSpeed 15 and bonus 3 it grows by 10 per second until it reaches
            // propsData[1]'s value.
            Common.SpeedUpgrade = 3;
            // The ending is the same as for the skill dance, and it also clears both shop flags
            // and the prop tip.
            if (danceMeter >= float.Parse(Common.propsData[1].Function))
            {
                transform.Rotate(new Vector3(0, 180, 0));
                Common.playerState = Common.PlayerState.Run;
                PlayerAnimation("paobu");
                Common.SpeedUpgrade = 0;
                Common.isShop_Dance = false;
                Common.isShop_Driving = false;
                // 更换背景颜色
                cf.CriticalScreen(objectPool, transform, floorTf.GetChild(0), 0);
                cf.CriticalScreen(objectPool, transform, floorTf.GetChild(1), 0);
                cf.CriticalScreen(objectPool, transform, floorTf.parent, 1);
                Common.isMagnet = false;
                bgMusic.clip = localMusic;
                bgMusic.Stop();
                cf.AudioPlay(bgMusic, "Music");
                gbc.GetComponent<GButtonControl>().tips.gameObject.SetActive(false);
                danceEft.gameObject.SetActive(false);
                danceHalo.gameObject.SetActive(false);
            }
        }
    }

    //攻击动画
    public void Attack()
    {
        // 判断动画播放完成
        if (isAttackOver)
        {
            // isAttackOver blocks new throws until the coroutine ends. With duiHuaBe 0.25 and
            // duihuaEn 0.4, one throw lasts 0.65 s.
            isAttackOver = false;
            PlayerAnimation("paobu_diuhua");
            StartCoroutine(AttackAnimTime());
        }
    }
    IEnumerator AttackAnimTime()
    {
        // Wait part of the throw animation before the rose appears in the hand.
        yield return new WaitForSeconds(duiHuaBe);
        // The rose comes from the pool and is parented to the player at local (150, 130) with unit
        // scale.
        GameObject mObject = objectPool.GetObjectForType("Rose", false);
        mObject.transform.SetParent(transform);
        mObject.transform.localPosition = new Vector3(150, 130, 0);
        mObject.transform.localScale = Vector3.one;
        // After the rest of the animation, further attacks are allowed and the run animation is
        // restored.
        yield return new WaitForSeconds(duihuaEn);
        isAttackOver = true;
        PlayerAnimation("paobu");
    }

    /// <summary>
    /// Sets fps to the smoke frame count so that, with a time of 1, the whole smoke sequence takes
    /// about one second. Each call advances the shared animation clock by one frame's delta time.
    /// </summary>
    void SmokeAnimation()
    {
        fps = smokeAnim.Length;
        ArrayAnimtion(smokeAnim, smokeIm, "smoke", 1);
    }

    /// <summary>
    /// Handles every trigger by tag in a fixed order: roadblock, assailable, DownBlock, coins,
    /// redLips, props, durian, spring and QuestionMark. One object can match several of these.
    /// After a real death (not the dash) only hearts are handled, and they are just recycled.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        // Collisions are handled while alive, or while dying during the death dash, and only in
        // the Run state.
        if (Common.playerState != Common.PlayerState.Death || Common.deathState == Common.DeathState.begin)
        {
            if (Common.gameState == Common.GameState.Run)
            {
                // NewbieMode ignores roadblocks entirely. Invulnerable states smash them. A shop
                // shield is used before a picked-up one. Only when neither is present does the hit
                // kill.
                if (other.transform.CompareTag("roadblock") && Common.playMode != PlayMode.NewbieMode)
                {
                    // Drive, dance, smoke and the death dash are invulnerable: the obstacle
                    // explodes and is deactivated.
                    if (Common.playerState == Common.PlayerState.Driving || Common.playerState == Common.PlayerState.Dance || Common.playerState == Common.PlayerState.Smoke || Common.deathState == Common.DeathState.begin)
                    {
                        CreateBoomEft(other.transform);
                        other.gameObject.SetActive(false);
                    }
                    else if (Common.isShop_ChengGuan && Common.playMode != PlayMode.NewbieMode)
                    {
                        // A shop shield is used up: count decremented and saved, shield effect and
                        // button hidden.
                        CreateBoomEft(other.transform);
                        other.gameObject.SetActive(false);
                        hudun.gameObject.SetActive(false);
                        Common.isShop_ChengGuan = false;
                        Common.propsData[2].Count -= 1;
                        PlayerPrefs.SetString(Common.playerName + "And Props" + Common.propsData[2].PropsName, Common.propsData[2].ToString());
                        gbc.GetComponent<GButtonControl>().shop_ChenGuan.gameObject.SetActive(false);
                    }
                    else if (isHaveCG)
                    {
                        CreateBoomEft(other.transform);
                        other.gameObject.SetActive(false);
                        hudun.gameObject.SetActive(false);
                        isHaveCG = false;
                        gbc.GetComponent<GButtonControl>().shop_ChenGuan.gameObject.SetActive(false);

                    }
                    else
                    {
                        DeathSet();
                    }
                }

                // Same rules as roadblocks for attackable obstacles.
                if (other.transform.CompareTag("assailable") && Common.playMode != PlayMode.NewbieMode)
                {
                    if (Common.playerState == Common.PlayerState.Driving || Common.playerState == Common.PlayerState.Dance || Common.playerState == Common.PlayerState.Smoke || Common.deathState == Common.DeathState.begin)
                    {
                        CreateBoomEft(other.transform);
                        other.gameObject.SetActive(false);
                    }
                    else if (Common.isShop_ChengGuan && Common.playMode != PlayMode.NewbieMode)
                    {
                        CreateBoomEft(other.transform);
                        other.gameObject.SetActive(false);
                        Common.isShop_ChengGuan = false;
                        hudun.gameObject.SetActive(false);
                        Common.propsData[2].Count -= 1;
                        PlayerPrefs.SetString(Common.playerName + "And Props" + Common.propsData[2].PropsName, Common.propsData[2].ToString());
                        gbc.GetComponent<GButtonControl>().shop_ChenGuan.gameObject.SetActive(false);
                    }
                    else if (isHaveCG)
                    {
                        CreateBoomEft(other.transform);
                        other.gameObject.SetActive(false);
                        isHaveCG = false;
                        hudun.gameObject.SetActive(false);
                        gbc.GetComponent<GButtonControl>().shop_ChenGuan.gameObject.SetActive(false);
                    }
                    else
                    {
                        DeathSet();
                    }
                }

                // 碰撞到悬空块
                if (other.CompareTag("DownBlock"))
                {
                    // 驾车状态时，不跳舞的状态时 取消触发
                    if (Common.playerState == Common.PlayerState.Driving || Common.playerState == Common.PlayerState.Dance || Common.playerState == Common.PlayerState.Smoke || Common.deathState == Common.DeathState.begin)
                    {
                        // Hanging blocks stay active while invulnerable instead of being smashed.
                        other.gameObject.SetActive(true);
                    }
                    else
                    {
                        // Against a hanging block a shield is spent, but DeathSet still runs
                        // afterwards.
                        if (Common.isShop_ChengGuan)
                        {
                            Common.isShop_ChengGuan = false;
                            Common.propsData[2].Count -= 1;
                            PlayerPrefs.SetString(Common.playerName + "And Props" + Common.propsData[2].PropsName, Common.propsData[2].ToString());
                            gbc.GetComponent<GButtonControl>().shop_ChenGuan.gameObject.SetActive(false);
                            hudun.gameObject.SetActive(false);
                        }
                        else if (isHaveCG)
                        {
                            isHaveCG = false;
                            gbc.GetComponent<GButtonControl>().shop_ChenGuan.gameObject.SetActive(false);
                            hudun.gameObject.SetActive(false);
                        }
                        DeathSet();
                    }
                }

                // 碰撞到金币
                if (other.transform.CompareTag("coins"))
                {
                    // Restart the pickup sound so that quick pickups each play it.
                    getCoinSound.Stop();
                    cf.AudioPlay(getCoinSound, "Sound");
                    if (!pfEat.gameObject.activeSelf)
                    {
                        pfEat.gameObject.SetActive(true);
                    }
                    // The value comes from the first whitespace-separated word of the name: YinBi
                    // 1, coins 2, ZuanShi 10. A name such as "coins 3" counts as coins, and any
                    // other name adds nothing but is still recycled.
                    if (other.name.Split()[0] == "YinBi")
                    {
                        gbc.GetComponent<GButtonControl>().GameAdd(1, "Coins");
                    }
                    else if (other.name.Split()[0] == "coins")
                    {
                        gbc.GetComponent<GButtonControl>().GameAdd(2, "Coins");
                    }
                    else if (other.name.Split()[0] == "ZuanShi")
                    {
                        gbc.GetComponent<GButtonControl>().GameAdd(10, "Coins");
                    }
                    objectPool.AddPoolObject(other.gameObject);

                }
                // 碰撞到爱心
                if (other.transform.CompareTag("redLips"))
                {
                    // Hearts raise both the GButtonControl liking total and the local bar count;
                    // the text shows count/need for the current goShellTimes.
                    getLikingSound.Stop();
                    cf.AudioPlay(getLikingSound, "Sound");
                    gbc.GetComponent<GButtonControl>().GameAdd(1, "Liking");
                    giCount++;
                    giTxt.text = giCount + "/" + Common.goShellNeed[goShellTimes].ToString();
                    // The fill is count divided by the current need. The shell game is set up only
                    // when this is exactly 1.
                    GoodImpression.fillAmount = giCount / Common.goShellNeed[goShellTimes];
                    objectPool.AddPoolObject(other.gameObject);
                    // 爱心满了 下一次启动 壳开启游戏
                    if (GoodImpression.fillAmount == 1 && !Common.isShop_Dance && !Common.isShop_Driving)
                    {
                        // With a full bar and no shop drive or dance active, the next game state
                        // becomes Shell. Music and voices stop, the controls are hidden, the ready
                        // layer is shown and the bar empties.
                        Common.nextGameState = Common.GameState.Shell;
                        bgMusic.Stop();
                        mSound.Stop();
                        goldSay.Stop();
                        gbc.gameObject.SetActive(false);
                        ReadyLayer.gameObject.SetActive(true);
                        GoodImpression.fillAmount = 0;
                    }
                }
                // 碰撞到道具
                if (other.transform.CompareTag("props"))
                {
                    // 碰到玫瑰道具
                    if (other.name == "Props_Rose")
                    {
                        // 显示玫瑰数量
                        gbc.GetComponent<GButtonControl>().RoseUICt(true);
                        objectPool.AddPoolObject(other.gameObject);

                    }
                    // 碰到成关道具
                    else if (other.name == "Props_Chenguan")
                    {
                        // 如果碰撞时使用道具状态
                        if (Common.isShop_ChengGuan)
                        {
                            // While a shop shield is active, a picked-up shield does not stack; it
                            // is discarded.
                            isHaveCG = false;
                        }
                        else
                        {
                            isHaveCG = true;
                            gbc.GetComponent<GButtonControl>().shop_ChenGuan.gameObject.SetActive(true);
                            hudun.gameObject.SetActive(true);
                        }
                        objectPool.AddPoolObject(other.gameObject);
                    }
                    // 碰到舞蹈道具 显示跳舞按钮
                    else if (other.name == "Props_Dance")
                    {
                        // The dance prop only arms the dance button; the dance itself starts
                        // elsewhere.
                        danceFlags = true;
                        gbc.GetComponent<GButtonControl>().Dance.image.color = new Color(1, 1, 1, 1);
                        gbc.GetComponent<GButtonControl>().DanceBtnEft.gameObject.SetActive(true);
                        objectPool.AddPoolObject(other.gameObject);
                    }
                    // 碰到飞车道具
                    else if (other.name == "Props_Driving")
                    {
                        // 判断 飞车状态 死亡 跳舞 烟雾 时 取消触发
                        if (Common.playerState != Common.PlayerState.Driving && Common.playerState != Common.PlayerState.Dance && Common.deathState != Common.DeathState.begin && Common.playerState != Common.PlayerState.Smoke)
                        {
                            // A drive prop starts driving only outside drive, dance, smoke and the
                            // death dash, and it is recycled in every case.
                            gbc.GetComponent<GButtonControl>().ToDriving();
                        }
                        objectPool.AddPoolObject(other.gameObject);
                    }
                    // 碰到磁力道具
                    else if (other.name == "Props_Magnet")
                    {
                        // The timer restarts only when the magnet is off, so a second magnet
                        // picked up while active does not extend it.
                        if (!Common.isMagnet)
                        {
                            Common.isMagnet = true;
                            magnetTime = 0;
                        }
                        // 判断 飞车状态 死亡 跳舞 烟雾 时 取消触发
                        if (Common.playerState != Common.PlayerState.Dance && Common.playerState != Common.PlayerState.Driving && Common.playerState != Common.PlayerState.Smoke && Common.deathState != Common.DeathState.begin)
                        {
                            magnetEts.gameObject.SetActive(true);
                            magnetFEts.gameObject.SetActive(true);
                        }
                        objectPool.AddPoolObject(other.gameObject);
                    }
                }

                // 碰撞到榴莲
                if (other.gameObject.CompareTag("durian"))
                {
                    // 特殊飞车状态死亡时不计算
                    if (Common.playerState == Common.PlayerState.Driving || Common.playerState == Common.PlayerState.Dance || Common.playerState == Common.PlayerState.Smoke || Common.deathState == Common.DeathState.begin)
                    {
                        // Durians use the same rules as roadblocks but apply in NewbieMode too.
                        CreateBoomEft(other.transform);
                        other.gameObject.SetActive(false);
                    }
                    else if (Common.isShop_ChengGuan)
                    {
                        CreateBoomEft(other.transform);
                        other.gameObject.SetActive(false);
                        Common.isShop_ChengGuan = false;
                        Common.propsData[2].Count -= 1;
                        PlayerPrefs.SetString(Common.playerName + "And Props" + Common.propsData[2].PropsName, Common.propsData[2].ToString());
                        gbc.GetComponent<GButtonControl>().shop_ChenGuan.gameObject.SetActive(false);
                        hudun.gameObject.SetActive(false);

                    }
                    else if (isHaveCG)
                    {
                        CreateBoomEft(other.transform);
                        other.gameObject.SetActive(false);
                        isHaveCG = false;
                        gbc.GetComponent<GButtonControl>().shop_ChenGuan.gameObject.SetActive(false);
                        hudun.gameObject.SetActive(false);
                    }
                    else
                    {
                        DeathSet();
                    }
                }
                // 弹簧
                if (other.transform.parent.gameObject.CompareTag("tanhuang") && (Common.playerState != Common.PlayerState.Driving && Common.playerState != Common.PlayerState.Dance && Common.deathState != Common.DeathState.begin))
                {
                    // A spring is recognised by its parent's tag. The parent's image plays the
                    // spring frames while the player bounces with a speed bonus of 15.
                    tanhuang = other.transform.parent.GetComponent<RawImage>();
                    // fps and the frame index are reset because they are shared with the smoke
                    // animation.
                    fps = tanhuangPic.Length;
                    arrAnimCurrent = 0;
                    Common.SpeedUpgrade = 15;
                    backgroundJump = 2;
                    Common.playerState = Common.PlayerState.BounceJump;
                    PlayerAnimation("qitiao");
                    // The flat bounce picture replaces the skeleton 0.2 s later.
                    StartCoroutine(BounceJumpLate());
                }

                // 提示点
                if (other.CompareTag("QuestionMark"))
                {
                    // A question mark opens the current guide step, switches the game to the
                    // newbie guide and freezes the skeleton.
                    cf.NGFunction(Common.helpStep, objectPool, gbc.parent);
                    Common.gameState = Common.GameState.NewBieGuide;
                    Common.buttonSate = Common.ButtonSate.CanUse;
                    objectPool.AddPoolObject(other.gameObject);
                    sa.timeScale = 0;
                }
                // Returning here keeps the dead-state branch below from also running for this
                // trigger.
                return;
            }
        }

        // After a real death, hearts touched are still returned to the pool.
        if (Common.playerState == Common.PlayerState.Death && Common.deathState != Common.DeathState.begin)
        {
            if (other.transform.CompareTag("redLips"))
            {
                objectPool.AddPoolObject(other.gameObject);
            }
        }
    }

    /// <summary>
    /// Delayed swap to the bounce picture, drawn under the skeleton's layer.
    /// </summary>
    IEnumerator BounceJumpLate()
    {
        yield return new WaitForSeconds(0.2f);
        GetComponent<MeshRenderer>().sortingOrder = 0;
        body.texture = bounceJumpPic;
        body.gameObject.SetActive(true);
    }
    /// <summary>
    /// Rises at bounceSpeed, which drops 1 per frame but not below 4 (10, 9, …, 5, 4), until 350
    /// above the floor. Then it falls, gaining 0.9 downward per frame, and on landing resets
    /// everything back to Run.
    /// </summary>
    void BounceJump()
    {
        // Not a smoke animation, so it loops; a time of 0.1 makes one full spring cycle last 0.1
        // s.
        ArrayAnimtion(tanhuangPic, tanhuang, "tanhuang", 0.1f);
        transform.Translate(Vector3.up * bounceSpeed * Time.deltaTime);
        if (bounceUP)
        {
            if (bounceSpeed >= 5)
            {
                bounceSpeed += speedOffet;
            }
        }
        else
        {
            bounceSpeed += speedOffet + 0.1f;
        }


        if (transform.localPosition.y >= floorPoint + 350 && bounceUP)
        {
            bounceUP = false;
            // Flipping the sign turns the current rise speed, for example 4, into a fall of -4.
            bounceSpeed = -bounceSpeed;
        }
        if (transform.localPosition.y <= floorPoint && !bounceUP)
        {
            Common.SpeedUpgrade = 0;
            bounceUP = true;
            SpeedReset();
            Common.playerState = Common.PlayerState.Run;
            GetComponent<MeshRenderer>().sortingOrder = 1;
            PlayerAnimation("paobu");
            body.gameObject.SetActive(false);
            background.transform.localPosition = new Vector3(background.transform.localPosition.x, 0, background.transform.localPosition.z);
            transform.localPosition = new Vector3(transform.localPosition.x, floorPoint, transform.localPosition.z);
        }
    }

    /// <summary>
    /// Solid collisions smash and recycle the other object only in invulnerable states.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other)
    {
        if (Common.playerState == Common.PlayerState.Driving || Common.playerState == Common.PlayerState.Dance || Common.playerState == Common.PlayerState.Smoke || Common.deathState == Common.DeathState.begin)
        {
            CreateBoomEft(other.transform);
            objectPool.AddPoolObject(other.gameObject);
        }
    }

    /// <summary>
    /// The same check on every contact frame removes objects that were already touching when
    /// invulnerability began.
    /// </summary>
    void OnCollisionStay2D(Collision2D other)
    {
        if (Common.playerState == Common.PlayerState.Driving || Common.playerState == Common.PlayerState.Dance || Common.playerState == Common.PlayerState.Smoke || Common.deathState == Common.DeathState.begin)
        {
            CreateBoomEft(other.transform);
            objectPool.AddPoolObject(other.gameObject);
        }
    }


    /// <summary>
    /// Recycles every floor tile and coin under MediumShot, then the background object itself.
    /// </summary>
    void BgDestroy(GameObject go)
    {
        Transform mFloor = go.transform.FindChild("MediumShot/Floor");
        Transform mArray = go.transform.FindChild("MediumShot/CoinsArray");
        // 回收地面
        for (int i = 0; i < mFloor.childCount; i++)
        {
            objectPool.AddPoolObject(mFloor.GetChild(i).gameObject);
        }
        for (int i = 0; i < mArray.childCount; i++)
        {
            objectPool.AddPoolObject(mArray.GetChild(i).gameObject);
        }
        // 回收背景
        objectPool.AddPoolObject(go);
    }

    /// <summary>
    /// Restores the start values for all jump phases, the spring bounce and the background speed.
    /// Every landing and Init call it, so the next jump starts rising again.
    /// </summary>
    public void SpeedReset()
    {
        jumpOneSpeed = 10f;
        jumpTwoSpeed = 6f;
        jumpThreeSpeed = 6f;
        backgroundJump = 1;
        bounceSpeed = 10;
        jumpflag = true;
        hangTime = 0;
    }

    // 扔金币词条
    public void GoldThrow(string type)
    {
        // Thrown items come from the pool, go under CollisionGO at x 640 and at a y in steps of 10
        // from 0 to 390, because Next(0, 40) returns 0 to 39.
        GameObject go = objectPool.GetObjectForType(type, false);
        go.transform.SetParent(transform.parent.parent.FindChild("CollisionGO"));
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = Quaternion.identity;
        go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(640, ran.Next(0, 40) * 10, 0);
        // 金币语音
        if (type != "RedLips")
        {
            // Thrown items other than hearts play the throw voice.
            goldSay.clip = goldThrowSay;
            cf.AudioPlay(goldSay, "Sound");
        }
        else
        {
            // Thrown hearts are reinitialised and trigger face 1 on the control UI instead.
            go.GetComponent<GoldnThrow>().DefautlInit();
            gbc.GetComponent<GButtonControl>().FaceShow(1);
        }
    }

    // 角色动画设置
    public void PlayerAnimation(string name)
    {
        // The run, drive and glide-run animations loop; all others play once.
        if (name == "paobu" || name == "qiche" || name == "huabu")
        {
            sa.state.SetAnimation(0, name, true);
            if (name == "qiche" && Common.currentRole == "ZhaiNan")
            {
                // ZhaiNan and YaoGunNan have one bone scaled to 1 in qiche and to 0 in the other
                // looping animations, which collapses it horizontally.
                sa.skeleton.FindBone("bone44").ScaleX = 1;
            }
            else if (Common.currentRole == "ZhaiNan")
            {
                sa.skeleton.FindBone("bone44").ScaleX = 0;
            }
            if (name == "qiche" && Common.currentRole == "YaoGunNan")
            {
                sa.skeleton.FindBone("bone50").ScaleX = 1;
            }
            else if (Common.currentRole == "YaoGunNan")
            {
                sa.skeleton.FindBone("bone50").ScaleX = 0;
            }
        }
        else
        {
            sa.state.SetAnimation(0, name, false);
        }
        // Playback speeds per animation. Names not listed here keep the previous timeScale.
        if (name == "jiangluo")
        {
            sa.timeScale = 0.8f;
        }
        if (name == "qitiao")
        {
            sa.timeScale = 1.5f;
        }
        if (name == "2jitiao")
        {
            sa.timeScale = 2.5f;
        }
        if (name == "xiahua")
        {
            sa.timeScale = 20;
        }
        if (name == "huabu")
        {
            sa.timeScale = 0.8f;
        }
        if (name == "paobu_diuhua")
        {
            sa.timeScale = 2f;
        }
        if (name == "paobu")
        {
            sa.timeScale = 2f;
        }
        if (name == "qiche")
        {
            sa.timeScale = 2f;
        }
        if (name == "xiahua_qisheng")
        {
            sa.timeScale = 1f;
        }
    }

    // 贴图动画启动
    // tx:贴图集合
    // ri:显示贴图的控件
    // type:动画类型
    // time:动画时间
    void ArrayAnimtion(Texture2D[] tx, RawImage ri, string type, float time)
    {
        // The frame advances once per time / fps seconds. For example, 20 smoke frames with a time
        // of 1 step every 0.05 s.
        animTime += Time.deltaTime;
        if (ri != null)
        {
            ri.texture = tx[arrAnimCurrent];
        }
        if (animTime >= time / fps)
        {
            arrAnimCurrent += 1;
            animTime = 0;
        }
        // Smoke stops at its last index, hides its image and re-arms smokeFlags; other sequences
        // wrap to frame 0.
        if (arrAnimCurrent >= tx.Length - 1)
        {
            if (type == "smoke")
            {
                arrAnimCurrent = tx.Length - 1;
                ri.gameObject.SetActive(false);
                smokeFlags = true;
            }
            else
            {
                arrAnimCurrent = 0;
            }
        }
    }

    // 烟雾启动
    IEnumerator SmokeLate()
    {
        // 烟雾->跑步的状态
        if (Common.nextPlayerState == Common.PlayerState.Run)
        {
            // WaitForSeconds(0) defers the rest to a later frame. The car, wheels and picture are
            // then hidden, the normal layer restored and the state set to Run.
            yield return new WaitForSeconds(0f);
            leftWheel.gameObject.SetActive(false);
            rightWheel.gameObject.SetActive(false);
            car.gameObject.SetActive(false);
            body.gameObject.SetActive(false);
            drivingCDFlags = true;
            GetComponent<MeshRenderer>().sortingOrder = 1;
            PlayerAnimation("paobu");
            Common.playerState = Common.nextPlayerState;
        }
        // 烟雾->飞车的状态
        if (Common.nextPlayerState == Common.PlayerState.Driving)
        {
            // Entering a drive shows the smoke and resets drivingTime so the skill drive counts
            // from zero.
            smokeIm.gameObject.SetActive(true);
            drivingTime = 0;
            yield return new WaitForSeconds(0f);
            // The two roles that drive through the skeleton play qiche; the others show the car
            // sprite and drop the skeleton below it.
            if (Common.currentRole == "ZhaiNan" || Common.currentRole == "YaoGunNan")
            {
                GetComponent<MeshRenderer>().sortingOrder = 1;
                PlayerAnimation("qiche");
            }
            else
            {
                car.gameObject.SetActive(true);
                leftWheel.gameObject.SetActive(true);
                rightWheel.gameObject.SetActive(true);
                GetComponent<MeshRenderer>().sortingOrder = 0;
            }
            body.gameObject.SetActive(false);
            umbrella.gameObject.SetActive(false);
            Common.playerState = Common.nextPlayerState;
        }
    }

    public void CreateShellDialog(int index)
    {
        // The index picks the outcome: below shellProb[0] gives ThumbUp with shellId 0, otherwise
        // FangPi with shellId 1. For example, with shellProb[0] 60, an index of 30 gives ThumbUp.
        ShellLayer.gameObject.SetActive(true);

        if (index < Common.shellProb[0])
        {
            ShellLayer.FindChild("ThumbUp").gameObject.SetActive(true);
            ShellLayer.FindChild("ThumbUp").GetComponent<ThumbUp>().Init();
            Common.shellId = 0;
        }
        else
        {
            ShellLayer.FindChild("FangPi").gameObject.SetActive(true);
            ShellLayer.FindChild("FangPi").GetComponent<FangPiControl>().Init();
            Common.shellId = 1;
        }

        // Thrown hearts still on screen are recycled; GetComponentsInChildren without arguments
        // only finds active objects.
        GoldnThrow[] goldnThrows = transform.parent.parent.GetComponentsInChildren<GoldnThrow>();
        foreach (GoldnThrow goldnThrow in goldnThrows)
        {
            if (goldnThrow.transform.CompareTag("redLips"))
            {
                objectPool.AddPoolObject(goldnThrow.gameObject);
            }
        }
    }

    // 爱心归零
    public void GIReset()
    {
        // Empties the bar and shows "0/need". If goShellTimes is 5 and goShellNeed has 3 entries,
        // it is clamped to 2.
        giCount = 0;
        GoodImpression.fillAmount = 0;
        if (goShellTimes >= Common.goShellNeed.Length)
        {
            goShellTimes = Common.goShellNeed.Length - 1;
        }
        giTxt.text = giCount + "/" + Common.goShellNeed[goShellTimes].ToString();
    }

    // 死亡状态 复活开始
    void DeathSet()
    {
        // Hides the magnet, shield and slide effects, sets the state to Death and freezes the
        // skeleton before choosing the outcome.
        if (magnetEts.gameObject.activeSelf)
        {
            magnetEts.gameObject.SetActive(false);
        }
        if (magnetFEts.gameObject.activeSelf)
        {
            magnetFEts.gameObject.SetActive(false);
        }
        if (hudun.gameObject.activeSelf)
        {
            hudun.gameObject.SetActive(false);
        }
        if (declineEts.gameObject.activeSelf)
        {
            declineEts.gameObject.SetActive(false);
        }
        Common.playerState = Common.PlayerState.Death;

        // 死亡动画停止
        sa.timeScale = 0;
        // 死亡状态时 购买死亡冲刺道具
        if (Common.isShop_Death)
        {
            // Death dash: the distance is reset, the death state becomes begin and the player
            // drives from anchored (276, floorPoint). Driving measures the dash and ends it, and
            // invulnerable collisions stay active during it.
            drivingMeter = 0;
            Common.deathState = Common.DeathState.begin;
            smokeIm.gameObject.SetActive(true);
            if (Common.currentRole == "ZhaiNan" || Common.currentRole == "YaoGunNan")
            {
                PlayerAnimation("qiche");
            }
            else
            {
                car.gameObject.SetActive(true);
                leftWheel.gameObject.SetActive(true);
                rightWheel.gameObject.SetActive(true);
                GetComponent<MeshRenderer>().sortingOrder = 0;
            }

            // Moves the player to x 276 at ground level for the dash.
            GetComponent<RectTransform>().anchoredPosition3D = new Vector3(276, floorPoint, 0);
            bgMusic.clip = drivingMusic;
            bgMusic.Stop();
            if (umbrella.gameObject.activeSelf)
            {
                umbrella.gameObject.SetActive(false);
            }
            if (body.gameObject.activeSelf)
            {
                body.gameObject.SetActive(false);
            }
            // 关闭特效
            magnetEts.gameObject.SetActive(false);
            hudun.gameObject.SetActive(false);
            cf.AudioPlay(bgMusic, "Music");
            // 显示特效
            qicheEts.gameObject.SetActive(true);
            // 车票UI
            GButtonControl mGBC = gbc.GetComponent<GButtonControl>();
            // Shows the prop tip with the death-dash icon and label.
            mGBC.tips.gameObject.SetActive(true);
            mGBC.tips.FindChild("Logo").GetComponent<Image>().sprite = mGBC.shop_Death.sprite;
            mGBC.tips.FindChild("Text").GetComponent<Text>().text = "死亡冲刺";

        }
        else if (Common.isShop_JieLi)
        {
            // 买节澜死亡的词条时 BGC处理飞车
            Common.deathState = Common.DeathState.mid;
            // Relay: the death state becomes mid and the relay button is shown; the dialog is not
            // opened here.
            gbc.GetComponent<GButtonControl>().Death_JieLi.gameObject.SetActive(true);
        }
        // 取消以上的购买 进入摔死的状态
        else
        {
            // No death prop is active: the death state becomes end and the dialog opens
            // immediately.
            Common.deathState = Common.DeathState.end;
            DeathDialogShow();
        }
    }

    //死亡Dialog展示
    public void DeathDialogShow()
    {
        // Deactivating the player stops Update and collisions. The revive price grows with each
        // revive: fuhuoPay 100 and FuHuoCount 2 show 300.
        gameObject.SetActive(false);
        // UI上显示 死亡费用
        deathDialog.FindChild("GameObject/Price").GetComponent<Text>().text = (Common.fuhuoPay * (1 + FuHuoCount)).ToString();
        deathDialog.gameObject.SetActive(true);
    }

    // 护盾爆炸特效处理
    public void CreateBoomEft(Transform target)
    {
        // The pool and effects references are looked up again if they are missing, so an explosion
        // can be created even before Init has set them.
        objectPool = objectPool == null ? GameObject.Find("ObjectPool").transform.GetComponent<ObjectPool>() : objectPool;
        GameObject go = objectPool.GetObjectForType("BoomEft", false);
        effects = effects == null ? GameObject.Find("Effects").transform : effects;
        // The explosion is parented to the effects layer at the target's world position with unit
        // scale.
        go.transform.SetParent(effects);
        go.transform.position = target.position;
        go.transform.localScale = Vector3.one;
    }
}

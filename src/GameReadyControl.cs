/*
 * Runs the transition screen between game states. While Common.gameState is Ready, it steps a mask
 * sprite sequence to its last frame and opens a player dialog. On a later frame it copies
 * Common.nextGameState into Common.gameState and deactivates itself. When the next state is Shell,
 * it also plays a texture sequence on the effect image. GoToMainGame resets the player, background
 * and scrolling layers for a new run. Because OnEnable clears the frame counters, each activation
 * replays the mask from the start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameReadyControl : MonoBehaviour
{
    private CommonFunction cf = new CommonFunction();

    AudioSource goShellSound;

    Image mImage;

    /// <summary>
    /// Mask frames loaded from Effects/GoShell; BackMaskAnim steps through them, and Update treats
    /// the last index as the end of the transition.
    /// </summary>
    Sprite[] mSp;
    private int current;       //当前播放帧图片索引

    /// <summary>
    /// Seconds accumulated since the last mask frame step, not a frame rate; the step happens once
    /// it passes 0.1.
    /// </summary>
    private float fps;           //帧频

    private RawImage shellEffect;

    private ObjectPool op;

    private Transform floor;

    private Transform gbc;

    /// <summary>
    /// Seconds accumulated while the component updates; OnEnable does not reset it, so after the
    /// first 0.2 s every later activation sets the Ready state on its first frame.
    /// </summary>
    private  float time = 0f;

    private float animTime = 0f;

    /// <summary>
    /// Index into readyPic; it wraps to 0 only after the last picture, so an interrupted sequence
    /// resumes where it stopped.
    /// </summary>
    private int currentFram = 0;

    private System.Random ran = new System.Random();

    Texture2D[] readyPic;

    private Transform shellLayer;
    private Transform gameLayer;


    /// <summary>
    /// 角色类型
    /// </summary>
    public PlayerControl playerCt;
    private FloorMove floorMv;
    private DistaviewMove distaviewMv;
    private MediumShotMove mediumShotMv;

    /// <summary>
    /// Resets the frame state on every enable so each transition starts from the first frame. The
    /// shell effect and its sound only appear when the next state is not Run.
    /// </summary>
    void OnEnable()
    {
        isStop = false;
        fps = 0f;
        current = 0;
        // Only a Run transition skips the shell effect and its sound; every other next state shows
        // the effect, which ReadyAnimtion hides again.
        if (Common.nextGameState == Common.GameState.Run)
        {
            shellEffect.gameObject.SetActive(false);
        }
        else
        {
            shellEffect.gameObject.SetActive(true);
            cf.AudioPlay(goShellSound, "Sound");
        }
    }

    void Awake()
    {
        goShellSound = GetComponent<AudioSource>();

        op = GameObject.Find("ObjectPool").GetComponent<ObjectPool>();

        mImage = transform.FindChild("BackMask").GetComponent<Image>();

        mSp = Resources.LoadAll<Sprite>("Effects/GoShell");

        shellEffect = shellEffect != null ? shellEffect : transform.FindChild("Effects").GetComponent<RawImage>();

        readyPic = Common.LoadAnimPicture("ShellSprite/ReadySprite");

        shellLayer = shellLayer != null ? shellLayer : transform.parent.FindChild("ShellLayer");

        gameLayer = gameLayer != null ? gameLayer : GameObject.Find("MainGame").transform.FindChild("GameLayer");

        floor = gameLayer.FindChild("Background1/Floor");
        moon = gameLayer.FindChild("Background1/Moon");
        gbc = gbc != null ? gbc : transform.parent.FindChild("Control");
        playerCt = playerCt != null ? playerCt : gameLayer.FindChild("Background1/Player").GetComponent<PlayerControl>();
        floorMv = floorMv != null ? floorMv : gameLayer.FindChild("Background1/Floor").GetComponent<FloorMove>();
        distaviewMv = distaviewMv != null ? distaviewMv : gameLayer.FindChild("Background1/Distanview").GetComponent<DistaviewMove>();
        mediumShotMv = mediumShotMv != null ? mediumShotMv : gameLayer.FindChild("Background1/MediumShot").GetComponent<MediumShotMove>();
    }

    void Update()
    {
        time += Time.deltaTime;

        if (Common.gameState == Common.GameState.Ready)
        {
            // The transition takes two passes at the last frame. The first pass sets isStop and
            // opens the dialog, and the next pass commits the state change. With an empty mSp, the
            // bound is -1, so this holds on the first Ready frame.
            if (current >= mSp.Length - 1 && isStop)
            {
                if (Common.nextGameState == Common.GameState.Run)
                {
                    Common.gameState = Common.nextGameState;
                    playerCt.PlayerAnimation("paobu");
                    // Passes both floor children with mode 0 and the floor's parent with mode 1 to
                    // CriticalScreen, using the pool and the player's transform.
                    cf.CriticalScreen(op,playerCt.transform, floor.GetChild(0), 0);
                    cf.CriticalScreen(op,playerCt.transform, floor.GetChild(1), 0);
                    cf.CriticalScreen(op,playerCt.transform, floor.parent, 1);
                    transform.gameObject.SetActive(false);
                }
                else
                {
                    Common.gameState = Common.nextGameState;
                    transform.gameObject.SetActive(false);
                }
            }
            else if (current >= mSp.Length - 1 && !isStop)
            {
                isStop = true;
                // ran.Next(0,100) gives 0 to 99; the upper bound is exclusive.
                playerCt.CreateShellDialog(ran.Next(0,100));
            }
            else
            {
                BackMaskAnim();
            }
        }

        if (Common.nextGameState == Common.GameState.Shell)
        {
            ReadyAnimtion();
        }
        // Entering Ready here is what lets the mask animation above start on a later frame.
        if (time > 0.2f && gameObject.activeSelf)
        {
            Common.gameState = Common.GameState.Ready;
        }
        if (Common.nextGameState == Common.GameState.Run && shellLayer.gameObject.activeSelf)
        {
            shellLayer.gameObject.SetActive(false);
        }
        
    }

    void ReadyAnimtion()
    {
        animTime += Time.deltaTime;

        // The current picture is shown before the index advances, so the bounds check below keeps
        // the next read valid. With 5 pictures at 0.06 s each, the effect hides after about 0.3 s.
        shellEffect.texture = readyPic[currentFram];

        if (animTime >= 0.06f)
        {
            currentFram++;
            animTime = 0f;
        }
        if (currentFram > readyPic.Length - 1)
        {
            currentFram = 0;
            shellEffect.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Starts a new run: picks a different background, counts the visit, adds haogandu to the
    /// run's liking, and realigns the scrolling layers.
    /// </summary>
    public void GoToMainGame(int haogandu)
    {
        RandomBg();

        playerCt.goShellTimes++;
        playerCt.GIReset();
        gbc.GetComponent<GButtonControl>().GameAdd(haogandu, "Liking");


        // Places the floor a whole number of 1280-wide screens to the left. For example, floorRoad
        // 1 gives (1+2)*-1280 = -3840. The other two layers then copy this position and road index
        // so all three scroll in step.
        floorMv.transform.localPosition = new Vector3((floorMv.floorRoad+2)*-1280, floorMv.transform.localPosition.y, floorMv.transform.localPosition.z);
        distaviewMv.transform.localPosition = floorMv.transform.localPosition;
        mediumShotMv.transform.localPosition = floorMv.transform.localPosition;
        mediumShotMv.mediumShotRoad = floorMv.floorRoad;
        distaviewMv.distantviewRoad = floorMv.floorRoad;
        playerCt.bgMusic.clip = playerCt.localMusic;
        cf.AudioPlay(playerCt.bgMusic, "Music");
        playerCt.Reset();
        gbc.gameObject.SetActive(true);
        playerCt.transform.parent.gameObject.SetActive(true);
    }

    private Transform moon;
    private bool isStop;
    /// <summary>
    /// Draws 0, 1 or 2 and draws again until the value differs from the current background, so the
    /// background always changes. A current value outside 0 to 2 accepts the first draw. Only the
    /// Viaduct background hides the moon.
    /// </summary>
    private int RandomBg()
    {
        int backGround = ran.Next(0,3);

        if ((int)Common.backgroundName == backGround)
        {
            return RandomBg();
        }

        Common.backgroundName = (Common.BackgroundName)backGround;

        if (Common.backgroundName == Common.BackgroundName.Viaduct)
        {
            moon.gameObject.SetActive(false);
        }
        else
        {
            moon.gameObject.SetActive(true);
        }

        return backGround;
    }

    void BackMaskAnim()
    {
        fps += Time.deltaTime;
        // The index increments before the sprite is set, so this method never assigns index 0. It
        // then clamps at the last index, so the image holds the final frame.
        if (fps > 0.1f)
        {
            fps = 0f;
            current++; 
           
            if (current >= mSp.Length)

            {

                current = mSp.Length - 1;

            }
            mImage.sprite = mSp[current];
        }
      
    }
}

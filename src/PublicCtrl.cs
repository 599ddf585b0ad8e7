/*
 * Plays flipbook effects by swapping the texture of RawImages with frames loaded from
 * Resources/Effects folders. Init finds each target image and loads its frames; Update then, while
 * the game runs, steps each visible effect at a period of cycle seconds divided by frame count,
 * leaving frame stepping and deactivation to CommonFunction.ArrayAnimtion. The leaves effect is
 * also switched on and off at random intervals through StateChange. While paused, the resume
 * countdown plays instead, with a sound per frame, and once its object goes inactive
 * GButtonControl.GameGoOn is called to resume.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class PublicCtrl : MonoBehaviour
{
    Transform gbc;
    CommonFunction cf = new CommonFunction();
    System.Random ran = new System.Random();

    public RawImage luoYe;
    Texture2D[] luoYeTx;
    int luoyeCurrent;
    float luoYefpsTime;
    float luoYeAnimTime;
    float luoYeTime;

    RawImage hudun;
    Texture2D[] hudunTx;
    int hudunCurrent;
    float hudunfpsTime;

    Transform qiche;
    RawImage kaiChe_SpeedUp;
    Texture2D[] kaiChe_SpeedUpTx;
    int kaiChe_SpeedUpCurrent;
    float kaiChe_SpeedUpfpsTime;

    RawImage kaiChe_Smoke;
    Texture2D[] kaiChe_SmokeTx;
    int kaiChe_SmokeCurrent;
    float kaiChe_SmokefpsTime;

    RawImage xiahua;
    Texture2D[] xiahuaTx;
    int xiahuaCurrent;
    float xiahuafpsTime;

    RawImage run;
    Texture2D[] runTx;
    int runCurrent;
    float runfpsTime;

    RawImage pfEat;
    Texture2D[] pfEatTx;
    int pfEatCurrent;
    float pfEatfpsTime;

    RawImage magnet;
    Texture2D[] magnetTx;
    int magnetCurrent;
    float magnetfpsTime;
    /// <summary>
    /// Passed to ArrayAnimtion as an extra argument; it starts at 0 and is set to -1 or 1 when the
    /// magnet frames reach an end.
    /// </summary>
    int magnetI;

    RawImage magnetF;
    Texture2D[] magnetFTx;
    int magnetFCurrent;

    Transform gameGoOn;
    RawImage gameGoOnRi;
    Texture2D[] gameGoOnTx;
    int gameGoOnCurrent;
    float gameGoOnfpsTime;
    Transform gameGoOnHalo;
    AudioSource gameGoOnSound;

    RawImage danceArray;
    Texture2D[] danceTx;
    int danceCurrent;
    float dancefpsTime;
    Texture2D[] danceStarTx;
    RawImage danceStar;
    int danceStarCurrent;

    void Start()
    {
        Init();
    }
    void Init()
    {
        // Each lookup keeps a reference set in the Inspector or by an earlier call and searches
        // the hierarchy only when null, while frames and counters are reloaded and reset each
        // time.
        gbc = gbc != null ? gbc : GameObject.Find("ButtonCt").transform.FindChild("Control");
        //落叶
        luoYeTx = Resources.LoadAll<Texture2D>("Effects/LuoYe");
        luoYe = luoYe != null ? luoYe : transform.FindChild("LuoYe").GetComponent<RawImage>();
        luoyeCurrent = 0;
        luoYefpsTime = 0.0f;
        luoYeAnimTime = 0.0f;
        // StateChange flips the leaves visibility and returns the seconds until the next flip, 10
        // to 29.
        luoYeTime = StateChange(luoYe, 10, 30, "LuoYe");


        //护盾
        hudunTx = Resources.LoadAll<Texture2D>("Effects/HuDun");
        hudun = hudun != null ? hudun : transform.FindChild("HuDun/Halo").GetComponent<RawImage>();
        hudunCurrent = 0;
        hudunfpsTime = 0.0f;


        //开车
        qiche = qiche != null ? qiche : transform.FindChild("QiChe");
        kaiChe_SpeedUp = kaiChe_SpeedUp != null ? kaiChe_SpeedUp : qiche.FindChild("SpeedUp").GetComponent<RawImage>();
        kaiChe_SpeedUpTx = Resources.LoadAll<Texture2D>("Effects/SpeedUp");
        kaiChe_SpeedUpCurrent = 0;
        kaiChe_SpeedUpfpsTime = 0.0f;

        kaiChe_Smoke = kaiChe_Smoke != null ? kaiChe_Smoke : qiche.FindChild("Smoke").GetComponent<RawImage>();
        kaiChe_SmokeTx = Resources.LoadAll<Texture2D>("Effects/CarSmoke");
        kaiChe_SmokeCurrent = 0;
        kaiChe_SmokefpsTime = 0.0f;

        //吓滑
        xiahua = xiahua != null ? xiahua : transform.FindChild("Decline").GetComponent<RawImage>();
        xiahuaTx = Resources.LoadAll<Texture2D>("Effects/Decline");
        xiahuaCurrent = 0;
        xiahuafpsTime = 0f;

        //跳
        run = run != null ? run : transform.FindChild("Run").GetComponent<RawImage>();
        runTx = Resources.LoadAll<Texture2D>("Effects/Run");
        runCurrent = 0;
        runfpsTime = 0f;

        //吃菠萝
        pfEat = pfEat != null ? pfEat : transform.FindChild("PfEat").GetComponent<RawImage>();
        pfEatTx = Resources.LoadAll<Texture2D>("Effects/PfEat");
        pfEatCurrent = 0;
        pfEatfpsTime = 0.0f;

        //磁力
        magnet = magnet != null ? magnet : transform.FindChild("Magnet").GetComponent<RawImage>();
        magnetTx = Resources.LoadAll<Texture2D>("Effects/Magnet");
        magnetCurrent = 0;
        magnetfpsTime = 0.0f;

        // The forward magnet and dance images are found under GameLayer rather than under this
        // object.
        magnetF = magnetF != null ? magnetF : GameObject.Find("GameLayer").transform.FindChild("MangetForward").GetComponent<RawImage>();
        magnetFTx = Resources.LoadAll<Texture2D>("Effects/MagnetForward");
        magnetFCurrent = 0;



        //游戏继续
        gameGoOn = gameGoOn != null ? gameGoOn : gbc.parent.FindChild("GameGoOn");
        gameGoOnRi = gameGoOnRi != null ? gameGoOnRi : gameGoOn.FindChild("JiShu").GetComponent<RawImage>();
        gameGoOnTx = Resources.LoadAll<Texture2D>("Effects/GameGoOn");
        gameGoOnfpsTime = 0.0f;
        gameGoOnCurrent = 0;
        gameGoOnHalo = gameGoOnHalo != null ? gameGoOnHalo : gameGoOnRi.transform.FindChild("Halo");
        gameGoOnSound = gameGoOnSound != null ? gameGoOnSound : gameGoOn.GetComponent<AudioSource>();


        //随机模式
        danceArray = danceArray != null ? danceArray : GameObject.Find("GameLayer").transform.FindChild("Array").GetComponent<RawImage>();
        danceCurrent = 0;
        dancefpsTime = 0f;
        danceTx = Resources.LoadAll<Texture2D>("Effects/Dance");

        danceStar = danceStar != null ? danceStar : transform.FindChild("Dance/Star").GetComponent<RawImage>();
        danceStarTx = Resources.LoadAll<Texture2D>("Effects/DanceStar");
            
    }



	void Update()
    {
        if (Common.gameState == Common.GameState.Run)
        {

            //落叶
            luoYeAnimTime += Time.deltaTime;
            if (luoYe.gameObject.activeSelf)
            {
                luoYefpsTime += Time.deltaTime;
                // A full cycle takes about one second: with 20 frames a frame shows every 0.05 s.
                // The timer is reset to 0, not reduced, so leftover time is dropped and the real
                // rate depends on the frame rate.
                if (luoYefpsTime > 1f / luoYeTx.Length)
                {
                    luoYefpsTime = 0f;
                    luoyeCurrent = cf.ArrayAnimtion(luoYeTx, true, luoyeCurrent, luoYe.gameObject);
                    luoYe.texture = luoYeTx[luoyeCurrent];
                }
            }

            if (luoYeAnimTime >= luoYeTime)
            {
                // StateChange resets luoYeAnimTime, which starts the new interval.
                luoYeTime = StateChange(luoYe, 10, 30, "LuoYe");
            }

            //护盾
            if (hudun.gameObject.activeSelf)
            {
                hudunfpsTime += Time.deltaTime;
                if (hudunfpsTime > 0.5f / hudunTx.Length)
                {
                    hudunfpsTime = 0f;
                    hudunCurrent = cf.ArrayAnimtion(hudunTx, true, hudunCurrent, hudun.gameObject);
                    hudun.texture = hudunTx[hudunCurrent];
                }
            }





            //开车
            if (qiche.gameObject.activeSelf)
            {
                kaiChe_SmokefpsTime += Time.deltaTime;
                if (kaiChe_SmokefpsTime > 0.5f / kaiChe_SmokeTx.Length)
                {
                    kaiChe_SmokefpsTime = 0f;
                    // Both car effects pass the car object to ArrayAnimtion rather than their own
                    // images.
                    kaiChe_SmokeCurrent = cf.ArrayAnimtion(kaiChe_SmokeTx, true, kaiChe_SmokeCurrent, qiche.gameObject);
                    kaiChe_Smoke.texture = kaiChe_SmokeTx[kaiChe_SmokeCurrent];
                }

                kaiChe_SpeedUpfpsTime += Time.deltaTime;
                if (kaiChe_SpeedUpfpsTime > 0.5f / kaiChe_SpeedUpTx.Length)
                {
                    kaiChe_SpeedUpfpsTime = 0f;
                    kaiChe_SpeedUpCurrent = cf.ArrayAnimtion(kaiChe_SpeedUpTx, true, kaiChe_SpeedUpCurrent, qiche.gameObject);
                    kaiChe_SpeedUp.texture = kaiChe_SpeedUpTx[kaiChe_SpeedUpCurrent];
                }
            }
            
            //吓滑
            if (xiahua.gameObject.activeSelf)
            {
                xiahuafpsTime += Time.deltaTime;
                if (xiahuafpsTime > 0.5f / xiahuaTx.Length)
                {
                    xiahuafpsTime = 0f;
                    xiahuaCurrent = cf.ArrayAnimtion(xiahuaTx, true, xiahuaCurrent, xiahua.gameObject);
                    xiahua.texture = xiahuaTx[xiahuaCurrent];
                }
            }

            //跳
            if (run.gameObject.activeSelf)
            {
                runfpsTime += Time.deltaTime;
                if (runfpsTime > 0.3f / runTx.Length)
                {
                    runfpsTime = 0f;
                    // Run, pfEat and the countdown pass false as the second argument; every other
                    // effect passes true.
                    runCurrent = cf.ArrayAnimtion(runTx, false, runCurrent, run.gameObject);
                    run.texture = runTx[runCurrent];
                }
            }

            //吃菠萝
            if (pfEat.gameObject.activeSelf)
            {
                pfEatfpsTime += Time.deltaTime;
                // A whole pfEat cycle lasts 0.05 s, so at usual frame rates it can advance at most
                // one frame per Update.
                if (pfEatfpsTime > 0.05f / pfEatTx.Length)
                {
                    pfEatfpsTime = 0f;
                    pfEatCurrent = cf.ArrayAnimtion(pfEatTx, false, pfEatCurrent, pfEat.gameObject);
                    pfEat.texture = pfEatTx[pfEatCurrent];
                }
            }

            //磁力
            if (magnet.gameObject.activeSelf)
            {
                magnetfpsTime += Time.deltaTime;
                if (magnetfpsTime > 0.3f / magnetTx.Length)
                {
                    magnetfpsTime = 0f;
                    // magnetI becomes -1 once the last frame is shown and 1 once frame 0 is shown,
                    // so it changes only at the two ends of the frame array.
                    magnetCurrent = cf.ArrayAnimtion(magnetTx, true, magnetCurrent, magnet.gameObject,magnetI);
                    if (magnetCurrent == magnetTx.Length - 1)
                    {
                        magnetI = -1;
                    }
                    else if (magnetCurrent == 0)
                    {
                        magnetI = 1;
                    }
                    magnet.texture = magnetTx[magnetCurrent];

                    // The forward magnet image steps on the same tick as the magnet, with its own
                    // counter.
                    magnetFCurrent = cf.ArrayAnimtion(magnetFTx, true, magnetFCurrent, magnetF.gameObject);
                    magnetF.texture = magnetFTx[magnetFCurrent];
                }
            }

            //随机
            if (danceArray.gameObject.activeSelf)
            {
                dancefpsTime += Time.deltaTime;
                if (dancefpsTime > 0.5f / danceTx.Length)
                {
                    dancefpsTime = 0f;
                    danceCurrent = cf.ArrayAnimtion(danceTx, true, danceCurrent, danceArray.gameObject);
                    danceArray.texture = danceTx[danceCurrent];

                    // The star steps on the dance tick with its own counter, which Init does not
                    // reset.
                    danceStarCurrent = cf.ArrayAnimtion(danceStarTx, true, danceStarCurrent, danceStar.gameObject);
                    danceStar.texture = danceStarTx[danceStarCurrent];
                }
            }
        }
        //游戏继续
        if (Common.gameState == Common.GameState.Pause)
        {
            // The countdown runs only while paused, since the Run block above skips during
            // the pause.
            if (gameGoOn.gameObject.activeSelf)
            {
                gameGoOnfpsTime += Time.deltaTime;
                if (gameGoOnfpsTime > 1.5f / gameGoOnTx.Length)
                {
                    gameGoOnfpsTime = 0f;
                    // The whole countdown takes 1.5 s. The image's parent, the GameGoOn object, is
                    // passed, so its active state is what the check below reads.
                    gameGoOnCurrent = cf.ArrayAnimtion(gameGoOnTx, false, gameGoOnCurrent, gameGoOnRi.transform.parent.gameObject);
                    gameGoOnRi.texture = gameGoOnTx[gameGoOnCurrent];
                    // The sound plays again on every countdown frame.
                    cf.AudioPlay(gameGoOnSound, "Sound");
                    if (!gameGoOn.gameObject.activeSelf)
                    {
                        // Resuming happens once, on the tick where the countdown object has just
                        // turned inactive; afterward this block no longer runs.
                        gbc.GetComponent<GButtonControl>().GameGoOn();
                    }

                }
                // The halo turns 12 degrees per Update, so its speed follows the frame rate.
                gameGoOnHalo.Rotate(new Vector3(0, 0, 12));
            }
        }
	}

    /// <summary>
    /// Flips the image's active state, resets the matching timer for "LuoYe", and returns a whole
    /// number in [min, max) as a float: StateChange(luoYe, 10, 30, ...) gives 10 to 29.
    /// </summary>
    float StateChange(RawImage ri,int min, int max, string type)
    {
        if (ri.gameObject.activeSelf)
        {
            ri.gameObject.SetActive(false);
        }
        else
        {

            ri.gameObject.SetActive(true);

        }
        switch (type)
        {
            case "LuoYe":
                luoYeAnimTime = 0;
                break;
        }

        return ran.Next(min, max);
    }
}

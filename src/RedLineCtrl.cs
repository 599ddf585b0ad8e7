/*
 * Flashes a warning line, then spawns one of five hazards from the pool at the line's height on
 * the right edge. After that, it returns itself to the pool. OnEnable resets the timer and spawn
 * flag, plays the line's sound, and calls gbc.FaceShow(0). It sets goldSay's clip and plays it
 * only when goldSay is not already playing.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class RedLineCtrl : MonoBehaviour
{
    private ObjectPool op;
    private Color colorstar = new Color(1, 1, 1, 1);
    private Color colorEnd = new Color(1, 1, 1, 0);
    private float duration = 0.7f;
    private float time;
    private Transform sign;
    private Image mrt;
    private GButtonControl gbc;
    private AudioSource myAS;
    private AudioClip goldThrowSay;
    private AudioSource goldSay;

    private bool isCreate;
    private System.Random ran = new System.Random();
    private CommonFunction cf = new CommonFunction();

	void Awake () 
    {
        op = GameObject.Find("ObjectPool").GetComponent<ObjectPool>();
        mrt = transform.GetComponent<Image>();
        goldSay = GameObject.Find("GoldNessNode").GetComponent<AudioSource>();
        goldThrowSay = Resources.Load<AudioClip>("Sound/GoldNess/GoldThrow");
        myAS = transform.GetComponent<AudioSource>(); 
        gbc = GameObject.Find("ButtonCt").transform.FindChild("Control").GetComponent<GButtonControl>();
	}

    void OnEnable()
    {
        // Reset here, but Update sets it to 0.2 for the whole flash.
        duration = 0.7f;
        time = 0;
        isCreate = false;
        if (!goldSay.isPlaying)
        {
            goldSay.clip = goldThrowSay;
            cf.AudioPlay(goldSay, "Sound");
        }
        cf.AudioPlay(myAS, "Sound");
        gbc.FaceShow(0);
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (Common.gameState == Common.GameState.Run)
        {
            // The timer only advances while the game runs, so a pause delays the spawn.
            time += Time.deltaTime;

            // With a duration of 0.2 s, one full fade cycle takes 0.4 s, so the half-second flash
            // runs slightly over one cycle.
            if (time < 0.5f)
            {
                duration = 0.2f;
                RedlineET();
            }
            else if(!isCreate)
            {
                isCreate = true;
                // Next(0, 5) excludes 5, so it returns 0 to 4, one value per named case below.
                CreateDurian(ran.Next(0, 5));
                op.AddPoolObject(transform.gameObject);
            }
        }
	}

    void RedlineET()
    {
        float t = Mathf.PingPong(Time.time, duration) / duration;
        mrt.color = Color.Lerp(colorstar, colorEnd, t);
    }

    void CreateDurian(int index)
    {
        GameObject go;
        switch (index.ToString())
        {
            case "0":
                go = op.GetObjectForType("Durian", false);
                break;
            case "1":
                go = op.GetObjectForType("HighHeels", false);
                break;
            case "2":
                go = op.GetObjectForType("IronBall", false);
                break;
            case "3":
                go = op.GetObjectForType("Scissors", false);
                break;
            case "4":
                go = op.GetObjectForType("Saw", false);
                break;
            default:
                go = new GameObject();
                break;
        }
        // If the pool returns null, placement is skipped.
        if (go != null)
        {
            // Moved under the Floor's parent with its scale reset, at local x 640 and this line's
            // local y.
            go.transform.SetParent(GameObject.Find("Floor").transform.parent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(640, transform.localPosition.y, 0);
        }
    }
}

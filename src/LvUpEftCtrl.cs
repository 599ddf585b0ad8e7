/*
 * Runs a two-part level-up effect. A looping halo plays on this RawImage, and once the halo
 * reaches frame 4 a one-shot LvUpEft child animation starts, pausing 0.2 s on its third frame.
 * When that child animation runs past its last frame, it deactivates this whole object. OnEnable
 * resets both timers and hides the child for the next play.
 */
using UnityEngine;
using UnityEngine.UI;

public class LvUpEftCtrl : MonoBehaviour {
    RawImage mRi;
    Texture2D[] mRt;
    int mCurrent ;
    float mfps;
    RawImage mLvUpRi;
    Texture2D[] mLvUpRt;
    int mLvUpCurrent;
    float mLvUpFps;
    bool isEft;
    bool isWait;
    float waitTime;
    CommonFunction cf = new CommonFunction();

    void Awake()
    {
        mRi = this.transform.GetComponent<RawImage>();
        mRt = Resources.LoadAll<Texture2D>("Effects/LvUpHalo");
        mLvUpRi = this.transform.FindChild("LvUpEft").GetComponent<RawImage>();
        mLvUpRt = Resources.LoadAll<Texture2D>("Effects/LvUpEft");
    }

    void OnEnable()
    {
        this.mCurrent = 0;
        this.mfps = 0;
        this.mLvUpCurrent = 0;
        this.mLvUpFps = 0;
        this.isEft = false;
        this.mLvUpRi.gameObject.SetActive(false);
        this.isWait = false;
        this.waitTime = 0;
    }

    // Use this for initialization
    void Start () 
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        mfps += Time.deltaTime;
        if( mfps >= 0.2f / mRt.Length)
        {
            mfps = 0;
            mCurrent = cf.ArrayAnimtion(mRt, true, mCurrent, this.gameObject,1);
            mRi.texture = mRt[mCurrent];
            // Once set, isEft stays true even after the halo wraps; a halo with fewer than five
            // textures never starts the second part.
            if(mCurrent >= 4)
            {
                isEft = true;
                this.mLvUpRi.gameObject.SetActive(true);
            }
        }

        if(isEft && !isWait)
        {
            mLvUpFps += Time.deltaTime;
            if( mLvUpFps >= 0.3f / mLvUpRt.Length)
            {
                mLvUpFps = 0;
                // Passes this.gameObject, not the child, so the non-looping wrap switches off the
                // whole effect.
                mLvUpCurrent = cf.ArrayAnimtion(mLvUpRt, false, mLvUpCurrent, this.gameObject,1);
                mLvUpRi.texture = mLvUpRt[mLvUpCurrent];
                if(mLvUpCurrent == 2)
                {
                    isWait = true;
                }
            }
        }
        else if (isEft && isWait)
        { 
            waitTime += Time.deltaTime;
            if (waitTime >= 0.2f)
            {
                isWait = false;
            }
        }
	}
}

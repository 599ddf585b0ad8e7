/*
 * Loops the button-enable texture frames on this RawImage, one full cycle about every half second,
 * starting from the first frame whenever the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnEnableEft : MonoBehaviour {
    RawImage mRi;
    Texture2D[] mRt;
    int mCurrent;
    float mFps;
    CommonFunction cf = new CommonFunction();

    void Awake()
    {
        mRi = this.transform.GetComponent<RawImage>();
        mRt = Resources.LoadAll<Texture2D>("Effects/BtnEnable");
    }
    void OnEnable()
    {
        mCurrent = 0;
        mFps = 0;
    }
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        mFps += Time.deltaTime;
        if (mFps >= 0.5f / mRt.Length)
        {
            mFps = 0;
            // Looping, so the index wraps to 0 and the object is never deactivated.
            mCurrent = cf.ArrayAnimtion(mRt, true, mCurrent,this.gameObject,1);
            mRi.texture = mRt[mCurrent];
        }
	}
}

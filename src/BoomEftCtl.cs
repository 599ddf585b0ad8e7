/*
 * Plays the boom smoke frames once on a pooled RawImage, then passes the object to the pool's
 * AddPoolObject. OnEnable rewinds the counters so each reuse starts again, while Start loads the
 * textures only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoomEftCtl : MonoBehaviour {
    CommonFunction cf = new CommonFunction();
    ObjectPool op;
    RawImage mRi;
    Texture2D[] mTx;
    private int beCurrent;
    private float beFpsTime;

    void OnEnable()
    {
        beCurrent = 0;
        beFpsTime = 0;
    }

	// Use this for initialization
	void Start ()
    {
        op = op != null ? op : GameObject.Find("ObjectPool").GetComponent<ObjectPool>();
        mRi = mRi != null ? mRi : this.transform.GetComponent<RawImage>();
        mTx = Resources.LoadAll<Texture2D>("Effects/BoomSmoke");
	}
	
	// Update is called once per frame
	void Update ()
    {
        beFpsTime += Time.deltaTime;
        // Spreads all frames over about 0.3 s: with 6 textures a frame advances every 0.05 s.
        if (beFpsTime > 0.3f / mTx.Length)
        {
            beFpsTime = 0;
            beCurrent = cf.ArrayAnimtion(mTx, true, beCurrent, this.gameObject,1);
            mRi.texture = mTx[beCurrent];
            if (beCurrent == mTx.Length - 1)
            {
                op.AddPoolObject(this.gameObject);
            }
        }
	}
}

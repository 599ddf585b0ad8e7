/*
 * Plays a one-shot sprite tip chosen by Init: type 0 steps through danceTips and type 1 through
 * carTips, each over about one second, then deactivates the object. Meanwhile the Halo child
 * slides from startVt toward endVt. Init should run before each showing to reset the frame, the
 * timer and the halo.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTipS : MonoBehaviour {
    Image mRi;
    RectTransform mRt;
    public Sprite[] carTips;
    public Sprite[] danceTips;
    int mType;
    int current;
    float fpsTime;
    Vector3 startVt = new Vector3(-200, -50, 0);
    Vector3 endVt = new Vector3(617, -50, 0);
    CommonFunction cf =  new CommonFunction();
    void Awake()
    {
        mRi = mRi != null ? mRi : this.transform.GetComponent<Image>();
        mRt = mRt != null ? mRt : this.transform.FindChild("Halo").GetComponent<RectTransform>();
    }

    public void Init(int type)
    {
        this.mType = type;
        mRt.anchoredPosition3D = startVt;
        current = 0;
        fpsTime = 0;
    }

	void Start ()
    {
	
	}
	
	void Update () 
    {
        fpsTime += Time.deltaTime;
        if(mType == 0 && fpsTime >= 1.0f / danceTips.Length)
        {
            fpsTime = 0;
            current += 1;
            // After the last frame the object is turned off and the index wraps, so the first
            // sprite is what shows next time.
            if (current > danceTips.Length - 1)
            {
                this.gameObject.SetActive(false);
                current = 0;
            }
            mRi.sprite = danceTips[current];
        }

        if (mType == 1 && fpsTime >= 1.0f / carTips.Length)
        {
            fpsTime = 0;
            current += 1;
            if (current > carTips.Length - 1)
            {
                this.gameObject.SetActive(false);
                current = 0;
            }
            mRi.sprite = carTips[current];
        }
        // Moves 10 units per frame, so the 817-unit trip takes 82 frames.
        mRt.anchoredPosition3D = Vector3.MoveTowards(mRt.anchoredPosition3D,endVt,10f);
	}
}

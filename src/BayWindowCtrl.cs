/*
 * Animates a pooled pop-up: each enable resets its scale and timer, then after half a second it
 * shrinks every frame and passes itself to the pool's AddPoolObject once its height reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class BayWindowCtrl : MonoBehaviour {
    private ObjectPool op;
    private float mTime;
    private float scaleOffset = 0.08f;

    void Awake()
    {
        op = op != null ? op : GameObject.Find("ObjectPool").GetComponent<ObjectPool>();
    }

	// Use this for initialization
	void Start () 
    {
	}

    void OnEnable()
    {
        transform.localScale = Vector3.one;
        mTime = 0;
    }
	
	// Update is called once per frame
	void Update () 
    {
        mTime += Time.deltaTime;
        if(mTime >= 0.5f)
        {
            // The step is per frame, not per second: from scale 1, twelve steps leave 0.04 and the
            // thirteenth reaches -0.04.
            transform.localScale = new Vector3(this.transform.localScale.x - scaleOffset, this.transform.localScale.y - scaleOffset, this.transform.localScale.z - scaleOffset);
            if(this.transform.localScale.y <= 0)
            {
                op.AddPoolObject(this.gameObject);
            }
        }
	}
}

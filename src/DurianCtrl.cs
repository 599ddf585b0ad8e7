/*
 * Slides a thrown UI object left along its anchored x toward -1280 while the game runs. It spins
 * the object unless it is named "Arrow" and hands it back to the pool once it arrives. Scene
 * references are found lazily from Update, and the base speed grows with the floor's mMeter.
 */
using UnityEngine;
using UnityEngine.UI;

public class DurianCtrl : MonoBehaviour 
{
    private int defaultSpeed = 800;
    private int SpeedUpgrade = 200;
    private FloorMove floormv;
    private Transform player;
    private ObjectPool op;

    private CommonFunction cf = new CommonFunction();

    private float time;
    private RawImage redLine;
    private Transform sign;

    private RectTransform mrt;
    private AudioSource myAS;

    void Awake()
    {
        mrt = transform.GetComponent<RectTransform>();
        myAS = transform.GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        if (floormv != null)
        {
            // Integer halving of the rounded distance, e.g. an mMeter of 1001 gives 500, so the
            // speed is 1300.
            defaultSpeed = 800 + Mathf.RoundToInt(floormv.mMeter)/2;
        }
        cf.AudioPlay(myAS, "Sound");
    }

	// Update is called once per frame
	void Update () 
    {
        if (Common.gameState == Common.GameState.Run)
        {
            // The else-if chain resolves at most one missing reference per frame, in the order
            // player, pool, floor.
            if (player == null)
            {
                player = GameObject.Find("Background1").transform.FindChild("Player");
            }
            else if (op == null)
            {
                op = GameObject.Find("ObjectPool").GetComponent<ObjectPool>();
            }
            else if (floormv == null)
            {
                floormv = GameObject.Find("Floor").GetComponent<FloorMove>();
                defaultSpeed = 800 + Mathf.RoundToInt(floormv.mMeter) / 2;
            }
            
            if (Common.SpeedUpgrade != 0)
            {
                SpeedUpgrade = 200;
            }
            else
                SpeedUpgrade = 0;
            // MoveTowards never passes the target, so x lands exactly on -1280 and the pooling
            // check below fires. At 1300 plus 200 and 0.02 s a frame, the step is 30 units.
            mrt.anchoredPosition3D = Vector3.MoveTowards(mrt.anchoredPosition3D, new Vector3(-1280, mrt.anchoredPosition3D.y, mrt.anchoredPosition3D.z), Time.deltaTime * (defaultSpeed + SpeedUpgrade));
            if (gameObject.name != "Arrow")
            {
                // A fixed 20 degrees per frame, not scaled by deltaTime.
                transform.Rotate(new Vector3(0f, 0f, 20));
            }
            if (mrt.anchoredPosition3D.x <= -1280)
            {
                op.AddPoolObject(gameObject);
            }
            
        }
	}
}

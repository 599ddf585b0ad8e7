/*
 * Drives an enemy figure that rolls in from the right and throws RedLips projectiles taken from
 * the ObjectPool while the player is Driving and the game is in Run. Afterwards it rolls back out
 * and deactivates. The isShow flag picks the phase: it is true while entering, and it becomes
 * false after the first throw so the exit branch can run once driving ends. The isThrow flag
 * allows one throw per arm animation cycle, and ArrayAnim sets it again when the cycle wraps. Its
 * wheels spin and its hair loops every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldNessCT : MonoBehaviour 
{
    Transform leftWheel;
	Transform rightWheel;

	/// <summary>
	/// Horizontal movement in units per second, used for both entering (leftward) and leaving
	/// (rightward).
	/// </summary>
	public float speed = 20f;

    public Sprite[] armAnimTD;
    /// <summary>
    /// Seconds since the last throw; it is reset to 0 when a projectile is spawned.
    /// </summary>
    public float throwTime = 0f;

    private bool isShow = true;

    private GameObject redLips;

    private ObjectPool objectpool;

    private bool isThrow = true;

    private float animTime = 0f;
    private int amyAnimCurrent = 0;

    System.Random ran = new System.Random();
    private int rlMoveType = 0;//0 一般飞镖  1 金箍飞镖

    Image hairImage;

    Sprite[] hairAnimTD;

    private Image armImage;

    private float hairAnimTime = 0f;
    private int HairAnimCurrent = 0;


    void OnEnable()
    {
        hairAnimTime = 0f;
        HairAnimCurrent = 0;
        animTime = 0f;
        amyAnimCurrent = 0;
    }
    void Start()
    {
        init();
    }

    private void init()
    {
        leftWheel = leftWheel != null ? leftWheel : transform.FindChild("LeftWheel");

        rightWheel = rightWheel != null ? rightWheel : transform.FindChild("RightWheel");

        armImage = transform.FindChild("Arm").GetComponent<Image>();

        armAnimTD = Resources.LoadAll<Sprite>("RoleSprite/GoldNess/Arm");

        hairImage = transform.FindChild("Hair").GetComponent<Image>();

        hairAnimTD = Resources.LoadAll<Sprite>("RoleSprite/GoldNess/Hair");

        redLips = redLips != null ? redLips : Resources.Load<GameObject>("GamePrefab/RedLips");

        objectpool = objectpool != null ? objectpool : GameObject.Find("ObjectPool").GetComponent<ObjectPool>();

        // Next(0, 2) yields 0 or 1, choosing the projectile path for the first throw.
        rlMoveType = ran.Next(0, 2);
    }
	
	void Update () 
    {
        // A fixed -50 degrees per frame, not scaled by deltaTime, so the spin rate follows the
        // frame rate.
        leftWheel.Rotate(new Vector3(0f,0f,-50f));
		rightWheel.Rotate (new Vector3(0f,0f,-50f));

        HairAnim();

        // Entering phase: moves left until x drops below 340, after which the throwing branch
        // takes over.
        if (Common.playerState == Common.PlayerState.Driving && isShow && transform.localPosition.x >= 340f)
        {
            transform.Translate(Vector3.left * speed * Time.deltaTime);
        }
        else if (Common.playerState == Common.PlayerState.Driving && Common.gameState == Common.GameState.Run)
        {
            throwTime += Time.deltaTime;
            ArrayAnim();
            // Throws once per arm cycle, while the last arm sprite is shown and more than 0.08 s
            // has passed since the last throw. Clearing isShow lets the exit branch run later.
            if (armImage.sprite == armAnimTD[armAnimTD.Length-1] && throwTime > 0.08f && isThrow)
            {
                isThrow = false;
                isShow = false;
                throwTime = 0f;
                // Position and parent are set before GoldInit because GoldInit records the current
                // local position as the projectile's start point and looks up the player through
                // the parent.
                GameObject rl = objectpool.GetObjectForType("RedLips", false);
                rl.transform.SetParent(transform.parent);
                rl.transform.localScale = Vector3.one;
                rl.transform.localPosition = new Vector3(380f, -40f, 0f);
                rl.transform.GetComponent<GoldnThrow>().GoldInit();
                rl.transform.GetComponent<GoldnThrow>().moveType = rlMoveType;
            }
        }
        else if (Common.playerState != Common.PlayerState.Driving && !isShow)
        {
            // Slides right to x 1000. It then snaps to exactly 1000, re-arms isShow for the next
            // entry and deactivates; OnEnable clears the animation counters on reuse.
            if (transform.localPosition.x <= 1000f)
            {
                transform.Translate(Vector3.right * speed * Time.deltaTime);
            }
            else if(transform.localPosition.x >= 1000f)
            {
                isShow = true;
                transform.localPosition = new Vector3(1000f,transform.localPosition.y,transform.localPosition.z);
                gameObject.SetActive(false);
            }
        }
	
	}

    /// <summary>
    /// 播放飞镖动画
    /// </summary>
    void ArrayAnim()
    {
        animTime += Time.deltaTime;

        // Each frame lasts 1.5 s divided by the sprite count, so a full arm cycle takes about 1.5
        // s. For example, 6 sprites show for 0.25 s each.
        if (animTime >= 1.5f / armAnimTD.Length)
        {
            amyAnimCurrent++;
            animTime = 0f;
        }
        if (amyAnimCurrent > armAnimTD.Length - 1)
        {
            amyAnimCurrent = 0;
            rlMoveType = ran.Next(0, 2);
            isThrow = true;
        }
        armImage.sprite = armAnimTD[amyAnimCurrent];
    }

    void HairAnim()
    {
        hairAnimTime += Time.deltaTime;

        // A whole hair loop lasts about 0.2 s. For example, 4 sprites step every 0.05 s.
        if (hairAnimTime >= 0.2f / hairAnimTD.Length)
        {
            HairAnimCurrent++;
            hairAnimTime = 0f;
        }
        if (HairAnimCurrent > hairAnimTD.Length - 1)
        {
            HairAnimCurrent = 0;
        }
        hairImage.sprite = hairAnimTD[HairAnimCurrent];
    }

    /// <summary>
    /// Rewinds the arm cycle and allows a throw again; position and isShow are left unchanged.
    /// </summary>
    public void GTReset()
    {
        amyAnimCurrent = 0;
        isThrow = true;
    }
}

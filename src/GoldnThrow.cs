/*
 * Moves a projectile each frame and passes it to ObjectPool.AddPoolObject once its anchored x
 * reaches -1280. Objects tagged redLips take one of three modes. The gold mode is set by GoldInit
 * with a loop or a direct path chosen by moveType. The default mode is set by DefautlInit and
 * slides left while bobbing. Untagged objects slide left while spinning. Both init methods record
 * the current local position as the start point, so callers must position and parent the object
 * before calling them.
 */
using UnityEngine;

public class GoldnThrow : MonoBehaviour 
{
    /// <summary>
    /// 飞镖飞行速度
    /// </summary>
    public float speedX = 5f;
    public float goldSpeedX = 5f;
    public float goldSpeedOffset = 0.2f;
    public float goldSpeedY = 5f;
    public float speedY = 5f;

    /// <summary>
    /// Half-height of the vertical bob band around startYps. For example, with start -40 the
    /// direction flips above 60 or below -140.
    /// </summary>
    public float moveYOffset = 100f;

    private ObjectPool objectpool;

    private float startYps;

    public bool isGold = false;

    private bool isback = false;

    private float startXposition;

    Transform player;

    /// <summary>
    /// 飞镖运动方式 0  向上运动再向下运动  1  向下向上向下
    /// </summary>
    public int moveType = 0;

    RectTransform myRT;

	void Start () 
    {
        objectpool = objectpool != null ? objectpool : GameObject.Find("ObjectPool").GetComponent<ObjectPool>();

        player = player != null ? player : transform.parent.parent.FindChild("Background1/Player");

        startXposition = transform.localPosition.x;

        myRT = transform.GetComponent<RectTransform>();
	}

    public void GoldInit()
    {
        objectpool = objectpool != null ? objectpool : GameObject.Find("ObjectPool").GetComponent<ObjectPool>();

        player = player != null ? player : transform.parent.FindChild("Background1/Player");

        startXposition = transform.localPosition.x;

        isGold = true;

        // Gold speeds: 1200 units/s toward the player, with a vertical bob of 8. The rise starts
        // at 3 and grows by 0.3 per frame.
        speedX = 1200f;
        speedY = 8f;
        goldSpeedY = 3f;
        goldSpeedOffset = 0.3f;
        goldSpeedX = 5f;
        startYps = transform.localPosition.y;

        isback = false;
    }
    public void DefautlInit()
    {
        objectpool = objectpool != null ? objectpool : GameObject.Find("ObjectPool").GetComponent<ObjectPool>();

        player = player != null ? player : transform.parent.FindChild("Background1/Player");

        startXposition = transform.localPosition.x;

        isGold = false;

        speedX = 600f;
        speedY = 5f;

        startYps = transform.localPosition.y;
        isback = false;
    }

	void Update () 
    {
        if (transform.CompareTag("redLips") && isGold)
        {
            if (moveType == 0)
            {
                if (!isback)
                {
                    // The rise speed grows by a fixed amount per frame, not per second, and stops
                    // growing once it reaches 10.
                    if (goldSpeedY < 10f)
                    {
                        goldSpeedY += goldSpeedOffset;
                    }
                }
                else
                {
                    if (goldSpeedY > -1f)
                    {
                        goldSpeedY -= goldSpeedOffset;
                    }

                    // Once returning, the projectile homes in on the player's local position at up
                    // to speedX*deltaTime per frame, while the bob below adds vertical motion.
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, player.localPosition, Time.deltaTime * speedX);

                    if (speedY > 0)
                    {
                        if (transform.localPosition.y > (startYps + moveYOffset) )
                        {
                            speedY = -speedY;
                        }
                    }
                    else if (speedY < 0)
                    {
                        if (transform.localPosition.y < (startYps - moveYOffset))
                        {
                            speedY = -speedY;
                        }
                    }
                    transform.Translate(Vector3.up * speedY * Time.deltaTime);
                }
               
                transform.Translate(Vector3.right * goldSpeedX * Time.deltaTime);
                transform.Translate(Vector3.up * goldSpeedY * Time.deltaTime);
                // After drifting 150 units right of its start, the projectile turns back. With
                // goldSpeedX 5, the new value is -5+5 = 0, so its own drift stops and homing takes
                // over.
                if (transform.localPosition.x >= startXposition + 150f && !isback)
                {
                    isback = true;
                    goldSpeedX = -goldSpeedX+5f;
                    goldSpeedOffset = 0.2f;
                }
            }
            if (moveType == 1)
            {
                // Path 1 skips the outward loop and homes straight in on the player from the
                // start, bobbing on the way.
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, player.localPosition, Time.deltaTime * speedX);

                if (speedY > 0)
                {
                    if (transform.localPosition.y > (startYps + moveYOffset))
                    {
                        speedY = -speedY;
                    }
                }
                else if (speedY < 0)
                {
                    if (transform.localPosition.y < (startYps - moveYOffset))
                    {
                        speedY = -speedY;
                    }
                }

                transform.Translate(Vector3.up * speedY * Time.deltaTime);
            }
        }
        
         if (transform.CompareTag("redLips") && !isGold)
         {

             // Slides toward x -1280 in anchored coordinates at speedX per second; DefautlInit
             // sets this to 600.
             myRT.anchoredPosition3D = Vector3.MoveTowards(myRT.anchoredPosition3D, new Vector3(-1280f, myRT.anchoredPosition3D.y, myRT.anchoredPosition3D.z), Time.deltaTime * speedX);

             // The speed flips sign when the object leaves the band, giving a zigzag of constant
             // vertical speed. The check reads localPosition, while the horizontal move uses
             // anchoredPosition3D.
             if (speedY > 0)
             {
                 if (transform.localPosition.y > (startYps + moveYOffset))
                 {
                     speedY = -speedY;
                 }
             }
             else if (speedY < 0)
             {
                 if (transform.localPosition.y < (startYps - moveYOffset))
                 {
                     speedY = -speedY;
                 }
             }

             transform.Translate(Vector3.up * speedY * Time.deltaTime);
         }
         else if (!transform.CompareTag("redLips"))
         {
             myRT.anchoredPosition3D = Vector3.MoveTowards(myRT.anchoredPosition3D, new Vector3(-1280f, myRT.anchoredPosition3D.y, myRT.anchoredPosition3D.z), Time.deltaTime * speedX);
             // Spins a fixed 20 degrees per frame.
             transform.Rotate(new Vector3(0,0,20));
         }
         // This check runs after every mode, so any projectile that reaches the left edge is
         // handed back to the pool.
         if (myRT.anchoredPosition3D.x <= -1280f)
         {
             objectpool.AddPoolObject(gameObject);
         }
    }
}

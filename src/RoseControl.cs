/*
 * Drives a pooled projectile. Each time it is enabled, it picks a target under Floor and then
 * either homes in on that target or flies along +x while it has none. It goes back to the pool
 * when it falls below local y -100, or when its trigger touches an "assailable" object or a
 * "roadblock". An "assailable" hit also returns the target and plays the player's boom effect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;

public class RoseControl : MonoBehaviour {

    private ObjectPool objectPool;
    public Transform target;
    private Transform floor;
    private PlayerControl player;

    private CommonFunction cf = new CommonFunction();

    public float speed = 3;//飞行速度

    void Awake()
    {
        objectPool = GameObject.Find("ObjectPool").transform.GetComponent<ObjectPool>();
        floor = floor!=null? floor : GameObject.Find("Floor").transform;
    }
	// Use this for initialization
	void OnEnable () 
    {
        // Looked up on every enable, because pooled objects are enabled again for each reuse.
        player = GameObject.Find("Player").GetComponent<PlayerControl>();
        target = cf.FindAssailable(floor,transform);
         
	}
	
	// Update is called once per frame
	void Update () 
    {
        // A target sent back to the pool by another hit is dropped, so this one flies on.
        if (target == null || !target.gameObject.activeInHierarchy)
        {
            target = null;
            transform.position += new Vector3(speed * Time.smoothDeltaTime, 0, 0);
        }
        else
        {
            // Homing uses a fixed 100 units per second, while untargeted flight uses speed.
            transform.position = Vector3.MoveTowards(transform.position, target.position, 100 * Time.smoothDeltaTime);
        }
       if (transform.localPosition.y < -100)
        {
            objectPool.AddPoolObject(this.gameObject);
        }
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("assailable"))
        {
            player.CreateBoomEft(other.transform);
            // The target also goes back to the pool, and other projectiles aimed at it then lose
            // their target.
            objectPool.AddPoolObject(other.gameObject);
            objectPool.AddPoolObject(this.gameObject);
        }
        else if (other.gameObject.CompareTag("roadblock"))
        {
            objectPool.AddPoolObject(this.gameObject);
        }
    }
}

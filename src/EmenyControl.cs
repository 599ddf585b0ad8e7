using UnityEngine;
using LitJson;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Enemy that moves toward the player and counts as a miss once it gets within 100 units.
/// </summary>
public class EmenyControl : MonoBehaviour 
{
    private Transform player;
    public float moveTime = 2.5f;
    private float speed = 2;
    private bool isInit = false;
    private CandidControl cc;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Common.gameState == Common.GameState.Shell && isInit)
        {
            // Translate is in world space, so leftward speed is also used for the enemy that
            // starts on the left; init gives that enemy a negative speed, which moves it right.
            transform.Translate(Vector3.left * speed * Time.deltaTime);
            if (Mathf.Abs(transform.localPosition.x - player.transform.localPosition.x) < 100)
            {
                cc.Fail();
                GBDestroy();
            }
        }	
	}

    public void init()
    {
        player = player != null ? player : transform.parent.FindChild("Player");
        // Speed is in units per second; Update scales it by the frame time. Example: 560 units
        // over 2 s gives 280 per second.
        speed = (transform.localPosition.x - player.localPosition.x) / moveTime;
        cc = cc != null ? cc : transform.parent.GetComponent<CandidControl>();
        isInit = true;
    }

    public void GBDestroy()
    {
        Destroy(transform.gameObject);
    }
}

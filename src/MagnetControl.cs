/*
 * Pulls a pickup toward the player once Common.isMagnet is on and the pickup enters a band around
 * the player's x. OnEnable clears the captured flag, so a reused object must be captured again.
 */
using UnityEngine;

public class MagnetControl : MonoBehaviour
{
    private Transform player;
    private bool ismagnet = true;

	void Start ()
    {
	}

    void OnEnable()
    {
        ismagnet = false;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (Common.playerState != Common.PlayerState.Death || Common.deathState == Common.DeathState.begin)
        {
            if (player == null)
            {
                player = GameObject.Find("Player").transform;
            }
            else
            {
                if (Common.isMagnet == true && ismagnet == false)
                {
                    // The band runs from 2 units behind the player to 10 ahead, with both ends
                    // excluded. The capturing frame returns early, so movement starts on the next
                    // frame at up to 0.5 units per frame.
                    if (transform.position.x < player.transform.position.x + 10 && transform.position.x > player.transform.position.x - 2)
                    {
                        ismagnet = true;
                        return;
                    }
                }
                if (Common.gameState == Common.GameState.Run && Common.playerState != Common.PlayerState.Death && gameObject.activeSelf && ismagnet)
                    transform.position = Vector3.MoveTowards(transform.position, player.transform.position, 0.5f);
            }
        }
	}
}

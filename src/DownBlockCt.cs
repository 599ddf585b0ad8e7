/*
 * Puts a pooled block back into its open, collidable look each time it is enabled. While the game
 * runs, it then checks the shared Common state every frame. The name test in Update matches the
 * one in OnEnable, so only blocks without "Down" in their name need the Close and Open children.
 */
using UnityEngine;

/// <summary>
/// Blocks whose name contains "Down" are pooled during Dance, Driving or DeathState.begin. The others
/// switch to their Close look and drop their collider.
/// </summary>
public class DownBlockCt : MonoBehaviour 
{
    private Transform close;
    private Transform open;
    private ObjectPool op;

    void Awake()
    {
        // Found once by scene object name, so an object named ObjectPool must exist when this
        // block first wakes.
        op = GameObject.Find("ObjectPool").GetComponent<ObjectPool>();
    }

    void OnEnable()
    {
        if (!gameObject.name.Contains("Down"))
        {
            // Cached on the first enable, so later reuses from the pool skip the child search.
            close = close != null ? close : transform.FindChild("Close");
            open = open != null ? open : transform.FindChild("Open");
            open.gameObject.SetActive(true);
            close.gameObject.SetActive(false);
            transform.GetComponent<BoxCollider2D>().enabled = true;
        }
    }

	/// <summary>
	/// While one of these states lasts, the check repeats every frame. The else branch relies on
	/// the children cached in OnEnable.
	/// </summary>
	void Update () 
    {
        if (Common.gameState == Common.GameState.Run)
        {
            if (Common.playerState == Common.PlayerState.Dance || Common.playerState == Common.PlayerState.Driving || Common.deathState == Common.DeathState.begin)
            {
                if (gameObject.name.Contains("Down"))
                {
                    op.AddPoolObject(gameObject);
                }
                else
                {
                    close.gameObject.SetActive(true);
                    open.gameObject.SetActive(false);
                    transform.GetComponent<BoxCollider2D>().enabled = false;
                }
            }
        }
	}
}

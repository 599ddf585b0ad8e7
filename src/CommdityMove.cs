/*
 * Moves one pooled falling item while the game is in the Shell state. It first rises toward local
 * y 400, then falls toward y -250 while it spins and grows back toward full scale. Below y -150 it
 * checks whether its x matches the player's x plus Common.sp_commdityXos; on a match it reports a
 * score type to the ShoppingCt on the player's parent and hands itself to objPool. At -250 it goes
 * back to the pool as a miss. Init must run on each reuse to reset the speed and the rising phase.
 */
using UnityEngine;

/// <summary>
/// 控制商品的移动
/// </summary>
public class CommdityMove : MonoBehaviour {

	private Transform player;
	public int speed = 400;
	private bool isUp = true;
	private ObjectPool objPool;
	// Use this for initialization
	void Start () {
		objPool = objPool != null ? objPool :GameObject.Find ("ShellObjectPool").GetComponent<ObjectPool>();
		
		player = player != null ? player : transform.parent.parent.FindChild ("Player");
	}

	public void Init(int sp){
		speed = sp;
		isUp = true;
	}
	// Update is called once per frame
	void Update () {

		if (Common.gameState == Common.GameState.Shell) {
			if (isUp) {
				transform.localPosition = Vector3.MoveTowards (transform.localPosition, 
					new Vector3 (transform.localPosition.x, 400, transform.localPosition.z), 
					speed * Time.deltaTime);
				if (transform.localPosition.y >= 400) {
					isUp = false;
				}
			} else {
				// Scale grows by one unit per second, so from the 0.2 that ShoppingCt sets, the
				// item reaches full size in about 0.8 s.
				if (transform.localScale.x < 1) {
					transform.localScale += Vector3.one * Time.deltaTime;
				}
				transform.localPosition = Vector3.MoveTowards (transform.localPosition, 
					new Vector3 (transform.localPosition.x, -250, transform.localPosition.z), 
					speed * Time.deltaTime);
				transform.Rotate (new Vector3 (0f, 0f, 20f));
				if (transform.localPosition.y < -150) {
					if (transform.localPosition.x == player.localPosition.x+Common.sp_commdityXos) {

						// Only these three exact object names score; the matching type numbers are
						// read by ShoppingCt.ScoreCombo.
						if (gameObject.name == "BigCommdity") {//吃到大商品的情况
							player.parent.GetComponent<ShoppingCt> ().ScoreCombo (1);
							objPool.AddPoolObject (gameObject);
						} else if (gameObject.name == "SmCommdity") {//吃到小商品的情况
							player.parent.GetComponent<ShoppingCt> ().ScoreCombo (0);
							objPool.AddPoolObject (gameObject);
						}else if (gameObject.name == "SP_Durian"){
							player.parent.GetComponent<ShoppingCt> ().ScoreCombo (2);
							objPool.AddPoolObject (gameObject);
						}


					}


				}

				//没有吃到的情况
				if (transform.localPosition.y <= -250) {
					objPool.AddPoolObject (gameObject);
				}
			}

		}
	}
}

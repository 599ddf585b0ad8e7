/*
 * Scrolls the middle background layer left at Common.middleMoveSpeed while the game runs and the
 * player is alive, and keeps it filled with pooled tiles named after the current background plus
 * "MSBG". When the first child passes x -15 a new tile is placed two tiles ahead; past -19 that
 * tile and its children go back to the pool. canCreate alternates between the two steps so each
 * fires once per tile.
 */
using UnityEngine;

public class MediumShotMove : MonoBehaviour {

    ObjectPool objectpool;
    Common cm = new Common();

 

    public int mediumShotRoad;
    bool canCreate = true;

	// Use this for initialization
	void Start () {
        objectpool = GameObject.Find("ObjectPool").GetComponent<ObjectPool>();

	}
    void LateUpdate()
    {
        // Same check as the distant layer; this layer halts on death.
        if (Common.gameState == Common.GameState.Run && Common.playerState != Common.PlayerState.Death)
        {
            transform.Translate(Vector3.left * Common.middleMoveSpeed * Time.smoothDeltaTime);
        }

        // There is no child-count check, so the layer must always hold at least one tile.
        if (transform.GetChild(0).position.x < -15f && canCreate)
        {
            canCreate = false;
            Create();
        }
        if (transform.GetChild(0).position.x < -19f && !canCreate)
        {
            canCreate = true;

            RectTransform[] rt = transform.GetChild(0).gameObject.GetComponentsInChildren<RectTransform>();
            for (int i = 0; i < rt.Length; i++)
            {
                if (rt[i].gameObject.name != transform.GetChild(0).gameObject.name)
                {
                    objectpool.AddPoolObject(rt[i].gameObject);
                }
            }
            objectpool.AddPoolObject(transform.GetChild(0).gameObject);
        }
    }

    public void Create()
    {
        GameObject go = objectpool.GetObjectForType(Common.backgroundName.ToString()+"MSBG", false);
        go.transform.GetComponent<RectTransform>().SetParent(transform);
        // Tiles are 1280 local units wide; with mediumShotRoad 0 the tile lands at 2560.
        go.transform.localPosition = new Vector3((mediumShotRoad + 2) * 1280, 0, 0);
        go.transform.localScale = Vector3.one;

        mediumShotRoad++;
    }
}

using UnityEngine;

public class DistaviewMove : MonoBehaviour {

    ObjectPool objectpool;
    public int distantviewRoad;

    bool canCreate = true;

	// Use this for initialization
	void Start () {
        objectpool = GameObject.Find("ObjectPool").GetComponent<ObjectPool>();
	}
	void LateUpdate () {
        // The layer stops once the player dies.
        if (Common.gameState == Common.GameState.Run && Common.playerState != Common.PlayerState.Death)
        {
            transform.Translate(Vector3.left * Common.disMoveSpeed * Time.smoothDeltaTime);
        }
        // Creating at -15 and recycling at -19 means the next tile is always spawned before the
        // oldest one is pooled; canCreate makes each step fire only once per tile.
        if (transform.GetChild(0).position.x < -15f && canCreate)
        {
            canCreate = false;
            Create();
        }
        if (transform.GetChild(0).position.x < -19f && !canCreate)
        {
            canCreate = true;

            // GetComponentsInChildren includes the tile itself, so the name check stops it from
            // being pooled twice before it is pooled on its own below.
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
        GameObject go = objectpool.GetObjectForType(Common.backgroundName.ToString()+"DVBG", false);
        go.transform.GetComponent<RectTransform>().SetParent(transform);
        // Tiles are spaced 1280 units apart and the index starts two tiles ahead; for example,
        // road 0 is placed at x 2560.
        go.transform.localPosition = new Vector3((distantviewRoad + 2) * 1280, 0, 0);
        go.transform.localScale = Vector3.one;

        distantviewRoad++;
    }
}

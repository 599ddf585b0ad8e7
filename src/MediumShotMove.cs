using UnityEngine;

public class MediumShotMove : MonoBehaviour {

    ObjectPool objectpool;
    Common cm = new Common();

 

    public int mediumShotRoad;
    bool flags = true;

	// Use this for initialization
	void Start () {
        objectpool = GameObject.Find("ObjectPool").GetComponent<ObjectPool>();

	}
    void LateUpdate()
    {
        // Same cast check as the distant layer; this layer halts on death.
        if ((int)Common.gameState == 0 && Common.playerState != Common.PlayerState.Death)
        {
            transform.Translate(Vector3.left * Common.middleMoveSpeed * Time.smoothDeltaTime);
        }

        // Same spawn at -15 and recycle at -19 as the distant layer, with one new tile per
        // recycled tile.
        if (transform.GetChild(0).position.x < -15f && flags)
        {
            flags = false;
            Create();
        }
        if (transform.GetChild(0).position.x < -19f && !flags)
        {
            flags = true;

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
        // Segments are 1280 units apart and start two ahead; for example, road 3 is placed at x
        // 6400.
        go.transform.localPosition = new Vector3((mediumShotRoad + 2) * 1280, 0, 0);
        go.transform.localScale = Vector3.one;

        mediumShotRoad++;
    }
}

/*
 * Scrolls the ground layer left during fixed steps, counts the distance run in meters and raises
 * the shared game speeds at each distance milestone. In Update, when the first child tile passes x
 * -10 a new tile is spawned two tiles ahead, and past -11 that oldest tile and its descendants go
 * back to the pool; canCreate alternates so each step runs once per tile. Create also reads one
 * entry of the current road from Common, splits it into items by '#' and fields by '=' and '&',
 * and places pooled obstacles, props and markers on the new tile. It then advances roadInfoIndex
 * and, at the end of a road, roadIndex.
 */
using UnityEngine;

public class FloorMove : MonoBehaviour {

    /// <summary>
    /// Meters run, added up in FixedUpdate with the same conversion as bonuceM.
    /// </summary>
    public float mMeter;
    ObjectPool objectpool;
    Common cm = new Common();


    public int floorRoad;
    bool canCreate = true;
    /// <summary>
    /// Prop prefabs from Resources/PropsPrefab; Create indexes them 0 to 4, so the folder must
    /// yield at least five.
    /// </summary>
    GameObject[] props;

    /// <summary>
    /// Picks a weighted random prop for each "Props" item outside NewbieMode.
    /// </summary>
    System.Random ran = new System.Random ();

	// Use this for initialization
	void Start () {
        objectpool = GameObject.Find("ObjectPool").GetComponent<ObjectPool>();
        props = Resources.LoadAll<GameObject>("PropsPrefab");

        

    }
    /// <summary>
    /// Meters since the last speed-up; reset to 0 at each milestone.
    /// </summary>
    float bonuceM;
    float fixtime;
    float fixfps;
    void FixedUpdate()
    {
        if (Common.gameState == Common.GameState.Run)
        {
            // The floor keeps moving during the begin phase of death, so it still slides at the
            // start of the death sequence while the other layers have stopped.
            if (Common.playerState != Common.PlayerState.Death || Common.deathState == Common.DeathState.begin)
            {
                // Speed is in units per second, and 10/18 turns distance into meters: at speed 9
                // for one second, 9 * 10 / 18 = 5 meters.
                bonuceM += (Common.floorMoveSpeed + Common.SpeedUpgrade) * Time.deltaTime * 10 / 18;
                transform.position -= new Vector3((Common.floorMoveSpeed+Common.SpeedUpgrade) * Time.deltaTime, 0, 0);
                mMeter += (Common.floorMoveSpeed + Common.SpeedUpgrade) * Time.deltaTime * 10 / 18;

                // Speed-ups stop once floorMoveSpeed reaches 11. Each milestone raises the
                // threshold by 100, so the gaps grow: with sBonuceMeter at 100, the next speed-up
                // needs 200 more meters.
                if (bonuceM >= Common.sBonuceMeter && Common.floorMoveSpeed < 11f)
                {
                    bonuceM = 0;
                    Common.sBonuceMeter += 100f;
                    Common.floorMoveSpeed += Common.fmsBonuce;
                    // The other layers grow in proportion, divided by the already-raised floor
                    // speed: floor 8 to 9 with a bonus of 1 adds 4 * 1 / 9 ≈ 0.44 to a middle
                    // speed of 4.
                    Common.middleMoveSpeed += Common.middleMoveSpeed * Common.fmsBonuce / Common.floorMoveSpeed;
                    Common.disMoveSpeed += Common.disMoveSpeed * Common.fmsBonuce / Common.floorMoveSpeed;
                }

                fixfps = 1 / (Time.time - fixtime);
                fixtime = Time.time;
            }
        }
    }
    float updatefps;
    float updatatime;
	void Update () {
        updatefps = 1 / (Time.time - updatatime);
        updatatime = Time.time;
        // GetChild(0) would throw on a layer with no tiles, so nothing is spawned or pooled until
        // one exists.
        if (transform.childCount > 0)
        {
            if (transform.GetChild(0).position.x < -10f && canCreate)
            {
                canCreate = false;
                // With roadSet on, no tile is spawned, but canCreate still flips so the oldest
                // tile is still pooled at -11.
                if (!Common.roadSet)
                {
                    Create();
                }
            }
            if (transform.GetChild(0).position.x < -11f && !canCreate)
            {
                canCreate = true;

                // GetComponentsInChildren includes the tile itself. Anything named like the tile,
                // the tile included, is skipped here, and the tile is pooled after its items.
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
        
	}
    /// <summary>
    /// 创建地面
    /// </summary>
    public void Create()
    {
        GameObject go = objectpool.GetObjectForType(Common.backgroundName.ToString() + "Floor",false);
        go.transform.GetComponent<RectTransform>().SetParent(transform);
        // Tiles are 1280 local units wide; with floorRoad 3 the tile lands at 5 * 1280 = 6400, two
        // slots past the counter.
        go.transform.localPosition = new Vector3((floorRoad + 2) * 1280, 0, 0);
        go.transform.localScale = Vector3.one;

        floorRoad ++;

        // An entry looks like "name=x&y&z#name=x&y&z#". The loop stops at Length - 1, so the piece
        // after the last '#' is never read.
        string[] roadInfo;
        if (Common.playMode == PlayMode.NewbieMode)
        {
            //引导
            roadInfo = Common.newRoadData.RoadInfo[Common.roadInfoIndex].Split('#');
        }
        else
        {
            //非引导
            roadInfo = Common.roadData[Common.roadIndex].RoadInfo[Common.roadInfoIndex].Split('#');
        }
        // An empty first item marks a segment with nothing on it; the indexes below still advance.
        if (!string.IsNullOrEmpty(roadInfo[0]))
        {
            for (int i = 0; i < roadInfo.Length - 1; i++)
            {
                string[] itemInfo = roadInfo[i].Split('=');
                if (!string.IsNullOrEmpty(itemInfo[0]))
                {
                    //名字
                    string itemName = itemInfo[0].Split().GetValue(0).ToString();

                    //道具是否随机
                    if (itemName.Contains("Props")&&Common.playMode!=PlayMode.NewbieMode)
                    {
                        //随机数
                        int ranProps = ran.Next(0, 100);
                        // Next(0, 100) gives 0 to 99: 0-19 picks prop 0 (20%), 20-39 prop 1 (20%),
                        // 40-54 prop 2 (15%), 55-79 prop 3 (25%), 80-99 prop 4 (20%).
                        int propsIndex = 0;
                        //比例
                        if (ranProps < 20)
                        {
                            propsIndex = 0;
                        }
                        else if (ranProps < 40)
                        {
                            propsIndex = 1;
                        }
                        else if (ranProps < 55)
                        {
                            propsIndex = 2;
                        }
                        else if (ranProps < 80)
                        {
                            propsIndex = 3;
                        }
                        else
                        {
                            propsIndex = 4;
                        }

                        itemName = props[propsIndex].name;
                    }
                    //是否受背景影响
                    if (itemName.Contains("Subsidence"))
                    {
                        // The data only marks the item; the prefab is chosen by the current
                        // background.
                        itemName = Common.backgroundName.ToString() + "Subsidence";
                    }


                    //加载钩子
                    if (itemName.Contains("GouZi"))
                    {
                        itemName = Common.backgroundName.ToString() + "GouZi";
                        GameObject gz = objectpool.GetObjectForType(itemName, false);
                        gz.transform.SetParent(go.transform);
                        gz.transform.localScale = Vector3.one;
                        // Hooks read only x and z from the data; the y field is ignored.
                        string[] pz = itemInfo[1].Split('&');
                        if (Common.backgroundName == Common.BackgroundName.Seaside)
                        {
                            // Hooks keep x and z from data, with y set by background: 181 for
                            // Seaside and Viaduct, 10 otherwise.
                            gz.transform.localPosition = new Vector3(float.Parse(pz[0]), 181, float.Parse(pz[2]));
                        }
                        else if (Common.backgroundName == Common.BackgroundName.Viaduct)
                        {
                            gz.transform.localPosition = new Vector3(float.Parse(pz[0]), 181, float.Parse(pz[2]));
                        }
                        else
                        {
                            gz.transform.localPosition = new Vector3(float.Parse(pz[0]), 10, float.Parse(pz[2]));
                        }
                    }
                    //加载往下的墙
                    else if (itemName.Contains("Down"))
                    {
                        itemName = Common.backgroundName.ToString() + "Down";
                        GameObject wallD = objectpool.GetObjectForType(itemName, false);
                        wallD.transform.SetParent(go.transform);
                        wallD.transform.localScale = Vector3.one;
                        string[] pz = itemInfo[1].Split('&');
                        // Walls keep x and z from data with y by background: -182 for Seaside,
                        // -165 for Viaduct, -167.5 otherwise.
                        if (Common.backgroundName == Common.BackgroundName.Seaside)
                        {
                            wallD.transform.localPosition = new Vector3(float.Parse(pz[0]), -182, float.Parse(pz[2]));
                        }
                        else if (Common.backgroundName == Common.BackgroundName.Viaduct)
                        {
                            wallD.transform.localPosition = new Vector3(float.Parse(pz[0]), -165, float.Parse(pz[2]));
                        }
                        else
                        {
                            wallD.transform.localPosition = new Vector3(float.Parse(pz[0]), -167.5f, float.Parse(pz[2]));
                        }
                    }
                    //红线
                    else if (itemName.Contains("Durian"))
                    {
                        GameObject rline = objectpool.GetObjectForType("DurainRedLine", false);
                        // The red line goes under the floor's parent, not the tile, so it does not
                        // scroll with the floor. Only y comes from the data; x and z are 0.
                        rline.transform.SetParent(transform.parent);
                        rline.transform.localScale = Vector3.one;
                        string[] pz = itemInfo[1].Split('&');
                        rline.transform.localPosition = new Vector3(0, float.Parse(pz[1]), 0);
                    }
                    
                    //加载道具
                    else
                    {
                        // Any other name is fetched from the pool as it stands and placed at all
                        // three data coordinates.
                        GameObject ob = objectpool.GetObjectForType(itemName,false);

                        ob.transform.SetParent(go.transform);
                        ob.transform.localScale = Vector3.one;
                        string[] pz = itemInfo[1].Split('&');
                        ob.transform.localPosition = new Vector3(float.Parse(pz[0]), float.Parse(pz[1]), float.Parse(pz[2]));

                    }
                }
            }
        }

        // Each tile consumes one road entry, whether or not it had items.
        Common.roadInfoIndex++;
        // The bound is the road that Create reads: newRoadData in playMode 2, else roadData; after
        // the last road, it keeps replaying the final road.
        if (Common.roadInfoIndex >= (Common.playMode == PlayMode.NewbieMode ? Common.newRoadData : Common.roadData[Common.roadIndex]).RoadInfo.Count)
        {
            // Once the last road is reached, roadIndex stays on it; only roadInfoIndex goes back
            // to 0.
            if (Common.roadIndex < Common.roadData.Count-1)
            {
                Common.roadIndex++;
            }
            else
            {
                Common.roadIndex = Common.roadData.Count - 1;
            }
            Common.roadInfoIndex = 0;
        }
    }
}

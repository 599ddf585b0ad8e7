/*
 * Stateless helpers for the game's scripts. ArrayAnimtion steps the frame index that the
 * texture-effect scripts advance each tick. The other methods act on the scene: they remove
 * objects under a floor, mute or play audio by the stored player settings, and pull pooled UI
 * objects for pop-ups and newbie-guide steps. NGFunction reads a step row from Common.newnieData
 * and routes it to GoldNessSay, ForcedClicksCt or an inline setup of the pooled NewbieGuide
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonFunction  {

    public CommonFunction()
    {

    }

    /// <summary>
    /// 终极炸弹效果 type 1为终极炸弹 0为炸弹
    /// </summary>
    public void CriticalScreen(ObjectPool op ,Transform player, Transform floor,int type)
    {
        // A floor with no children is left untouched, and any type other than 0 or 1 does nothing.
        if(floor.childCount > 0)
        {
            // GetComponentsInChildren includes the floor itself and skips inactive objects. The
            // array is a snapshot, so pooling items inside the loop does not disturb the
            // iteration.
            RectTransform[] rts = floor.gameObject.GetComponentsInChildren<RectTransform>();
            foreach (RectTransform item in rts)
            {
                if(type == 0)
                {
                    if (item.gameObject.name != floor.gameObject.name && !item.gameObject.CompareTag("props") && !item.gameObject.CompareTag("coins"))
                    {
                        // DownBlock objects without Down in their name are closed rather than
                        // removed: the collider is turned off, Close is shown and Open is hidden.
                        if(item.gameObject.CompareTag("DownBlock") && !item.gameObject.name.Contains("Down"))
                        {
                            item.GetComponent<BoxCollider2D>().enabled = false;
                            item.FindChild("Close").gameObject.SetActive(true);
                            item.FindChild("Open").gameObject.SetActive(false);
                        }
                        else
                        {
                            // Only objects strictly inside a window around the player are removed:
                            // with the player at x 100, that means 90 < x < 150. Type 1 uses the
                            // same window.
                            if (item.position.x > player.position.x - 10.0f)
                            {
									if (item.position.x < player.position.x + 50.0f)
									{
										player.GetComponent<PlayerControl>().CreateBoomEft(item);
			                                op.AddPoolObject(item.gameObject);
									}
                            }
                        }
                    }
                }
                else if(type == 1)
                {
                    if (item.gameObject.CompareTag("durian"))
                    {
                        if (item.position.x > player.position.x - 10.0f)
                        {
                            if (item.position.x < player.position.x + 50.0f)
                            {
                                player.GetComponent<PlayerControl>().CreateBoomEft(item);
                                op.AddPoolObject(item.gameObject);
                            }
                        }
                    }
                }
              
            }
        }
    }
    /// <summary>
    /// 帧动画(可循环)
    /// </summary>
    public void LoopAnim()
    {

    }
    /// <summary>
    /// 开启声音／音乐
    /// </summary>
    public void AudioPlay(AudioSource audios, string type)
    {
        // Sound follows IsSound and Music follows IsMusic. A flag of 1 unmutes and plays; any
        // other value mutes without stopping playback. Other type strings are ignored.
        if (type == "Sound")
        {
            if (Common.basePlayerData.IsSound == 1)
            {
                audios.mute = false;
                audios.Play();
            }
            else
            {
                audios.mute = true;
            }
        }
        if (type == "Music")
        {
            if (Common.basePlayerData.IsMusic == 1)
            {
                audios.mute = false;
                audios.Play();
            }
            else
            {
                audios.mute = true;
            }
        }
    }

    /// <summary>
    /// 帧动画函数(可循环)
    /// </summary>
    public int ArrayAnimtion(Texture2D[] tx,bool isLoop,int arrAnimCurrent,GameObject ri,int i = 1)
    {
        // Adds the step and, past the last index, resets to 0 rather than wrapping by modulo: with
        // 5 textures, index 4 plus 1 gives 0. A non-looping run also deactivates the given object
        // at that point.
        arrAnimCurrent += i;
        if (arrAnimCurrent > tx.Length - 1)
        {
            if (!isLoop)
            {
                ri.SetActive(false);
            }
            arrAnimCurrent = 0;
        }
        return arrAnimCurrent;
    }

    /// <summary>
    /// 查询地面子物体中是否存在可攻击物体
    /// </summary>
    public Transform FindAssailable(Transform floor,Transform rose)
    {
        // Returns the first assailable-tagged active transform in hierarchy order, which can be
        // the floor itself, or null when there is none.
        Transform[] ts = floor.GetComponentsInChildren<Transform>();
        foreach (Transform item in ts)
        {
            if (item.CompareTag("assailable"))
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// 在游戏场景里查找玩家
    /// </summary>
    public Transform FindPlayer()
    {
        try
        {
            // GameObject.Find returns null when no active object is named Player; reading
            // transform then throws, and the catch turns that into a null result.
            return GameObject.Find("Player").transform;
        }
        catch (System.Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// 冒泡生成方法
    /// </summary>
    public void BayWindowCreate(ObjectPool op,string text,Transform parent)
    {
        // SetParent keeps the world position, so scale and local position are reset afterwards;
        // the bubble sits 130 units above the parent's pivot.
        GameObject go = op.GetObjectForType("BayWindow",false);
        go.transform.SetParent(parent);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(0,130,0);
        go.GetComponentInChildren<Text>().text = text;
    }

    /// <summary>
    /// 小黄人对话生成
    /// </summary>
    public void GoldNessSay(string text,ObjectPool op,Transform parent)
    {
        GameObject go = op.GetObjectForType("NewbieGuide", false);
        go.transform.SetParent(parent);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        go.GetComponent<NewbieGuideCtrl>().Init("Say", text,null);

        if (go.activeSelf)
        {
            go.SetActive(true);
        }
    }

    /// <summary>
    /// 新手引导步骤功能函数
    /// </summary>
    public void NGFunction(int step,ObjectPool op, Transform parent)
    {
        // Function is matched by substring in this order, so whichever of Say, ForcedClicks,
        // JieSuan and Over is tested first and found wins.
        if(Common.newnieData[step].Function.Contains("Say"))
        {
            GoldNessSay(Common.newnieData[step].DuiBai, op, parent);
       }
        else if(Common.newnieData[step].Function.Contains("ForcedClicks"))
        {
            // Expects a colon-separated target: for ForcedClicks:StartBtn the part after the first
            // colon, StartBtn, is found by name and must carry a Button. Without a colon,
            // GetValue(1) throws.
            Button bt = GameObject.Find(Common.newnieData[step].Function.Split(':').GetValue(1).ToString()).GetComponent<Button>();
            ForcedClicksCt(bt, op, parent);
        }
        else if(Common.newnieData[step].Function.Contains("JieSuan"))
        {
            GameObject go = op.GetObjectForType("NewbieGuide", false);
            go.transform.SetParent(parent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
            go.GetComponent<NewbieGuideCtrl>().Init("JieSuan", string.Empty,null);
        }
        else if(Common.newnieData[step].Function.Contains("Over"))
        {
            GameObject go = op.GetObjectForType("NewbieGuide", false);
            go.transform.SetParent(parent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
            go.GetComponent<NewbieGuideCtrl>().Init("Over", string.Empty, null);
        }
    }

    /// <summary>
    /// 提亮按钮
    /// </summary>
    public void ForcedClicksCt(Button bt, ObjectPool op, Transform parent)
    {
        GameObject go = op.GetObjectForType("NewbieGuide", false);
        go.transform.SetParent(parent);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        // The dialogue is taken from Common.helpStep, not from a step argument, so that index must
        // point at the current step.
        go.GetComponent<NewbieGuideCtrl>().Init("ForcedClicks", Common.newnieData[Common.helpStep].DuiBai, bt);
        bt.transform.SetParent(parent);

        if (Common.helpStep == 13)
        {
            bt.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(207,-245,0);
        }
    }
}

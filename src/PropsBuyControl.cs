/*
 * Handles a press on a shop item's buy button by checking the coin balance, charging the price and
 * adding the purchase to the player's data. It then refreshes the item's count badge and the top
 * bar, saves to PlayerPrefs and shows a popup through the object pool. Props 101 to 200 are
 * stocked in Common.propsData. Among them 101 is a random box whose prize RanProp draws from the
 * box's Function weights. Props above 200 carry a "Liking:n" Function that raises liking instead.
 * While the newbie guide is running the box always yields prop 104 and moves the guide on one
 * step.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PropsBuyControl : MonoBehaviour
{
    /// <summary>
    /// Index into Common.propsData, parsed from the parent's name in Init; it stays 0 if the name
    /// is not an integer.
    /// </summary>
    int index;
    SCMenuDialogControl sc;
    TopMenuControl TMC;

    AudioSource btnSound;

    CommonFunction cf = new CommonFunction();

    System.Random ran=new System.Random();

    ObjectPool op;

    void Start()
    {
        Init();
    }

    void Init()
    {
        // Scene lookups by object name. ObjectPool, Top and MainDialog must exist when Start runs,
        // or Find returns null and GetComponent throws.
        op = op != null ? op : GameObject.Find("ObjectPool").GetComponent<ObjectPool>();
        TMC = GameObject.Find("Top").GetComponent<TopMenuControl>();
        // Listens for pointer-down rather than click, so the purchase fires on press.
        EventTriggerListener.Get(gameObject).onDown = OnButtonDown;
        // The parent object is named with the integer that indexes Common.propsData. The guide's
        // step 13 lifts box 0's button under MainDialog before this runs, which leaves index 0.
        int.TryParse(transform.parent.name, out index);
        btnSound = btnSound != null ? btnSound : GameObject.Find("MainDialog").GetComponent<AudioSource>();

    }


    void Update()
    {


    }

    void OnButtonDown(GameObject go)
    {
        // The click sound plays even when buttons are locked or the event came from another
        // object.
        cf.AudioPlay(btnSound, "Sound");

        if (Common.buttonSate == Common.ButtonSate.CanUse && go == gameObject)
        {
            // IDs 101 to 200 are stackable props. IDs up to 100 match neither branch, so only the
            // click is logged.
            if (Common.propsData[index].PropsID > 100 && Common.propsData[index].PropsID <= 200)
            {
                
                // With exactly the price in coins the purchase goes through.
                if (Common.basePlayerData.CoinsCount >= Common.propsData[index].Price)
                {
                    // Prop 101 is a random box: the player pays the box's price and receives a
                    // different prop.
                    if (Common.propsData[index].PropsID == 101)
                    {
                        string haveID;
                        // While the guide runs, the prize is fixed and the button moves into box
                        // 0, so the sibling lookup below starts from the shop list.
                        if (Common.basePlayerData.IsHelp == 0)
                        {
                            haveID = "104";
                            transform.SetParent(transform.parent.FindChild("SCMenu/Right/ShopScrollViewBG/ShopScrollView/ShopCommodity/0"));
                            op.AddPoolObject(GameObject.Find("NewbieGuide"));

                            // The new guide step is copied into the player data, which is saved
                            // further down with the purchase.
                            Common.helpStep++;
                            cf.NGFunction(Common.helpStep,op, TMC.transform.parent);
                            Common.basePlayerData.HelpStep = Common.helpStep;

                            Common.myTalkingData.NewBieGuideCtrl("购买道具");
                        }
                        else
                        {
                            haveID = RanProp(index);
                            Common.myTalkingData.OnPurchase(Common.propsData[index].PropsName, 1, Common.propsData[index].Price);
                        }
                        if (!string.IsNullOrEmpty(haveID))
                        {
                            // Maps a prize ID to its box name and Common.propsData slot: "104"
                            // gives 104 % 10 - 1 = 3, "102" gives 1 and "107" gives 6.
                            int i = int.Parse(haveID) % 10 - 1;
                            Transform temp = transform.parent.parent.FindChild(i.ToString());

                            // Coins are taken only when the prize's box is found in the list.
                            if (temp != null)
                            {
                                Common.basePlayerData.CoinsCount -= Common.propsData[index].Price;

                                Common.propsData[i].Count++;
                                string count = temp.FindChild("Count/Text").GetComponent<Text>().text;
                                // On the first copy the count badge and InUse marker appear. From
                                // 99 up the badge stays at 99 while Count keeps rising.
                                if (Common.propsData[i].Count == 1)
                                {
                                    count = "1";

                                    temp.FindChild("Count").gameObject.SetActive(true);
                                    temp.FindChild("Count/Text").GetComponent<Text>().text = count;
                                    temp.FindChild("InUse").gameObject.SetActive(true);
                                }
                                else if (Common.propsData[i].Count >= 99)
                                {
                                    temp.FindChild("Count/Text").GetComponent<Text>().text = "99";
                                }
                                else
                                {
                                    temp.FindChild("Count/Text").GetComponent<Text>().text = Common.propsData[i].Count.ToString();
                                }
                            }
                            TMC.GuiUpdate();

                            // Saves the player record, and the prize's own record under a key
                            // built from the player name and the prop name.
                            PlayerPrefs.SetString(Common.playerName, Common.basePlayerData.ToString());
                            PlayerPrefs.SetString(Common.playerName + "And Props" + Common.propsData[i].PropsName.ToString(), Common.propsData[i].ToString());
                            cf.BayWindowCreate(op, "获得" + Common.propsData[i].PropsName.ToString(),btnSound.transform);
                        }
                        else
                        {
                            cf.BayWindowCreate(op, "购买失败",btnSound.transform);
                        }

                       
                    }
                    else
                    {

                        // Any exception in this block, such as a missing child under the box,
                        // shows the failure popup, and changes made before the throw stay in
                        // place.
                        try
                        {
                            Common.basePlayerData.CoinsCount -= Common.propsData[index].Price;

                            Common.propsData[index].Count++;
                            string count = transform.parent.FindChild("Count/Text").GetComponent<Text>().text;
                            if (Common.propsData[index].Count == 1)
                            {
                                count = "1";

                                transform.parent.FindChild("Count").gameObject.SetActive(true);
                                transform.parent.FindChild("Count/Text").GetComponent<Text>().text = count;
                                transform.parent.FindChild("InUse").gameObject.SetActive(true);
                            }
                            else if (Common.propsData[index].Count >= 99)
                            {
                                transform.parent.FindChild("Count/Text").GetComponent<Text>().text = "99";
                            }
                            else
                            {
                                transform.parent.FindChild("Count/Text").GetComponent<Text>().text = Common.propsData[index].Count.ToString();
                            }
                            PlayerPrefs.SetString(Common.playerName, Common.basePlayerData.ToString());
                            PlayerPrefs.SetString(Common.playerName + "And Props" + Common.propsData[index].PropsName.ToString(), Common.propsData[index].ToString());
                            TMC.GuiUpdate();
                            cf.BayWindowCreate(op, "获得" + Common.propsData[index].PropsName.ToString(), btnSound.transform);

                            Common.myTalkingData.OnPurchase(Common.propsData[index].PropsName, 1, Common.propsData[index].Price);

                        }
                        catch (Exception e)
                        {
                            cf.BayWindowCreate(op, "购买失败",btnSound.transform);
                        }
                    }

                }
                else
                {
                    cf.BayWindowCreate(op, "金币不足",btnSound.transform);
                }
                
            }
            else if (Common.propsData[index].PropsID > 200)
            {
                if (Common.basePlayerData.CoinsCount >= Common.propsData[index].Price)
                {
                    // Function is expected as "Liking:n", so "Liking:20" adds 20 liking. A missing
                    // or non-numeric n throws in int.Parse before coins are taken, so the failure
                    // popup shows and nothing changes.
                    string[] strs = Common.propsData[index].Function.Split(':');
                    if (!string.IsNullOrEmpty(strs[0]))
                    {
                        if (strs[0].Equals("Liking"))
                        {
                            try
                            {
                                Common.basePlayerData.LikingCount += int.Parse(strs[1]);

                                Common.basePlayerData.CoinsCount -= Common.propsData[index].Price;

                                PlayerPrefs.SetString(Common.playerName, Common.basePlayerData.ToString());
                                TMC.GuiUpdate();
                                cf.BayWindowCreate(op, "获得" + Common.propsData[index].Function.Split(':').GetValue(1) + "好感度",btnSound.transform);

                                Common.myTalkingData.OnPurchase(Common.propsData[index].PropsName, 1, Common.propsData[index].Price);
                            }
                            catch (Exception e)
                            {
                                cf.BayWindowCreate(op, "购买失败",btnSound.transform);
                            }
                        }
                        else
                        {
                            cf.BayWindowCreate(op, "购买失败",btnSound.transform);
                        }
                    }
                    else
                    {
                        cf.BayWindowCreate(op, "购买失败",btnSound.transform);
                    }
                }
                else
                {
                    cf.BayWindowCreate(op, "金币不足",btnSound.transform);
                }
            }
            // Logged for every accepted press, whether the purchase went through or not.
            Common.myTalkingData.OnButtonClick(Common.propsData[index].PropsName);
        }
    }

    /// <summary>
    /// 随机获得奖励道具。返回道具ID
    /// </summary>
    string RanProp(int id)
    {
        // Draws 0 to 99 and walks cumulative thresholds built from the first six ';'-separated
        // Function values, each scaled by 100. With "0.5;0.2;0.1;0.1;0.05;0.05", a roll of 65
        // fails the 50 threshold but passes 70, giving "103".
        int roll = ran.Next(0, 100);
        string[] strs = Common.propsData[id].Function.Split(';');
        try
        {
            if (roll < float.Parse(strs[0]) * 100)
                return "102";
            else if (roll < float.Parse(strs[0]) * 100 + float.Parse(strs[1]) * 100)
                return "103";
            else if (roll < float.Parse(strs[0]) * 100 + float.Parse(strs[1]) * 100 + float.Parse(strs[2]) * 100)
                return "104";
            else if (roll < float.Parse(strs[0]) * 100 + float.Parse(strs[1]) * 100 + float.Parse(strs[2]) * 100 + float.Parse(strs[3]) * 100)
                return "105";
            else if (roll < float.Parse(strs[0]) * 100 + float.Parse(strs[1]) * 100 + float.Parse(strs[2]) * 100 + float.Parse(strs[3]) * 100 + float.Parse(strs[4]) * 100)
                return "106";
            else if (roll < float.Parse(strs[0]) * 100 + float.Parse(strs[1]) * 100 + float.Parse(strs[2]) * 100 + float.Parse(strs[3]) * 100 + float.Parse(strs[4]) * 100 + float.Parse(strs[5]) * 100)
                return "107";
            else
            {
                // Reached when the weights add up to less than the roll. Totals of 0.9 leave rolls
                // 90 to 99 without a prize, and the caller then shows the failure popup.
                return string.Empty;
            }
        }
        catch (Exception e)
        {
            // Too few entries or an unparsable weight also yield no prize, but only when the roll
            // gets past the thresholds that did parse.
            return string.Empty;
        }
    }

}

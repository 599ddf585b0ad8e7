/*
 * Controls one role card in the role selection list and lets the player level up, buy or unlock
 * that card's role. Init runs from Start. It caches the scene objects the card needs and points
 * the onDown of all three buttons at one OnButtonDown handler. The handler tells the buttons apart
 * by the GameObject it is given. It finds the card's role by matching a RoleID to this
 * GameObject's name, in Common.HaveRoleData for level-up and in Common.LockRoleData for buy and
 * unlock. It then changes the shared static Common data, saves to PlayerPrefs and updates the card
 * or other panels.
 */
using UnityEngine;
using UnityEngine.UI;

//角色界面右侧角色滑动的单个角色界面上的控制脚本
public class RoleItemControl : MonoBehaviour {

    private Button lvUpBtn;     //升级按钮
    private Button BuyBtn;      //购买按钮
    private Button unlockBtn;   //解锁按钮
    /// <summary>
    /// Position of this card's role in HaveRoleData or LockRoleData, depending on which button ran
    /// last. It is found by name-to-RoleID matching and left unchanged when no entry matches.
    /// </summary>
    private int index = -1;    //显示角色的下标
    private TopMenuControl top;     //顶部菜单
    private RoleLvUpControl rluc;
    private AudioSource btnSound;//按钮声音
    private CommonFunction cf = new CommonFunction();//帮助实现相同功能的函数库
    private SCMenuDialogControl scc;
    private ObjectPool op;
    // Use this for initialization
    void Start()
    {
        Init();
    }

    /// <summary>
    /// Each lookup keeps a reference that is already cached, so a repeated Init only reassigns the
    /// three onDown handlers.
    /// </summary>
    void Init()
    {
        //获取ObjectPool
        op = op != null ? op : GameObject.Find("ObjectPool").GetComponent<ObjectPool>();
        //升级按钮获取及注册点击事件
        lvUpBtn = lvUpBtn != null ? lvUpBtn : transform.FindChild("LvUpBtn").GetComponent<Button>();
        EventTriggerListener.Get(lvUpBtn.gameObject).onDown = OnButtonDown;
        //购买按钮获取及注册点击事件
        BuyBtn = BuyBtn != null ? BuyBtn : transform.FindChild("BuyBtn").GetComponent<Button>();
        EventTriggerListener.Get(BuyBtn.gameObject).onDown = OnButtonDown;
        //解锁按钮
        unlockBtn = unlockBtn != null ? unlockBtn : transform.FindChild("Lock/UnlockBtn").GetComponent<Button>();
        EventTriggerListener.Get(unlockBtn.gameObject).onDown = OnButtonDown;
        //顶部菜单获取
        top = top != null ? top : GameObject.Find("Top").transform.GetComponent<TopMenuControl>();
        // scc is looked up beside Top under the same parent, and BuySucceed uses it.
        scc = top.transform.parent.FindChild("SCMenu").GetComponent<SCMenuDialogControl>();
        //角色升级界面
        rluc = rluc != null ? rluc : top.transform.parent.FindChild("RoleLvUp").transform.GetComponent<RoleLvUpControl>();
        //按钮声音获取
        btnSound = btnSound != null ? btnSound : GameObject.Find("MainDialog").GetComponent<AudioSource>();
        // Only the card named "0" starts the guide while IsHelp is 0, so the guide is attached
        // once and not to every card.
        if (Common.basePlayerData.IsHelp == 0 && this.gameObject.name == "0")
        {
            cf.NGFunction(Common.helpStep,op,transform.parent.parent.parent.parent);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    //注册的点击事件函数
    void OnButtonDown(GameObject go)
    {
        //升级按钮被点击产生点击事件
        if (go == lvUpBtn.gameObject)
        {
            // During the guide, the pressed button is moved back under this card. The NewbieGuide
            // object is handed to the pool, and helpStep advances so later NGFunction calls get
            // the next step number.
            if (Common.basePlayerData.IsHelp == 0)
            {
                Debug.Log(Common.helpStep.ToString());
                go.transform.SetParent(transform);
                op.AddPoolObject(GameObject.Find("NewbieGuide"));
                Common.helpStep++;
            }
            //播放声音
            cf.AudioPlay(btnSound, "Sound");
            // Card names are RoleID strings, so a card named "3" matches the owned role whose
            // RoleID is 3. RoleLvUpControl.Init expects that role's list position, not its ID.
            for (int i = 0; i < Common.HaveRoleData.Count; i++)
            {
                if (Common.HaveRoleData[i].RoleID.ToString() == this.gameObject.name)
                {
                    index = i;
                    break;
                }
            }
            if (index != -1)
            {
                //将角色升级界面显示并初始化
                rluc.gameObject.SetActive(true);
                rluc.Init(index);
                // Hides the RoleChioces sibling while the level-up panel is open.
                rluc.transform.parent.FindChild("RoleChioces").gameObject.SetActive(false);
                // uiIndex ROLEUPLV marks the level-up panel as the current screen.
                Common.uiIndex = UIIndex.ROLEUPLV;
                Common.myTalkingData.OnButtonClick(Common.HaveRoleData[index].RoleName + "升级", "角色选择页面");
            }

        }
        //购买按钮被点击产生点击事件
        if (go == this.BuyBtn.gameObject)
        {
            // Buying searches LockRoleData, the roles not yet owned, with the same name-to-RoleID
            // match.
            for (int i = 0; i < Common.LockRoleData.Count; i++)
            {               
                if (Common.LockRoleData[i].RoleID.ToString() == this.gameObject.name)
                {
                    index = i;
                    break;
                }
            }
            //当有足够的金币时
            if (Common.LockRoleData[index].BuyNeedCoin <= Common.basePlayerData.CoinsCount)
            {
                //用PlayerPrfs存储已购买此角色
                if (PlayerPrefs.HasKey(Common.LockRoleData[index].RoleName.ToString() + "And" + Common.playerName)
                    && PlayerPrefs.HasKey(Common.playerName))
                {
                    // Reaching here needs enough coins and both save keys already present in
                    // PlayerPrefs. The role is marked usable and rewritten under its RoleName +
                    // "And" + playerName key.
                    Common.LockRoleData[index].IsCanUse = 1;  //更改指定角色为可使用状态                 
                    PlayerPrefs.SetString(
                     Common.LockRoleData[index].RoleName.ToString() + "And" + Common.playerName
                     , Common.LockRoleData[index].ToString());
                    //减少金币数量并存储
                    Common.basePlayerData.CoinsCount -= Common.LockRoleData[index].BuyNeedCoin;
                    PlayerPrefs.SetString(Common.playerName, Common.basePlayerData.ToString());
                    //更新顶部菜单
                    top.GuiUpdate();

                    // Add must come before RemoveAt because index points into LockRoleData.
                    // Afterwards the bought role is the last HaveRoleData entry, and BuySucceed
                    // reads its level from there.
                    Common.HaveRoleData.Add(Common.LockRoleData[index]); //将本角色添加到拥有角色队列中
                    Common.LockRoleData.RemoveAt(index); //将本角色从可购买角色队列中移除

                    BuySucceed(Common.HaveRoleData[Common.HaveRoleData.Count - 1].RoleLV.ToString());
                    // RoleSVInit on the RoleChiocesControl three parents up runs only after both
                    // lists have changed.
                    transform.parent.parent.parent.GetComponent<RoleChiocesControl>().RoleSVInit();
                    cf.BayWindowCreate(op,"购买成功",btnSound.transform);
                   
                }
                //购买失败
                else
                {
                    cf.BayWindowCreate(op,"购买失败",btnSound.transform);
                }
            }
            else
            {
                cf.BayWindowCreate(op,"金币不足",btnSound.transform);
            }
        }
        //解锁按钮
        if (go == unlockBtn.gameObject)
        {
            cf.AudioPlay(btnSound, "Sound");
            for (int i = 0; i < Common.LockRoleData.Count; i++)
            {
                if (Common.LockRoleData[i].RoleID.ToString() == this.gameObject.name)
                {
                    index = i;
                    break;
                }
            }
            // UnlockNeedLiking holds "type:amount". For example, "Meters:5000" unlocks once
            // AccumulateMeters reaches 5000. Any other type leaves the role locked and shows no
            // message.
            string[] st = Common.LockRoleData[index].UnlockNeedLiking.Split(':');
            if (st[0] == "Meters" && Common.basePlayerData.AccumulateMeters >= int.Parse(st[1]))
            {
                // Only IsUnlock is saved. The role stays in LockRoleData, so it can still be
                // bought with the buy button that UnlockSucceed reveals.
                Common.LockRoleData[index].IsUnlock = 1;  //更改指定角色的可购买状态为可解锁状态                 
                PlayerPrefs.SetString(
                 Common.LockRoleData[index].RoleName.ToString() + "And" + Common.playerName
                 , Common.LockRoleData[index].ToString());

                UnlockSucceed();
            }
        }

    }
    /// <summary>
    /// Switches the card to its owned layout: the buy button goes off, the level label and level-up
    /// button come on, and the label shows s. With four or more owned roles, scc.hbtLock is hidden.
    /// </summary>
    void BuySucceed(string s)
    {
        transform.FindChild("BuyBtn").gameObject.SetActive(false);
        transform.FindChild("LV").gameObject.SetActive(true);
        transform.FindChild("LvUpBtn").gameObject.SetActive(true);
        transform.FindChild("LV/Text").GetComponent<Text>().text = s;
        if (Common.HaveRoleData.Count >= 4)
        {
            scc.hbtLock.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Hides the lock overlay and shows the buy button. No coins are spent at this stage.
    /// </summary>
    void UnlockSucceed()
    { 
        transform.FindChild("Lock").gameObject.SetActive(false);
        transform.FindChild("BuyBtn").gameObject.SetActive(true);
        cf.BayWindowCreate(op, "解锁成功", btnSound.transform);
    }
}

/*
 * Shows the level-up panel for one owned role and applies the upgrade. RoleItemControl calls Init
 * with the role's index in Common.HaveRoleData. Init caches the panel's UI references, picks
 * images by RoleID and calls GuiUpdata. GuiUpdata fills in the current and next stats and stores
 * the coin and liking costs in fields. OnButtonDown checks and deducts those stored costs, so
 * GuiUpdata must have run for the current level before a press. A successful level-up changes the
 * shared role and player records, refreshes the panel and Top menu and saves both records to
 * PlayerPrefs. When liking is short, the panel opens the SC shop instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleLvUpControl : MonoBehaviour {
    private RawImage roleName;     //角色配置字段
    private Image rolePic;
    private Text currentDanceTimeTxt;//当前技能增幅
    private Text currentDrivingTimeTxt;
    private Text currentMtTxt;
    private Text currentCBTxt;
	private Text currentRCTxt;
    private Text currentLvTxt; //当前角色等级
    private Text nextDanceTimeTxt;//升级后技能增幅
    private Text nextDrivingTimeTxt;
    private Text nextMtTxt;
    private Text nextCBTxt;
	private Text nextRCTxt;
    private Text nextLvText; //升级后角色等级
    private Text useLikingTxt;//本次升级使用好感度数
    private Text useCoinTxt;//本次升级使用金币数
    private Button LvUpBtn;//升级按钮
    /// <summary>
    /// Costs computed by GuiUpdata for the current level. OnButtonDown compares against them and
    /// deducts them without recomputing.
    /// </summary>
    private int useLikingCount;
    private int useCoinCount;
	private Texture2D[] roleNamePic;  
	private TopMenuControl top;//存储顶部菜单的引用
    /// <summary>
    /// Position in Common.HaveRoleData, not a RoleID.
    /// </summary>
    private int roleIndex;
    private Transform lvLimitTips;
    /// <summary>
    /// Six fixed slots, filled in Init from folders 0 to 5 and indexed by RoleID.
    /// </summary>
    private Sprite[] roleIconPic = new Sprite[6];
    private AudioSource btnSound;
    private AudioSource lvUpSound;
    private Transform lvUpEft;
    private ObjectPool op;
    private SCMenuDialogControl sc;
    private CommonFunction cf = new CommonFunction();
    
	// Use this for initialization
	void Start () {
    }

    /// <summary>
    /// Cached lookups keep earlier references, but both picture arrays are reloaded and the text
    /// recomputed on every call.
    /// </summary>
    public  void Init(int index)
    {
        //获取ObjectPool
        op = op != null ? op : GameObject.Find("ObjectPool").GetComponent<ObjectPool>();
        roleIndex = index;
        //动态加载各个配置
        roleName = roleName != null ? roleName : transform.FindChild("Right/Current/Name").GetComponent<RawImage>();
        rolePic = rolePic != null ? rolePic : transform.FindChild("Left/RolePic").GetComponent<Image>();
		roleNamePic = Resources.LoadAll<Texture2D>("UIBackground/RoleNameTxt");
        for(int i=0;i<6;i++)
        {
            roleIconPic[i] = Resources.Load<Sprite>("UIBackground/RolePic/" + i.ToString() + "/1");
        }
        currentLvTxt = currentLvTxt != null ? currentLvTxt : transform.FindChild("Right/Current/LV/Text").GetComponent<Text>();
        currentDanceTimeTxt = currentDanceTimeTxt != null ? currentDanceTimeTxt : transform.FindChild("Right/Current/Dance/Text").GetComponent<Text>();
        currentDrivingTimeTxt = currentDrivingTimeTxt != null ? currentDrivingTimeTxt : transform.FindChild("Right/Current/Driving/Text").GetComponent<Text>();
        currentMtTxt = currentMtTxt != null ? currentMtTxt : transform.FindChild("Right/Current/Magnet/Text").GetComponent<Text>();
        currentRCTxt = currentRCTxt != null ? currentRCTxt : transform.FindChild("Right/Current/Rose/Text").GetComponent<Text>();
        currentCBTxt = currentCBTxt != null ? currentCBTxt : transform.FindChild("Right/Current/CoinBonus/Text").GetComponent<Text>();
        nextLvText = nextLvText != null ? nextLvText : transform.FindChild("Right/Next/LV/Text").GetComponent<Text>();
        nextDanceTimeTxt = nextDanceTimeTxt != null ? nextDanceTimeTxt : transform.FindChild("Right/Next/Dance/Text").GetComponent<Text>();
        nextDrivingTimeTxt = nextDrivingTimeTxt != null ? nextDrivingTimeTxt : transform.FindChild("Right/Next/Driving/Text").GetComponent<Text>();
        nextMtTxt = nextMtTxt != null ? nextMtTxt : transform.FindChild("Right/Next/Magnet/Text").GetComponent<Text>();
        nextRCTxt = nextRCTxt != null ? nextRCTxt : transform.FindChild("Right/Next/Rose/Text").GetComponent<Text>();
        nextCBTxt = nextCBTxt != null ? nextCBTxt : transform.FindChild("Right/Next/CoinBonus/Text").GetComponent<Text>();
		useCoinTxt = useCoinTxt != null ? useCoinTxt : transform.FindChild("Right/Next/LvUpBtnBG/UseGold/Text").GetComponent<Text>();
		useLikingTxt = useLikingTxt != null ? useLikingTxt : transform.FindChild("Right/Next/LvUpBtnBG/UseLiking/Text").GetComponent<Text>();
		LvUpBtn = LvUpBtn != null ? LvUpBtn : transform.FindChild("Right/Next/LvUpBtnBG/LvUpButton").GetComponent<Button>();
        EventTriggerListener.Get(LvUpBtn.gameObject).onDown = OnButtonDown;
        //角色选择图片写入
        rolePic.sprite = roleIconPic[Common.HaveRoleData[roleIndex].RoleID];
        roleName.texture = roleNamePic[Common.HaveRoleData[roleIndex].RoleID];
		//存储顶部菜单的引用
        top = transform.parent.FindChild("Top").GetComponent<TopMenuControl>();
        lvLimitTips = lvLimitTips != null ? lvLimitTips : transform.FindChild("Right/ManJiTips");
        // Calling GuiUpdata here sets the costs before the button can be pressed.
        GuiUpdata();
        btnSound = btnSound != null ? btnSound : GameObject.Find("MainDialog").GetComponent<AudioSource>();
        lvUpSound = lvUpSound != null ? lvUpSound : transform.GetComponent<AudioSource>();
        lvUpEft = lvUpEft != null ? lvUpEft : transform.FindChild("Left/LvUpHalo");
        sc = sc != null ? sc : transform.parent.FindChild("SCMenu").GetComponent<SCMenuDialogControl>();
        // While the guide is active, NGFunction gets the current helpStep and this panel's parent.
        if (Common.basePlayerData.IsHelp == 0)
        {
           cf.NGFunction(Common.helpStep, op, transform.parent);
        }
	}
	
	//界面更新
	void GuiUpdata()
	{
        // Times show two decimals and GoldBonus shows as a rounded percent. For example, DanceTime
        // 1.5 gives "+1.50S" and GoldBonus 0.15 gives "+15%".
        currentLvTxt.text = Common.HaveRoleData[roleIndex].RoleLV.ToString();
        currentDanceTimeTxt.text = "<color=#CD8500>+" + Common.HaveRoleData[roleIndex].DanceTime.ToString("F2")+"S</color>";
        currentCBTxt.text = "<color=#CD8500>+"+ Mathf.RoundToInt(Common.HaveRoleData[roleIndex].GoldBonus * 100f).ToString() + "%</color>";
        currentDrivingTimeTxt.text = "<color=#CD8500>+" + Common.HaveRoleData[roleIndex].DrivingTime.ToString("F2")+ "S</color>";
        currentMtTxt.text = "<color=#CD8500>+" + Common.HaveRoleData[roleIndex].MagnetTime.ToString("F2")+ "S</color>";
        currentRCTxt.text = "<color=#CD8500>" + Common.HaveRoleData[roleIndex].RoseLimit.ToString() + "</color>";
		// When Playpv is not above RoleLV, the role counts as maxed. nextCBTxt's grandparent is
		// Right/Next, so hiding it also hides the level-up button under Right/Next/LvUpBtnBG, and
		// ManJiTips is shown instead. The costs are not recomputed on this path.
		if (Common.HaveRoleData[roleIndex].Playpv <= Common.HaveRoleData[roleIndex].RoleLV) 
        {
            nextCBTxt.transform.parent.parent.gameObject.SetActive(false);
            lvLimitTips.gameObject.SetActive(true);
        }
        else
        {
            nextCBTxt.transform.parent.parent.gameObject.SetActive(true);
            lvLimitTips.gameObject.SetActive(false);
            // Each next value is the current value plus the per-level increment in
            // Common.lvUpData.
            nextLvText.text = (Common.HaveRoleData[roleIndex].RoleLV + 1).ToString();
            nextDanceTimeTxt.text = "<color=#CD8500>+" + (Common.HaveRoleData[roleIndex].DanceTime + Common.lvUpData.DanceTime).ToString("F2") + "s</color>";
            nextCBTxt.text = "<color=#CD8500>+" + Mathf.RoundToInt((Common.HaveRoleData[roleIndex].GoldBonus + Common.lvUpData.GoldBonus) * 100f).ToString() + "%</color>";
            nextDrivingTimeTxt.text = "<color=#CD8500>+" + (Common.HaveRoleData[roleIndex].DrivingTime + Common.lvUpData.DrivingTime).ToString("F2") + "S</color>";
            nextMtTxt.text = "<color=#CD8500>+" + (Common.HaveRoleData[roleIndex].MagnetTime + Common.lvUpData.MagnetTime).ToString("F2") + "s</color>";
            // Uses the same rule OnButtonDown applies after the increment. With RoseAddLv 5, a
            // level-4 role previews RoseLimit + 1 for level 5.
            if ((Common.HaveRoleData[roleIndex].RoleLV + 1) % Common.RoseAddLv == 0)//达到每增加的等级数
            {
				nextRCTxt.text = "<color=#CD8500>" + (Common.HaveRoleData[roleIndex].RoseLimit + 1).ToString() + "</color>";
            }
            else
            {
                nextRCTxt.text = "<color=#CD8500>" + Common.HaveRoleData[roleIndex].RoseLimit.ToString() + "</color>";
            }
            // Cost grows geometrically: LvUpNeedGold × LvUpCoinRadix^(RoleLV − 1), rounded. With a
            // base of 100 and radix 1.5, level 3 costs 100 × 2.25 = 225. At level 1 the exponent
            // is 0, so the base cost applies.
            useCoinCount = Mathf.RoundToInt(Common.lvUpData.LvUpNeedGold * Mathf.Pow(Common.LvUpCoinRadix, Common.HaveRoleData[roleIndex].RoleLV - 1));
            useCoinTxt.text = "<color=#CD8500>" + useCoinCount.ToString() + "</color>";
            // Liking uses the same formula with LvUpNeedLiking and LvUpLikingRadix.
            useLikingCount = Mathf.RoundToInt(Common.lvUpData.LvUpNeedLiking * Mathf.Pow(Common.LvUpLikingRadix, Common.HaveRoleData[roleIndex].RoleLV - 1));
            useLikingTxt.text = "<color=#CD8500>" + useLikingCount.ToString() + "</color>";
        }
	}
	// Update is called once per frame
	void Update () {
	
	}

    void OnButtonDown(GameObject go)
    {
        // Liking is checked before coins, so when both are short only the liking message and shop
        // redirect happen.
        if (go == LvUpBtn.gameObject)
        {
            if (Common.basePlayerData.IsHelp == 0)
            {
                Common.myTalkingData.NewBieGuideCtrl("角色升级");
            }
            //播放按钮声音
            cf.AudioPlay(btnSound, "Sound");
            //判断升级条件
            if (useLikingCount <= Common.basePlayerData.LikingCount)
            {
                if (useCoinCount <= Common.basePlayerData.CoinsCount)
                {
                    //点击升级按钮之后开启下一步
                    if (Common.basePlayerData.IsHelp == 0)
                    {
                        // During the guide, a successful level-up moves the button back under
                        // LvUpBtnBG and returns NewbieGuide to the pool. It then advances
                        // helpStep, runs NGFunction for the new step and sets the saved HelpStep
                        // to 18.
                        go.transform.SetParent(transform.FindChild("Right/Next/LvUpBtnBG"));
                        op.AddPoolObject(GameObject.Find("NewbieGuide"));
                        Common.helpStep++;
                        cf.NGFunction(Common.helpStep, op, transform.parent);
                        Common.basePlayerData.HelpStep = 18;
                        Common.myTalkingData.NewBieGuideCtrl("升级成功");
                    }
                    //角色信息编码并存储                                    
                    Common.HaveRoleData[roleIndex].RoleLV ++;
                    Common.HaveRoleData[roleIndex].DanceTime += Common.lvUpData.DanceTime;
                    Common.HaveRoleData[roleIndex].DrivingTime += Common.lvUpData.DrivingTime;
                    Common.HaveRoleData[roleIndex].MagnetTime += Common.lvUpData.MagnetTime;
                    Common.HaveRoleData[roleIndex].GoldBonus += Common.lvUpData.GoldBonus;
                    if (Common.HaveRoleData[roleIndex].RoleLV % Common.RoseAddLv == 0)//达到每增加的等级数
                    {
                        Common.HaveRoleData[roleIndex].RoseLimit += 1;
                    }                    
                    // Deducts the costs cached by the previous GuiUpdata. GuiUpdata then
                    // recomputes them for the new level before both records are written to
                    // PlayerPrefs.
                    Common.basePlayerData.CoinsCount -= (useCoinCount);
                    Common.basePlayerData.LikingCount -= useLikingCount;
                    GuiUpdata();
                    PlayerPrefs.SetString(Common.HaveRoleData[roleIndex].RoleName + "And" + Common.playerName, Common.HaveRoleData[roleIndex].ToString());
                    PlayerPrefs.SetString(Common.playerName, Common.basePlayerData.ToString());
                    // The halo object is only switched on here, never off.
                    lvUpEft.gameObject.SetActive(true);
                    cf.AudioPlay(lvUpSound, "Sound");
                    top.GuiUpdate();
                    cf.BayWindowCreate(op, "升级成功",btnSound.transform);
                    Common.myTalkingData.LvUpComplete(Common.HaveRoleData[roleIndex].RoleName + "升级成功");
                   
                }
                else
                {
                    cf.BayWindowCreate(op, "金币不足", btnSound.transform); 
                }
            }
            else
            {
                // On low liking the SC menu opens at its shop. uiIndex becomes GAME when sc.goBtn
                // is active and NORMAL otherwise, and this panel is hidden.
                cf.BayWindowCreate(op, "好感度不足", btnSound.transform);
                sc.gameObject.SetActive(true);
                sc.GoToScShop();
                if (sc.goBtn.gameObject.activeSelf)
                {
                    Common.uiIndex = UIIndex.GAME;
                }
                else
                {
                    Common.uiIndex = UIIndex.NORMAL;
                }
                this.gameObject.SetActive(false);
            }
            // Reported on every press, whether or not the level-up succeeded.
            Common.myTalkingData.OnButtonClick(Common.HaveRoleData[roleIndex].RoleName + "升级" );
        }
    }
}

/*
 * Runs one tutorial dialog whose mode Init picks: typed speech, a forced click with a bouncing
 * arrow, a result panel, or a closing panel. Init shows the matching child panel and hides the
 * rest. Update animates the arrow, the fading text and the typed speech. OnButtonDown handles the
 * three panel buttons. The two reward modes read the award string of the current Common.helpStep,
 * add it to basePlayerData and save it to PlayerPrefs. Sending the object back through
 * op.AddPoolObject closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class NewbieGuideCtrl : MonoBehaviour
{
    private Transform sayPic;
    private Transform jieSuan;
    private Transform overDialog;
    private Transform fcDialog;
    private Transform arrow;
    private Text sayText;
    private string sayStr;
    private ObjectPool op;
    private string type;
    private float sayFps;
    private int sayCurrent;
    private bool isSayOver = false;
    private Button again;
    private Button over;
    private Text coinAwardTxt;
    private Text likingAwardTxt;
    private int coinCount;
    private int likingCount;
    private Text coinOverAwardTxt;
    private Text likingOverAwardTxt;
    private Button confirm;
    private Text fcDuiBai;
    private float arrowY;
    private bool isArrowDown = false;
    private TopMenuControl top;

    private CommonFunction cf = new CommonFunction();

    private Color colorEnd = new Color(1, 1, 1, 0.3f);
    private float duration = 0.5f;

    void Awake()
    {
        // Each lookup keeps an existing reference, so the child paths are searched only once.
        sayPic = sayPic != null ? sayPic : transform.FindChild("GNPic");
        jieSuan = jieSuan != null ? jieSuan : transform.FindChild("JieSuan");
        overDialog = overDialog != null ? overDialog : transform.FindChild("Over");
        fcDialog = fcDialog != null ? fcDialog : transform.FindChild("ForcedClicks");
        sayText = sayText != null ? sayText : sayPic.FindChild("TextBG/Text").GetComponent<Text>();
        op = GameObject.Find("ObjectPool").GetComponent<ObjectPool>();

        confirm = confirm != null ? confirm : transform.FindChild("Over/GoMainMenu").GetComponent<Button>();
        // All three buttons share OnButtonDown, which tells them apart by comparing the sender.
        EventTriggerListener.Get(confirm.gameObject).onDown = OnButtonDown;
        again = again != null ? again : jieSuan.FindChild("Again").GetComponent<Button>();
        EventTriggerListener.Get(again.gameObject).onDown = OnButtonDown;
        over = over != null ? over : jieSuan.FindChild("Over").GetComponent<Button>();
        EventTriggerListener.Get(over.gameObject).onDown = OnButtonDown;
    }

    /// <summary>
    /// Only ForcedClicks uses bt and only Say uses duibai. An unknown type is stored but leaves the
    /// panels as they were.
    /// </summary>
    public void Init(string type, string duibai, Button bt)
    {
        this.type = type;
        
        switch (type)
        {
            case "Say":
                sayPic.gameObject.SetActive(true);
                jieSuan.gameObject.SetActive(false);
                overDialog.gameObject.SetActive(false);
                fcDialog.gameObject.SetActive(false);
                // Clearing the text and counters lets a dialog reused from the pool start typing
                // again from the first character.
                sayText.text = null;
                sayStr = null;
                sayStr = duibai;
                sayCurrent = 0;
                sayFps = 0;
                isSayOver = false;
                break;
            case "ForcedClicks":
                sayPic.gameObject.SetActive(false);
                jieSuan.gameObject.SetActive(false);
                overDialog.gameObject.SetActive(false);
                fcDialog.gameObject.SetActive(true);
                arrow = arrow != null ? arrow : fcDialog.FindChild("Arrow");
                fcDuiBai = fcDuiBai != null ? fcDuiBai : fcDialog.FindChild("Duibai").GetComponent<Text>();
                // The text shown here comes from the current help step's DuiBai, not from the
                // duibai argument.
                if (!string.IsNullOrEmpty(Common.newnieData[Common.helpStep].DuiBai))
                {
                    fcDuiBai.gameObject.SetActive(true);
                    fcDuiBai.text = Common.newnieData[Common.helpStep].DuiBai;
                }
                else
                {
                    fcDuiBai.gameObject.SetActive(false);
                }
                // The arrow sits above the button by the texture height divided by 200, plus 1.
                // For example, a height of 100 puts it 1.5 units above the button's y.
                arrow.position = new Vector3(bt.transform.position.x, bt.transform.position.y + bt.targetGraphic.mainTexture.height / 200f + 1, transform.position.z);
                // Records the lowest point of the bounce that Update plays.
                arrowY = arrow.position.y;
                isArrowDown = false;
                break;
            case "JieSuan":
                sayPic.gameObject.SetActive(false);
                jieSuan.gameObject.SetActive(true);
                overDialog.gameObject.SetActive(false);
                fcDialog.gameObject.SetActive(false);
                coinAwardTxt = coinAwardTxt != null ? coinAwardTxt : jieSuan.FindChild("Image/Image/Coins/Text").GetComponent<Text>();
                likingAwardTxt = likingAwardTxt != null ? likingAwardTxt : jieSuan.FindChild("Image/Image/Liking/Text").GetComponent<Text>();
                
                // On a replay, Common.isFirstAward is false, so the award rows are hidden and
                // nothing is added.
                if (Common.isFirstAward)
                {
                    // The award is split on '&', and each part's text after ':' is parsed. For
                    // example, "x:500&y:300" gives 500 coins and 300 liking. A missing part throws
                    // IndexOutOfRangeException, and non-numeric text throws FormatException.
                    coinCount = int.Parse(Common.newnieData[Common.helpStep].Awarrd.Split('&').GetValue(0).ToString().Split(':').GetValue(1).ToString());
                    likingCount = int.Parse(Common.newnieData[Common.helpStep].Awarrd.Split('&').GetValue(1).ToString().Split(':').GetValue(1).ToString());
                    coinAwardTxt.text = coinCount.ToString();
                    likingAwardTxt.text = likingCount.ToString();
                    Common.basePlayerData.CoinsCount += coinCount;
                    Common.basePlayerData.LikingCount += likingCount;
                    // Advanced only after the award has been read with the old step, then saved as
                    // the player's progress.
                    Common.helpStep++;
                    Common.basePlayerData.HelpStep = Common.helpStep;
                    // The whole player record is saved as its ToString form under
                    // Common.playerName.
                    PlayerPrefs.SetString(Common.playerName, Common.basePlayerData.ToString());
                    
                    Common.myTalkingData.NewBieGuideCtrl("领取新手奖励一（金币500，好感500）");
                }
                else
                {
                    coinAwardTxt.transform.parent.gameObject.SetActive(false);
                    likingAwardTxt.transform.parent.gameObject.SetActive(false);
                }
                break;
            case "Over":
                sayPic.gameObject.SetActive(false);
                jieSuan.gameObject.SetActive(false);
                overDialog.gameObject.SetActive(true);
                fcDialog.gameObject.SetActive(false);
                coinOverAwardTxt = coinOverAwardTxt != null ? coinOverAwardTxt : transform.FindChild("Over/GetCoin/Count").GetComponent<Text>();
                likingOverAwardTxt = likingOverAwardTxt != null ? likingOverAwardTxt : transform.FindChild("Over/GetLiking/Count").GetComponent<Text>();
                // Unlike JieSuan, this mode always grants the award. It then marks IsHelp as 1,
                // saves, and refreshes the top menu through GuiUpdate.
                coinCount = int.Parse(Common.newnieData[Common.helpStep].Awarrd.Split('&').GetValue(0).ToString().Split(':').GetValue(1).ToString());
                likingCount = int.Parse(Common.newnieData[Common.helpStep].Awarrd.Split('&').GetValue(1).ToString().Split(':').GetValue(1).ToString());
                coinOverAwardTxt.text = coinCount.ToString();
                likingOverAwardTxt.text = likingCount.ToString();
                Common.basePlayerData.CoinsCount += coinCount;
                Common.basePlayerData.LikingCount += likingCount;
                Common.basePlayerData.IsHelp = 1;
                PlayerPrefs.SetString(Common.playerName, Common.basePlayerData.ToString());
                top = top != null ? top : GameObject.Find("Top").GetComponent<TopMenuControl>();
                top.GuiUpdate();

                Common.myTalkingData.NewBieGuideCtrl("领取新手奖励二（金币2333，好感2333）");
                break;
            default:
                break;
        }
    }

	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        // arrow stays null until the first ForcedClicks Init. It moves 2 units a second up until
        // it is 0.5 above arrowY, then down until it falls below arrowY. Translate uses the
        // arrow's own axes, but the checks use world y.
        if (arrow != null && fcDialog.gameObject.activeSelf)
        {
            if (isArrowDown)
            {
                arrow.Translate(Vector3.down * Time.deltaTime * 2);
                if (arrow.position.y < arrowY)
                {
                    isArrowDown = false;
                }
            }
            else
            {
                arrow.Translate(Vector3.up * Time.deltaTime * 2);
                if (arrow.position.y > arrowY + 0.5f)
                {
                    isArrowDown = true;
                }
            }
            // The text only fades when the current step has dialog text.
            if (!string.IsNullOrEmpty(Common.newnieData[Common.helpStep].DuiBai))
            {
                FcDuiBaiAnim();
            }
        }
        if (type == "Say" && !isSayOver)
        {
            // A mouse release, once at least one character is showing, reveals the whole string at
            // once.
            if (Input.GetMouseButtonUp(0) && !string.IsNullOrEmpty(sayText.text))
            {
                sayText.text = sayStr;
                isSayOver = true;
            }
            sayFps += Time.deltaTime;
            // Adds one character every 0.2 s, so a 10-character line takes about 2 s. The timer
            // resets to 0, so any leftover time is dropped.
            if (sayFps >= 0.2f && !isSayOver)
            {
                sayFps = 0;
                sayText.text += sayStr[sayCurrent];
                sayCurrent++;
                if (sayCurrent >= sayStr.Length)
                {
                    isSayOver = true;
                }
            }
        }
        // Advancing needs a fresh press. The release that finished the text cannot also close the
        // dialog.
        if (type == "Say" && isSayOver && Input.GetMouseButtonDown(0))
        {
            // The step is raised before NGFunction so that it builds the next step. Then this
            // dialog goes back to the pool.
            Common.helpStep++;
            cf.NGFunction(Common.helpStep, op, transform.parent);
            op.AddPoolObject(gameObject);
        }
	}

    void OnButtonDown(GameObject go)
    {
        if (go == again.gameObject)
        {
            // Maps the role ID to a role name. IDs outside 0 to 5 fall back to "ZhaiNan", the same
            // as 0.
            switch (Common.basePlayerData.CurrentRoleID.ToString())
            {
                case "0":
                    Common.currentRole = "ZhaiNan";
                    break;
                case "1":
                    Common.currentRole = "FeiZhuLiu";
                    break;
                case "2":
                    Common.currentRole = "JiRouNan";
                    break;
                case "3":
                    Common.currentRole = "HuaZhuangShi";
                    break;
                case "4":
                    Common.currentRole = "TuHao";
                    break;
                case "5":
                    Common.currentRole = "YaoGunNan";
                    break;
                default:
                    Common.currentRole = "ZhaiNan";
                    break;
            }
            // Replaying starts at help step 4 with isFirstAward false, so the result panel then
            // hides its rewards. Common.loadName must be set before "LoadingStart" is loaded.
            Common.playMode = PlayMode.NewbieMode;
            Common.helpStep = 4;
            Common.isFirstAward = false;
            Common.loadName = "MainGame";
            Application.LoadLevel("LoadingStart");
        }
        if (go == over.gameObject)
        {
            Common.loadName = "MainMenu";
            Application.LoadLevelAsync("LoadingStart");
        }
        if (go == confirm.gameObject)
        {
            op.AddPoolObject(gameObject);
        }
    }

    void FcDuiBaiAnim()
    {
        // PingPong over 0.5 s makes t go 0 to 1 and back each second, fading the text's alpha
        // between 1 and 0.3.
        float t = Mathf.PingPong(Time.time, duration) / duration;
        fcDuiBai.color = Color.Lerp(Color.white, colorEnd, t);
    }
}

/*
 * Runs the top bar, which shows the player's liking and coin counts and holds the Back, liking-add
 * and coin-add buttons. Back steps the UI one screen back based on Common.uiIndex. If the pay
 * dialog is open, Back closes it first, and while the newbie guide runs it also advances the
 * guide. Liking-add opens the shop on the SCMenu and collapses any role screen back to NORMAL,
 * while coin-add opens the pay dialog. GuiUpdate re-reads the counts from Common.basePlayerData
 * and runs once at the end of Init.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TopMenuControl : MonoBehaviour
{
    Text LikingText;
    Text CoinText;

    Button back;
    Button likingAdd;
    Button coinAdd;

    Transform mainMenu;
    SCMenuDialogControl scMenu;
    RoleChiocesControl roleChioces;
    Transform roleLvUp;
    Transform payDialog;

    AudioSource btnSound;
    AudioSource coinPaySound;

    ObjectPool op;

    static Dictionary<string, int> talkingPayPrice;

    static Dictionary<string, int> talkingUseCountLis;

    CommonFunction cf = new CommonFunction();

    // Awake, so the guide's Over step can refresh the bar in the frame the mode menu opens.
    void Awake()
    {
        Init();
    }

    void Update()
    {
    }

    void Init()
    {
        // Screens are found as siblings under this object's parent and the pool by name; the null
        // checks keep any reference already set.
        op = op != null ? op : GameObject.Find("ObjectPool").GetComponent<ObjectPool>();
        mainMenu = mainMenu != null ? mainMenu : transform.parent.FindChild("MainMenu");
        scMenu = scMenu != null ? scMenu : transform.parent.FindChild("SCMenu").GetComponent<SCMenuDialogControl>();
        roleChioces = roleChioces != null ? roleChioces : transform.parent.FindChild("RoleChioces").GetComponent<RoleChiocesControl>();
        roleLvUp = roleLvUp != null ? roleLvUp : transform.parent.FindChild("RoleLvUp");
        payDialog = payDialog != null ? payDialog : transform.parent.FindChild("PayDialog");
        likingAdd = likingAdd != null ? likingAdd : transform.FindChild("Liking/Add").GetComponent<Button>();
        EventTriggerListener.Get(likingAdd.gameObject).onDown = OnButtonDown;
        coinAdd = coinAdd != null ? coinAdd : transform.FindChild("Gold/Add").GetComponent<Button>();
        EventTriggerListener.Get(coinAdd.gameObject).onDown = OnButtonDown;
        back = back != null ? back : transform.FindChild("Back").GetComponent<Button>();
        EventTriggerListener.Get(back.gameObject).onDown = OnButtonDown;
        LikingText = LikingText != null ? LikingText : transform.FindChild("Liking/Count").GetComponent<Text>();
        CoinText = CoinText != null ? CoinText : transform.FindChild("Gold/Count").GetComponent<Text>();
        btnSound = btnSound != null ? btnSound : transform.parent.GetComponent<AudioSource>();
        coinPaySound = coinPaySound != null ? coinPaySound : transform.FindChild("Gold").GetComponent<AudioSource>();
        // Because this runs during setup, the "Count" text must already hold an integer or
        // int.Parse throws.
        GuiUpdate();
    }

    public void GuiUpdate()
    {
        // The shown count is the old value: with 500 shown and 300 stored the coin sound plays,
        // while a rise to 700 updates silently.
        if (int.Parse(CoinText.text) > Common.basePlayerData.CoinsCount)
        {
            cf.AudioPlay(coinPaySound, "Sound");
        }
        LikingText.text = Common.basePlayerData.LikingCount.ToString();
        CoinText.text = Common.basePlayerData.CoinsCount.ToString();
    }

    void OnButtonDown(GameObject go)
    {
        if (back.gameObject == go)
        {
            cf.AudioPlay(btnSound, "Sound");
            // IsHelp 0 means the guide is running. The back button is put back under this bar, the
            // current "NewbieGuide" object returns to the pool, and the next guide step is built.
            if (Common.basePlayerData.IsHelp == 0)
            {
                go.transform.SetParent(transform);
                op.AddPoolObject(GameObject.Find("NewbieGuide"));
                Common.helpStep++;
                cf.NGFunction(Common.helpStep, op, transform.parent);
            }

            // An open pay dialog takes priority: only the dialog is closed, and the screen state
            // is left unchanged.
            if (payDialog.gameObject.activeSelf)
            {
                payDialog.gameObject.SetActive(false);
                Common.myTalkingData.OnButtonClick("返回键", "充值界面");
            }
            else
            {
                // Logged before the switch, so the scene label derived from Common.uiIndex names
                // the screen being left.
                Common.myTalkingData.OnButtonClick("返回键");
                // One step back per press: NORMAL to MAINMENU, GAME to NORMAL, ROLECHIOSCE to
                // NORMAL, ROLEUPLV to ROLECHIOSCE. MAINMENU or any other value does nothing.
                switch (Common.uiIndex)
                {
                    case UIIndex.NORMAL:
                        mainMenu.gameObject.SetActive(true);
                        scMenu.gameObject.SetActive(false);
                        Common.uiIndex = UIIndex.MAINMENU;
                        // Returning to the main menu hides the bar itself as well.
                        gameObject.SetActive(false);
                        break;

                    case UIIndex.GAME:
                        // GAME and NORMAL share the SCMenu screen; going back only swaps the go
                        // button for the two mode buttons and shows the arrows.
                        scMenu.goBtn.gameObject.SetActive(false);
                        scMenu.hMBtn.gameObject.SetActive(true);
                        scMenu.dMBtn.gameObject.SetActive(true);
                        scMenu.ArrowState(true);
                        Common.uiIndex = UIIndex.NORMAL;
                        break;

                    case UIIndex.ROLECHIOSCE:
                        scMenu.gameObject.SetActive(true);
                        roleChioces.gameObject.SetActive(false);
                        scMenu.goBtn.gameObject.SetActive(false);
                        scMenu.hMBtn.gameObject.SetActive(true);
                        scMenu.dMBtn.gameObject.SetActive(true);
                        scMenu.RoleSwitching();
                        scMenu.ArrowState(true);
                        Common.uiIndex = UIIndex.NORMAL;
                        break;

                    case UIIndex.ROLEUPLV:
                        roleChioces.gameObject.SetActive(true);
                        // ItemUpdata runs as the role list is shown again.
                        roleChioces.ItemUpdata();
                        roleLvUp.gameObject.SetActive(false);
                        Common.uiIndex = UIIndex.ROLECHIOSCE;
                        break;

                    default:
                        break;
                }
            }
        }

        if (likingAdd.gameObject == go)
        {
            // The shop opens from every state; NORMAL and GAME keep their uiIndex and button
            // layout.
            scMenu.gameObject.SetActive(true);
            scMenu.GetComponent<SCMenuDialogControl>().GoToScShop();
            switch (Common.uiIndex)
            {
                case UIIndex.NORMAL:
                    break;

                case UIIndex.GAME:
                    break;

                case UIIndex.ROLECHIOSCE:
                    scMenu.gameObject.SetActive(true);
                    roleChioces.gameObject.SetActive(false);
                    scMenu.goBtn.gameObject.SetActive(false);
                    scMenu.hMBtn.gameObject.SetActive(true);
                    scMenu.dMBtn.gameObject.SetActive(true);
                    scMenu.RoleSwitching();
                    scMenu.ArrowState(true);
                    Common.uiIndex = UIIndex.NORMAL;
                    break;

                // Unlike Back, this jumps from level-up straight to NORMAL and skips the role
                // choice screen.
                case UIIndex.ROLEUPLV:
                    scMenu.gameObject.SetActive(true);
                    roleLvUp.gameObject.SetActive(false);
                    scMenu.goBtn.gameObject.SetActive(false);
                    scMenu.hMBtn.gameObject.SetActive(true);
                    scMenu.dMBtn.gameObject.SetActive(true);
                    scMenu.RoleSwitching();
                    scMenu.ArrowState(true);
                    Common.uiIndex = UIIndex.NORMAL;
                    break;

                default:
                    break;
            }
        }

        if (coinAdd.gameObject == go)
        {
            // The Back branch above closes this dialog again.
            payDialog.gameObject.SetActive(true);

            Common.myTalkingData.OnButtonClick("金币+号");
        }
    }
}

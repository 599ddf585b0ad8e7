/*
 * Fills the end-of-run result panel from a CSV of tip and rating lines. It shows the distance,
 * coins, liking, history record and role picture, and wires buttons to return to the main menu or
 * share a screenshot. Init must run first, because it builds the lists and finds the Text
 * references that GuiUpdate uses. Sharing is a timed chain. ScreenShots hides the buttons and
 * captures the screen, then TakePhotos fills the preview at the end of the frame. After 0.5 s,
 * ShareUIInit restores the buttons and opens the ShareSDK menu, and ShareUIDisable hides the
 * preview 3 s after that.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using System.Collections.Generic;


public class JieSuanControl : MonoBehaviour
{
    
    string[][] Array;
    Text text;
    Text getCoin;
    Text tipsTxt;
    Text histroyTxt;
    Text getLiking;
    /// <summary>
    /// 捡到的距离，存档对比
    /// </summary>
    Text meterText;

    /// <summary>
    /// Tips come from rows whose first column is below 200. Other rows supply the rating texts and,
    /// when their third column is non-empty, the distance thresholds in file order.
    /// </summary>
    List<string> arrayTips = new List<string>();
    List<string> arraytext = new List<string>();
    List<int> metest = new List<int>();

    private System.Random ran = new System.Random();
    
    CommonFunction cf = new CommonFunction();

    Transform histrayTag;

    Button share;
    Button goMainMenu;

    RawImage rightRole;
    Texture2D rightRolePic;

    private bool flags;

    /// <param name="meters">获得的距离</param>
    /// <param name="flags">是否为历史记录</param>
    public void  Init(int meters, bool flags, int coins, int likingCount)
    {
        // Each call appends to the three lists without clearing them.
        ReadCsv("BalanceTxt");

        // Row 0 is skipped, and int.Parse throws on any later row whose first column is not a
        // whole number.
        for (int i = 0; i < Array.Length - 1; i++)
        {

            if (int.Parse(Array[i + 1][0]) < 200)
            {
                arrayTips.Add(Array[i + 1][1]);
            }
            else
            {
                arraytext.Add(Array[i + 1][1]);

                if (!string.IsNullOrEmpty(Array[i + 1][2]))
                {
                    metest.Add(int.Parse(Array[i + 1][2]));
                }
            }
        }


        text = text != null ? text : transform.FindChild("Left/Text").GetComponent<Text>();
        meterText = meterText != null ? meterText : text.transform.FindChild("Count").GetComponent<Text>();
        tipsTxt = tipsTxt != null ? tipsTxt : transform.FindChild("Left/Tips/Text").GetComponent<Text>();
        getCoin = getCoin != null ? getCoin : transform.FindChild("Left/GetCoin/Count").GetComponent<Text>();
        getLiking = getLiking != null ? getLiking : transform.FindChild("Left/GetLiking/Count").GetComponent<Text>();

        histroyTxt = histroyTxt != null ? histroyTxt : transform.FindChild("Left/HistroyTxt/Meters").GetComponent<Text>();
        histrayTag = histrayTag != null ? histrayTag : transform.FindChild("Left/HistroyTag");
        share = share != null ? share : transform.FindChild("ShareBtn").GetComponent<Button>();
        // The share button reacts on click, while the main-menu button below reacts as soon as it
        // is pressed.
        EventTriggerListener.Get(share.gameObject).onClick = OnButtonClick;

        goMainMenu = goMainMenu != null ? goMainMenu : transform.FindChild("Left/GoMainMenu").GetComponent<Button>();
        EventTriggerListener.Get(goMainMenu.gameObject).onDown = OnButtonClick;

        GuiUpdate(meters, flags,coins,likingCount);

        cf.AudioPlay(GetComponent<AudioSource>(), "Sound");

        rightRole = rightRole != null ? rightRole : transform.FindChild("Right").GetComponent<RawImage>();
        rightRolePic = rightRolePic != null ? rightRolePic : Resources.Load<Texture2D>("RoleSprite/JieSuan/" + Common.currentRole);
        // Resources.Load returns null when the current role has no result picture, so the existing
        // texture is kept.
        rightRole.texture = rightRolePic == null ? rightRole.texture : rightRolePic;

        shareUI = transform.FindChild("ShareUI");
        sharePic = shareUI.FindChild("SharePic").GetComponent<RawImage>();
    }

    Transform shareUI;

    RawImage sharePic;

    private cn.sharesdk.unity3d.ShareSDK ssdk;

    void Start()
    {
        // The ShareSDK component must be on the main camera; both result handlers only log.
        ssdk = Camera.main.GetComponent<cn.sharesdk.unity3d.ShareSDK>();

        ssdk.authHandler = AuthResultHandler;

        ssdk.shareHandler = ShareResultHandler; 
    }
    void Update()
    {

    }

    void OnButtonClick(GameObject go)
    {

        if (go == goMainMenu.gameObject)
        {
            // Sets the target scene name before loading the LoadingStart scene asynchronously.
            Common.loadName = "MainMenu";
            UnityEngine.Application.LoadLevelAsync("LoadingStart");
      
        }
        if (go == share.gameObject)
        {
            // Destroys the previous screenshot texture before replacing it so repeated shares do
            // not keep old textures.
            Destroy(sharePic.texture);
            sharePic.texture = ScreenShots();

            StartCoroutine(ShareUIInit());


        }
    }
    void ReadCsv(string fileName)
    {
        Array = null;
        var binAsset = Resources.Load("DataCvs/" + fileName, typeof(TextAsset)) as TextAsset;
        binAsset.text.TrimEnd();
        var charSeparators = new char[] { '\r', '\n' };
        // Splits on CR and LF and drops empty entries, so blank lines never produce null rows.
        // Each line then splits on every comma, so a field cannot itself contain a comma.
        var lines = binAsset.text.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
        Array = new string[lines.Length][];
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].ToString() != null && lines[i].ToString() != "")
            {
                Array[i] = lines[i].Split(',');
            }
        }
    }

    string GetDataByRowAndCol(int nRow, int nCol)
    {
        // An out-of-range row or column returns an empty string.
        if (Array.Length <= 0 || nRow >= Array.Length)
        {
            return string.Empty;
        }
        if (nCol >= Array[nRow].Length)
        {
            return string.Empty;
        }
        return Array[nRow][nCol];
    }

    /// <summary>
    /// 结算界面初始化
    /// </summary>
    /// <param name="meters">获得的米数</param>
    /// <param name="isHistroy">是否为历史记录</param>
    public void GuiUpdate(int meters, bool isHistroy ,int coinCount ,int likingCount)
    {
        // Next's upper bound is exclusive, so any tip can be chosen. The list must not be empty.
        tipsTxt.text = arrayTips[ran.Next(0, arrayTips.Count)].ToString();

        // Picks the first band whose threshold exceeds the distance, which needs at least three
        // thresholds and four texts. For example, with thresholds 500, 1000 and 2000, 750 metres
        // shows the second text and 2500 shows the fourth.
        if (meters < metest[0])
        {
            text.text = arraytext[0].ToString();
        }
        else if (meters < metest[1])
        {
            text.text = arraytext[1].ToString();
        }
        else if (meters < metest[2])
        {
            text.text = arraytext[2].ToString();
        }
        else
        {
            text.text = arraytext[3].ToString();
        }

        meterText.text = meters.ToString();

        // When this run is the new record, the tag is shown and the record equals the run's
        // distance; otherwise the stored history is displayed.
        if (isHistroy)
        {
            histrayTag.gameObject.SetActive(true);
            histroyTxt.text = meters.ToString();
        }
        else
        {
            histrayTag.gameObject.SetActive(false);
            histroyTxt.text = Common.basePlayerData.History.ToString();
        }
        
        getCoin.text = coinCount.ToString();

        getLiking.text = likingCount.ToString();
    }

    void ShareSDKInit()
    {
        Hashtable shareparams = new Hashtable();
        shareparams["content"] = string.Empty;

        // This path must name the file that CaptureScreenshot writes in ScreenShots.
        shareparams["image"] = Application.persistentDataPath + "/screen.png";

        shareparams["title"] = string.Empty;
        shareparams["description"] = "test description";
        shareparams["url"] = "http://www.game-site.example";
        shareparams["type"] = "1";
        shareparams["siteUrl"] = "http://www.game-site.example";
        shareparams["site"] = "追吧！我的女神"; 
        ssdk.ShowShareMenu(0, null, shareparams, 100, 100);

        StartCoroutine(ShareUIDisable());
    }

    /// <summary>
    /// 处理异步授权事件
    /// </summary>
    /// <param name="reqID">返回请求的序列号</param>
    /// <param name="state">返回结果。SSDKResponseState.Success 表示成功，SSDKResponseState.Fail表示失败，SSDKResponseState.Cancel表示取消</param>
    /// <param name="type">指定平台</param>
    void AuthResultHandler(int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
    {
        if (state == cn.sharesdk.unity3d.ResponseState.Success)
        {
            print("authorize success !");
        }
        else if (state == cn.sharesdk.unity3d.ResponseState.Fail)
        {
            // On failure the error code and message are read from the result table.
            print("fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"]);
        }
        else if (state == cn.sharesdk.unity3d.ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    /// <summary>
    /// 处理异步分享事件
    /// </summary>
    /// <param name="reqID">返回请求的序列号</param>
    /// <param name="state">返回结果。SSDKResponseState.Success 表示成功，SSDKResponseState.Fail表示失败，SSDKResponseState.Cancel表示取消</param>
    /// <param name="type">指定平台</param>
    void ShareResultHandler(int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
    {
        if (state == cn.sharesdk.unity3d.ResponseState.Success)
        {
            print("share successfully - share result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == cn.sharesdk.unity3d.ResponseState.Fail)
        {
            print("fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"]);
        }
        else if (state == cn.sharesdk.unity3d.ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    /// <summary>
    /// Hides the buttons and role picture so they are not captured. The texture is returned blank
    /// and TakePhotos fills it at the end of the frame; the file that the share sends is written
    /// from the same frame.
    /// </summary>
    Texture2D ScreenShots()
    {
        share.gameObject.SetActive(false);
        goMainMenu.gameObject.SetActive(false);
        rightRole.gameObject.SetActive(false);
        Application.CaptureScreenshot("screen.png");


        int width = Screen.width;
        int height = Screen.height;
        // The texture is sized to the current screen without mipmaps, and TakePhotos reads exactly
        // that rectangle into it.
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        StartCoroutine(TakePhotos(tex, 0));
        return tex;
    }

    IEnumerator TakePhotos(Texture2D tex, int type)
    {
        // Waiting for the end of the frame lets rendering finish, so ReadPixels copies the frame
        // with the buttons already hidden; Apply then uploads the pixels.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, false);
        tex.Apply();


        shareUI.gameObject.SetActive(true);
    }

    IEnumerator ShareUIInit()
    {
        // The buttons stay hidden for 0.5 s so the capture, which runs at the end of the current
        // frame, never includes them.
        yield return new WaitForSeconds(0.5f);

        share.gameObject.SetActive(true);
        goMainMenu.gameObject.SetActive(true);
        rightRole.gameObject.SetActive(true);

        ShareSDKInit();
    }

    IEnumerator ShareUIDisable()
    {
        // The share preview stays visible for 3 s after the menu opens.
        yield return new WaitForSeconds(3f);
        shareUI.gameObject.SetActive(false);
    }
}

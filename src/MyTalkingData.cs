/*
 * Forwards game analytics to the TalkingData SDK (TalkingDataGA, TDGAAccount, TDGAItem). Every
 * call is gated on the public isUseTalkingData flag, so turning it off silences all reporting.
 * Click-type events are sent as a one-entry dictionary: the key is the button or item name and the
 * value is a scene label. The overloads without a scene argument derive that label at call time
 * from shared state in Common (uiIndex, playMode, basePlayerData.HelpStep). Callers reach the
 * instance through Common.myTalkingData.
 */
using UnityEngine;
using System.Collections.Generic;


//只在Main中调用Start（）和End（）可以统计时长。
//然后剩余的都分别在各自的函数或者Ctrl中调用

public class MyTalkingData
{
    private static Dictionary<string, int> helpGidUsePriceLis;

    static Dictionary<string, int> helpGidUseCountLis;


    /// <summary>
    /// Each method checks this before any SDK call, but the scene lookups placed above those checks
    /// still run when it is false.
    /// </summary>
    public bool isUseTalkingData = true;
    public MyTalkingData()
    {
    }

    //开始统计
    public void OnStart()
    {
        if (isUseTalkingData)
        {
            // The second argument is sent as the channel string for the session.
            TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "移动mm");
        }
    }

    //结束统计
    public void OnEnd()
    {
        if (isUseTalkingData)
        {
            TalkingDataGA.OnEnd();
        }
    }

    //用设备号初始化账户
    public void AccountInit()
    {
        if (isUseTalkingData)
        {
            // The device id doubles as the account id, so each device is reported as one account.
            TDGAAccount account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
        }
    }

    //点击某个按钮
    public void OnButtonClick(string btnName, string senceName)
    {
        if (isUseTalkingData)
        {
            //统计点击按钮btnName，并代表发生在场景senceName中。
            Dictionary<string, object> dic = new Dictionary<string, object>();
            // The button name is the key and the scene the value, so one event name can be broken
            // down by button.
            dic.Add(btnName, senceName);
            TalkingDataGA.OnEvent("按钮点击", dic);


        }
    }

    //购买道具
    public void OnPurchase(string item, int count, double price)
    {
        if (isUseTalkingData)
        {
            TDGAItem.OnPurchase(item, count, price);
        }
    }

    //重写按钮点击的方法，可以直接知道在当前场景
    public void OnButtonClick(string btnName)
    {
       

       // Stays null for any uiIndex not listed below; NORMAL and GAME share one label.
       string _senceName = null;
        switch (Common.uiIndex)
        {
            case UIIndex.MAINMENU:
                _senceName = "游戏首页";
                break;
            case UIIndex.NORMAL:
                _senceName = "游戏主界面";
                break;
            case UIIndex.GAME:
                _senceName = "游戏主界面";
                break;
            case UIIndex.ROLECHIOSCE:
                _senceName = "角色选择页面";
                break;
            case UIIndex.ROLEUPLV:
                _senceName = "角色升级页面";
                break;
            default:
                break;
        }



        if (isUseTalkingData)
        {

            //统计点击按钮btnName，并代表发生在场景senceName中。
            Dictionary<string, object> dic = new Dictionary<string, object>();
            // With an unmatched uiIndex this still adds the entry, because a Dictionary accepts
            // null values, so the click is reported with no scene.
            dic.Add(btnName, _senceName);
            TalkingDataGA.OnEvent("按钮点击", dic);


        }
    }


    //进入主菜，成功升级按钮点击
    public void LvUpComplete(string str)
    {

        if (isUseTalkingData)
        {
            //统计点击按钮btnName，并代表发生在场景senceName中。
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add(str, "角色升级页面");
            // Same shape as a click event, but under its own event name and with the scene fixed
            // to the role level-up page.
            TalkingDataGA.OnEvent("升级成功", dic);
        }
    }


    //首页游戏模式的按钮的点击
    public void GameBtnClick(string btnName)
    {
        string _senceName = null;
        // Same pattern as above but keyed on play mode; any other mode leaves the label null.
        switch (Common.playMode)
        {
            case PlayMode.一般模式:
                _senceName = "一般模式";
                break;
            case PlayMode.困难模式:
                _senceName = "困难模式";
                break;
            case PlayMode.NewbieMode:
                _senceName = "新手引导";
                break;
            default:
                break;
        }

        if (isUseTalkingData)
        {

            //统计点击按钮btnName，并代表发生在场景senceName中。
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add(btnName, _senceName);
            TalkingDataGA.OnEvent("按钮点击", dic);
        }
    }

    //新手引导选择的点击
    public void NewBieGuideCtrl(string str)
    {
        string _senceName = null;
        //发生按钮点击的场景。
        if (Common.basePlayerData.HelpStep <= 11)
        {
            _senceName = "教程一";
        }
        else
        {
            _senceName = "教程二";
        }


        if (isUseTalkingData)
        {

            //统计点击按钮btnName，并代表发生在场景senceName中。
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add(str, _senceName);
            TalkingDataGA.OnEvent("新手引导", dic);

        }
    }
}

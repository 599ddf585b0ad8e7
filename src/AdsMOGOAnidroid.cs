/*
 * Bridges Unity to Java methods on the current Android activity so the game can initialise, show,
 * cancel and remove an interstitial ad. Start must run first: it stores the activity in jo, which
 * every ad method calls into, then initialises the ad and looks up the share UI.
 */
using UnityEngine;

public class AdsMOGOAnidroid : MonoBehaviour {

	string LOCATION_TOP = "isTop";
	string MOGO_ID = "YOUR_MOGO_APP_ID";
	
	AndroidJavaClass jc;
	
	AndroidJavaObject jo;

	public Transform shareui;
	
	// Use this for initialization
	void Start () {
		
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// jo stays null until this line runs, so calling any ad method before Start throws a
		// NullReferenceException.
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		InitInterstitialAd();
		
		shareui = GameObject.Find("ButtonCt").transform.FindChild("JieSuanDialog/ShareUI");
	}
	
	/// <summary>
	/// 初始化插屏广告.
	/// </summary>
	public void InitInterstitialAd(){
		jo.Call("initInterstitialAd",MOGO_ID);
	}
	
	/// <summary>
	/// 显示插屏广告.
	/// </summary>
	public void showInterstitialAd(){
		jo.Call("showInterstitialAd");
	}
	
	/// <summary>
	/// 取消插屏广告.
	/// </summary>
	public void CancelInterstitialAd(){
		jo.Call("cancelInterstitialAd");
	}
	
	/// <summary>
	/// 移除插屏广告.
	/// </summary>
	public void RemoveInterstitial(){
		jo.Call("removeInterstitial");
	}

    void OnApplicationPause()
    { 
        Common.myTalkingData.OnEnd();
    }
    void OnApplicationKill()
    {
    }
	private void onapplicationfocus () {

        Screen.orientation = ScreenOrientation.Landscape;
		  
	}
}

/*
 * Sells coin packs through calls on the current Android activity. BuyCommdity remembers the coin
 * amount for a product index and orders the matching pay code. The success handler later credits
 * that amount, saves the player record and refreshes the top menu, and both handlers hide the
 * loading overlay.
 */
using UnityEngine;
using System.Collections.Generic;

public class IosBuyCtrl : MonoBehaviour {

	public string productInfo;//购买的物品信息

	private Transform loadBG;
	private Transform loadIcon;
	private ObjectPool op;
	private TopMenuControl tmc;

	private CommonFunction cf = new CommonFunction();

	private AndroidJavaClass jc;
	private AndroidJavaObject jo;

	string[] mmAccountingPoint ={"YOUR_PAYCODE_1","YOUR_PAYCODE_2","YOUR_PAYCODE_3","YOUR_PAYCODE_4"};

	// Use this for initialization
	void Start () {
		op = GameObject.Find("ObjectPool").GetComponent<ObjectPool>();
		tmc = GameObject.Find ("Top").GetComponent<TopMenuControl> ();

		loadBG = transform.parent.FindChild ("LoadingBG");
		loadIcon = loadBG.FindChild ("Loading");

		// Any failure reaching the activity is only logged.
		try{
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			jo = jc.GetStatic<AndroidJavaObject>("currentActivity");	
			jo.Call("MM_Init");
		}catch (System.Exception e){
			Debug.Log(e.ToString());
		}
	}

	void Update () {
		if (loadBG.gameObject.activeSelf) {
			loadIcon.Rotate (new Vector3 (0, 0, 6));
		}
	}

	public void BuyCommdity(string s) {
		switch (s) {
		case "0":
			productInfo = "2000";
			break;
		case "1":
			productInfo = "7200";
			break;
		case "2":
			productInfo = "12888";
			break;
		case "3":
			productInfo = "28888";
			break;
		default:
			break;
		}
		// The index picks both the amount and the pay code, so it must be "0" to "3". For example,
		// "1" stores 7200.
		jo.Call ("MM_order", mmAccountingPoint [int.Parse (s)].ToString ());
	}

	//购买成功反馈
	void Handler_PaySucceed(string info) {
		loadBG.gameObject.SetActive (false);
		cf.BayWindowCreate (op, "获得" + productInfo + "金币", transform.parent);
		// This adds the amount stored by the last BuyCommdity and saves the record in the format
		// GameInit reads back.
		Common.basePlayerData.CoinsCount += int.Parse (productInfo);
		PlayerPrefs.SetString (Common.playerName, Common.basePlayerData.ToString ());
		tmc.GuiUpdate ();
	}

	//购买失败反馈
	void Handler_PayFailed(string info) {
		cf.BayWindowCreate (op, "购买失败", transform.parent);
		loadBG.gameObject.SetActive (false);
	}

}

/*
 * Drives the main menu panel. Start runs Init once, which finds UI references by hierarchy path,
 * loads role frames, shop icons, tab backgrounds and audio from Resources, builds both shop lists,
 * and points the buttons at the shared OnButtonDown handler. The selected role lives in the static
 * Common class: Common.currentIndex indexes Common.HaveRoleData, and RoleSwitching wraps that
 * index, refreshes the portrait and stats, and saves CurrentRoleID. Update handles clicks on the
 * portrait and arrows and steps the portrait through its frames. Picking a mode hides the mode
 * buttons and arrows and shows Go, which sets static play state and loads the LoadingStart scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class SCMenuDialogControl : MonoBehaviour {
	/// <summary>
	/// One sprite array per role folder 0 to 5, added in that order so the list index equals
	/// RoleID; each array holds that role's animation frames, and frame 0 is the one shown right
	/// after a switch.
	/// </summary>
	private List<Sprite[]> roleTexture = new List<Sprite[]>();
	private Texture2D[] shop_Commodity;
	private Texture2D[] scShop_Commodity;
	private Transform top;
	/// <summary>
	/// Update adds deltaTime to this every frame before testing it; it is reset to 0 when the frame
	/// cycle wraps and on every role switch.
	/// </summary>
	private float rolePlayTime;
	/// <summary>
	/// Index of the frame currently shown from the selected role's sprite array.
	/// </summary>
	private int roleCurrent;
	/// <summary>
	/// Time since the last frame advance; a frame advances once this passes 0.8 seconds.
	/// </summary>
	private float roleAnimTime;
	private Image rolePic;
	private Transform leftArrow;
	private Transform RightArrow;
	private Button courseBtn; 
	private Button roleChoiceBtn; 
	public Button hMBtn;
	public Button dMBtn;
	public Button goBtn;
	private RawImage shopRai;
	private RawImage scShopRai;
	private ScrollRect shopSv; 
	private RectTransform shopCommodity; 
	private RectTransform scShopCommodity; 
	/// <summary>
	/// Highlighted tab background; btnBgNoChioce is the dimmed one, and ShopChioce swaps the two
	/// between the shop tabs.
	/// </summary>
	private Texture2D btnBgChioce;
	private RawImage shopTextPic; 
	private Texture2D btnBgNoChioce;
	private RawImage scShopTextPic; 

	/// <summary>
	/// Text tint of the selected shop tab, with purple for the other tab; channels are 0 to 1, so
	/// 230 / 255f is about 0.90.
	/// </summary>
	private Color golden = new Color (1, 230 / 255f, 21 / 255f, 1);
	private Color purple = new Color (206 / 255f, 136 / 255f, 198 / 255f, 1);
	private GameObject commodityItem;
	private Transform attributeUI;
	/// <summary>
	/// True until the portrait is pressed, so the portrait click is reported once per press;
	/// releasing the mouse sets it back to true.
	/// </summary>
	private bool attributeTDflags;
	private Text tatle;
	private Text gbTxt;
	private Text drivingtTxt;
	private Text danceTxt;
	private Text mtTxt;
	private Text stuntText;

	private CommonFunction cf = new CommonFunction ();
	private float mouseTime;
	private Transform roleChTf;
	private AudioSource btnSound;
	private AudioSource goSound;
	private AudioSource roleSelectSc;
	private AudioSource goldSay;
	private AudioClip nbSay;
	private AudioClip goSay;
	private AudioClip[] roleSelectAc;
	private ObjectPool op;// 对象池
	/// <summary>
	/// Lock overlay on the hard mode button; while it is active, pressing hard mode shows a popup
	/// instead of entering the mode.
	/// </summary>
	public Transform hbtLock;
	void Start ()
	{
		Init ();
	}
	/// <summary>
	/// 初始化数组
	/// </summary>
	private void Init ()
	{
		// The `field != null ? field : Find(...)` pattern used throughout keeps any reference
		// already assigned and searches the hierarchy only when the field is null.
		op = op != null ? op : GameObject.Find ("ObjectPool").GetComponent<ObjectPool> ();
		// RoleID must fall in 0 to 5 to index roleTexture, because only these six folders are
		// loaded.
		for (int i = 0; i < 6; i++) {
			Sprite[] ss = Resources.LoadAll<Sprite> ("UIBackground/RolePic/" + i);
			roleTexture.Add (ss);
		}
		roleCurrent = 0;
		roleAnimTime = 0;
		rolePlayTime = 0;
		shop_Commodity = Resources.LoadAll<Texture2D> ("PropsSprite/ShopSprite");
		scShop_Commodity = Resources.LoadAll<Texture2D> ("UIBackground/Icon/CommodityIcon");
		top = top != null ? top : transform.parent.FindChild ("Top");
		top.gameObject.SetActive (true);
		rolePic = rolePic != null ? rolePic : transform.FindChild ("Left/RolePic").GetComponent<Image> ();
		leftArrow = leftArrow != null ? leftArrow : transform.FindChild ("Left/LeftArrow");
		RightArrow = RightArrow != null ? RightArrow : transform.FindChild ("Left/RightArrow");
		attributeUI = attributeUI != null ? attributeUI : transform.FindChild ("Left/AttributeUI");
		attributeTDflags = true;
		tatle = attributeUI.FindChild ("Tag").GetComponent<Text> ();
		gbTxt = gbTxt != null ? gbTxt : attributeUI.FindChild ("GoldBonus").GetComponent<Text> ();
		drivingtTxt = drivingtTxt != null ? drivingtTxt : attributeUI.FindChild ("DrivingTime").GetComponent<Text> ();
		danceTxt = danceTxt != null ? danceTxt : attributeUI.FindChild ("DanceTime").GetComponent<Text> ();
		mtTxt = mtTxt != null ? mtTxt : attributeUI.FindChild ("MagnetTime").GetComponent<Text> ();
		stuntText = stuntText != null ? stuntText : attributeUI.FindChild ("Stunt").GetComponent<Text> ();
		mouseTime = 0;

		// Finds where the saved CurrentRoleID sits among the owned roles. If no owned role
		// matches, Common.currentIndex keeps its previous value, and with duplicate IDs the last
		// match wins.
		for (int i = 0; i < Common.HaveRoleData.Count; i++) {
			if (Common.HaveRoleData [i].RoleID == Common.basePlayerData.CurrentRoleID) {
				Common.currentIndex = i;
			}
		}
		// Uses rolePic and the attribute Text fields found above, so it has to stay after those
		// lookups.
		RoleSwitching ();
		courseBtn = courseBtn != null ? courseBtn : transform.FindChild ("Left/Course").GetComponent<Button> ();
		EventTriggerListener.Get (courseBtn.gameObject).onDown = OnButtonDown;
		roleChoiceBtn = roleChoiceBtn != null ? roleChoiceBtn : transform.FindChild ("Left/Role").GetComponent<Button> ();
		EventTriggerListener.Get (roleChoiceBtn.gameObject).onDown = OnButtonDown;
		hMBtn = hMBtn != null ? hMBtn : transform.FindChild ("Right/HeavyMode").GetComponent<Button> ();
		EventTriggerListener.Get (hMBtn.gameObject).onDown = OnButtonDown;
		hMBtn.gameObject.SetActive (true);
		hbtLock = hbtLock != null ? hbtLock : hMBtn.transform.FindChild ("Suo");
		// Hard mode unlocks at four owned roles: with 3 the lock stays visible, with 4 or more it
		// is hidden.
		if (Common.HaveRoleData.Count >= 4) {
			hbtLock.gameObject.SetActive (false);
		}else {
			hbtLock.gameObject.SetActive (true);
		}
		dMBtn = dMBtn != null ? dMBtn : transform.FindChild ("Right/NormalMode").GetComponent<Button> ();
		EventTriggerListener.Get (dMBtn.gameObject).onDown = OnButtonDown;
		dMBtn.gameObject.SetActive (true);
		goBtn = goBtn != null ? goBtn : transform.FindChild ("Right/Go").GetComponent<Button> ();
		EventTriggerListener.Get (goBtn.gameObject).onDown = OnButtonDown;
		// Go stays hidden until a mode is chosen in OnButtonDown.
		goBtn.gameObject.SetActive (false);
		shopRai = shopRai != null ? shopRai : transform.FindChild ("Right/Shop").GetComponent<RawImage> ();
		// Both shop tabs fire on click, while the other buttons fire on press down.
		EventTriggerListener.Get (shopRai.gameObject).onClick = OnButtonDown;
		shopTextPic = shopTextPic != null ? shopTextPic : shopRai.transform.FindChild ("Text").GetComponent<RawImage> ();
		scShopRai = scShopRai != null ? scShopRai : transform.FindChild ("Right/ScShop").GetComponent<RawImage> ();
		EventTriggerListener.Get (scShopRai.gameObject).onClick = OnButtonDown;
		scShopTextPic = scShopTextPic != null ? scShopTextPic : scShopRai.transform.FindChild ("Text").GetComponent<RawImage> ();
		btnBgChioce = btnBgChioce != null ? btnBgChioce : Resources.Load<Texture2D> ("UIBackground/UIBackground/ShopBtBGP");
		btnBgNoChioce = btnBgNoChioce != null ? btnBgNoChioce : Resources.Load<Texture2D> ("UIBackground/UIBackground/ShopBtBGB");
		// Starts with the regular shop tab highlighted; it needs both tab images, their text
		// images and both background textures from the lines above.
		ShopChioce (true);
		shopSv = shopSv != null ? shopSv : transform.FindChild ("Right/ShopScrollViewBG/ShopScrollView").GetComponent<ScrollRect> ();
		shopCommodity = shopCommodity != null ? shopCommodity : shopSv.transform.FindChild ("ShopCommodity").GetComponent<RectTransform> ();
		scShopCommodity = scShopCommodity != null ? scShopCommodity : shopSv.transform.FindChild ("ScShopCommodity").GetComponent<RectTransform> ();
		commodityItem = commodityItem != null ? commodityItem : Resources.Load<GameObject> ("UIPrefab/ShopItem");
		// Needs shopSv, both content rects and the item prefab, so it stays after those lookups.
		CommodityInit ();
		roleChTf = roleChTf != null ? roleChTf : transform.parent.FindChild ("RoleChioces");
		btnSound = btnSound != null ? btnSound : transform.parent.GetComponent<AudioSource> ();
		goSound = goSound != null ? goSound : goBtn.GetComponent<AudioSource> ();
		roleSelectSc = roleSelectSc != null ? roleSelectSc : rolePic.GetComponent <AudioSource> ();
		roleSelectAc = Resources.LoadAll<AudioClip> ("Sound/RoleSelect");
		goldSay = goldSay != null ? goldSay : this.GetComponent <AudioSource> ();
		goSay = goSay != null ? goSay : Resources.Load<AudioClip> ("Sound/GoldNess/GoBtn");
		nbSay = nbSay != null ? nbSay : Resources.Load<AudioClip> ("Sound/GoldNess/NewbieGuide");
		Camera.main.GetComponent<MusicInit> ().Init ();
		// When IsHelp is 0, the saved help step is restored and cf.NGFunction is run for it; at
		// step 0 the Go voice line is also played.
		if (Common.basePlayerData.IsHelp == 0) {
			Common.helpStep = Common.basePlayerData.HelpStep;
			cf.NGFunction (Common.helpStep, op, transform.parent);
			if (Common.helpStep == 0) {
				goldSay.clip = goSay;
				cf.AudioPlay (goldSay, "Sound");
			}

		}

	}


	void Update ()
	{
		// Portrait and arrow clicks are handled only when IsHelp is 1, so while IsHelp is 0 they
		// do nothing.
		if (Input.GetMouseButtonDown (0)) {
			if (Common.basePlayerData.IsHelp == 1) {
				// A 2D raycast with zero direction at the click point returns the collider under
				// the cursor, so the portrait and arrows need 2D colliders to be hit.
				RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);//区域检测
				if (hit.transform != null) {
					// Holding the mouse on the portrait shows the attribute panel; the release
					// check below hides it again.
					if (hit.transform == rolePic.transform) {
						attributeUI.gameObject.SetActive (true);
						if (attributeTDflags) {
							attributeTDflags = false;
							Common.myTalkingData.OnButtonClick ("角色图标", "游戏主界面");
						}
					}
					// Arrow clicks are ignored once Go is showing, that is after a mode has been
					// picked.
					if (hit.transform == leftArrow && !goBtn.gameObject.activeSelf) {
						// The index may drop to -1 here; RoleSwitching wraps it to the last owned
						// role.
						Common.currentIndex--;
						RoleSwitching ();
						RoleSelectSoundPlay ();
						cf.AudioPlay (btnSound, "Sound");
						Common.myTalkingData.OnButtonClick ("角色切换“左”", "游戏主界面");
					}else if (hit.transform == RightArrow && !goBtn.gameObject.activeSelf) {
						Common.currentIndex++;
						RoleSwitching ();
						RoleSelectSoundPlay ();
						cf.AudioPlay (btnSound, "Sound");
						Common.myTalkingData.OnButtonClick ("角色切换“右”", "游戏主界面");
					}
				}
			}
				
		}
		// A release anywhere hides the panel and re-arms the one-time portrait click report.
		if (Input.GetMouseButtonUp (0) && attributeUI.gameObject.activeSelf) {
			attributeUI.gameObject.SetActive (false);
			attributeTDflags = true;
		}
		//角色播放动画
		rolePlayTime += Time.deltaTime;
		// Example: for a role with 4 frames, each step of more than 0.8 seconds shows frame 1,
		// then 2, then 3, and the fourth step wraps to frame 0, so one loop takes just over 3.2
		// seconds.
		if (rolePlayTime > 0) {
			roleAnimTime += Time.deltaTime;
			if (roleAnimTime > 0.8f) {
				roleAnimTime = 0;
				roleCurrent++;
				// The length check uses the current role's array, and the index stays in range
				// after a switch because RoleSwitching resets roleCurrent to 0.
				if (roleCurrent >= roleTexture [Common.HaveRoleData [Common.currentIndex].RoleID].Length) {
					roleCurrent = 0;
					rolePlayTime = 0;
				}
				rolePic.sprite = roleTexture [Common.HaveRoleData [Common.currentIndex].RoleID] [roleCurrent];
			}
		}
	}

	/// <summary>
	/// 按钮点击
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnButtonDown (GameObject go)
	{
		// All button handling is ignored unless buttons are in the CanUse state and no forced click is
		// pending.
		if (Common.buttonSate == Common.ButtonSate.CanUse && Common.forcedClicks == Common.ForcedClicks.noFc) {
			// Each branch compares the pressed object with a specific button, so only the branch
			// for the pressed button runs.
			if (hMBtn.gameObject == go) {
				// Hard mode goes ahead only while the lock overlay is hidden (four or more roles);
				// otherwise cf.BayWindowCreate shows a popup with the unlock message.
				if (!hbtLock.gameObject.activeSelf) {
					cf.AudioPlay (btnSound, "Sound");
					Common.playMode = PlayMode.困难模式;
					hMBtn.gameObject.SetActive (false);
					dMBtn.gameObject.SetActive (false);
					goBtn.gameObject.SetActive (true);
					ArrowState (false);
					// As in normal mode, the mode buttons and arrows are hidden and Go becomes the
					// way forward.
					Common.uiIndex = UIIndex.GAME;
					Common.myTalkingData.OnButtonClick ("困难模式", "游戏主界面");
				}else {
					cf.BayWindowCreate (op, "拥有四个角色解锁", transform);
				}


			}
			if (dMBtn.gameObject == go) {
				cf.AudioPlay (btnSound, "Sound");
				Common.playMode = PlayMode.一般模式;
				hMBtn.gameObject.SetActive (false);
				dMBtn.gameObject.SetActive (false);
				goBtn.gameObject.SetActive (true);
				ArrowState (false);
				Common.uiIndex = UIIndex.GAME;
				// When IsHelp is 0, the button is moved back under Right, the NewbieGuide object
				// goes back into the pool, and the help step advances and its guide is shown.
				if (Common.basePlayerData.IsHelp == 0) {
					dMBtn.transform.SetParent (transform.FindChild ("Right"));
					op.AddPoolObject (GameObject.Find ("NewbieGuide"));
					Common.helpStep ++;

					cf.NGFunction (Common.helpStep, op, transform.parent);

					Common.myTalkingData.NewBieGuideCtrl ("一般模式-出发");
				} else {
					Common.myTalkingData.OnButtonClick ("一般模式", "游戏主界面");
				}

			}
			if(shopRai.gameObject == go){
				GoToShop ();
				Common.myTalkingData.OnButtonClick ("商城购买", "游戏主界面");
			}
			if(scShopRai.gameObject == go){
				GoToScShop ();
				Common.myTalkingData.OnButtonClick ("取悦女神", "游戏主界面");
			}
			// Shows and initializes the role chooser and deactivates this menu. When IsHelp is 0,
			// it also reparents the button under Left, pools the guide and advances the step, but
			// unlike normal mode it does not call NGFunction.
			if (go == roleChoiceBtn.gameObject) {
				if (Common.basePlayerData.IsHelp == 0) {
					go.transform.SetParent (transform.FindChild ("Left"));
					op.AddPoolObject (GameObject.Find ("NewbieGuide"));
					Common.helpStep ++;
				}
				cf.AudioPlay (btnSound, "Sound");
				roleChTf.gameObject.SetActive (true);
				roleChTf.GetComponent<RoleChiocesControl> ().Init ();
				Common.uiIndex = UIIndex.ROLECHIOSCE;
				gameObject.SetActive (false);
				Common.myTalkingData.OnButtonClick ("角色", "游戏主界面");
			}
			if (go == goBtn.gameObject) {
				Common.myTalkingData.LvUpComplete ("出发");
				cf.AudioPlay (btnSound, "Sound");
				cf.AudioPlay (goSound, "Sound");
				if (goldSay.clip != goSay) {//金妮有两个音频组件,其中一个用于播放前往按钮被按下的时候播放的 语音
					goldSay.clip = goSay;
				}
				cf.AudioPlay (goldSay, "Sound");//金妮前往按钮的语音
				// Maps CurrentRoleID to the role name stored in Common.currentRole; any ID outside
				// 0 to 5 falls back to ZhaiNan.
				switch ((Common.basePlayerData.CurrentRoleID).ToString ()) {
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
				// For shop item IDs 102 to 107, sets each static flag to whether the player holds
				// at least one. Other IDs leave every flag unchanged, and a flag whose ID is
				// absent from propsData keeps its earlier value.
				for (int i = 0; i < Common.propsData.Count; i++) {
					switch (Common.propsData [i].PropsID.ToString ()) {
					case "102":
						if (Common.propsData[i].Count > 0) {
							Common.isShop_Dance = true;
						} else {
							Common.isShop_Dance = false;
						}
						break;
					case "103":
						if (Common.propsData[i].Count > 0) {
							Common.isShop_ChengGuan = true;
						} else {
							Common.isShop_ChengGuan = false;
						}
						break;
					case "104":
						if (Common.propsData[i].Count > 0) {
							Common.isShop_Driving = true;
						} else {
							Common.isShop_Driving = false;
						}
						break;
					case "105":
						if (Common.propsData[i].Count > 0) {
							Common.isShop_GuLongShui = true;
						} else {
							Common.isShop_GuLongShui = false;
						}
						break;
					case "106":
						if (Common.propsData[i].Count > 0) {
							Common.isShop_Death = true;
						} else {
							Common.isShop_Death = false;
						}
						break;
					case "107":
						if (Common.propsData[i].Count > 0) {
							Common.isShop_JieLi = true;
						} else {
							Common.isShop_JieLi = false;
						}
						break;
					default:
						break;
					}
				}
				// Help step 3 turns this run into NewbieMode and sets the first award flag, while
				// step 22 only advances. Both increments happen before the load call, so the step
				// has already advanced when the scene changes.
				if (Common.basePlayerData.IsHelp == 0 && Common.helpStep == 3) {
					Common.playMode = PlayMode.NewbieMode;
					Common.helpStep ++;
					Common.isFirstAward = true;
				}else if (Common.basePlayerData.IsHelp == 0 && Common.helpStep == 22) {
					Common.helpStep ++;
				}
				// Sets the target name in Common.loadName, then loads the LoadingStart scene.
				Common.loadName = "MainGame";
				Application.LoadLevel ("LoadingStart");
			}
			// The tutorial button ignores the chosen mode and IsHelp: it forces NewbieMode at help
			// step 4 with isFirstAward false and sets the role name the same way Go does, but it
			// plays no sound.
			if (go == courseBtn.gameObject) {
				switch ((Common.basePlayerData.CurrentRoleID).ToString ()) {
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
				Common.playMode = PlayMode.NewbieMode;
				Common.helpStep = 4;
				Common.isFirstAward = false;
				Common.loadName = "MainGame";
				Application.LoadLevel ("LoadingStart");
				Common.myTalkingData.OnButtonClick ("教程", "游戏主界面");
			}
		}

	}


	/// <summary>
	/// 角色切换
	/// </summary>
	public void RoleSwitching ()
	{
		// Wraps the index in both directions: with 3 owned roles, -1 becomes 2 and 3 becomes 0.
		if (Common.currentIndex < 0) {
			Common.currentIndex = Common.HaveRoleData.Count - 1;
		}
		if (Common.currentIndex >= Common.HaveRoleData.Count) {
			Common.currentIndex = 0;
		}

		// Shows frame 0 of the newly selected role, and the two resets below restart the animation
		// from that frame.
		rolePic.sprite = roleTexture [Common.HaveRoleData [Common.currentIndex].RoleID] [0];//角色切换
		rolePlayTime = 0;//重置播放时间
		roleCurrent = 0;//重置播放初始帧
		AttributeUpData (Common.HaveRoleData [Common.currentIndex]);
		// Saves only when the selection really changed, writing the player data's string form to
		// PlayerPrefs under Common.playerName.
		if (Common.HaveRoleData [Common.currentIndex].RoleID != Common.basePlayerData.CurrentRoleID) {
			Common.basePlayerData.CurrentRoleID = Common.HaveRoleData [Common.currentIndex].RoleID;
			PlayerPrefs.SetString (Common.playerName, Common.basePlayerData.ToString ());
		}
	}

	/// <summary>
	/// 商城界面选择控制
	/// </summary>
	/// <param name="flags">If set to <c>true</c> flags.</param>
	private void ShopChioce (bool flags)
	{
		// true highlights the regular shop tab (highlighted background, golden text) and dims the
		// other tab; false does the reverse.
		if (flags) {
			shopRai.texture = btnBgChioce;
			scShopRai.texture = btnBgNoChioce;
			shopTextPic.color = golden;
			scShopTextPic.color = purple;
		}else {
			shopRai.texture = btnBgNoChioce;
			scShopRai.texture = btnBgChioce;
			shopTextPic.color = purple;
			scShopTextPic.color = golden;
		}
	}

	/// <summary>
	/// 商城初始化
	/// </summary>
	private void CommodityInit ()
	{
		string[] ss;
		if (!string.IsNullOrEmpty (Common.basePlayerData.Props)) {
			ss = Common.basePlayerData.Props.Split (';');
		} else {
			ss = new string[1];
		}
		for (int i = 0; i < Common.propsData.Count; i++) {

			// IDs 101 to 199 go to the regular shop list. Their icon is chosen by list position i,
			// so shop_Commodity must be ordered the same way as propsData, and an ID of exactly
			// 200 or 100 or less gets no item.
			if (Common.propsData [i].PropsID > 100 && Common.propsData [i].PropsID < 200) {
				// Each item is named by its propsData index i.
				GameObject go = GameObject.Instantiate (commodityItem) as GameObject;
				go.name = i.ToString ();

				go.transform.FindChild ("Icon").GetComponent<RawImage> ().texture = shop_Commodity [i];
				go.transform.FindChild ("Name").GetComponent<Text> ().text = Common.propsData [i].PropsName;
				go.transform.FindChild ("Description").GetComponent<Text> ().text = Common.propsData [i].Description;
				go.transform.FindChild ("BuyBG/Text").GetComponent<Text> ().text = Common.propsData [i].Price.ToString ();

				go.transform.SetParent (shopCommodity);
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;
				// Items the player holds show the InUse marker and a count badge; items with Count
				// 0 keep the prefab's default state.
				if (Common.propsData [i].Count > 0) {
					go.transform.FindChild ("InUse").gameObject.SetActive (true);
					go.transform.FindChild ("Count").gameObject.SetActive (true);
					go.transform.FindChild ("Count/Text").GetComponent<Text> ().text = Common.propsData [i].Count.ToString ();
				}
			}

			// IDs above 200 go to the second shop. The icon index is the ID's last two digits
			// minus one, so 203 gives 3 − 1 = 2 and 201 gives the first icon.
			if (Common.propsData [i].PropsID > 200) {
				GameObject go1 = GameObject.Instantiate (commodityItem) as GameObject;
				go1.name = i.ToString ();
				int iconIndex = Common.propsData [i].PropsID % 100 - 1;
				go1.transform.FindChild ("Icon").GetComponent<RawImage> ().texture = scShop_Commodity [iconIndex];
				go1.transform.FindChild ("Name").GetComponent<Text> ().text = Common.propsData [i].PropsName;
				go1.transform.FindChild ("Description").GetComponent<Text> ().text = Common.propsData [i].Description;
				go1.transform.FindChild ("BuyBG/Text").GetComponent<Text> ().text = Common.propsData [i].Price.ToString ();
				go1.transform.SetParent (scShopCommodity);
				go1.transform.localScale = Vector3.one;
				go1.transform.localPosition = Vector3.zero;
			}

		}
		// The regular list starts as the scroll content, matching the ShopChioce(true) call in
		// Init.
		shopSv.content = shopCommodity;

		GridLayoutGroup gl = shopCommodity.GetComponent<GridLayoutGroup> ();
		GridLayoutGroup gls = scShopCommodity.GetComponent<GridLayoutGroup> ();
		// Each list is sized as one column: height = (cell height + vertical spacing) × item
		// count, so cell 120, spacing 10 and 5 items give 650. The list is then shifted down by
		// half that height, −325 in this example.
		shopCommodity.sizeDelta = new Vector2 (gl.cellSize.x, (gl.cellSize.y + gl.spacing.y) * shopCommodity.childCount);
		shopCommodity.localPosition = new Vector3 (0, -shopCommodity.sizeDelta.y / 2, 0);
		scShopCommodity.sizeDelta = new Vector2 (gls.cellSize.x, (gls.cellSize.y + gls.spacing.y) * scShopCommodity.childCount);
		scShopCommodity.localPosition = new Vector3 (0, -scShopCommodity.sizeDelta.y / 2, 0);
	}

	private void AttributeUpData (BaseRoleData rd)
	{

		// Builds rich-text lines for the stats panel. GoldBonus is a fraction shown as a
		// percentage with two decimals (0.15 gives "15.00%"), and the three times are shown in
		// seconds with two decimals.
		tatle.text = "<color=#B2DFEE>" + rd.RoleName + "</color> <color=#EEC900>Lv." + rd.RoleLV + "</color>";
		gbTxt.text = "<color=#6495ED>金币加成  </color><color=#CD8500>" + (rd.GoldBonus * 100).ToString ("F2") + "%</color>";
		drivingtTxt.text = "<color=#6495ED>开车时间  </color><color=#CD8500>" + (rd.DrivingTime).ToString ("F2") + "s</color>";
		danceTxt.text = "<color=#6495ED>跳舞时间  </color><color=#CD8500>" + (rd.DanceTime).ToString ("F2") + "s</color>";
		mtTxt.text = "<color=#6495ED>磁铁时间  </color><color=#CD8500>" + (rd.MagnetTime).ToString ("F2") + "s</color>";
		string jump = null;
		string glide = null;
		// RoleSkill is tested by substring: containing "1" selects the triple jump label and
		// anything else the double jump label, while containing "2" sets the glide label.
		if (rd.RoleSkill.Contains ("1")) {
			jump = "三连跳";
		} else {
			jump = "二连跳";
		}
		if (rd.RoleSkill.Contains ("2")) {
			glide = "滑翔";
		}
		stuntText.text = "<color=#6495ED>技能</color>:" + jump + "," + glide;
	}

	public void GoToScShop ()
	{
		// Shows the second shop's list, makes it the scroll content and swaps the tab highlight;
		// GoToShop does the reverse.
		cf.AudioPlay (btnSound, "Sound");
		shopCommodity.gameObject.SetActive (false);
		scShopCommodity.gameObject.SetActive (true);
		shopSv.content = scShopCommodity;
		ShopChioce (false);
	}

	public void GoToShop ()
	{
		cf.AudioPlay (btnSound, "Sound");
		shopCommodity.gameObject.SetActive (true);
		scShopCommodity.gameObject.SetActive (false);
		shopSv.content = shopCommodity;
		ShopChioce (true);
		cf.AudioPlay (btnSound, "Sound");
	}

	/// <summary>
	/// 角色切换声音播放
	/// </summary>
	private void RoleSelectSoundPlay ()
	{
		// Plays the clip indexed by CurrentRoleID, which RoleSwitching has just updated, so the
		// voice matches the role now shown; the clips in Sound/RoleSelect must line up with role
		// IDs.
		roleSelectSc.clip = roleSelectAc [Common.basePlayerData.CurrentRoleID];
		cf.AudioPlay (roleSelectSc, "Sound");
	}

	/// <summary>
	/// 角色切换箭头控制
	/// </summary>
	/// <param name="flags">If set to <c>true</c> flags.</param>
	public void ArrowState (bool flags)
	{
		// Within this class it is only called with false, when a mode is picked.
		if (flags) {
			leftArrow.gameObject.SetActive (true);
			RightArrow.gameObject.SetActive (true);
		} else {
			leftArrow.gameObject.SetActive (false);
			RightArrow.gameObject.SetActive (false);
		}
	}
}

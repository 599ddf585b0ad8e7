/*
 * Sets up a run of the main game scene. On Awake it resets shared Common state, spawns the chosen
 * role prefab off to the left and sets the scroll speeds for the play mode. Each late frame in the
 * Init state it slides the player toward its node and the goldness object toward its own node.
 * When the player arrives, the state becomes Run, and movement and control components are
 * attached. LoadSence is called by ObjectPool once its pools are filled; it parses the road text
 * asset and places pooled items on the first two floor segments.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class MainGameInit : MonoBehaviour
{
	RectTransform player;
	RectTransform playerNode;
	/// <summary>
	/// Y used for both the player's start position and its target node; set per role in LoadRole.
	/// </summary>
	float playerY;
	RectTransform goldness;
	RectTransform goldnessNode;
	ObjectPool objectPool;
	/// <summary>
	/// Speed of the goldness move; reset to 700 in Init and raised by 5 on each frame after the 0.1
	/// s delay.
	/// </summary>
	float speed;
	/// <summary>
	/// Seconds spent in the Init state; gates when goldness starts moving.
	/// </summary>
	float time = 0;
	CommonFunction cf = new CommonFunction();
    #region Awake
    void Awake()
	{
		Init();
	}
	#endregion

	#region Use this for initialization
	void Start()
	{
	}
	#endregion

	#region Update is called once per frame
	void LateUpdate()
	{
		if (Common.gameState == Common.GameState.Init && goldness != null && player != null)
		{
			time += Time.deltaTime;
			// Goldness waits until more than 0.1 s have passed, then speeds up each frame: the
			// first moving frame uses 700 units per second, the next 705, and so on.
			if (time > 0.1f)
			{
				goldness.anchoredPosition3D = Vector3.MoveTowards(goldness.anchoredPosition3D, goldnessNode.anchoredPosition3D, Time.deltaTime * speed);
				speed += 5;
			}
			// The player starts at x -276 and its node is at x 276 with the same Y, so at 400
			// units per second the 552-unit trip takes about 1.38 s.
			player.anchoredPosition3D = Vector3.MoveTowards(player.anchoredPosition3D, playerNode.anchoredPosition3D, Time.deltaTime * 400);
			// MoveTowards lands exactly on the target, so exact equality ends the intro; switching
			// to Run keeps this block from running again.
			if (player.anchoredPosition3D == playerNode.anchoredPosition3D)
			{
				Common.gameState = Common.GameState.Run;
				player.gameObject.AddComponent<PlayerControl>();
				goldness.gameObject.SetActive(false);
				transform.FindChild("GameLayer/Background1/Floor").gameObject.AddComponent<FloorMove>();
				GameObject.Find("ButtonCt").transform.FindChild("ReadyLayer").gameObject.AddComponent<GameReadyControl>();
				transform.FindChild("GameLayer/Background1/MediumShot").gameObject.AddComponent<MediumShotMove>();
				transform.FindChild("GameLayer/Background1/Distanview").gameObject.AddComponent<DistaviewMove>();
				// Control buttons are enabled 0.1 s after the other components are attached.
				StartCoroutine(ButtonLate());
			}
		}
	}
    #endregion
    
    void Init()
	{
		if (Common.roadSet)
			transform.GetComponent<GameInit>().Init();
		objectPool = GameObject.Find("ObjectPool").GetComponent<ObjectPool>();
		speed = 700f;
		// LoadRole must run before the player node is placed, because it sets the playerY that the
		// node uses.
		LoadRole();

		// Node lookups are kept if they are already set, so a repeat Init reuses them.
		playerNode = playerNode != null ? playerNode : transform.FindChild("GameLayer/PlayerNode").GetComponent<RectTransform>();
		playerNode.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(276f, playerY, 0);
		goldnessNode = goldnessNode != null ? goldnessNode : transform.FindChild("GameLayer/GoldNessNode").GetComponent<RectTransform>();
		goldness = goldness != null ? goldness : transform.FindChild("GameLayer/GoldNess").GetComponent<RectTransform>();
		Common.coinsSP = Resources.LoadAll<Sprite>("GameSprite/Coins");
		Common.yinbiSP = Resources.LoadAll<Sprite>("GameSprite/YinBi");
		Common.sBonuceMeter = 300f;
		Common.isMagnet = false;
		Common.SpeedUpgrade = 0;
		// Only the floor speed differs by mode (5, 12 or 7); any other mode leaves the earlier
		// Common speeds unchanged.
		if (Common.playMode == PlayMode.一般模式)
		{
			Common.floorMoveSpeed = 5f;
			Common.middleMoveSpeed = 0.5f;
			Common.disMoveSpeed = 0.1f;
		}
		else if (Common.playMode == PlayMode.困难模式)
		{
			Common.floorMoveSpeed = 12;
			Common.middleMoveSpeed = 0.5f;
			Common.disMoveSpeed = 0.1f;
		}
		else if (Common.playMode == PlayMode.NewbieMode)
		{
			Common.floorMoveSpeed = 7;
			Common.middleMoveSpeed = 0.5f;
			Common.disMoveSpeed = 0.1f;
		}
		cf.AudioPlay(transform.GetComponent<AudioSource>(), "Music");
	}
    ///<summary>
    /// 角色装载
    /// </summary>
    void LoadRole()
	{
		// The role prefab is loaded from RolePrefab/<currentRole>, parented under Background1 and
		// renamed Player.
		GameObject obj = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("RolePrefab/" + Common.currentRole)) as GameObject;
		obj.transform.SetParent(transform.FindChild("GameLayer/Background1"));
		obj.name = "Player";
		obj.SetActive(false);
		obj.transform.localScale = Vector3.one;
		obj.SetActive(true);
		// The rigidbody starts asleep while the intro slide moves the player by position.
		obj.GetComponent<Rigidbody2D>().Sleep();
		// Roles not listed get playerY -100 and keep scale one.
		switch (Common.currentRole)
		{
			case "ZhaiNan":
				playerY = -80;
				obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				break;
			case "FeiZhuLiu":
				playerY = -70;
				obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				break;
			case "YaoGunNan":
				playerY = -70;
				obj.transform.localScale = Vector3.one;
				break;
			case "JiRouNan":
				playerY = -120;
				obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				break;
			case "HuaZhuangShi":
				playerY = -70;
				obj.transform.localScale = Vector3.one;
				break;
			case "TuHao":
				playerY = -130;
				obj.transform.localScale = Vector3.one;
				break;
			default:
				playerY = -100;
				break;
		}
		// A RoleSkill containing "1" sets isThreeJump and one containing "2" sets isGliding; each
		// flag is set to false otherwise, so no skill carries over from an earlier role.
		if (Common.HaveRoleData[Common.currentIndex].RoleSkill.Contains("1"))
		{
			Common.isThreeJump = true;
		}
		else
		{
			Common.isThreeJump = false;
		}
		if (Common.HaveRoleData[Common.currentIndex].RoleSkill.Contains("2"))
		{
			Common.isGliding = true;
		}
		else
		{
			Common.isGliding = false;
		}
		player = obj.GetComponent<RectTransform>();
		player.anchoredPosition3D = new Vector3(-276f, playerY, 0);
	}


    ///<summary>
    /// 加载场景
    /// </summary>
    public void LoadSence()
	{
		// Road data must be parsed first, because CreatFloor reads Common.roadData or newRoadData.
		RoadDataInit();
		Common.backgroundName = Common.BackgroundName.City;
		
		if (Common.playMode != PlayMode.NewbieMode)
		{
			Common.roadIndex = 0;
			CreatFloor(0, 0);
			CreatFloor(0, 1);
		}
		else
		{
			// Newbie mode differs only in setting buttons to DontUse; both branches fill floor
			// children 0 and 1 from road 0.
			Common.buttonSate = Common.ButtonSate.DontUse;
			Common.roadIndex = 0;
			CreatFloor(0, 0);
			CreatFloor(0, 1);
		}
	}

	IEnumerator ButtonLate()
	{
		yield return new WaitForSeconds(0.1f);
		GameObject.Find("ButtonCt").transform.FindChild("Control").gameObject.SetActive(true);
		GameObject.Find("ButtonCt").transform.FindChild("Control").gameObject.AddComponent<GButtonControl>();
	}

    ///<summary>
    /// 路数据加载
    /// </summary>
    void RoadDataInit()
	{
		// Each line containing "Background" becomes a RoadData. Its name is the text before the
		// first comma, and each later non-empty field keeps only the text after its first '$'. For
		// example, "Background1,a$X,b$Y" gives the name Background1 with items X and Y. Only the
		// file's first line goes to newRoadData; later lines go to roadData, and a first line
		// without "Background" leaves newRoadData unset.
		TextAsset asset = Resources.Load("road", typeof(TextAsset)) as TextAsset;
		
		asset.text.TrimEnd();
		char[] spliter = { '\r', '\n' };
		string[] levelRoot = asset.text.Split(spliter, StringSplitOptions.RemoveEmptyEntries);
		
		for (int i = 0; i < levelRoot.Length; i++)
		{
			List<string> bItem = new List<string>();
			RoadData data = new RoadData();
			bItem.Clear();				
			if (levelRoot[i].Contains("Background"))
			{
				string[] strArray = levelRoot[i].Split(',');
				for(int n = 1; n< strArray.Length;n++)
				{
					if (!string.IsNullOrEmpty(strArray[n]))
					{
						bItem.Add(strArray[n].Split('$')[1]);
					}
				}
				data.Init(strArray[0],bItem,"0");
				if (i == 0)
				{
					Common.newRoadData = data;
				}
				else
				{
					Common.roadData.Add(data);
				}
				
			}
		}
		
	}
    ///<summary>
    /// 创建地板
    /// </summary>
    void CreatFloor(int roadIndex,int riIndex)
	{
		// Each '#'-separated entry has the form name=x&y&z. For example, "Coin=10&20&0#" takes a
		// Coin and places it at local (10,20,0) under floor child riIndex. The loop skips the last
		// piece, which is the empty text after a trailing '#'. Newbie mode reads newRoadData and
		// ignores roadIndex.
		GameObject floor1 = transform.FindChild("GameLayer/Background1/Floor").GetChild(riIndex).gameObject;
		if (floor1 != null)
		{
			String[] strArray;
			if(Common.playMode == PlayMode.NewbieMode)
				strArray = Common.newRoadData.RoadInfo[riIndex].Split('#');
			else
				strArray = Common.roadData[roadIndex].RoadInfo[riIndex].Split('#');
			
			if (!string.IsNullOrEmpty(strArray[0]))
			{
				for (int i = 0; i < strArray.Length - 1; i++)
				{
					String[] itemArray = strArray[i].Split('=');
					
					if (!string.IsNullOrEmpty(itemArray[0]))
					{
						// Only the first whitespace-separated token of the name is used as the
						// pool key; passing false lets the pool create an instance when its list
						// is empty.
						GameObject obj = objectPool.GetObjectForType(itemArray[0].Split().GetValue(0).ToString(), false);
						obj.transform.SetParent(floor1.transform);
						obj.transform.localScale = Vector3.one;
						String[] posArray = itemArray[1].Split('&');
						obj.transform.localPosition = new Vector3(float.Parse(posArray[0]), float.Parse(posArray[1]), float.Parse(posArray[2]));
					}
				}
			}
			// Records the floor slot after the one just filled, so after LoadSence it is 2.
			Common.roadInfoIndex = riIndex + 1;

		}
	}
}

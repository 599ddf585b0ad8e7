/*
 * Holds the game's global state as static members that every script reads and writes: enum states
 * for the game, player, death and buttons, the loaded player, role, prop, road and shell data,
 * speed and reward tuning values, and mini-game constants. Nothing is per-instance, so a change
 * made by one caller is seen by all others at once. It also loads role sprites from Resources in
 * the same order as the role lists, and sets the shared button state from a bool.
 */
using UnityEngine;
using System.Collections.Generic;

public class Common
{
	/// <summary>
	/// Init is -1 so that Run is 0; the later states count up from there, Pause = 1 through Over =
	/// 5.
	/// </summary>
	public enum GameState{
		Init=-1,
		Run=0,
		Pause,
		Ready,
		Shell,
		NewBieGuide,
		Over, 
	}
	
	/// <summary>
	/// Values follow declaration order from Run = 0 to BounceJump = 10; inserting a member shifts
	/// every value after it.
	/// </summary>
	public enum PlayerState{
		Run=0,
		Decline,
		JumpOne,
		JumpTwo,
		JumpThree,
		Gliding,
		Dance,
		Driving,
		Death,
		Smoke,
		BounceJump,
		
	}
	public enum DeathState{
		
		/// <summary>
		/// Setting defaul to -1 makes begin, mid and end 0, 1 and 2.
		/// </summary>
		defaul = -1,
		
		begin,
		
		mid,
		
		end,
		
	}
	
	public enum ButtonSate{
		
		CanUse,
		
		DontUse
		
	}
	public enum ForcedClicks		
	{
		forcedClicks,
		
		noFc
		
	}
	public static int currentIndex=0;

	public static int shellId = 0;

	public static int helpStep = 0;
    /// <summary>
    /// 游戏中背景 种类
    /// </summary>
    public enum BackgroundName
    {
	   City,
       Viaduct,
	   Seaside,

    }

    public static string mangGuoJuHeID = "YOUR_MANGO_APP_ID";

    public static Sprite[] coinsSP;

    public static Sprite[] yinbiSP;
	
	public static string playerName = "diaosi";
	
	public static string loadName = "MainMenu";
		
	public static string currentRole = "JiRouNan";
	
	/// <summary>
	/// Created when the Common type initialises, so every use of Common.myTalkingData shares this
	/// single instance.
	/// </summary>
	public static MyTalkingData myTalkingData = new MyTalkingData();
	public static bool roadSet = false;
	
	/// <summary>
	/// 玩家基本数据
	/// </summary>
	public static BasePlayerData basePlayerData = new BasePlayerData();
	
	/// <summary>
	/// 所有角色基本数据
	/// </summary>
	public static List<BaseRoleData> LockRoleData = new List<BaseRoleData>();
	
	public static List<BaseRoleData> HaveRoleData = new List<BaseRoleData>();
	public static List<NewbieGuideData> newnieData = new List<NewbieGuideData>();
	
	public static List<ShellData> shellData = new List<ShellData>();
	
	public static List<int> shellIsFirst = new List<int>();
	
	public static bool isFirstAward = false;
	
	/// <summary>
	/// 解离角色数据
	/// </summary>
	public static BaseRoleData JieLiRoleData = new BaseRoleData();
	
	/// <summary>
	/// 升级数据
	/// </summary>
	public static LvUpData lvUpData = new LvUpData();
	
	/// <summary>
	/// 道具数据
	/// </summary>
	public static List<PropsData> propsData = new List<PropsData>();
	
	/// <summary>
	/// 道路生成管理
	/// </summary>
	public static List<RoadData>roadData = new List<RoadData>();
	
	public static RoadData newRoadData = new RoadData();
	
	public static int roadIndex = 1;
	
	public static int roadInfoIndex = 0;
	
	/// <summary>
	/// 道路的高度
	/// </summary>
	public static float floorYPoint = -3;
	
	/// <summary>
	/// 是否移动加速
	/// </summary>
	public static int SpeedUpgrade = 0;
	
	/// <summary>
	/// 是否能3级跳
	/// </summary>
	public static bool isThreeJump = true;

	/// <summary>
	/// 是否能滑翔
	/// </summary>
	public static bool isGliding = true;
	
	public static int playMode = PlayMode.一般模式;	
	
	/// <summary>
	/// 地板移动速度
	/// </summary>
	public static float floorMoveSpeed = 10.0f;
	
	/// <summary>
	/// 中景移动速度 
	/// </summary>
	public static float middleMoveSpeed = 7.0f;
	
	/// <summary>
	/// 远景移动速度
	/// </summary>
	public static float disMoveSpeed = 4.0f;
	
	/// <summary>
	/// 弹跳时速度提升
	/// </summary>
	public static float fmsBonuce = 1.5f;
	
	/// <summary>
	/// 多少米弹跳将会降低
	/// </summary>
	public static float sBonuceMeter = 200.0f;
	
	/// <summary>
	/// 背景种类
	/// </summary>
	public static BackgroundName backgroundName = BackgroundName.Viaduct;
	
	/// <summary>
	/// 金币系数
	/// </summary>
	public static float coinsCoefficient = 0.2f;
	
	/// <summary>
	/// 付费复活价格
	/// </summary>
	public static int fuhuoPay = 2000;
	
	/// <summary>
	/// 玫瑰升级幅度  
	/// </summary>
	public static int RoseAddLv = 10;

	/// <summary>
	/// 小护士cd
	/// </summary>
	public static float drivingCD = 24.0f;

	/// <summary>
	/// 初次加载数据
	/// </summary>
	public static bool isFirstLoad = true;
	
	/// <summary>
	/// 是否拥有玫瑰
	/// </summary>
	public static bool isMagnet = false;
	
	/// <summary>
	/// 升级金币系数
	/// </summary>
	public static float LvUpCoinRadix=1.1f;
	
	/// <summary>
	/// 升级玫瑰系数
	/// </summary>
	public static float LvUpLikingRadix=1.1f;

    /// <summary>
    /// 加载已拥有角色图片
    /// </summary>
    public static Sprite[] LoadHaveRolePicture()
    {       
		
        // The array length matches HaveRoleData.Count at call time, and index i holds the sprite
        // for HaveRoleData[i]; for example, a role with RoleID 3 loads "RoleSprite/3". An entry is
        // null when Resources.Load finds no sprite at that path.
        Sprite[] mSprite = new Sprite[HaveRoleData.Count];

        for (int i = 0; i < HaveRoleData.Count; i++)
        {
            mSprite[i] = Resources.Load("RoleSprite/" + HaveRoleData[i].RoleID.ToString(), typeof(Sprite)) as Sprite;
        }
		
        return mSprite;
    }
	
	public static Sprite[] LoadLockRolePicture()
    {       
		
        // Works like LoadHaveRolePicture but walks LockRoleData, so the indexes line up with the
        // locked-role list.
        Sprite[] mSprite = new Sprite[LockRoleData.Count];

        for (int i = 0; i < LockRoleData.Count; i++)
        {
            mSprite[i] = Resources.Load("RoleSprite/" + LockRoleData[i].RoleID.ToString(), typeof(Sprite)) as Sprite;
        }
		
        return mSprite;
    }
	
	public static Texture2D[] LoadAnimPicture(string path)
    {       
		
        // Resources.LoadAll returns an empty array, not null, when the folder holds no textures.
        return Resources.LoadAll<Texture2D>(path);
    }
	
	/// <summary>
	/// Maps true to CanUse and false to DontUse on the shared buttonSate field.
	/// </summary>
	public static void ButtonIsUse(bool flags){
		
		if(flags){
			
			buttonSate = ButtonSate.CanUse;
			
		}else{
			
			buttonSate = ButtonSate.DontUse;
			
		}
		
	}
	
	public static bool isShop_Driving = false;

	public static bool isShop_Dance = false;

	public static bool isShop_ChengGuan = false;

	public static bool isShop_GuLongShui = false;

	public static bool isShop_Death = false;

	public static bool isShop_JieLi = false;

	public static int uiIndex = UIIndex.MAINMENU;

	public static ButtonSate buttonSate = ButtonSate.CanUse;
	
	public static GameState gameState = GameState.Init;
	
	public static GameState nextGameState = GameState.Shell;
	
	public static DeathState deathState = DeathState.defaul;
	
	public static PlayerState playerState = PlayerState.Run;
	
	public static PlayerState nextPlayerState = PlayerState.Run;
	
	/// <summary>
	/// Eight ascending values, where index i holds 30 + 10 * i, from 30 up to 100.
	/// </summary>
	public static float[] goShellNeed = new float[]{30f,40f,50f,60f,70f,80f,90f,100f};
	
	public static int[] shellProb = new int[]{100,20,15,15,15,15};
	
	public static float catGameTime=30f;
	
	public static float catHUTime=1.2f; 
	
	public static float catTimeOffset = 0.1f;
	
	public static int catAddCombo = 2;
	
	public static int catSubCombo = 3;
	
	public static float candidGameTime=10f;
	
	public static float emenyMoveTime=2.5f;
	
	public static float emenyMTmin=1.5f;
	
	public static float emenyMToffset = 0.1f;
	
	public static int emenyCTmin=5;
	
	public static int emenyCTmax=10;
	
	public static int candidAddCombo=2;
	
	public static int candidSubCombo=3;
	
	public static float candidAnimTime = 0.5f;
	
	public static float candidCrickTime = 0.5f;
	
	public static int fp_circleCount=3;
	
	public static int fp_addSpeed=50;
	
	public static int fp_missScore=2;
	
	public static float sp_gameTime=30f;
	
	public static int sp_minSpeed=300;
	
	public static int sp_maxSpeed=500;
	
	public static int sp_bigScore=2;
	
	public static int sp_smScore=1;
	
	public static int sp_durianScore=5;
	
	public static int sp_ctMinTime=10;
	
	public static int sp_ctMaxTime=30;
	
	public static float sp_commdityXos=40f;
	
	public static float PS_gameTime=30f;
	
	public static int PS_AddScore=2;
	
	public static int PS_DpLimit=5;

	public static ForcedClicks forcedClicks = ForcedClicks.noFc;
}

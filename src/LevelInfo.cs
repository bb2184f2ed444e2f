using UnityEngine;
using System.Collections.Generic;

public enum BirdType{
	BIRD_SLIP,
	BIRD_ROTATE,
}
public enum GravityType{
	NORMAL,
	SPACE,
	WATER,
}

public enum StageType
{
	NORMAL_STAGE,
	SPACE_STAGE,
	JUNGLE_STAGE,
	ICE_STAGE,
}

/// <summary>
/// Codes are grouped by thousands: 1xxxx diamonds, 2xxxx crayons, 3xxxx coins, 4xxxx run items,
/// 5xxxx slots, 6xxxx friendship, 9xxxx random box.
/// </summary>
public enum ItemCode
{
    DIAMOND = 10001,		//钻石

    DIAMOND_FREE = 10002,		//钻石-免费

    CREYONG = 20001,		//蜡笔

    COIN = 30001,		//zeni

    ACTION_MASK = 40001,		//面具

    BURIBURI = 40002,		//x2

    BARRIER = 40003,		//盾牌

    BATON = 40004,		//接力棒

    /// <summary>
    /// BATON2 shares the relay-baton meaning of BATON but needs its own code, so values must stay
    /// distinct.
    /// </summary>
    BATON2 = 40005,		//接力棒
    FRIEND_SLOT = 50001,		//好友位置

    FRIENDSHIP_PT = 60001,		//友情点

    RANDOM_BOX = 90001,		//随机物品
}

/// <summary>
/// Value type: copying it copies the List reference, so both copies share one pattern list.
/// </summary>
public struct StageBgInfo
{
	public Vector3	pos ;		
	public Color	color;		
	public List<BgPartInfo> pattern;	
};
public struct BgPartInfo
{
	public string img_id;
	public string img_sub_id;
	public List<System.Object> objects;
}

//敌人、地图图片
public enum StageObjectType{
    NONE = 0,               //无
    NOTDESTROY = 1,         //NOTDESTROY
	COIN1 = 100,	//coin1
	COIN3,		    //coin3
	COIN5,		    //coin5
	COIN15,		    //coin15
	COIN30,	        //coin30
	/// <summary>
	/// Ten scores per tier from 200, so SCORE3_1 is 210, SCORE5_1 is 220 and SCORE10_1 is 230.
	/// </summary>
	SCORE1_1 = 200,	//1_^1
	SCORE1_2,		//1_^2
	SCORE1_3,       //1_^3
	SCORE1_4,		//1_^4
	SCORE1_5,		//1_^5
	SCORE1_6,		//1_^6
	SCORE1_7,       //1_^7
	SCORE1_8,		//1_^8
	SCORE1_9,		//1_^9
	SCORE1_10,		//1_10
	SCORE3_1,       //3_^1
	SCORE3_2,		//3_^2
	SCORE3_3,		//3_^3
	SCORE3_4,       //3_^4
	SCORE3_5,		//3_^5
	SCORE3_6,		//3_^6
	SCORE3_7,		//3_^7
	SCORE3_8,       //3_^8
	SCORE3_9,		//3_^9
	SCORE3_10,		//3_10
	SCORE5_1,		//5_1
	SCORE5_2,       //5_2
	SCORE5_3,		//5_3
	SCORE5_4,		//5_4
	SCORE5_5,		//5_5
	SCORE5_6,		//5_6
	SCORE5_7,       //5_7
	SCORE5_8,		//5_8
	SCORE5_9,		//5_9
	SCORE5_10,		//5_10
	SCORE10_1,		//10_1
	SCORE10_2,		//10_2
	SCORE10_3,      //10_3
	SCORE10_4,		//10_4
	SCORE10_5,		//10_5
	SCORE10_6,		//10_6
	SCORE10_7,		//10_7
	SCORE10_8,		//10_8
	/// <summary>
	/// SCORE10 tier stops at 9 (value 238), leaving 239 unused before LETTERA.
	/// </summary>
	SCORE10_9,		//10_9 
	/// <summary>
	/// A..Z run from 240 to 265, so a letter's index is the value minus 240.
	/// </summary>
	LETTERA = 240,	//A
	LETTERB,		//B
	LETTERC,        //C
	LETTERD,		//D
	LETTERE,		//E
	LETTERF,		//F
	LETTERG,        //G
	LETTERH,		//H
	LETTERI,		//I
	LETTERJ,		//J
	LETTERK,        //K
	LETTERL,		//L
	LETTERM,		//M
	LETTERN,		//N
	LETTERO,        //O
	LETTERP,		//P
	LETTERQ,		//Q
	LETTERR,        //R
	LETTERS,		//S
	LETTERT,		//T
	LETTERU,		//U
	LETTERV,        //V
	LETTERW,		//W
	LETTERX,		//X
	LETTERY,        //Y
	LETTERZ,		//Z
	ENEMY9 = 309,       //enemy9
	TRAP1 = 400,        //trap1 => CSTrap.cs
	TRAP2 = 401,        //trap2 => CSTrap.cs
	TRAP3 = 402,        //trap3 => CSTrap.cs
	TRAP4 = 403,        //trap4 => CSTrap.cs
	TRAP_FLOAT = 404,   //trap_float => CDTrapSpikeContainer.cs
	TRAP_FIRE = 405,    //trap_fire => CDTrapSpike.cs
	TRAP_JUMP = 410,    //trap_jump => CSTrapJump.cs
	TRAP_ELEC = 411,    //trap_elec
	RANDOM_ITEM = 500,  // itembox => CSRamdomItem.cs
	ITEM_MAGNETIC = 501,    //itembox_item3 magnetic => CSItemMagnetic.cs
	ITEM_CLOUD = 502,   //itembox_item4 transshape => CSItemTransShape.cs
	ITEM_BARRIER = 503, //itembox_item5 barrier => CSItemBarrier.cs
	ITEM_ACTION_MASK = 504, //itembox_item6 action mask => CSItemActionMask.cs
	ITEM_HAMMER = 505,  //itembox_item7 hammer => CSItemHammer.cs
	ITEM_ROBO = 506,    //itembox_item8 robo => CSItemBarrierEx.cs
	ITEM_START_ACTION_300 = 507,    //itembox_item9 spurt => CSItemSpurt.cs
	ITEM_START_ACTION_1000 = 508,   //itembox_item9 spurt1000 => CSItemSpurt.cs
	ITEM_END_ACTION_300 = 509,  //itembox_item9 spurt => CSItemSpurtEnd.cs
	ITEM_END_ACTION_1000 = 510, //itembox_item9 spurt1000 => CSItemSpurtEnd.cs  
	ITEM_END_EXCHANGE = 511,    //itembox_item10 spurt shape => CSItemSpurtBarrel.cs
	ITEM_LUCK_POCKET = 512, //itembox_item11 luck pocket
	ITEM_NO_CD = 513,   //itembox_item12 like aeroplane => CSItemJumpPractical.cs
	ITEM_BARRIER3 = 514,    //itembox_item5_2 barrier3 => CSItemBarrierIV.cs
	ITEM_START_ACTION_500 = 515,    //itembox_item9 spurt500 => CSItemSpurt.cs
	ITEM_START_ACTION_2000 = 516,   //itembox_item9 spurt2000 => CSItemSpurt.cs
	TRAP_JUMP_PORTAL = 600, //jump_trap_01 => CSPortalTrap.cs
	TRAP_JUMP_TO_WATER = 601,   //jump_trap_02 => CSTransformerJumpTrap.cs
	TRAP_FLY_TO_SPACE = 602,    //jump_trap_03 => CSBirdTrap.cs
	TRAP_FLY_TO_SPACE_BOSS = 603,   //jump_trap_04 => CSBirdTrap.cs
	TRAP_RAND_TO_HIGHOTHER = 610,   //jump_trap_05 => CSTransformerUDJumpTrap.cs
	TRAN_RAND_TO_LOWOTHER = 611,    //jump_trap_06 => CSTransformerUDJumpTrap.cs
	FIRE_TRAP = 700,    //mahtou => CSMissile.cs
	SKY_TRAP1 = 701,    //drill => CSMeteorite.cs
	SKY_TRAP2 = 702,    //bladecutter => CSMeteorite2.cs
	TRIGGER_1 = 703,    //s_trap => CSTriggerMeteorite.cs
	TRIGGER_2 = 704,    //denji_trap => CSTriggerMeteorite.cs
	MOTO_TRAP = 705,    //moto_trap => CSMissile.cs
	METEORITE_TRAP = 706,   //meteorite_trap => CSMeteorite.cs
	SKY_TRAP3 = 707,    //nice_meteorite
	ENERGY = 780,   //staff => CSEnergy.cs
	TICKET = 781,   //ticket => CSTicket.cs
	TERMINAL = 782, //terminal => CSTerminal.cs
	FLAG = 783,     //flag => CSFlag.cs
	DIAMONG = 791,  //it_diamond1 => CSDiamond.cs
	SKY_BLOCK = 800,    //itembox_item => CSSkyBlock.cs
	TUTORIAL_POINT = 900,   //point
	BRIDGE = 1000,  //bridge
};
//敌人地图 end
[System.Flags]
public enum tk2dTileFlags
{
  None = 0,
  FlipX = 16777216,
  FlipY = 33554432,
  Rot90 = 67108864,
}

/// <summary>
/// Implicit values give SHIN 1 through MASAO 6; order matters.
/// </summary>
public enum CharaType
{
    //角色id 对应_chrid
    NONE_CHR_TYPE = 0,
    CHR_TYPE_SHIN,
    CHR_TYPE_KAZAMA,
    CHR_TYPE_NENE,
    CHR_TYPE_HIMAWARI,
    CHR_TYPE_BOOCHAN,
    CHR_TYPE_MASAO,
};

public enum ChrSndType
{
    //enter animation sound
    SND_START,
    //attack
    SND_ATTACK,
    //damage
    SND_DAMAGE,
    //chr_intro
    SND_INTRO,
};

/// <summary>
/// NONE is an empty tag; the others must match tags defined in the Unity project exactly, including
/// case.
/// </summary>
public struct Tags{
	public const string NONE 		= "";
	public const string PLAYER 		= "Player";
	public const string DEAD_ZONE 	= "DeadZone";
	public const string ITEM 		= "Item";
	public const string BLOCK 		= "Block";
	public const string NOT_DESTROY = "NotDestroy";
	public const string BG_MIDDLE 	= "Middle";

    public const string TRIGGER 	= "Trigger";
    public const string BRIDGE = "Bridge";

    public const string CORE = "Core";
    public const string Missile = "Missile";
    public const string Gravity = "Gravity";
    public const string Boss = "Boss";
};

/// <summary>
/// Even values are stages and each boss follows at the next odd value, so value | 1 gives the boss
/// state.
/// </summary>
public enum MainState
{
	OCEAN = 0 ,
	OCEAN_BOSS = 1 ,
	JUNGLE = 2 ,
	JUNGLE_BOSS = 3 ,
	SPACE = 4 ,
	SPACE_BOSS = 5 ,
	NORMAL = 6 ,
	NORMAL_BOSS = 7 ,
};
//游戏模式
public enum GameMode
{
	LevelModel,       //Level模式
	EndlessMode,      //Endless模式 
};
///对战角色
public enum PlayerCharacter
{
    NONE = 0, //无角色
    CHR_DEFAULT = 100,
	CHR_Shin_Musasabi = 101,
	CHR_Shin_Usagi = 102,
	CHR_Shin_Penguin = 103,
	CHR_Shin_Kaeru = 104,
	CHR_Shin_Action = 105,
	CHR_Shin_Astronaut = 106,
	CHR_Kazama = 200,
	CHR_Nene  = 300,
	CHR_Himawari  = 400,
	CHR_Bochan  = 500,
	CHR_Masao  = 600,
};

public struct MissionNode {
	public string type;
	public int count;
	public int characterId;
	public bool except;
}

/// <summary>
/// progressN tracks missionN; keep the three pairs in step.
/// </summary>
public struct CurrMission {
	public int prograss1;
	public int prograss2;
	public int prograss3;
	public MissionNode mission1;
	public MissionNode mission2;
	public MissionNode mission3;
	public bool isSuccess;
};


///主菜单状态
public enum MainMenuState
{
    BASE = 0,
    MAP,
    MAP_CHRSEL,
    MAP_READY,
    READY_LEVEL, // 选择难度。
    READY_ENDLESS,
    READY_ENDLESS_ITEMS
};
//SpecialEffectLevel状态
public enum SprintUIState
{
    SINGLE,//单实例
    DOUBLE,//双实例
    EXCHANGE,//转换实例
};

/// <summary>
/// Which CertainType applies decides whether ONCELOCK behaviour is used; new members get the next
/// implicit value.
/// </summary>
public enum CertainType
{
    NORMAL,
    ONCELOCK,
};

public enum ScoreType
{
    NORMAL,
};

//教程按钮
public enum TutorialButtonType
{
    btnNone,
    btnJump,
    btnAction,
};

public enum TaskType
{
	LEVEL_PASS = 1, 
	LEVEL_STAR = 2, 
	ENDLESS_BUYITEM = 3,
	ENDLESS_MONSTER = 4, 
	CHR_LVUP = 5, 
	ENDLESS_ITEM = 6, 
	LOTTERY_ACTIVE = 7,	
	ENDLESS_PASS = 8,
	SCORE_ACC = 9,
	LEVEL_MAPSTAR = 10,
    CHR_BUY = 11,
    ENDLESS_FEVER = 12,
    ENDLESS_SPACE = 13,
    ENDLESS_CANDY = 14,
    ENDLESS_CAKE = 15,
};

/// <summary>
/// ActiveType, ActiveStep and ActivePara number the same activities differently, so one cannot be
/// cast to another.
/// </summary>
public enum ActiveType
{
	DAYSIGN = 1, 
	BUYITEM= 2,
	LVUP = 3,
	STAR3= 4,
	SPECIAL= 5,
	FRIEND= 6,
	BUYCHR= 7,
	RECORD= 8,
	RIDE= 9,
	PET = 10,
	NONE= 11,		
};

public enum ActiveStep
{
	DAYSIGN = 1,
	ENDLESSLEVEL = 2,
	CHRLVUP = 3,
	LEVELMAP = 4,
	SPECIALLEVEL = 5,
	FRIEND = 6,
	NONE = 7,
};

public enum ActivePara
{
	LVUP = 0,
	BUYCHR= 1,
	STAR3= 2,
	SPECIAL = 3,
	FRIEND = 4,
	BUYITEM = 5,
	RECORD = 6,
	SIGN = 7,
};

public struct RewardData {
	public string rewardID;
	public string itemID;
	public int count;
	public System.DateTime date;
	public string title;
	public string description;
	public int limit;
	public bool received;
};

public enum MESSAGE_TYPE
{
	NONE,
	MESSAGES,
	FRIEND,
};
/// <summary>
/// 产品品牌
/// </summary>
public enum ProductCode
{
    DIAMOND_10 = 10001,
	DIAMOND_55 = 10002,
    DIAMOND_120 = 10003,
    DIAMOND_250 = 10004,
    DIAMOND_750 = 10005,
	
    DIAMOND_FREE_10 = 11001,
    DIAMOND_FREE_50 = 11002,

    CREYONG_5 = 20001,
    CREYONG_11 = 20002,
    CREYONG_24 = 20003,
    CREYONG_65 = 20004,
    CREYONG_150 = 20005,

    COIN_SET1 = 30001,
    COIN_SET2 = 30002,
    COIN_SET3 = 30003,
    COIN_SET4 = 30004,
    COIN_SET5 = 30005,

    ITEM_ACTIONMASK = 40001,
    ITEM_BURIBURI = 40002,
    ITEM_BARRIER = 40003,
    ITEM_RANDOM = 40004,
    ITEM_BATON = 40005,
    
	SLOT_2ND = 50001,
    SLOT_3RD = 50002,

	FRIEND_2ND = 60001,
    FRIEND_3RD = 60002,
};

public enum Language {
    EN = 0,    
    KO = 1,    
    JA = 2,
    CH = 3,
}

public struct Product{
	public string product_id;
	public string title;
	public string description;
	public int price_diamond;
	public int price_coin;
	public float price_cash;	
}

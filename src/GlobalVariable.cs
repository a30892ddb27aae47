/*
 * Static state shared by every scene and script: the selected car, mode and scene indices,
 * game-state and settings flags, leaderboard lists, and multiplayer player models. Any script can
 * read or write these fields directly, and they keep their values between scenes. Several flags
 * work as a handshake between components; for example, SuperN2o sets isN2o and
 * isSuperN2oCacheStatus, and SuspectAI and WallCarCollider read isN2o and isCrash.
 */
using System.Collections.Generic;
public static class GlobalVariable {

	public static CarModel currentCarModel;							//当前车辆的数据模型
	public static PlayerModel player;
	public static string mutliplayerName;							//联机模式昵称
	/// <summary>
	/// RoadArrow uses this flag to choose its position and whether to flip 180 degrees.
	/// </summary>
	public static bool isFront = true;								//判断玩家是不是在开车的模式中
	public static GameModel currentModel = GameModel.Normal;		//当前游戏模式

	// select car index
	public static int carIndex = 0;									//当前选中的车辆
	public static int lastCarIndex = 0;
	public static int modeIndex = 0;								//当前选中的难度序号
	public static int sceneIndex = 0;								//当前的场景 
	
	public static int returnValue = 0;								//当UI界面跳转，用于记录标志当前显示的页面

	public static int carTurnDifficultyLevel = 1;					//车辆刷新时定时转弯差异
	public static int carCountLevel = 1;							//车辆刷新密度

	public static bool isNewbie = true;								//是否是新手用户, 暂时未用
	/// <summary>
	/// While this is true, WallCarCollider ignores all contact.
	/// </summary>
	public static bool isCrash = false;								//gameover状态处理中，不处理游戏逻辑
	public static bool isGameStart = false;							//游戏状态开始
	
	/// <summary>
	/// SuperN2o sets this in PlayReverN2o and clears it in StopN2o. While it is true, any hit on a
	/// SuspectAI does damage equal to its full hpMax.
	/// </summary>
	public static bool isN2o = false;								//是否正在使用N2o
	public static bool isItemN2o = false;							//是否在使用道具N2O
	public static bool isSpeedUp = false;							//是否正在使用道具加速
	public static bool isBrake = false;								//是否正在使用道具减速
	public static int leftAndRight = 0;								//0:normal 1:right 2:left
	public static bool isTouch = false;
	public static bool isMusic = true;								//开启音乐
	public static bool isSound = true;								//开启声音
	public static bool isCarPortStatus = true;						//当前显示车库状态
	public static bool isDialogShow = false;						//是否有dialog显示
	public static bool isPaymentComplete = true;					//购买是否完成，用于处理购买未完成而强行退出且再次进入情况，未完成继续调用商店接口
	public static bool isQuickPlayFunny = false;					//快速Funny模式
	public static bool isVungleCompleted = false;					//Vungle视频广告观看完成
	public static bool isColonyCompleted = false;					//Colony视频广告观看完成
	/// <summary>
	/// StopN2o sets this to false, and SuperN2o.Update sets it back to true once 2 seconds of
	/// unscaled time have passed.
	/// </summary>
	public static bool isSuperN2oCacheStatus = true;				//SuperN2O冷却状态
	/// <summary>
	/// Wing shows its opening effect only when this is true.
	/// </summary>
	public static bool isHighQuality = true;						//判断是否高质量模式启动
	public static int vungleTimes = 0;								//Vungle视频广告解锁车辆失败计数
	public static int colonyTimes = 0;								//Colony视频广告解锁车辆失败计数
	public static int shareTimes = 0;								//模式1分享成功的次数
	public static int shareRewardValue = 0;							//模式1分享槽奖快数值
	public static int roundSocre = 0;								//模式1记录每局分数
	public static int gameoverValue = 0;							//模式1分享objectID记录
	
	public static RankModel meModel = new RankModel();				//模式1记录自己的信息
	public static List<RankModel> oilMode = new List<RankModel>();	//模式1排行榜
	public static List<RankModel> oilModeWorld = new List<RankModel>();	//模式1排行榜
	
	public static string recommandUrl = "market://details?id=com.example.games.hex";
	public static bool oilModeTabFriend = true;						//模式1的排行榜，标记是否Friend

	public static int myOilModeRank = 11;							//模式1得分排名
	public static int resultNum = 0;								//联机模式记录玩倒数

	public static bool isLogin = false;								//是否登录联机模式
	public static int mutliplayerScore = 0;							//记录联机模式得分
	public static bool isMatchOver = false;							//是否匹配结束
	public static MultiplayerModel playerAI = new MultiplayerModel();//玩家1
	public static MultiplayerModel playerAI1 = new MultiplayerModel();//玩家2
	public static MultiplayerModel playerAI2 = new MultiplayerModel();//玩家3
	public static MultiplayerModel playerAI3 = new MultiplayerModel();//玩家4

	/// <summary>
	/// Static initializers run in the order they are written, so this array must stay below the
	/// four models it lists; otherwise it would capture nulls. The entries are the same objects as
	/// those fields, with playerAI placed last.
	/// </summary>
	public static MultiplayerModel[] playerAIArray = {
		playerAI1, 
		playerAI2, 
		playerAI3,
		playerAI
	};

	/// <summary>
	/// Four x values, 2 apart and centred on 0, one for each entry of playerAIArray by count.
	/// </summary>
	public static int[] multiplayerInitPostionX = {
		-3, 
		-1, 
		1,
		3
	};

	public static int mutliModeVaule = 0;							//MutilMode中可用钞票总量
}

/*
 * Sets up global game state at startup. Awake loads the saved key-value store through GameData and
 * then fills GlobalVariable from it. On a first run, Init seeds default player and car data and
 * writes them back. On later runs it restores the last car, scene, mode and settings, and
 * refreshes the per-day ad and share values. GameData.Load must run before Init, because every
 * read in Init goes through the table it fills.
 */
using UnityEngine;

public class DataInit : MonoBehaviour {

    /// <summary>
    /// 游戏数据初始化
    /// </summary>
    void Awake()
    {
        GameData.Load();
        Init();
    }

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Init()
    {
        // -1 lets the platform use its default frame rate.
        Application.targetFrameRate = -1;
        GlobalVariable.isHighQuality = FunctionInterface.GetQualityLevel();  //画质等级
        // -1 is SleepTimeout.NeverSleep, which keeps the screen on.
        Screen.sleepTimeout = -1;  //默认不休眠
        // Any Chinese system language selects the Chinese table; all other languages fall back to
        // English.
        Localization.language = (Application.systemLanguage == SystemLanguage.Chinese ||
                                 Application.systemLanguage == SystemLanguage.ChineseSimplified ||
                                 Application.systemLanguage == SystemLanguage.ChineseTraditional) ? "Chinese" : "English";
        // IsFirst defaults to true when missing, so a fresh install or an empty save takes this
        // branch. The flag is then stored as false and saved.
        if (GameData.GetBool(GameKey.IsFirst.ToString(), true))
        {
            GlobalVariable.carIndex = 0;
            GlobalVariable.sceneIndex = 0;
            GlobalVariable.currentCarModel = new CarModel(1, 1, 0, 0, 0, 0, 0);
            GlobalVariable.isNewbie = true;
            GlobalVariable.player = new PlayerModel(0, 0, 1, 1);
            GlobalVariable.mutliplayerName = GameDataManger.GetUsername();
            GameData.Set<PlayerModel>(GameKey.Player.ToString(), GlobalVariable.player);
            // The car record is stored under the CarStatus key plus the car index, which is still
            // 0 here.
            GameData.Set<CarModel>(GameKey.CarStatus.ToString() + GlobalVariable.carIndex, GlobalVariable.currentCarModel);
            GameData.SetBool(GameKey.IsFirst.ToString(), false);
            GameData.Save();
            // This is set after the save, so the stored data stays on car 0 while this session
            // continues with index 8.
            GlobalVariable.carIndex = 8;
        }
        else
        {
            GlobalVariable.carIndex = GameDataManger.GetCurrentCar();  //当前游戏角色
            GlobalVariable.lastCarIndex = GlobalVariable.carIndex;  //当前游戏角色
            GlobalVariable.sceneIndex = GameDataManger.GetCurrentScene();  //当前场景
            GlobalVariable.currentCarModel = GameDataManger.GetCurrentCarModel(GlobalVariable.carIndex);  //当前车辆数据
            GlobalVariable.currentModel = GameDataManger.GetCurrentMode();  //当前模式数据
            GlobalVariable.player = GameDataManger.GetPlayerModel();  //玩家数据
            GlobalVariable.mutliplayerScore = GameDataManger.GetCurrentCredit();  //多人模式数据最高积分(网络)
            GlobalVariable.mutliplayerName = GameDataManger.GetUsername();
            GlobalVariable.isNewbie = GameDataManger.GetNewbieStatus();  //是否新手
            GlobalVariable.isMusic = GameDataManger.GetMusicStatus();  //音乐是否开了
            GlobalVariable.isSound = GameDataManger.GetSoundStatus();  //音效是否开了
            GlobalVariable.isTouch = GameDataManger.GetControlStatus();  //是否为触摸模式
            int loginTime = GameDataManger.GetLoginDate();  //获取登陆时间
            // The date is the year times 1000 plus the day of year, so the same day of another year
            // is another day.
            if (loginTime != System.DateTime.Now.Year * 1000 + System.DateTime.Now.DayOfYear)
            {
                // On a new day the share flag and video ad counters are reset; on the same day the
                // counters are read back.
                GameDataManger.SetTodayShareStatus(false);
                GameDataManger.ResetVideoADTimes();
            }
            else
            {  //获取广告次数
                GlobalVariable.vungleTimes = GameDataManger.GetVideoADTimes(true);
                GlobalVariable.colonyTimes = GameDataManger.GetVideoADTimes(false);
            }
            if (!GameDataManger.GetTodayShareStatus())
            {
                // Before sharing today the reward is 5 if GetShareStatus is true, otherwise 20.
                // After sharing today it is 0.
                GlobalVariable.shareRewardValue = GameDataManger.GetShareStatus() ? 5 : 20;
            }
            else
            {
                GlobalVariable.shareRewardValue = 0;
            }
        }
    }

    private void InitOilModeData()
    {
        // Builds ten placeholder leaderboard rows. Row i gets 60000 minus i times a random integer
        // from 1000 to 4999; for example, i = 2 drawing 3000 gives 54000.
        for (int i = 0; i < 10; i++)
        {
            RankModel model = new RankModel();
            model.rank = (i + 1).ToString();
            model.score = 60000 - i * Random.Range(1000, 5000);
            model.user = "Guest" + (i + 1);
            model.icon = "null";
            print("Rank==>" + model.rank + "           score====>" + model.score + "          user====>" + model.user);
            GlobalVariable.oilMode.Add(model);
        }
        // Also resets the player's own entry to score 0.
        GlobalVariable.meModel.score = 0;
        GlobalVariable.meModel.user = "Sysalin";
        GlobalVariable.meModel.icon = "null";
    }
}

using UnityEngine;

/// <summary>
/// 存档读写: named saves over GameData. Each Set saves the file at once; a Set with no argument
/// saves the matching GlobalVariable. A missing key gives what a new player starts with.
/// </summary>
public static class GameDataManger
{
    //电脑玩家的昵称
    private static readonly string[] creditUsers = {
        "Jack", "Lucy", "Tom", "Emma", "Leo", "Mia",
        "Sam", "Nina", "Alex", "Ella", "Max", "Zoe"
    };

    //当前车辆
    public static int GetCurrentCar()
    {
        return GameData.GetInt(GameKey.CurrentCar.ToString(), 0);
    }

    public static void SetCurrentCar()
    {
        GameData.SetInt(GameKey.CurrentCar.ToString(), GlobalVariable.carIndex);
        GameData.Save();
    }

    //当前场景
    public static int GetCurrentScene()
    {
        return GameData.GetInt(GameKey.CurrentScene.ToString(), 0);
    }

    public static void SetCurrentScene()
    {
        GameData.SetInt(GameKey.CurrentScene.ToString(), GlobalVariable.sceneIndex);
        GameData.Save();
    }

    /// <summary>
    /// The saved model of a car. A car never saved is created the way PreviewCarItemUI does (car 0
    /// unlocked, the others locked) and kept, so every reader shares the same object.
    /// </summary>
    public static CarModel GetCurrentCarModel(int carIndex)
    {
        string key = GameKey.CarStatus.ToString() + carIndex;
        CarModel car = GameData.Get<CarModel>(key);
        if (car == null)
        {
            car = new CarModel(carIndex == 0 ? 1 : 0, 1, 0, 0, 0, 0, 0);
            GameData.Set<CarModel>(key, car);
            GameData.Save();
        }
        return car;
    }

    public static void SetCurrentCarModel()
    {
        GameData.Set<CarModel>(GameKey.CarStatus.ToString() + GlobalVariable.carIndex, GlobalVariable.currentCarModel);
        GameData.Save();
    }

    //当前模式
    public static GameModel GetCurrentMode()
    {
        return (GameModel)GameData.GetInt(GameKey.CurrentMode.ToString(), (int)GameModel.Normal);
    }

    public static void SetCurrentMode(GameModel mode)
    {
        GameData.SetInt(GameKey.CurrentMode.ToString(), (int)mode);
        GameData.Save();
    }

    /// <summary>
    /// A mode's status and high score; never saved: Police locked, the others open (as ModelItemUI).
    /// </summary>
    public static ModeModel GetModeModel(GameModel mode)
    {
        return GameData.Get<ModeModel>(mode.ToString(), new ModeModel(mode == GameModel.Police ? 0 : 1, 0));
    }

    public static void SetModeModel(GameModel mode, ModeModel model)
    {
        GameData.Set<ModeModel>(mode.ToString(), model);
        GameData.Save();
    }

    //玩家数据(钞票, 金币, 血包, 氮气)
    public static PlayerModel GetPlayerModel()
    {
        return GameData.Get<PlayerModel>(GameKey.Player.ToString(), new PlayerModel(0, 0, 1, 1));
    }

    public static void SetPlayerModel()
    {
        GameData.Set<PlayerModel>(GameKey.Player.ToString(), GlobalVariable.player);
        GameData.Save();
    }

    //联机积分
    public static int GetCurrentCredit()
    {
        return GameData.GetInt(GameKey.Credit.ToString(), 0);
    }

    public static void SetCurrentCredit(int credit)
    {
        GlobalVariable.mutliplayerScore = credit;
        GameData.SetInt(GameKey.Credit.ToString(), credit);
        GameData.Save();
    }

    //联机昵称
    public static string GetUsername()
    {
        return GameData.GetString(GameKey.Username.ToString(), "Player");
    }

    //是否新手
    public static bool GetNewbieStatus()
    {
        return GameData.GetBool(GameKey.NewbieStatus.ToString(), true);
    }

    public static void SetNewbieStatus(bool status)
    {
        GameData.SetBool(GameKey.NewbieStatus.ToString(), status);
        GameData.Save();
    }

    //音乐
    public static bool GetMusicStatus()
    {
        return GameData.GetBool(GameKey.MusicStatus.ToString(), true);
    }

    public static void SetMusicStatus(bool status)
    {
        GameData.SetBool(GameKey.MusicStatus.ToString(), status);
        GameData.Save();
    }

    //音效
    public static bool GetSoundStatus()
    {
        return GameData.GetBool(GameKey.SoundStatus.ToString(), true);
    }

    public static void SetSoundStatus(bool status)
    {
        GameData.SetBool(GameKey.SoundStatus.ToString(), status);
        GameData.Save();
    }

    //触摸控制(false为重力感应)
    public static bool GetControlStatus()
    {
        return GameData.GetBool(GameKey.ControlStatus.ToString(), false);
    }

    public static void SetControlStatus(bool status)
    {
        GameData.SetBool(GameKey.ControlStatus.ToString(), status);
        GameData.Save();
    }

    /// <summary>
    /// The date of the last start, year * 1000 + day of year (0 if never), and records today as the
    /// new login date, so a later start on the same day keeps today's share and video state.
    /// </summary>
    public static int GetLoginDate()
    {
        int date = GameData.GetInt(GameKey.LoginDate.ToString(), 0);
        int today = System.DateTime.Now.Year * 1000 + System.DateTime.Now.DayOfYear;
        if (date != today)
        {
            GameData.SetInt(GameKey.LoginDate.ToString(), today);
            GameData.Save();
        }
        return date;
    }

    //今天是否已分享
    public static bool GetTodayShareStatus()
    {
        return GameData.GetBool(GameKey.TodayShareStatus.ToString(), false);
    }

    /// <summary>
    /// Marks today's share; a share also records that the player has shared before (GetShareStatus).
    /// </summary>
    public static void SetTodayShareStatus(bool status)
    {
        GameData.SetBool(GameKey.TodayShareStatus.ToString(), status);
        if (status)
        {
            GameData.SetBool(GameKey.ShareStatus.ToString(), true);
        }
        GameData.Save();
    }

    //是否分享过
    public static bool GetShareStatus()
    {
        return GameData.GetBool(GameKey.ShareStatus.ToString(), false);
    }

    //今天的视频广告次数
    public static int GetVideoADTimes(bool isVungle)
    {
        return GameData.GetInt(isVungle ? GameKey.VungleTimes.ToString() : GameKey.ColonyTimes.ToString(), 0);
    }

    public static void ResetVideoADTimes()
    {
        GameData.SetInt(GameKey.VungleTimes.ToString(), 0);
        GameData.SetInt(GameKey.ColonyTimes.ToString(), 0);
        GameData.Save();
    }

    /// <summary>
    /// 积分等级图标: mp_level_1 (up to 100) to mp_level_6 (1500 and more), the same bands as the
    /// lobby's score spread.
    /// </summary>
    public static string GetCreditLevel(int credit)
    {
        return "mp_level_" + GetCreditTier(credit);
    }

    /// <summary>
    /// A computer player's name, not the player's and not one already in the lobby.
    /// </summary>
    public static string GetCreditUser()
    {
        string user;
        do
        {
            user = creditUsers[Random.Range(0, creditUsers.Length)];
        } while (user == GlobalVariable.mutliplayerName || System.Array.Exists(GlobalVariable.playerAIArray, m => m != null && m.user == user));
        return user;
    }

    /// <summary>
    /// A computer player's car, numbered from 1 (sprite "car_N", PlayerManger.aiCar[N - 1]): a
    /// higher credit allows better cars, 1 to 4 at the lowest level and up to 9 at the highest.
    /// </summary>
    public static int GetCreditCar(int credit)
    {
        return Random.Range(1, GetCreditTier(credit) + 4);
    }

    private static int GetCreditTier(int credit)
    {
        if (credit <= 100)
            return 1;
        else if (credit < 300)
            return 2;
        else if (credit < 600)
            return 3;
        else if (credit < 1000)
            return 4;
        else if (credit < 1500)
            return 5;
        return 6;
    }
}

using UnityEngine;

/// <summary>
/// Scene 0, the home menu, built from the game's classes: the data and sound managers, the home
/// page with its panels (HomeScene*.cs), the dialogs, the store and the floating tips.
/// </summary>
public static partial class HomeScene
{
    public static void Build()
    {
        // DataInit first: its Awake loads the save before any other script reads it.
        Kit.Obj("DataInit").AddComponent<DataInit>();
        Config();
        Kit.Sound();
        GameObject ui = Kit.Obj("UI Root");
        GameObject loading = HomePage(ui);
        Dialogs(ui, loading);
        Panels.Store(ui);
        Panels.HudText(ui);
    }

    /// <summary>The data the inspector held, and the phone's answer receiver.</summary>
    static void Config()
    {
        GameObject config = Kit.Obj("Config");
        config.AddComponent<CarConfig>()._carPropertys = GameDataFiles.Cars();
        config.AddComponent<SceneConfig>()._scenePropertys = GameDataFiles.Stages();
        // ProductConfig keeps itself across scenes (DontDestroyOnLoad), so it has its own object.
        Kit.Obj("ProductConfig").AddComponent<ProductConfig>().productAttribute = GameDataFiles.Products();
        Kit.Obj("EventListener").AddComponent<EventListener>();
    }


    /// <summary>The home page and its panels; returns the loading screen.</summary>
    static GameObject HomePage(GameObject ui)
    {
        GameObject home = Kit.Obj("HomePage", ui);
        HomePageUI page = home.AddComponent<HomePageUI>();
        page.black = Kit.Sprite(home, "Black", "black").gameObject;
        page.black.SetActive(false);
        page.banner = Banner(home);
        page.splash = Splash(home);
        page.carport = Carport(home, page);
        page.gameModel = Mode(home, page);
        page.scene = Stage(home, page);
        page.multiPlayer = Multiplayer(home, page);
        page.freeGold = Kit.Obj("FreeGold", home, false);
        page.loading = Kit.Loading(home, 1);
        return page.loading;
    }

    /// <summary>The top bar: cash and gold.</summary>
    static GameObject Banner(GameObject home)
    {
        GameObject banner = Kit.Obj("Banner", home, false);
        CurrencyUI currency = banner.AddComponent<CurrencyUI>();
        currency.money = Kit.Label(banner, "Money");
        currency.gold = Kit.Label(banner, "Gold");
        return banner;
    }

    static GameObject Splash(GameObject home)
    {
        GameObject splash = Kit.Obj("Splash", home);
        SplashUI ui = splash.AddComponent<SplashUI>();
        foreach (string name in new[] { "Start", "Multiplayer", "QuickStart", "Setting", "MoreGame", "Share" })
        {
            Kit.Button(splash, name, ui.BtnClick);
        }
        ui.setting = Setting(splash);
        return splash;
    }

    /// <summary>Settings: gravity or touch control, music, sound.</summary>
    static GameObject Setting(GameObject splash)
    {
        GameObject setting = Kit.Obj("SettingPanel", splash, false);
        SettingUI ui = setting.AddComponent<SettingUI>();
        ui.gravity = Kit.Button(setting, "Gravity", ui.Control).AddComponent<UIToggle>();
        ui.touch = Kit.Button(setting, "Touch", ui.Control).AddComponent<UIToggle>();
        Kit.Button(setting, "Close", g => ui.Close());
        GameObject music = Kit.Button(setting, "Music", g => g.GetComponent<Music>().TurnOnAndOffMusic());
        music.AddComponent<Music>();
        GameObject sound = Kit.Button(setting, "Sound", g => g.GetComponent<Sound>().TurnOnAndOffSound());
        sound.AddComponent<Sound>();
        return setting;
    }
}

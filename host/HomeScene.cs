using UnityEngine;

/// <summary>Scene 0, the home menu, built from the game's classes.</summary>
public static class HomeScene
{
    public static void Build()
    {
        // DataInit first: its Awake loads the save before any other script reads it.
        Kit.Obj("DataInit").AddComponent<DataInit>();
        Config();
        Sound();
        GameObject ui = Kit.Obj("UI Root");
        HomePage(ui);
    }

    /// <summary>The data the inspector held, and the phone's answer receiver.</summary>
    static void Config()
    {
        GameObject config = Kit.Obj("Config");
        config.AddComponent<CarConfig>()._carPropertys = GameDataFiles.Cars();
        config.AddComponent<SceneConfig>()._scenePropertys = GameDataFiles.Stages();
        config.AddComponent<ProductConfig>().productAttribute = GameDataFiles.Products();
        Kit.Obj("EventListener").AddComponent<EventListener>();
    }

    static void Sound()
    {
        GameObject music = Kit.Obj("MusicManger");
        AudioSource bgmSource = music.AddComponent<AudioSource>();
        bgmSource.playOnAwake = false;
        music.AddComponent<MusicManger>().bgm = new[] { new AudioClip { name = "bgm1", length = 60 }, new AudioClip { name = "bgm2", length = 60 } };

        GameObject effect = Kit.Obj("EffectSoundManger");
        EffectSoundManger effects = effect.AddComponent<EffectSoundManger>();
        effects.effectSource = new AudioSource[3];
        for (int i = 0; i < effects.effectSource.Length; i++)
        {
            effects.effectSource[i] = effect.AddComponent<AudioSource>();
            effects.effectSource[i].playOnAwake = false;
        }
    }

    static void HomePage(GameObject ui)
    {
        GameObject home = Kit.Obj("HomePage", ui);
        HomePageUI page = home.AddComponent<HomePageUI>();
        page.splash = Splash(home);
        page.carport = Kit.Obj("Carport", home, false);
        page.scene = Kit.Obj("Scene", home, false);
        page.gameModel = Kit.Obj("GameModel", home, false);
        page.banner = Kit.Obj("Banner", home, false);
        page.multiPlayer = Kit.Obj("MultiPlayer", home, false);
        page.black = Kit.Sprite(home, "Black", "black").gameObject;
        page.black.SetActive(false);
        page.freeGold = Kit.Obj("FreeGold", home, false);
        page.loading = Loading(home);
    }

    static GameObject Splash(GameObject home)
    {
        GameObject splash = Kit.Obj("Splash", home);
        SplashUI ui = splash.AddComponent<SplashUI>();
        Kit.Button(splash, "Start", ui.BtnClick);
        Kit.Button(splash, "QuickStart", ui.BtnClick);
        return splash;
    }

    static GameObject Loading(GameObject home)
    {
        GameObject loading = Kit.Obj("Loading", home, false);
        LoadingUI ui = loading.AddComponent<LoadingUI>();
        ui.scene = 1;
        ui.cnBar = Kit.Add<UIProgressBar>(loading, "CnBar");
        ui.enBar = Kit.Add<UIProgressBar>(loading, "EnBar");
        ui.progressText = Kit.Label(loading, "Progress");
        ui.tipsDesc = Kit.Label(loading, "Tips");
        return loading;
    }
}

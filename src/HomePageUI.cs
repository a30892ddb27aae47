/*
 * Drives the home screen by swapping which panel is active in response to "homepage_skip" events,
 * and shows the free-gold button while a video ad is available. Awake subscribes the two handlers
 * and OnDestroy removes the same pair, so only destroying the object stops them, not disabling it.
 * Panel changes go through the Skip coroutine, which hides one panel and shows another behind a
 * one-second fade of the black overlay. Start picks the first panel and schedules the background
 * music.
 */
using UnityEngine;
using System.Collections;

public class HomePageUI : MonoBehaviour
{
    public GameObject splash;
    public GameObject carport;
    public GameObject scene;
    public GameObject gameModel;
    public GameObject banner;
    public GameObject multiPlayer;
    public GameObject black;
    public GameObject loading;
    public GameObject freeGold;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("homepage_skip", BtnClick);
        GameEventHelper.dispatcher.addEventListener("video_change", VideoStatusChange);
    }

    // Use this for initialization
    void Start()
    {
        AdMobInterface.RemoveBanner();

        // Catches an ad that was already available before this screen could hear "video_change",
        // by handing the handler the same "Show" event it would have received.
        if (VideoADInterface.GetVideoADStatus())
        {
            VideoStatusChange(new GameEvent("video_change", "Show"));
        }

        if (GlobalVariable.isCrash)
        {
            GlobalVariable.isCrash = false;
        }

        // A returnValue of 1 skips the splash and opens straight on the carport with the banner;
        // any other value leaves the panels as they are set in the scene.
        if (GlobalVariable.returnValue == 1)
        {
            banner.SetActive(true);

            splash.SetActive(false);
            carport.SetActive(true);
        }

        // Music starts 4 seconds after the screen loads, and PlayBgm checks the newbie flag only
        // at that moment.
        Invoke("PlayBgm", 4);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // BackEvent.Back returns false when no registered screen took the press, and only then
            // is the exit dialog requested.
            if (!BackEvent.Back())
            {
                //Show quit alert dialog
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "exit"), this);
            }
        }
    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("homepage_skip", BtnClick);
        GameEventHelper.dispatcher.removeEventListener("video_change", VideoStatusChange);
    }

    private void BtnClick(GameEvent gameEvent)
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);
        // The event parameter names the target; a name matching no case still plays the click
        // sound but does nothing else.
        switch (gameEvent.eventParams.ToString())
        {
            case "Play":
                loading.SetActive(true);
                // Music is stopped as the loading panel appears.
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("bgm_status", "Stop"), this);
                break;

            case "Store":
                // The store opens while the carport, mode and stage panels are told to hide.
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_store", null), this);
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_hide", null), this);
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("mode_hide", null), this);
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("stage_hide", null), this);
                break;

            case "Carport":
                StartCoroutine(Skip(splash, carport));
                // The half-second delay matches the point in Skip where the screen is fully black
                // and the carport has just been shown.
                Invoke("BannerActive", .5f);
                break;

            case "MultiPlayer":
                StartCoroutine(Skip(carport, multiPlayer));
                break;

            case "SelectMode":
                StartCoroutine(Skip(carport, gameModel));
                break;

            case "SelectScene":
                StartCoroutine(Skip(gameModel, scene));
                break;

            case "PoliceCarport":
                // Index 7 is selected and its model reloaded before the buy and upgrade events go
                // out, so their listeners see the new car.
                GlobalVariable.carIndex = 7;
                GlobalVariable.currentCarModel = GameDataManger.GetCurrentCarModel(GlobalVariable.carIndex);

                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_buy_copcar", null), this);
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_upgrade", null), this);
                StartCoroutine(Skip(gameModel, carport));
                break;

            case "Back":
                // The result is ignored here, so a back that no screen handles opens no exit
                // dialog on this path.
                BackEvent.Back();
                break;
        }
    }

    //Play bgm after several seconds
    private void PlayBgm()
    {
        //Do not play bgm in the newbie guide
        if (!GlobalVariable.isNewbie)
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("bgm_status", "Play"), this);
        }
    }

    private void BannerActive()
    {
        banner.SetActive(true);
    }

    private IEnumerator Skip(GameObject scene1, GameObject scene2)
    {
        // Fades the overlay in over 0.5 s, swaps the panels while the screen is covered, then
        // fades out over another 0.5 s and hides the overlay. The coroutine runs on this
        // component, so deactivating it mid-fade halts the sequence.
        black.SetActive(true);
        TweenAlpha.Begin(black, .5f, 1);
        yield return new WaitForSeconds(.5f);
        scene1.SetActive(false);
        scene2.SetActive(true);
        TweenAlpha.Begin(black, .5f, 0);
        yield return new WaitForSeconds(.5f);
        black.SetActive(false);
    }

    public void Recommand()
    {
        Application.OpenURL(GlobalVariable.recommandUrl);
    }

    private void VideoStatusChange(GameEvent gameEvent)
    {
        print("value===>>>>" + gameEvent.eventParams);

        if (gameEvent.eventParams.ToString() == "Show")
        {
            // Either counter under 20 is enough: with vungleTimes at 20 and colonyTimes at 5 the
            // button still shows. Any parameter other than "Show" hides it.
            if (GlobalVariable.vungleTimes < 20 || GlobalVariable.colonyTimes < 20)
            {
                freeGold.SetActive(true);
            }
        }
        else
        {
            freeGold.SetActive(false);
        }
    }
}

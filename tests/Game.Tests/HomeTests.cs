/*
 * Plays through the home screens end to end. Most tests start the host as a separate process
 * through HostSession and feed it a script of clicks, waits, key presses, swipes, typing and
 * shows. They then check the printed object paths, images and texts, and the keys written to the
 * save file. Later gives a save with the first run and tutorial already done, while a bare
 * HostSession starts as a first run; each Play on the same session is a new start that reads what
 * the previous one saved. The last three tests run the scenes inside the test process with InHome
 * and InProcess to read positions and component state the printed output cannot show, and each
 * ends with Engine.Reset.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static HostSession;

/// <summary>The home jobs, played through the host as a player would.</summary>
public class HomeTests
{
    /// <summary>
    /// Builds one save entry as type, key and value joined by " _|_ ", the form Saved splits apart
    /// again; hpBox and n2o stay at 1, so only cash and gold vary between tests.
    /// </summary>
    static string Player(int money, int gold)
    {
        return "PlayerModel _|_ Player _|_ {\"money\":" + money + ",\"gold\":" + gold + ",\"hpBox\":1,\"n2o\":1}";
    }

    [Fact]
    public void StartOnAFirstRunAndQuickStartLaterLoadTheRace()
    {
        HostSession session = new HostSession();
        // The second click on Splash/Start comes after the loading wait, so the host's "no active
        // object" report for it shows the splash is no longer active.
        string first = session.Play("click Splash/Start", "wait 1", "show", "wait 6", "click Splash/Start");
        Assert.Contains("Loading/Progress = \"", first);
        Assert.Contains("no active object at Splash/Start", first);
        Assert.Equal("False", session.Saved("IsFirst"));
        // This Play is a new process on the same folder, so QuickStart runs against the save the
        // first run wrote with IsFirst set to False.
        string later = session.Play("click Splash/QuickStart", "wait 1", "show", "wait 6", "click Splash/Start");
        Assert.Contains("Loading/Progress = \"", later);
        Assert.Contains("no active object at Splash/Start", later);
    }

    [Fact]
    public void MenuButtonsOpenTheGarageTheSettingsTheMoreGamesLinkAndTheShareDialog()
    {
        HostSession session = Later();
        // Escape leaves the garage so the splash buttons can be clicked; the text typed into
        // Share/Content reaches the phone's Share call as its first argument.
        string output = session.Play("click Splash/Start", "wait 1.5", "show", "key Escape", "wait 1.5",
            "click Splash/Setting", "show", "click SettingPanel/Close", "click Splash/MoreGame",
            "click Splash/Share", "wait 0.5", "type Share/Content Beat me", "click Share/ShareFb", "wait 0.5", "show");
        Assert.Contains("Carport/Left/Play []", output);
        Assert.Contains("SettingPanel/Music [pause_xk_2]", output);
        Assert.Contains("[OpenURL] http://www.gamestudio.example/moregames/", output);
        Assert.Contains("[Phone] Share(Beat me, )", output);
        Assert.Contains("\"gold\":20", session.Saved("Player"));
        // Only the output after the last phone Share call is searched, so the final show must no
        // longer list the share dialog.
        Assert.DoesNotContain("Dialogs/Share [", output.Substring(output.LastIndexOf("[Phone] Share")));
    }

    [Fact]
    public void EscapeOpensTheExitDialogWhichClosesTriesAndExits()
    {
        string output = Later().Play("key Escape", "wait 0.5", "show", "click Exit/Try", "click Exit/Close", "wait 0.5",
            "click Exit/Close", "key Escape", "wait 0.5", "click Exit/Exit", "wait 1");
        Assert.Contains("Dialogs/Exit [dialog_bg]", output);
        Assert.Contains("[OpenURL] market://", output);
        Assert.Contains("no active object at Exit/Close", output);
        // Run adds a quit command and appends standard error after standard output, so ending on
        // "[Quit]" means the Exit button quit the game and nothing at all was printed after it.
        Assert.EndsWith("[Quit]\n", output);
    }

    [Fact]
    public void GarageSelectsACarByTileArrowAndSwipe()
    {
        string output = Later().Play("click Splash/Start", "wait 1.5", "click Item1/Car2", "show", "swipe -100", "show",
            "wait 0.5", "click PreviewCar/Right", "wait 0.5", "show", "swipe 100", "wait 0.5", "show");
        // Splitting at each "Banner/Money" leaves everything before the first one in shows[0];
        // taking each show to print it once, shows[1] onward hold the shows in the order they ran.
        string[] shows = output.Split("Banner/Money");
        // Example: the Car2 tile shows a 5000 price, the left swipe moves to a car priced 10000,
        // and the right swipe read in shows[4] returns to the 5000 one.
        Assert.Contains("Unlock/MoneyBg/Label = \"x5000\"", shows[1]);
        Assert.Contains("Unlock/MoneyBg/Label = \"x10000\"", shows[2]);
        Assert.Contains("PreviewCar/Left []", shows[3]);
        Assert.DoesNotContain("PreviewCar/Right []", shows[3]);
        Assert.Contains("Unlock/MoneyBg/Label = \"x5000\"", shows[4]);
    }

    [Fact]
    public void UnlockingACarSpendsCashOrGoldOrShowsTheLackDialogAndThePoliceCarOpensPoliceMode()
    {
        // Worked numbers: unlocking Car1 takes cash from 3000 to 1000, Car2 then finds 1000 too
        // little and opens the lack dialog, and the police car Car7 leaves gold at 0 from 250.
        HostSession session = Later(Player(3000, 250));
        string output = session.Play("click Splash/Start", "wait 1.5", "click Item1/Car1", "click Carport/Left/Unlock",
            "wait 0.5", "show", "click Item1/Car2", "click Carport/Left/Unlock", "wait 0.5", "show",
            "click LackDialog/Close", "wait 0.5", "click PreviewCar/Right", "click Item2/Car7", "click Carport/Left/Unlock", "wait 0.5", "show");
        string[] shows = output.Split("Banner/Money");
        Assert.Contains("= \"1000\"", shows[1]);
        Assert.Contains("Carport/Left/Play []", shows[1]);
        Assert.Contains("LackDialog/Title = \"Not enough cash\"", shows[2]);
        Assert.Contains("Banner/Gold = \"0\"", output);
        Assert.Contains("{\"money\":1000,\"gold\":0", session.Saved("Player"));
        Assert.StartsWith("{\"status\":1", session.Saved("CarStatus1"));
        Assert.StartsWith("{\"status\":1", session.Saved("CarStatus7"));
        Assert.Equal("{\"status\":1,\"highScore\":0}", session.Saved("Police"));
    }

    [Fact]
    public void TheN2oInstallAndTheFiveUpgradesSpendTheirPriceUntilTheMoneyRunsShort()
    {
        // Starts with 1000 cash, 3 gold and car 0 owned with nothing installed or upgraded.
        HostSession session = Later(Player(1000, 3),
            "CarModel _|_ CarStatus0 _|_ {\"status\":1,\"n2oStatus\":0,\"engineLevel\":0,\"n2oLevel\":0,\"tyreLevel\":0,\"hpLevel\":0,\"oilLevel\":0}");
        string output = session.Play("click Splash/Start", "wait 1.5", "click N2o/Detail/Install", "click N2o/Detail/UpGrade",
            "click Engin/Title", "wait 1", "click Engin/Detail/UpGrade", "click Hp/Title", "wait 1", "click Hp/Detail/UpGrade",
            "click Tyres/Title", "wait 1", "click Tyres/Detail/UpGrade", "click Tank/Title", "wait 1", "click Tank/Detail/UpGrade",
            "wait 0.5", "show");
        Assert.Contains("Banner/Money = \"0\"", output);
        Assert.Contains("Banner/Gold = \"0\"", output);
        Assert.Contains("Engin/Levels/Level0/Value [level_on]", output);
        Assert.Contains("LackDialog/Title = \"Not enough cash\"", output);
        // Each Title click opens that part's detail before its UpGrade is clicked; the saved
        // levels show the install and the n2o, engine, hp and tyre upgrades went through, while
        // the tank upgrade left oilLevel at 0 and raised the lack dialog once cash was 0.
        Assert.Equal("{\"status\":1,\"n2oStatus\":1,\"engineLevel\":1,\"n2oLevel\":1,\"tyreLevel\":1,\"hpLevel\":1,\"oilLevel\":0}", session.Saved("CarStatus0"));
        Assert.Contains("{\"money\":0,\"gold\":0", session.Saved("Player"));
    }

    [Fact]
    public void TheStoreTradesGoldForCashPagesAnswersGoldPacksUnpaidAndCloses()
    {
        HostSession session = Later(Player(0, 50));
        // With no cash, the Car1 unlock opens the lack dialog, whose Get button leads into the
        // store.
        string output = session.Play("click Splash/Start", "wait 1.5", "click Item1/Car1", "click Carport/Left/Unlock", "wait 0.5",
            "click LackDialog/Get", "wait 0.5", "show", "click Cash/MoneyItem1/Cash2", "wait 1.5", "click Cash/Down", "click Gold/Down",
            "click Gold/Up", "wait 0.5", "click GoldItem1/Gold1", "wait 0.5", "show", "click StorePanel/Close", "wait 0.5", "click Store/StoreBg");
        string[] shows = output.Split("Banner/Money");
        Assert.Contains("Store/StoreBg [black]", shows[1]);
        // Cash2 turns 30 of the 50 gold into 3300 cash, so the banner reads 3300 and 20.
        Assert.Contains("= \"3300\"", shows[2]);
        Assert.Contains("Banner/Gold = \"20\"", shows[2]);
        Assert.Contains("Cash/Up []", shows[2]);
        Assert.Contains("Gold/Down []", shows[2]);
        // The gold pack goes to the phone's payment call, which answers unpaid, so gold stays at
        // 20 and the failure is printed.
        Assert.Contains("[Phone] doPay(60 Gold, gold_pack_1, 0.99)", output);
        Assert.Contains("Purchase Failed: unpaid|gold_pack_1", output);
        // Once the store panel has closed, its background is no longer active to click.
        Assert.Contains("no active object at Store/StoreBg", output);
        Assert.Contains("{\"money\":3300,\"gold\":20", session.Saved("Player"));
    }

    [Fact]
    public void TheStoresFlyingCoinsAreGoneAfterAPurchase()
    {
        string output = Later(Player(0, 50)).Play("click Splash/Start", "wait 1.5", "click Item1/Car1", "click Carport/Left/Unlock",
            "wait 0.5", "click LackDialog/Get", "wait 0.5", "click Cash/MoneyItem1/Cash1", "wait 0.5", "show", "wait 5", "show");
        string[] shows = output.Split("Banner/Money");
        // Coins cloned under MoneyChangeTips by the purchase are printed in the first show and
        // must be gone from the show five seconds later.
        Assert.Contains("MoneyChangeTips/Coin(Clone)", shows[1]);
        Assert.DoesNotContain("Coin(Clone)", shows[2]);
    }

    [Fact]
    public void LockedPoliceModeLeadsToThePoliceCarAndCasualToTheDensityDialog()
    {
        HostSession session = Later();
        // Police mode is locked without the police car, so Police/Get leads to its unlock price of
        // 250; after switching back to car 0, Casual opens the density dialog and High goes on to
        // the stage screen.
        string output = session.Play("click Splash/Start", "wait 1.5", "click Carport/Left/Play", "wait 1.5",
            "click ModeSelect/Right", "wait 0.5", "click Item2/Police", "wait 0.5", "click Police/Get", "wait 1.5", "show",
            "click Item1/Car0", "click Carport/Left/Play", "wait 1.5", "click Item2/Casual", "wait 0.5", "show", "click Density/High", "wait 1.5", "show");
        string[] shows = output.Split("Banner/Money");
        Assert.Contains("Unlock/MoneyBg/Label = \"x250\"", shows[1]);
        Assert.Contains("Dialogs/Density [dialog_bg]", shows[2]);
        Assert.Contains("Scene/Stage/Play []", shows[3]);
        Assert.Equal("4", session.Saved("CurrentMode"));
        // The next start keeps mode 4, so QuickStart reaches the density dialog and Low goes on to
        // loading.
        string quick = session.Play("click Splash/QuickStart", "wait 0.5", "click Density/Low", "wait 1", "show");
        Assert.Contains("Loading/Progress", quick);
    }

    [Fact]
    public void AStageIsUnlockedAndPlayedThroughTheLoadingScreen()
    {
        // Worked numbers: 3500 cash less the 3000 stage unlock leaves the 500 the banner must
        // show.
        HostSession session = Later(Player(3500, 0));
        string output = session.Play("click Splash/Start", "wait 1.5", "click Carport/Left/Play", "wait 1.5",
            "click Item1/Normal", "wait 1.5", "click Stage/Right", "wait 0.6", "click Stage/Unlock", "wait 0.5", "show",
            "click Stage/Play", "wait 1", "show", "wait 6", "click Stage/Play");
        Assert.Contains("Banner/Money = \"500\"", output);
        // Only output after the 500 banner is searched, so the stage's lock must be gone from
        // every later show.
        Assert.DoesNotContain("Stage1/Lock", output.Substring(output.IndexOf("Banner/Money = \"500\"")));
        Assert.Contains("Loading/Progress", output);
        Assert.Contains("no active object at Stage/Play", output);
        // SceneStatus1 marks stage 1 unlocked, and CurrentScene is the stage that was played.
        Assert.Equal("True", session.Saved("SceneStatus1"));
        Assert.Equal("1", session.Saved("CurrentScene"));
    }

    [Fact]
    public void SettingsAreSavedAndRestoredOnTheNextStart()
    {
        HostSession session = Later();
        // The first run toggles touch control, music and sound; the second Play is a new start, so
        // the pause_xk_1 images can only come from the restored save.
        session.Play("click Splash/Setting", "click SettingPanel/Touch", "click SettingPanel/Music", "click SettingPanel/Sound");
        Assert.Equal("True", session.Saved("ControlStatus"));
        string output = session.Play("click Splash/Setting", "wait 0.1", "show");
        Assert.Contains("SettingPanel/Music [pause_xk_1]", output);
        Assert.Contains("SettingPanel/Sound [pause_xk_1]", output);
    }

    [Fact]
    public void OnAFirstRunTheLobbyFillsWithComputerPlayersTakesANewNameAndCountsDownToTheRace()
    {
        HostSession session = new HostSession();
        // A bare session is a first run; the ten-second wait in the lobby comes before the name
        // change, and after the countdown the Ready button is no longer active.
        string output = session.Play("click Splash/Multiplayer", "wait 1.5", "click Carport/Left/Play", "wait 0.5", "show",
            "wait 10", "click Me/ChangeName", "wait 0.5", "type ChangeName/Input Speedy", "click ChangeName/OK", "wait 1",
            "click MultiPlayer/Ready", "wait 4", "show", "wait 12", "click MultiPlayer/Ready");
        Assert.Contains("Wait/Title = \"Creating room...\"", output);
        Assert.Contains("Player1/ScoreText = \"Credit\"", output);
        Assert.Contains("Me/Name = \"Speedy\"", output);
        Assert.Contains("MultiPlayer/CDTime/Time", output);
        Assert.Contains("no active object at MultiPlayer/Ready", output);
        Assert.Equal("Speedy", session.Saved("Username"));
    }

    [Fact]
    public void APlayerWhoIsNotReadyWhenTheCountdownEndsIsKicked()
    {
        // Waiting 32 seconds without clicking Ready lets the countdown run out, so the kick dialog
        // shows over the garage.
        string output = Later().Play("click Splash/Multiplayer", "wait 1.5", "click Carport/Left/Play", "wait 32", "show");
        Assert.Contains("Dialogs/Kick [dialog_bg]", output);
        Assert.Contains("Carport/Left/Play []", output);
    }

    [Fact]
    public void SigningInShowsTheFriendAndWorldListsAndThePlayersOwnRank()
    {
        HostSession session = Later();
        // Phone.json goes into the session folder, the host's working directory and
        // GAME_DATA_PATH, before the host starts; its NormalMode score of 1234 must appear in both
        // lists and in MyRank.
        File.WriteAllText(Path.Combine(session.Folder, "Phone.json"), "{\"signedIn\":false,\"scores\":{\"NormalMode\":1234}}");
        string output = session.Play("click Splash/Start", "wait 1.5", "click Carport/Left/Play", "wait 1.5", "click Rank/Login",
            "wait 0.5", "click RankList/WorldBtn", "wait 0.5", "show", "click RankList/FriendBtn", "wait 0.5", "show");
        Assert.Contains("[Phone] LoginFacebook()", output);
        Assert.Contains("Friend/Row0/Score = \"1234\"", output);
        Assert.Contains("Friend/Row0/My [rank_me]", output);
        Assert.Contains("World/Row0/Name = \"You\"", output);
        Assert.Contains("MyRank/Rank = \"1\"", output);
        Assert.Contains("MyRank/Score = \"1234\"", output);
    }

    [Fact]
    public void BackFromTheStageModeGarageAndLobbyScreensFadesTheOverlayAway()
    {
        // Each Escape and 1.5 s wait backs up one screen, from stage to mode select, garage and
        // splash, then out of the lobby; no printed output may list the HomePage/Black overlay.
        string output = Later().Play("click Splash/Start", "wait 1.5", "click Carport/Left/Play", "wait 1.5", "click Item1/Normal",
            "wait 1.5", "key Escape", "wait 1.5", "show", "key Escape", "wait 1.5", "show", "key Escape", "wait 1.5", "show",
            "click Splash/Multiplayer", "wait 1.5", "click Carport/Left/Play", "wait 11", "key Escape", "wait 1.5", "show");
        Assert.Contains("GameModel/ModeSelect/Item1/Normal [", output);
        Assert.Contains("Splash/Start []", output);
        Assert.Contains("Carport/Left/Play []", output);
        Assert.DoesNotContain("HomePage/Black [", output);
    }

    [Fact]
    public void ADialogShownAgainRightAfterItClosesStaysOpen()
    {
        // The unlock is clicked again only 0.1 s after the close, and half a second later both the
        // black backdrop and the dialog must still be shown.
        string output = Later().Play("click Splash/Start", "wait 1.5", "click Item1/Car1", "click Carport/Left/Unlock", "wait 0.5",
            "click LackDialog/Close", "wait 0.1", "click Carport/Left/Unlock", "wait 0.5", "show");
        Assert.Contains("Dialogs/BlackBg [black]", output);
        Assert.Contains("Dialogs/LackDialog [dialog_bg]", output);
    }

    static Vector3 At(string path)
    {
        // Reads an object of this process, so it only works after InHome has built the scenes.
        return Commands.Find(path).transform.localPosition;
    }

    [Fact]
    public void PagesTurnedBackDuringTheirSlideEndOnTheirPage()
    {
        // Each page is turned and turned back 0.1 s later, mid slide; after 0.5 s the first page
        // must sit at 0 and the next one a page away (920, -390 or 1024).
        InHome("click Splash/Start", "wait 1.5", "click PreviewCar/Right", "wait 0.1", "click PreviewCar/Left", "wait 0.5");
        Assert.Equal(new[] { 0f, 920f }, new[] { At("PreviewCar/Item1").x, At("PreviewCar/Item2").x });
        InProcess("click Item1/Car1", "click Carport/Left/Unlock", "wait 0.5", "click LackDialog/Get", "wait 0.5",
            "click Cash/Down", "wait 0.1", "click Cash/Up", "wait 0.5");
        Assert.Equal(new[] { 0f, -390f }, new[] { At("Cash/MoneyItem1").y, At("Cash/MoneyItem2").y });
        InProcess("click StorePanel/Close", "wait 0.5", "click Item1/Car0", "click Carport/Left/Play", "wait 1.5",
            "click ModeSelect/Right", "wait 0.1", "click ModeSelect/Left", "wait 0.5");
        Assert.Equal(new[] { 0f, 1024f }, new[] { At("ModeSelect/Item1").x, At("ModeSelect/Item2").x });
        // Engine state is static in the test process, so it is reset before the next in-process
        // test.
        Engine.Reset();
    }

    [Fact]
    public void TheWorldsTopPlayerHasRankOne()
    {
        InHome("click Splash/Start", "wait 1.5", "click Carport/Left/Play", "wait 1.5", "click Rank/Login", "wait 0.5");
        // The fields are set by hand so the "loading_me_data" handler runs on a known player; with
        // oilModeTabFriend false a stored rank of "0" must be shown as "1", and the flag is set
        // back to true afterwards.
        GlobalVariable.isLogin = false;
        GlobalVariable.meModel = new RankModel { rank = "0", user = "You", score = 1234, icon = "null" };
        GlobalVariable.oilModeTabFriend = false;
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("loading_me_data"), null);
        GlobalVariable.oilModeTabFriend = true;
        Assert.Equal("1", Commands.Find("MyRank/Rank").GetComponent<UILabel>().text);
        Engine.Reset();
    }

    [Fact]
    public void ALobbySlotThatIsKickedOrReopenedIsNotReadyUntilItsNewPlayerIs()
    {
        InHome("click Splash/Multiplayer", "wait 1.5", "click Carport/Left/Play");
        // Every lobby slot component in the scene, collected once and watched while the engine
        // runs.
        MulitplayerItemUI[] slots = Engine.AllObjects.Select(o => o.GetComponent<MulitplayerItemUI>()).Where(s => s != null).ToArray();
        MulitplayerItemUI kicked = null;
        // Up to 400 steps of 0.05 s, 20 seconds of game time, until a slot holds a user that is
        // not ready.
        for (int i = 0; i < 400 && kicked == null; i++)
        {
            Engine.Run(0.05f);
            kicked = slots.FirstOrDefault(s => s.user.text != "" && !s.GetReadyStatus());
        }
        int readies = 0;
        // Counts only ready events whose target is the slot about to be kicked.
        GameEventListener.EventListenerDelegate count = e => readies += e.target == kicked ? 1 : 0;
        GameEventHelper.dispatcher.addEventListener("multiplayer_ready", count);
        kicked.KickPlayer();
        Engine.Run(9);
        GameEventHelper.dispatcher.removeEventListener("multiplayer_ready", count);
        // Over the 9 seconds after the kick, that slot may report ready at most once, for its new
        // player.
        Assert.InRange(readies, 0, 1);
        Assert.Contains(slots, s => s.GetReadyStatus());
        // A slot that is ready is kicked and must be not ready straight away.
        kicked = slots.First(s => s.GetReadyStatus());
        kicked.KickPlayer();
        Assert.False(kicked.GetReadyStatus());

        // Leaving and re-entering the lobby reopens the slots; up to 20 s is allowed for the first
        // slot to be active again, and none may start out ready.
        InProcess("key Escape", "wait 1.5", "click Carport/Left/Play");
        for (int i = 0; i < 400 && !slots[0].gameObject.activeInHierarchy; i++)
        {
            Engine.Run(0.05f);
        }
        Assert.All(slots, s => Assert.False(s.GetReadyStatus()));
        Engine.Reset();
    }
}

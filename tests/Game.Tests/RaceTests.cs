/*
 * Plays Normal races through a HostSession, switching to DoubleLine or another mode where a HUD
 * counter is needed, and checks the printed output and the save file. Later writes a save with a
 * chosen player record plus extra entries, Race prepends QuickStart and the 12-second countdown,
 * and Watch adds a show every half second so that short-lived HUD texts are caught. Facts read HUD
 * values in show order with Values and Number.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static HostSession;

/// <summary>
/// The race jobs in a Normal race, played through the host: a later run's save (not the first run,
/// tutorial done) and QuickStart from the splash, as a player gets there.
/// </summary>
public class RaceTests
{
    /// <summary>
    /// Path prefix of the Normal HUD in the show output.
    /// </summary>
    const string Hud = "GamePlay/Normal/";
    // Steering shows as wrong-way time, which only DoubleLine's HUD counts.
    const string TwoWay = "GamePlay/DoubleLine/", DoubleLine = "Int32 _|_ CurrentMode _|_ 1";

    /// <summary>A later run's save: the given player ({money, gold, hpBox, n2o}) and extra entries.</summary>
    static HostSession Later(int money = 0, int gold = 0, int hpBox = 1, int n2o = 1, params string[] extra)
    {
        // Builds the Player entry as JSON: Later(gold: 15, n2o: 1) gives
        // {"money":0,"gold":15,"hpBox":1,"n2o":1}.
        string player = "PlayerModel _|_ Player _|_ {\"money\":" + money + ",\"gold\":" + gold + ",\"hpBox\":" + hpBox + ",\"n2o\":" + n2o + "}";
        // The player entry goes first, then the extra entries in the order given.
        return HostSession.Later(extra.Prepend(player).ToArray());
    }

    /// <summary>QuickStart into the race; the commands start once the countdown is over.</summary>
    static string Race(HostSession session, params string[] commands)
    {
        return session.Play(new[] { "click Splash/QuickStart", "wait 12" }.Concat(commands).ToArray());
    }

    /// <summary>The commands, then a show every half second for that long (floating texts last a second).</summary>
    static string[] Watch(float seconds, params string[] commands)
    {
        // Watch(1.5f, "x") gives x followed by three "wait 0.5", "show" pairs; the cast truncates,
        // so 1.2 seconds gives only two.
        return commands.Concat(Enumerable.Range(0, (int)(seconds * 2)).SelectMany(i => new[] { "wait 0.5", "show" })).ToArray();
    }

    [Fact]
    public void CountdownEndsThenTheCarSpeedsUpBrakesAndSteersByAxes()
    {
        string output = Race(Later(extra: DoubleLine), "show",
            "axis Vertical 1", "wait 3", "show",
            "axis Vertical 0", "press Brake", "wait 3", "show", "release Brake",
            "axis Horizontal -1", "wait 1", "axis Horizontal 0", "wait 1", "show");
        Assert.Contains("UI Root/StartGame = \"Go\"", output);
        Assert.Contains(TwoWay + "TopLeft/Hp/Label = \"300/300\"", output);
        List<float> speed = Values(output, TwoWay + "TopRight/Speed").Select(Number).ToList();
        // Speed reads 48 before the throttle and again after 3 seconds of brake; 3 seconds at full
        // throttle must pass 80.
        Assert.Equal(48, speed[0]);
        Assert.True(speed[1] > 80, "throttle: " + speed[1]);
        Assert.Equal(48, speed[2]);
        List<string> wrongWay = Values(output, TwoWay + "TopRight/Retrograde");
        // No wrong-way time before the steer; one second of steering left must add more than 0.5.
        Assert.Equal("0.0", wrongWay[2]);
        Assert.True(Number(wrongWay[3]) > 0.5f, "left of the middle: " + wrongWay[3]);
    }

    [Fact]
    public void TiltSteersAndAfterSwitchingToTouchTheButtonsDrive()
    {
        // Tilts left for a second, then right for three; the two later readings, 2 seconds apart,
        // must be equal once the car is back out of the oncoming lanes.
        string tilt = Race(Later(extra: DoubleLine), "tilt -1", "wait 1", "tilt 0", "wait 1", "show", "tilt 1", "wait 3", "tilt 0", "wait 1", "show", "wait 2", "show");
        List<string> wrongWay = Values(tilt, TwoWay + "TopRight/Retrograde");
        Assert.True(Number(wrongWay[0]) > 0.5f, "tilted left: " + wrongWay[0]);
        Assert.Equal(wrongWay[1], wrongWay[2]);
        Assert.Contains(TwoWay + "BottomLeft/Control/Gravity", tilt);
        Assert.DoesNotContain("Control/Touch/Left", tilt);

        HostSession session = Later(extra: DoubleLine);
        // The control setting is changed from the splash in the same session, before the race, so
        // it carries into the race.
        session.Run("click Splash/Setting", "click SettingPanel/Touch");
        string touch = Race(session, "show", "press SpeedUp", "wait 3", "show", "release SpeedUp", "press Brake", "wait 3", "release Brake",
            "press Left", "wait 1", "release Left", "wait 1", "show");
        Assert.Contains(TwoWay + "BottomLeft/Control/Touch/Left", touch);
        Assert.DoesNotContain("Control/Gravity", touch);
        List<float> speed = Values(touch, TwoWay + "TopRight/Speed").Select(Number).ToList();
        // Take(1) checks only the first reading, taken before SpeedUp is pressed.
        Assert.Equal(new[] { 48f }, speed.Take(1));
        Assert.True(speed[1] > 80, "speed up: " + speed[1]);
        Assert.Equal(48, speed[2]);
        Assert.True(Number(Values(touch, TwoWay + "TopRight/Retrograde")[2]) > 0.5f);
    }

    [Fact]
    public void TheNitroGaugeFillsAtHighSpeedAndFires()
    {
        // A short left steer, then 40 seconds at full throttle to fill the gauge before N2oStart
        // is clicked.
        string output = Race(Later(), "axis Vertical 1", "axis Horizontal -1", "wait 1.5", "axis Horizontal 0", "wait 40", "show",
            "click N2oStart", "wait 3", "show", "wait 5", "show");
        // The bar reads 1.00 at first; with the nitro fired, speed must pass 130, fall back to 120
        // or less five seconds later, and leave the bar under half.
        Assert.Equal(new[] { "1.00" }, Values(output, "N2o/N2oBar").Take(1));
        Assert.Contains("N2o/N2oBar/Full [n2oFull]", output);
        List<float> speed = Values(output, Hud + "TopRight/Speed").Select(Number).ToList();
        Assert.True(speed[1] > 130, "nitro: " + speed[1]);
        Assert.True(speed[2] <= 120, "after: " + speed[2]);
        Assert.True(Number(Values(output, "N2o/N2oBar")[2]) < 0.5f);
    }

    [Fact]
    public void TheSuperNitroIsUsedThenTheShopSellsOneForGoldAndRefusesWhenShort()
    {
        // With 15 gold and one super nitro: the first is used, the second click opens the shop,
        // one buy leaves 5 gold (a price of 10 here), and the second buy is refused.
        HostSession session = Later(gold: 15, n2o: 1);
        string output = Race(session, "click Items/SuperN2o", "wait 3", "show", "wait 16",
            "click Items/SuperN2o", "wait 1", "show", "click GetItem/N2o", "click GetItem/N2o", "wait 1", "show",
            "click LackDialog/Close", "click GetItem/Close", "wait 1", "click Items/SuperN2o", "wait 1", "show");
        List<string> count = Values(output, "Items/SuperN2o/Num");
        // The count reads 0 after use, 0 with the shop open, 1 after the buy, and 0 after using it
        // again.
        Assert.Equal(new[] { "0", "0", "1", "0" }, count);
        Assert.Contains("Items/SuperN2o/Get [get]", output);
        Assert.True(Number(Values(output, Hud + "TopRight/Speed")[0]) > 130);
        Assert.Contains("GamePlay/GetItem/N2o", output);
        Assert.Contains("LackDialog/Title = \"Not enough gold\"", output);
        Assert.Contains("\"gold\":5,\"hpBox\":1,\"n2o\":0", File.ReadAllText(session.SaveFile));
    }

    [Fact]
    public void CrashesCostHpAndTheHpBoxHealsOnlyAfterDamage()
    {
        HostSession session = Later();
        // An hp box at full hp is refused and kept; after 15 seconds of crashes the second box
        // heals back to 300/300.
        string output = Race(session, "click Items/HpBox", "wait 0.5", "show", "axis Vertical 1", "wait 15", "show",
            "click Items/HpBox", "wait 0.5", "show");
        Assert.Contains("HudText/Message ~ \"HP is full\"", output);
        Assert.Equal(new[] { "1", "1", "0" }, Values(output, "Items/HpBox/Num"));
        List<string> hp = Values(output, Hud + "TopLeft/Hp/Label");
        Assert.Equal("300/300", hp[0]);
        Assert.NotEqual("300/300", hp[1]);
        Assert.Equal("300/300", hp[2]);
        Assert.Contains("HudText/Hp ~ \"HP + 300\"", output);
        Assert.Contains("\"hpBox\":0", File.ReadAllText(session.SaveFile));
    }

    [Fact]
    public void FuelDrainsPickupsRefillItAndCountGoldAndRoadblocksAreAnnounced()
    {
        HostSession session = Later();
        // A half-second steer right, then 40 seconds of throttle with 80 shows.
        string output = Race(session, Watch(40, "axis Vertical 1", "axis Horizontal 1", "wait 0.5", "axis Horizontal 0"));
        List<float> fuel = Values(output, Hud + "TopLeft/Oil/Label").Select(Number).ToList();
        // fuel[10] is taken 5.5 seconds in and must be lower than the first reading.
        Assert.True(fuel[10] < fuel[0]);
        Assert.Contains("HudText/Oil ~ \"Fuel + 27\"", output);
        // At least one rise between consecutive readings must be over 20, from a refill.
        Assert.Contains(fuel.Zip(fuel.Skip(1), (a, b) => b - a), rise => rise > 20);
        Assert.Matches("HudText/Hp ~ \"Gold \\+ [12]\"", output);
        Assert.Matches("\"gold\":[12],", File.ReadAllText(session.SaveFile));
        Assert.Contains(Hud + "MessageTips/Message = \"Roadblock ahead!\"", output);
    }

    [Fact]
    public void EscapePausesAndResumeOrCloseGoOn()
    {
        string output = Race(Later(), "key Escape", "wait 1", "show", "wait 2", "show", "click Pause/Resume", "wait 1", "show",
            "key Escape", "wait 1", "click Pause/Close", "wait 1", "show", "key Escape", "wait 1", "key Escape", "wait 1", "show");
        List<string> distance = Values(output, Hud + "TopRight/Distance");
        // Readings 0 and 1 are taken 2 seconds apart while paused; the later three, after Resume,
        // Close and a second Escape, must each be further on.
        Assert.Equal(distance[0], distance[1]);
        Assert.True(Number(distance[2]) > Number(distance[1]) && Number(distance[3]) > Number(distance[2]) && Number(distance[4]) > Number(distance[3]));
        Assert.Equal(2, Regex.Matches(output, "GamePlay/Pause/Resume").Count);
    }

    [Fact]
    public void ZeroHpEndsTheRunWithItsTipAndTheRewardAndHighScoreAreSaved()
    {
        HostSession session = Later(money: 100);
        // Thirty seconds of throttle, then 15 seconds of half-second shows to catch the floating
        // texts of the wreck.
        string output = Race(session, Watch(15, "axis Vertical 1", "wait 30"));
        Assert.Contains("HudText/Message ~ \"Car destroyed!\"", output);
        Assert.Contains("ScreenDisplay/NumTips(Clone)/Num = \"+10\"", output);
        string info = "GamePlay/GameOver/Info/";
        int overtakes = (int)Number(Values(output, info + "OverTake/Num").Last());
        Assert.True(overtakes > 0);
        // Each overtake pays 3: 12 overtakes show 36.
        Assert.Equal((overtakes * 3).ToString(), Values(output, info + "OverTake/Money").Last());
        // The total is the sum of the four rows' money, and the save must hold the starting 100
        // plus exactly that total.
        int reward = new[] { "Distance", "OverTake", "HighSpeed", "DestroyCar" }.Sum(row => (int)Number(Values(output, info + row + "/Money").Last()));
        Assert.Equal(reward.ToString(), Values(output, info + "Total").Last());
        Assert.Contains("GameOver/Btn/Replay", output);
        string save = File.ReadAllText(session.SaveFile);
        Assert.Contains("\"money\":" + (100 + reward) + ",", save);
        // The Normal mode entry must hold the game-over score as its high score.
        Assert.Contains("ModeModel _|_ Normal _|_ {\"status\":1,\"highScore\":" + Values(output, info + "Score").Last() + "}", save);
    }

    [Fact]
    public void EmptyFuelEndsTheRunAndReplayMenuAndCarportLeaveTheGameOverScreen()
    {
        HostSession session = Later();
        // Braking for 75 seconds runs the fuel out.
        string fuel = Race(session, Watch(10, "press Brake", "wait 75"));
        Assert.Contains("HudText/Message ~ \"Out of fuel!\"", fuel);
        Assert.Contains("GameOver/Btn/Replay", fuel);
        // Three more races in the same session each reach their game over and leave it by a
        // different button.
        Assert.Contains("UI Root/StartGame = \"Ready\"", Race(session, "axis Vertical 1", "wait 45", "click GameOver/Btn/Replay", "wait 6", "show"));
        Assert.Contains("HomePage/Splash/QuickStart", Race(session, "axis Vertical 1", "wait 45", "click GameOver/Btn/Meun", "wait 6", "show"));
        Assert.Contains("HomePage/Carport/", Race(session, "axis Vertical 1", "wait 45", "click GameOver/Btn/Carport", "wait 6", "show"));
    }

    [Fact]
    public void ARunThatEarnedNothingStillShowsTheButtons()
    {
        // The save selects mode 3 instead of Normal.
        HostSession police = Later(extra: "Int32 _|_ CurrentMode _|_ 3");
        // Steers right for 3 seconds, then brakes, so the run ends with nothing earned.
        string wall = Race(police, Watch(6, "axis Horizontal 1", "wait 3", "axis Horizontal 0", "press Brake"));
        Assert.Contains("UI Root/HudText/Hp ~ \"HP - 7", wall);
        Assert.Contains("GameOver/Info/Total = \"0\"", wall);
        Assert.Contains("GameOver/Btn/Replay", wall);
    }

    [Fact]
    public void TheLackDialogInTheShopOpensTheStoreWhichClosesAndTheRaceGoesOn()
    {
        // With 5 gold and no super nitro the buy is refused, and the lack dialog's Get opens the
        // store.
        string output = Race(Later(gold: 5, n2o: 0), "click Items/SuperN2o", "wait 1", "click GetItem/N2o", "wait 1",
            "click LackDialog/Get", "wait 1", "show", "click StorePanel/Close", "wait 1", "show", "key Escape", "wait 2", "show");
        // Every show prints the Distance path, so shows[n] holds what follows the nth Distance
        // line.
        string[] shows = output.Split(Hud + "TopRight/Distance");
        Assert.Contains("Store/StoreBg [black]", shows[1]);
        Assert.DoesNotContain("Store/StoreBg", shows[2]);
        Assert.Contains("GamePlay/GetItem/N2o", shows[2]);
        Assert.DoesNotContain("GamePlay/GetItem/N2o", shows[3]);
        List<string> distance = Values(output, Hud + "TopRight/Distance");
        // Distance stays the same while the store is open, then moves on once Escape closes the
        // item panel.
        Assert.Equal(distance[0], distance[1]);
        Assert.True(Number(distance[2]) > Number(distance[1]));
    }

    [Fact]
    public void TheGameOverShareWithoutNetworkShowsItsTip()
    {
        // The network is cut after the game over, just before Share is clicked.
        string output = Race(Later(), "axis Vertical 1", "wait 45", "network off", "click GameOver/Btn/Share", "wait 0.5", "show");
        Assert.Contains("UI Root/HudText/Message ~ \"No network connection\"", output);
    }

    [Fact]
    public void ANormalRaceOnTheLeftLanesHasNoWrongWayPay()
    {
        // Steering left in Normal mode: no Retrograde counter is shown, and the wrong-way pay must
        // be 0.
        string output = Race(Later(), Watch(45, "axis Vertical 1", "axis Horizontal -1", "wait 1", "axis Horizontal 0"));
        Assert.DoesNotContain("Retrograde", output);
        Assert.Equal("0", Values(output, "GameOver/Info/ReverLine/Money").Last());
    }
}

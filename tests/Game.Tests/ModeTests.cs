/*
 * Plays the non-Normal game modes end to end in two ways. Most facts build a save with
 * HostSession.Later, run text commands such as click, wait, axis and show through a HostSession,
 * and read the printed output back with Values and Number. The rest call InRace to build the
 * GamePlay scene in this process, then move objects and read components directly. Mode builds the
 * save entry that picks the mode, Race prepends QuickStart and the countdown, and Repeat flattens
 * repeated command groups. The in-process facts share static GlobalVariable and Engine state, so
 * each one ends with Engine.Reset and puts back any global flag it changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static HostSession;

/// <summary>
/// The other modes, each played through the host from the splash, on the save that leads there:
/// DoubleLine, Time, Police and Casual by QuickStart on the saved mode, Newbie on a first run,
/// Multiplayer through the garage and the lobby.
/// </summary>
public class ModeTests
{
    /// <summary>
    /// Builds the save entry that sets CurrentMode to the enum's integer value, in the same "type
    /// _|_ key _|_ value" form as the other save entries in these facts.
    /// </summary>
    static string Mode(GameModel mode)
    {
        return "Int32 _|_ CurrentMode _|_ " + (int)mode;
    }

    /// <summary>QuickStart into the saved mode's race; full throttle once the countdown is over.</summary>
    static string[] Race(params string[] commands)
    {
        // The 12-second wait lets the countdown finish before the throttle is held, so the given
        // commands all run with the car at full throttle.
        return new[] { "click Splash/QuickStart", "wait 12", "axis Vertical 1" }.Concat(commands).ToArray();
    }

    static string[] Repeat(int times, params string[] commands)
    {
        // The same array is yielded times times and flattened in order: Repeat(2, "wait 2",
        // "show") gives wait 2, show, wait 2, show.
        return Enumerable.Repeat(commands, times).SelectMany(c => c).ToArray();
    }

    /// <summary>
    /// The host's GamePlay scene in this process, in the given mode, past its countdown: what the
    /// host's commands cannot show (where cars are) is read from the objects.
    /// </summary>
    static GameObject InRace(GameModel mode)
    {
        // Starts from a fresh save and a reset engine, then sets the globals the GamePlay scene
        // reads instead of reaching them through the menus.
        SaveState.Fresh();
        Engine.Reset();
        GlobalVariable.currentModel = mode;
        GlobalVariable.carIndex = 0;
        GlobalVariable.currentCarModel = new CarModel(1, 1);
        GlobalVariable.player = new PlayerModel(0, 0, 1, 1);
        GlobalVariable.isNewbie = false;
        GlobalVariable.isCrash = false;
        // The three AI opponents get car indexes 1, 2 and 3, all different from the player's car
        // 0.
        GlobalVariable.playerAI1.carIndex = 1;
        GlobalVariable.playerAI2.carIndex = 2;
        GlobalVariable.playerAI3.carIndex = 3;
        // GamePlay must be registered before Engine.Start(0) can start it; Run(12) covers the
        // countdown, the same 12 seconds that Race waits.
        Engine.RegisterScene("GamePlay", GamePlayScene.Build);
        Engine.Start(0);
        Engine.Run(12);
        // The player's car is the object tagged "Player"; other cars are looked up by the callers
        // with Clone.
        return GameObject.FindGameObjectWithTag("Player");
    }

    static GameObject Clone(string name)
    {
        // Spawned prefabs carry the "(Clone)" suffix, and only active copies match; First throws
        // when none is found, which fails the fact.
        return Engine.AllObjects.First(o => o.name == name + "(Clone)" && o.activeInHierarchy);
    }

    [Fact]
    public void DoubleLineTrafficInLanesOneAndTwoComesTowardThePlayerUnderAFlippedArrow()
    {
        // isFront is a static flag, so it is cleared before the scene is built and set back at the
        // end of the fact.
        GlobalVariable.isFront = false;
        InRace(GameModel.DoubleLine);
        Input.SetAxis("Vertical", 1);
        // Set after InRace, so the new count is in place for the sampling loop below.
        GlobalVariable.carCountLevel = 20;
        List<ObstacleCarAI> cars = new List<ObstacleCarAI>();
        // Samples the enabled, non-turning obstacle cars once per second for 20 seconds; a car can
        // be added more than once, which does not change the Contains and All checks.
        for (int i = 0; i < 20; i++)
        {
            Engine.Run(1);
            cars.AddRange(GameObject.FindGameObjectsWithTag("ObstacleCar").Select(o => o.GetComponent<ObstacleCarAI>()).Where(ai => ai.isEnable && !ai.isTurn));
        }
        // Both lane groups must have been seen: roadways below 3 and roadways above 2.
        Assert.Contains(cars, ai => ai.roadway < 3);
        Assert.Contains(cars, ai => ai.roadway > 2);
        // A car that the player hit has stopped.
        Assert.All(cars.Where(ai => ai.speed > 0), ai => Assert.Equal(ai.roadway < 3, ai.GetComponent<Rigidbody>().velocity.z < 0));
        // Every active RoadArrow must be turned a half turn about z, to within one degree.
        Assert.All(Engine.AllObjects.Where(o => o.name == "RoadArrow" && o.activeInHierarchy),
            arrow => Assert.Equal(180f, arrow.transform.localEulerAngles.z, 1f));
        // Restores the shared flag and clears the engine so that later facts start from the usual
        // values.
        GlobalVariable.isFront = true;
        Engine.Reset();
    }

    [Fact]
    public void MeetingTheRainbowCarInTimeModeAddsFifteenSecondsToTheClock()
    {
        GameObject player = InRace(GameModel.Time);
        // The clock is the UILabel on the same object as the TimeUI component.
        UILabel clock = Engine.AllObjects.First(o => o.GetComponent<TimeUI>() != null).GetComponent<UILabel>();
        // The event goes through the shared dispatcher, so the rainbow car is created by the
        // game's own handler and then found with Clone.
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("create_rainbow_car"), this);
        GameObject rainbow = Clone("RainbowCar");
        // Placed 3 units ahead of the player on z, so the next second of full-throttle driving
        // brings the two together.
        rainbow.transform.position = player.transform.position + new Vector3(0, 0, 3);
        float before = Number(clock.text);
        Engine.Run(1);
        // One second later the clock should read about 14 more: 15 added for the meeting, minus
        // the 1 second that ran down, with 0.2 either way for frame timing.
        Assert.InRange(Number(clock.text) - before, 13.8f, 14.2f);
        // Once it is met, the rainbow car is gone from the engine's objects.
        Assert.DoesNotContain(rainbow, Engine.AllObjects);
        Engine.Reset();
    }

    [Fact]
    public void TheSuspectSeesTrafficAheadAndChangesLane()
    {
        InRace(GameModel.Police);
        // Four more seconds give the suspect time to appear before Clone looks for it.
        Engine.Run(4);
        GameObject suspect = Clone("SuspectCar");
        GameObject traffic = GameObject.FindGameObjectsWithTag("ObstacleCar").First();
        ObstacleCarAI ai = traffic.GetComponent<ObstacleCarAI>();
        float lane = suspect.transform.position.x;
        // Maps the suspect's x to a 1-based roadway through the lane positions: an x of -1 is
        // index 1 and gives roadway 2, and an x missing from the table gives IndexOf -1 and
        // roadway 0.
        ai.roadway = System.Array.IndexOf(new[] { -2.9f, -1f, 0.8f, 2.8f }, lane) + 1;
        ai.isTurn = false;
        // The traffic car is put 5 units ahead in the suspect's lane and given the suspect's
        // velocity, so the gap holds while the suspect reacts.
        traffic.transform.position = suspect.transform.position + new Vector3(0, 0, 5);
        traffic.GetComponent<Rigidbody>().velocity = suspect.GetComponent<Rigidbody>().velocity;
        // A single step must be enough for the static SuspectFrontTigger.isFront to turn false
        // with the car ahead.
        Engine.Step();
        Assert.False(SuspectFrontTigger.isFront);
        Engine.Run(2);
        // After two seconds the suspect's x must be more than 1.5 from its starting lane; on
        // failure the message shows both positions.
        Assert.True(System.Math.Abs(suspect.transform.position.x - lane) > 1.5f, lane + " -> " + suspect.transform.position.x);
        Engine.Reset();
    }

    [Fact]
    public void AnAICarsBoxesSeeABlockAheadAndBeside()
    {
        InRace(GameModel.Multiplayer);
        PlayerAI ai = Clone("AICar1").GetComponent<PlayerAI>();
        // The block is built by hand with a BoxCollider and a BlockCollider rather than spawned by
        // the game.
        GameObject block = new GameObject("Block");
        block.AddComponent<BoxCollider>();
        block.AddComponent<BlockCollider>();
        // Offset 0.5 to the right and 6 ahead, so it is in front of the car: after one step
        // isFront must be false.
        block.transform.position = ai.transform.position + new Vector3(0.5f, 0, 6);
        Engine.Step();
        Assert.False(ai.isFront);
        // Moved to 1.9 to the left and 2 ahead: isLeft must turn false while isRight stays true,
        // so the side boxes are told apart.
        block.transform.position = ai.transform.position + new Vector3(-1.9f, 0, 2);
        Engine.Step();
        Assert.False(ai.isLeft);
        Assert.True(ai.isRight);
        // Passed and gone, the way is free again.
        Engine.Run(1);
        Assert.True(ai.isFront && ai.isLeft);
        Engine.Reset();
    }

    [Fact]
    public void ACarRammedFromBehindByABoostingCarCrashesAndTheBoosterPassesThrough()
    {
        GameObject player = InRace(GameModel.Multiplayer);
        PlayerAI rammer = Clone("AICar2").GetComponent<PlayerAI>();
        // isN2o is private, so reflection sets it to put the rammer into its boost.
        typeof(PlayerAI).GetField("isN2o", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(rammer, true);
        // Placed 2 units behind the player on z, so the next step brings it into the player from
        // behind.
        rammer.transform.position = player.transform.position - new Vector3(0, 0, 2);
        // Sparks of an earlier bump in the race are put out, so only this hit shows.
        rammer.transform.FindChild("CarCollision").gameObject.SetActive(false);
        Engine.Step();
        // After the hit, the player's CarCollision child is active and the boosting rammer's stays
        // off.
        Assert.True(player.transform.FindChild("CarCollision").gameObject.activeSelf);
        Assert.False(rammer.transform.FindChild("CarCollision").gameObject.activeSelf);

        // The second half swaps the roles: the player boosts through the global isN2o, and an AI
        // car 2 units ahead is the one rammed.
        PlayerAI rammed = Clone("AICar1").GetComponent<PlayerAI>();
        GlobalVariable.isN2o = true;
        rammed.transform.position = player.transform.position + new Vector3(0, 0, 2);
        rammed.transform.FindChild("CarCollision").gameObject.SetActive(false);
        Engine.Step();
        // The global is cleared before the assert, so a failing assert cannot leave it set for
        // later facts.
        GlobalVariable.isN2o = false;
        Assert.True(rammed.transform.FindChild("CarCollision").gameObject.activeSelf);
        Engine.Reset();
    }

    [Fact]
    public void ASuspectSubduedWhileItsBoostRunsStaysSlow()
    {
        GameObject player = InRace(GameModel.Police);
        Engine.Run(4);
        GameObject suspect = Clone("SuspectCar");
        // OnTriggerEnter is sent straight to the suspect with the player's BoxCollider, so a hit
        // happens without driving the cars together.
        Collider hit = player.GetComponent<BoxCollider>();
        suspect.SendMessage("OnTriggerEnter", hit);
        // A first hit without boost, four seconds of racing, then a second hit while the global
        // nitro flag is set.
        Engine.Run(4);
        GlobalVariable.isN2o = true;
        suspect.SendMessage("OnTriggerEnter", hit);
        GlobalVariable.isN2o = false;
        // After 2.5 more seconds the suspect's forward velocity must equal CarControl.minSpeed
        // exactly.
        Engine.Run(2.5f);
        Assert.Equal(CarControl.minSpeed, suspect.GetComponent<Rigidbody>().velocity.z);
        Engine.Reset();
    }

    [Fact]
    public void AnHpOrFuelEventBeforeTheCarsFirstFrameIsTakenWithoutError()
    {
        // The recovery components are added to a new object and the events are fired at once,
        // before any engine step has run; the fact has no assert and passes as long as neither
        // dispatch throws.
        Engine.Reset();
        GameObject effects = new GameObject("Recovery");
        effects.AddComponent<ParticleSystem>();
        effects.AddComponent<CarRecoveryHp>();
        effects.AddComponent<CarRecoveryOil>();
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("recovery_hp", "Small"), null);
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("oil_change", "Small"), null);
        Engine.Reset();
    }

    [Fact]
    public void DoubleLineCountsTheWrongWaySecondsInTheOncomingLanesAndPaysThemAtGameOver()
    {
        // Steers left for 0.6 seconds into the oncoming lanes; the first show comes 10 seconds
        // later, and the second after 80 more seconds, once the game-over screen is up.
        string output = Later(Mode(GameModel.DoubleLine)).Run(Race(
            "axis Horizontal -1", "wait 0.6", "axis Horizontal 0", "wait 10", "show", "wait 80", "show"));
        Assert.DoesNotContain("Exception", output);
        // Over 10 seconds in the wrong lanes must read above 9 on the Retrograde counter, and the
        // hits taken there must have brought hp below 300.
        Assert.True(Number(Values(output, "GamePlay/DoubleLine/TopRight/Retrograde")[0]) > 9);
        Assert.True(Number(Values(output, "GamePlay/DoubleLine/TopLeft/Hp/Label")[0]) < 300);
        float wrongWay = Number(Values(output, "GameOver/Info/ReverLine/Num").Last());
        Assert.True(wrongWay > 20, "wrong way: " + wrongWay);
        // The pay is the wrong-way seconds rounded up: 20.3 seconds pays 21.
        Assert.Equal(Math.Ceiling(wrongWay).ToString(), Values(output, "GameOver/Info/ReverLine/Money").Last());
    }

    [Fact]
    public void TimeRunsTheClockDownToTimeUpAndThirtyOvertakesBringARainbowCar()
    {
        // A tougher car (armor level 4) and hp boxes last the race at full throttle.
        HostSession session = Later(Mode(GameModel.Time),
            "PlayerModel _|_ Player _|_ {\"money\":0,\"gold\":0,\"hpBox\":12,\"n2o\":1}",
            "CarModel _|_ CarStatus0 _|_ {\"status\":1,\"n2oStatus\":1,\"engineLevel\":0,\"n2oLevel\":0,\"tyreLevel\":0,\"hpLevel\":4,\"oilLevel\":0}");
        // Twelve rounds of one hp box, each followed by ten two-second waits with a show: 240
        // seconds and 120 clock readings in all.
        string output = session.Run(Race(Repeat(12, new[] { "click Items/HpBox" }.Concat(Repeat(10, "wait 2", "show")).ToArray())));
        Assert.DoesNotContain("Exception", output);
        List<float> clock = Values(output, "GamePlay/Time/TopRight/Time").Select(Number).ToList();
        // The first reading is taken 2 seconds into the race.
        Assert.InRange(clock[0], 176, 179);
        // Every 2 seconds the clock falls by 2 (or rises by 13 where a rainbow car is met: 15 seconds).
        List<float> steps = clock.Zip(clock.Skip(1), (a, b) => b - a).ToList();
        Assert.All(steps, s => Assert.True(s > 12 && s < 14 || s > -2.2f && s <= 0, "step " + s));
        Assert.Equal(0f, clock.Last());
        Assert.True(Number(Values(output, "GamePlay/Time/TopLeft/Hp/Label").Last()) > 0);
        Assert.Contains("GamePlay/Time/MessageTips/Message = \"A rainbow car appeared!\"", output);
        Assert.True(int.Parse(Values(output, "GameOver/Info/OverTake/Num").Last()) >= 30);
        Assert.Contains("GameOver/Btn/Carport []", output);
    }

    [Fact]
    public void PoliceSuspectsComeAheadTakeHitsAreSubduedByTheSuperNitroRespawnAndArePaid()
    {
        // The save selects car 7 with status 1 and writes a Police mode entry with status 1 and a
        // high score of 0.
        HostSession session = Later(Mode(GameModel.Police), "Int32 _|_ CurrentCar _|_ 7",
            "CarModel _|_ CarStatus7 _|_ {\"status\":1,\"n2oStatus\":1,\"engineLevel\":0,\"n2oLevel\":0,\"tyreLevel\":0,\"hpLevel\":0,\"oilLevel\":0}",
            "ModeModel _|_ Police _|_ {\"status\":1,\"highScore\":0}");
        // The super nitro is clicked 5 seconds in; eight shows 3 seconds apart follow the
        // suspect's hp, then 100 more seconds let the run reach its game over.
        string output = session.Run(Race(new[] { "wait 5", "click Items/SuperN2o" }
            .Concat(Repeat(8, "wait 3", "show")).Concat(new[] { "wait 100", "show" }).ToArray()));
        Assert.DoesNotContain("Exception", output);
        Assert.Contains("Police/MessageTips/Message = \"Suspect spotted!\"", output);
        Assert.Matches("Police/Mile = \"[0-9]+m\"", output);
        List<string> hp = Values(output, "Police/TopRight/SuspectHp/Label");
        // The hp readings must reach 0% after the first reading and show 100% again later, when a
        // new suspect has come.
        int subdued = hp.IndexOf("0%");
        Assert.True(subdued > 0 && hp.Skip(subdued).Contains("100%"), string.Join(" ", hp));
        int suspects = int.Parse(Values(output, "GameOver/Info/Suspect/Num").Last());
        Assert.True(suspects >= 1);
        // Each subdued suspect pays 700: 2 suspects show 1400.
        Assert.Equal((suspects * 700).ToString(), Values(output, "GameOver/Info/Suspect/Money").Last());
    }

    [Fact]
    public void CasualQuickPlayAsksTheDensityWhichHoldsTheRaceAndItsGameOverPays()
    {
        // Builds the commands for one density; the show before the density click prints the open
        // dialog.
        string[] play(string density) => new[] { "click Splash/QuickStart", "wait 0.5", "show", "click Density/" + density, "wait 12", "axis Vertical 1", "wait 20", "show" };
        // Two separate sessions, so the low and the high run each start from the same save.
        string low = Later(Mode(GameModel.Casual)).Run(play("Low"));
        HostSession session = Later(Mode(GameModel.Casual));
        string high = session.Run(play("High").Concat(new[] { "wait 80", "show" }).ToArray());
        Assert.Contains("Dialogs/Density/High []", high);
        // Denser traffic: more hits in the same 20 seconds.
        float hpLow = Number(Values(low, "GamePlay/Casual/TopLeft/Hp/Label")[0]);
        float hpHigh = Number(Values(high, "GamePlay/Casual/TopLeft/Hp/Label")[0]);
        Assert.True(hpHigh < hpLow, hpHigh + " < " + hpLow);
        string total = Values(high, "GameOver/Info/Total").Last();
        Assert.True(int.Parse(total) > 0);
        Assert.Contains("GameOver/Btn/Carport []", high);
        // The game-over total must be saved as the player's money.
        Assert.Contains("{\"money\":" + total + ",", session.Saved("Player"));
    }

    [Fact]
    public void NewbieStepsPauseTheRaceOneByOneTheFifthFiresTheSuperNitroAndCarportOrSkipEndTheTutorial()
    {
        // A plain HostSession is used here instead of Later, and Start leads into the tutorial
        // race.
        HostSession session = new HostSession();
        // Range(2, 3) dismisses steps 2, 3 and 4, each after another 5.5 seconds.
        string output = session.Run(new[] { "click Splash/Start", "wait 12", "axis Vertical 1", "wait 5", "show", "wait 3", "show", "click Step1/Tips/OK" }
            .Concat(Enumerable.Range(2, 3).SelectMany(i => new[] { "wait 5.5", "click Step" + i + "/Tips/OK" }))
            .Concat(new[] { "wait 5.5", "show", "click Step5/Tips/OK", "wait 1", "show", "wait 20", "show", "wait 100", "show", "click GameOver/Btn/Carport", "wait 6", "show" }).ToArray());
        Assert.DoesNotContain("Exception", output);
        List<string> distance = Values(output, "GamePlay/Newbie/TopRight/Distance");
        // The two shows taken 3 seconds apart while Step1 is open must read the same distance.
        Assert.Equal(distance[0], distance[1]);
        Assert.DoesNotContain("no active object", output);
        Assert.Contains("NewbieUI/Step1/Tips/OK []", output);
        // Step5's super nitro count reads 1 before OK, then 0 after it, and stays at 0.
        Assert.Equal(new[] { "1", "0", "0" }, Values(output, "Step5/SuperN2o/Num"));
        // The super nitro ends (the speed is back under the nitro's) and the race goes on to its end.
        Assert.True(Number(Values(output, "GamePlay/Newbie/TopRight/Speed")[4]) < 200);
        Assert.Contains("GameOver/Info/Total", output);
        Assert.Contains("HomePage/Carport/Left/Play []", output);
        // Ending through the carport must save the tutorial as done and the spent super nitro as
        // 0.
        Assert.Equal("False", session.Saved("NewbieStatus"));
        Assert.Contains("\"n2o\":0}", session.Saved("Player"));

        session = new HostSession();
        // The skip path: a second session skips the tutorial 17 seconds in and confirms in
        // SkipNewbieDialog.
        output = session.Run("click Splash/Start", "wait 17", "click Newbie/Skip", "wait 1", "show", "click SkipNewbieDialog/Skip", "wait 6", "show");
        Assert.Contains("SkipNewbieDialog/Skip []", output);
        Assert.Contains("HomePage/Carport/Left/Play []", output);
        Assert.Equal("False", session.Saved("NewbieStatus"));
    }

    [Fact]
    public void MultiplayerRacesTheLobbysPlayersToTheFinishSavesTheCreditAndANetworkLossReturnsHome()
    {
        // The save names the player Ace with a credit of 50, so that player's result row can be
        // found by name.
        HostSession session = Later("String _|_ Username _|_ Ace", "Int32 _|_ Credit _|_ 50");
        // The shared lobby path: garage, Play, Ready, then full throttle once the 24-second wait
        // has passed.
        string[] lobby = { "click Splash/Multiplayer", "wait 1.5", "click Carport/Left/Play", "wait 16", "click MultiPlayer/Ready", "wait 24", "axis Vertical 1" };
        string output = session.Run(lobby.Concat(Repeat(14, "wait 10", "show")).ToArray());
        Assert.DoesNotContain("Exception", output);
        Assert.Matches("Multiplayer/TopRight/Rank = \"[1-4] / 4\"", output);
        List<float> toFinish = Values(output, "Multiplayer/TopRight/FinishDistance").Select(Number).ToList();
        // Needs at least six readings, and the distance to the finish must shrink from the first
        // reading to the sixth.
        Assert.True(toFinish.Count > 5 && toFinish[0] > toFinish[5], string.Join(" ", toFinish));
        List<string> names = Enumerable.Range(1, 4).Select(i => Values(output, "MultiplayerResult/Info/Player" + i + "/Name").Last()).ToList();
        Assert.Contains("Ace", names);
        // The four result rows must name four different players.
        Assert.Equal(4, names.Distinct().Count());
        string row = "MultiplayerResult/Info/Player" + (names.IndexOf("Ace") + 1);
        string credit = Values(output, row + "/Score").Last();
        // The shown credit is the starting 50 plus this race's AddScore: an AddScore of 12 gives
        // 62, and that value is what is saved.
        Assert.Equal(50 + (int)Number(Values(output, row + "/AddScore").Last()), int.Parse(credit));
        Assert.Equal(credit, session.Saved("Credit"));

        // The same session plays again and cuts the network 10 seconds into the race; Exit on the
        // error dialog must lead home.
        output = session.Run(lobby.Concat(new[] { "wait 10", "network off", "wait 2", "show", "click NetErrorDialog/Exit", "wait 6", "show" }).ToArray());
        Assert.Contains("NetErrorDialog/Exit []", output);
        Assert.Contains("HomePage/Carport/Left/Play []", output);
    }
}

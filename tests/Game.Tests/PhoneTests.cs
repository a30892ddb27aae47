/*
 * Checks how calls to and answers from the phone layer show up in the game. Calls to it are
 * printed as "[Phone] ..." lines, and its state comes from the session's Phone.json or, in
 * process, from PhoneActivity.PayNext. Most facts play a HostSession and search the output; the
 * payment fact runs in this process and captures the console to see the printed calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static HostSession;

/// <summary>The phone side's answers reaching the game: rank lists, the friend to beat, share rewards, payments, ads.</summary>
public class PhoneTests
{
    [Fact]
    public void AGameOversScoreIsRankedAfterLoginAndBeatingItInTheNextRaceRunsTheVictoryScreen()
    {
        HostSession session = Later();
        // The brake is held so the run reaches its game over; the score it submits is kept for the
        // second race.
        string first = session.Play("click Splash/QuickStart", "wait 12", "press Brake", "wait 130");
        Assert.Contains("[Phone] showBannerAd()", first);
        // Group 1 holds the digits after NormalMode, and an empty value means no SubmitScore line
        // was printed.
        string kept = Regex.Match(first, @"\[Phone\] SubmitScore\(NormalMode, (\d+)\)").Groups[1].Value;
        Assert.NotEqual("", kept);

        string output = session.Play("click Splash/Start", "wait 1.5", "click Carport/Left/Play", "wait 1.5", "click Rank/Login",
            "wait 0.5", "show", "click Item1/Normal", "wait 1.5", "click Stage/Play", "wait 12", "show", "axis Vertical 1", "wait 50", "show");
        // shows[1] is the text between the first and second Banner/Money paths, which belongs to
        // the show taken after login.
        string[] shows = output.Split("Banner/Money");
        Assert.Contains("Friend/Row0/Name = \"You\"", shows[1]);
        Assert.Contains("Friend/Row0/Score = \"" + kept + "\"", shows[1]);
        Assert.Contains("Normal/TopRight/FriendRank/Name = \"You\"", output);
        Assert.Contains("FriendResult/FriendItem/Score = \"" + kept + "\"", output);
        Assert.Contains("FriendResult/MeItem/Rank = \"1\"", output);
        Assert.Contains("FriendResult/Lose [lose]", output);
    }

    [Fact]
    public void ASignedInPlayerWhoLeadsTheFriendsHasNoFriendToBeatAndAPlainGameOver()
    {
        HostSession session = Later();
        // The phone state is written before play: signed in, with a NormalMode score of 259.
        File.WriteAllText(Path.Combine(session.Folder, "Phone.json"), "{\"signedIn\":true,\"scores\":{\"NormalMode\":259}}");
        string output = session.Play("click Splash/Start", "wait 1.5", "click Carport/Left/Play", "wait 1.5", "click RankList/WorldBtn",
            "wait 0.5", "click RankList/FriendBtn", "wait 0.5", "click Item1/Normal", "wait 1.5", "click Stage/Play", "wait 12",
            "axis Vertical 1", "wait 50", "show");
        Assert.Contains("[Phone] LoginFacebook()", output);
        Assert.DoesNotContain("FriendRank/Name = \"You\"", output);
        Assert.DoesNotContain("FriendResult/", output);
        Assert.Contains("GameOver/Info/Score = ", output);
    }

    [Fact]
    public void GameOverShareRewardsTheFirstShareOfTheDayAndClearsTheLabel()
    {
        HostSession session = Later();
        // Four game overs in one session, the first and three replays, each followed by a share.
        string[] gameOver = { "click Splash/QuickStart", "wait 12", "axis Vertical 1", "wait 60", "show", "click GameOver/Btn/Share", "wait 0.5", "show" };
        string[] replay = { "click GameOver/Btn/Replay", "wait 70", "click GameOver/Btn/Share", "wait 0.5", "show" };
        string output = session.Play(gameOver.Concat(replay).Concat(replay).Concat(replay).ToArray());
        Assert.Matches(@"\[Phone\] Share\(I scored \d+ points in Fuel Mode! Can you beat me\?, \)", output);
        string[] shows = output.Split("GameOver/Btn/Share/RewardValue = ");
        // Only the first share of the day shows a reward of 20; the next two show an empty label
        // and no gold icon.
        Assert.Equal(new[] { "\"20\"", "\"\"", "\"\"" }, shows.Skip(1).Take(3).Select(s => s.Split('\n')[0]));
        Assert.Contains("Btn/Share/Icon [gold]", shows[1]);
        Assert.DoesNotContain("Btn/Share/Icon", shows[2]);
        Assert.Contains("[Phone] showInterstitialAd()", output);
        Assert.Contains("\"gold\":20,", File.ReadAllText(session.SaveFile));
    }

    [Fact]
    public void APaidGoldPackIsCreditedSavedAndTracked()
    {
        // Console output is captured because the phone calls are printed there, and finally
        // restores it even if a command throws.
        InHome();
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            InProcess("click Splash/Start", "wait 1.5", "click Item1/Car1", "click Carport/Left/Unlock", "wait 0.5", "click LackDialog/Get", "wait 0.5");
            // PayNext is set just before the gold pack is clicked.
            PhoneActivity.PayNext = true;
            InProcess("click GoldItem1/Gold2", "wait 2");
        }
        finally
        {
            Console.SetOut(console);
        }
        // Gold 320 is checked in memory and in the save file, then the two tracking calls printed
        // for the purchase are checked.
        Assert.Equal(320, GlobalVariable.player.gold);
        Assert.Contains("\"gold\":320,", File.ReadAllText(SaveState.File));
        Assert.Contains("[Phone] UmengTrackEvent(Store_buy, success_product=Gold2,result=success)", printed.ToString());
        Assert.Contains("[Phone] AppsFlyerTrackPurchase(4.99)", printed.ToString());
    }
}

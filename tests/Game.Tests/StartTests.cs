/*
 * Checks how DataInit sets up global state when it starts. Boot expects that start work to be done
 * by the time AddComponent returns, and SaveState.Fresh with keepFile simulates restarting the
 * game over the existing save.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>DataInit's start as the game runs it: the first run, a later run, and the daily reset.</summary>
public class StartTests
{
    static void Boot()
    {
        new GameObject("DataInit").AddComponent<DataInit>();
    }

    [Fact]
    public void FirstRunStartsTheNewbieAndALaterRunReadsTheSave()
    {
        // With no save file, defaults apply: car 8, newbie on, no money, and IsFirst is saved as
        // false.
        SaveState.Fresh();
        Boot();
        Assert.Equal(8, GlobalVariable.carIndex);
        Assert.True(GlobalVariable.isNewbie);
        Assert.Equal(0, GlobalVariable.player.money);
        Assert.False(GameData.GetBool("IsFirst", true));
        Assert.Equal(1, GameDataManger.GetCurrentCarModel(0).status);

        GlobalVariable.carIndex = 2;
        GameDataManger.SetCurrentCar();
        GameDataManger.SetMusicStatus(false);
        GameDataManger.SetNewbieStatus(false);
        GlobalVariable.player.money = 500;
        GameDataManger.SetPlayerModel();

        SaveState.Fresh(keepFile: true);
        Boot();
        Assert.Equal(2, GlobalVariable.carIndex);
        Assert.Equal(2, GlobalVariable.lastCarIndex);
        Assert.False(GlobalVariable.isMusic);
        Assert.True(GlobalVariable.isSound);
        Assert.False(GlobalVariable.isNewbie);
        Assert.Equal(500, GlobalVariable.player.money);
        Assert.Equal(GameModel.Normal, GlobalVariable.currentModel);
        Assert.Equal(20, GlobalVariable.shareRewardValue);
    }

    [Fact]
    public void TodaysShareHoldsUntilTheNextDay()
    {
        SaveState.Fresh();
        Boot();
        // A first boot then a second one, so the share is recorded on a later run.
        SaveState.Fresh(keepFile: true);
        Boot();
        GameDataManger.SetTodayShareStatus(true);

        SaveState.Fresh(keepFile: true);
        Boot();
        Assert.Equal(0, GlobalVariable.shareRewardValue);

        // Stores yesterday as the login day, e.g. day 45 stores 44; on day 1 it stores 2, which
        // still differs from today.
        GameData.SetInt("LoginDate", DateTime.Now.DayOfYear == 1 ? 2 : DateTime.Now.DayOfYear - 1);
        GameData.Save();
        SaveState.Fresh(keepFile: true);
        Boot();
        Assert.Equal(5, GlobalVariable.shareRewardValue);
        Assert.False(GameDataManger.GetTodayShareStatus());
    }
}

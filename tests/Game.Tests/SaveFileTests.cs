/*
 * Exercises the save layer through its static cache: values set in memory, written to
 * GameData.txt, read back after a simulated restart, plus malformed-line handling,
 * StringEncryption round trips and event dispatch. SaveState resets GameData's private static
 * fields through reflection, so each test can start as if from a new process. All tests share one
 * static cache, one save file and one dispatcher, which is why the assembly attribute turns off
 * parallel test runs.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The save file read the way the game reads it at start: a fresh process has an empty cache and
/// reads GameData.txt once. Fresh() puts the cache back to that state and clears the file.
/// </summary>
public static class SaveState
{
    /// <summary>
    /// The process id in the folder name keeps concurrent test processes from sharing a save file.
    /// </summary>
    public static readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
    public static string File => Path.Combine(Folder, "GameData.txt");

    static SaveState()
    {
        Directory.CreateDirectory(Folder);
        // Every GameData test calls SaveState.Fresh first, so this runs and redirects the save
        // path before GameData touches the file.
        Application.persistentDataPath = Folder;
    }

    /// <summary>Back to a fresh process: empty cache, nothing loaded; the file is deleted unless kept.</summary>
    public static void Fresh(bool keepFile = false)
    {
        // GetField returns null for a renamed or missing field, and the following call then throws
        // NullReferenceException, so these names must track GameData's private fields.
        Type data = typeof(GameData);
        ((Hashtable)data.GetField("mapGameData", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        data.GetField("isLoaded", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        data.GetField("hasChanged", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        if (!keepFile && System.IO.File.Exists(File))
        {
            System.IO.File.Delete(File);
        }
    }

    /// <summary>
    /// Reads the raw cache entry, bypassing GetInt, so tests can see the form values take in
    /// memory.
    /// </summary>
    public static object Cached(string key)
    {
        return ((Hashtable)typeof(GameData).GetField("mapGameData", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))[key];
    }
}

public class SaveFileTests
{
    [Fact]
    public void ValuesSurviveSaveAndLoadWithIntsMaskedInMemoryAndObjectsAsJson()
    {
        SaveState.Fresh();
        GameData.SetInt("Credit", 1234);
        GameData.SetBool("Music", false);
        GameData.Set<PlayerModel>("Player", new PlayerModel(50, 7, 2, 3));
        // The cache holds the int XORed with a fixed mask rather than the plain 1234.
        Assert.Equal(1234 ^ 2023406814, SaveState.Cached("Credit"));
        GameData.Save();

        string text = File.ReadAllText(SaveState.File);
        // Each entry is written as type name, key and value joined by " _|_ ", with the int
        // unmasked on disk.
        Assert.Contains("Int32 _|_ Credit _|_ 1234", text);
        // Objects are written as JSON, so the value begins with "{".
        Assert.Contains("PlayerModel _|_ Player _|_ {", text);

        // Keeping the file while emptying the cache makes the following Load behave like a
        // restart.
        SaveState.Fresh(keepFile: true);
        GameData.Load();
        Assert.Equal(1234, GameData.GetInt("Credit"));
        // The mask is applied again on load, so the cache matches the state before saving.
        Assert.Equal(1234 ^ 2023406814, SaveState.Cached("Credit"));
        Assert.False(GameData.GetBool("Music", true));
        PlayerModel player = GameData.Get<PlayerModel>("Player");
        Assert.Equal(50, player.money);
        Assert.Equal(7, player.gold);
        Assert.Equal(3, player.n2o);
    }

    [Fact]
    public void MalformedEntryIsSkippedAndTheRestLoad()
    {
        SaveState.Fresh();
        // Entries are separated by lines holding only "_|_"; "Broken" has no value field and "Bad"
        // has a non-numeric value, and both are dropped while their neighbours still load.
        File.WriteAllText(SaveState.File,
            "Int32 _|_ Gold _|_ 99\n_|_\nInt32 _|_ Broken\n_|_\nInt32 _|_ Bad _|_ notanumber\n_|_\nBoolean _|_ IsFirst _|_ False\n_|_\n");
        GameData.Load();
        Assert.Equal(99, GameData.GetInt("Gold"));
        Assert.False(GameData.HasKey("Broken"));
        Assert.False(GameData.HasKey("Bad"));
        Assert.False(GameData.GetBool("IsFirst", true));
    }

    [Fact]
    public void EncryptThenDecryptGivesBackTheText()
    {
        string secret = StringEncryption.Encrypt("score=4200;车=7");
        Assert.NotEqual("score=4200;车=7", secret);
        Assert.DoesNotContain("Wrong Input", secret);
        Assert.Equal("score=4200;车=7", StringEncryption.Decrypt(secret));
        // Bad input yields a message beginning "Wrong Input" instead of an exception.
        Assert.StartsWith("Wrong Input", StringEncryption.Decrypt("not base64 !"));
    }
}

public class EventDispatcherTests
{
    int heard;
    GameEvent last;

    void Listener(GameEvent evt)
    {
        heard++;
        last = evt;
    }

    [Fact]
    public void DispatchReachesListenersOfItsTypeWithTargetAndEqualDelegateRemoves()
    {
        // The dispatcher is static, so this listener stays registered on it if an assert fails
        // before the removal below.
        GameEventHelper.dispatcher.addEventListener("test_event", Listener);
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("other_event", 1), this);
        Assert.Equal(0, heard);

        // The second argument to dispatchEvent becomes the event's target.
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("test_event", "Small"), "GameOver");
        Assert.Equal(1, heard);
        Assert.Equal("Small", last.eventParams);
        Assert.Equal("GameOver", last.target);

        // A newly built delegate removes the listener because delegate equality compares target
        // and method, not reference.
        GameEventHelper.dispatcher.removeEventListener("test_event", new GameEventListener.EventListenerDelegate(Listener));
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("test_event"), this);
        Assert.Equal(1, heard);
    }
}

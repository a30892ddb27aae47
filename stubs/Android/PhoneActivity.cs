// Stand-in for the game's Android activity (the Java side reached through
// AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")),
// written from the game's calls. Ads, analytics and toasts are printed. Billing always answers
// unpaid; only a test's own PhoneActivity.PayNext = true makes the next payment go through. A local
// player signs in and keeps a best score per leaderboard in persistentDataPath/Phone.json.
// Answers go back as UnitySendMessage does, to the "EventListener" object, on a later frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public class PhoneActivity : AndroidJavaObject
{
    static PhoneActivity instance;

    public static PhoneActivity Instance
    {
        get
        {
            if (instance == null) instance = new PhoneActivity();
            return instance;
        }
    }

    /// <summary>Test hook, never set by the game or the host: the next doPay is paid. Reset by that doPay.</summary>
    public static bool PayNext;

    /// <summary>What the leaderboard server keeps between runs.</summary>
    class Saved
    {
        public bool signedIn { get; set; }
        public Dictionary<string, int> scores { get; set; } = new Dictionary<string, int>();
    }

    string lastLeaderboard;

    protected override object CallMethod(string method, object[] args)
    {
        switch (method)
        {
            case "GetMemory":
                return TotalMemoryMB().ToString();
            case "GetTokenStatus":
                return Load().signedIn ? "true" : "false";
        }
        if (method.IndexOf("video", StringComparison.OrdinalIgnoreCase) >= 0
            && !method.StartsWith("show", StringComparison.OrdinalIgnoreCase))
            return "false";

        Print(method + "(" + string.Join(", ", args) + ")");
        Saved saved;
        switch (method)
        {
            case "LoginFacebook":
                saved = Load();
                saved.signedIn = true;
                Save(saved);
                Answer("LoginResult", "OK");
                break;
            case "SubmitScore":
                saved = Load();
                string board = args[0].ToString();
                int score = int.Parse(args[1].ToString());
                int best;
                if (!saved.scores.TryGetValue(board, out best) || score > best)
                {
                    saved.scores[board] = score;
                    Save(saved);
                }
                break;
            case "GetFriendInfo":
                lastLeaderboard = args[0].ToString();
                Answer("FriendRankData", Rows(lastLeaderboard));
                break;
            case "GetOilModeWorld":
                Answer("WorldRankData", Rows(lastLeaderboard));
                break;
            case "doPay":
                string paycode = args[1].ToString();
                if (PayNext)
                {
                    PayNext = false;
                    Answer("PurchaseSuccessEvent", "paid|" + paycode);
                }
                else
                {
                    Answer("PurchaseFailedEvent", "unpaid|" + paycode);
                }
                break;
            case "Share":
                Answer("ShareResult", "OK");
                break;
        }
        return null;
    }

    /// <summary>The local player's kept scores (of one leaderboard, or all when null) as the rank list JSON.</summary>
    string Rows(string leaderboard)
    {
        var rows = Load().scores.Where(s => leaderboard == null || s.Key == leaderboard)
            .OrderByDescending(s => s.Value)
            .Select((s, i) => new { rank = (i + 1).ToString(), score = s.Value, user = "You", icon = "null", me = true });
        return JsonSerializer.Serialize(rows.ToList());
    }

    static long TotalMemoryMB()
    {
        if (File.Exists("/proc/meminfo"))
            foreach (string line in File.ReadLines("/proc/meminfo"))
                if (line.StartsWith("MemTotal:"))
                    return long.Parse(line.Substring(9).Trim().Split(' ')[0]) / 1024;
        return GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024);
    }

    static string SavePath { get { return Path.Combine(Application.persistentDataPath, "Phone.json"); } }

    static Saved Load()
    {
        if (!File.Exists(SavePath)) return new Saved();
        return JsonSerializer.Deserialize<Saved>(File.ReadAllText(SavePath)) ?? new Saved();
    }

    static void Save(Saved saved)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(SavePath));
        File.WriteAllText(SavePath, JsonSerializer.Serialize(saved));
    }

    static void Answer(string method, string arg)
    {
        PhoneMessagePump.Post(method, arg);
    }

    internal static void Print(string text)
    {
        Console.WriteLine("[Phone] " + text);
    }
}

/// <summary>Delivers the phone's answers on the next frame, as UnitySendMessage does.</summary>
public class PhoneMessagePump : MonoBehaviour
{
    class Message { public string method, arg; public int frame; }

    static PhoneMessagePump pump;
    static readonly Queue<Message> queue = new Queue<Message>();

    internal static void Post(string method, string arg)
    {
        if (pump == null)
        {
            // A new pump starts a new world (the engine was reset): what the old one held is dropped.
            queue.Clear();
            GameObject go = new GameObject("PhoneMessagePump");
            DontDestroyOnLoad(go);
            pump = go.AddComponent<PhoneMessagePump>();
        }
        queue.Enqueue(new Message { method = method, arg = arg, frame = Time.frameCount });
    }

    void Update()
    {
        while (queue.Count > 0 && queue.Peek().frame < Time.frameCount)
        {
            Message message = queue.Dequeue();
            GameObject receiver = GameObject.Find("EventListener");
            if (receiver == null)
                PhoneActivity.Print("dropped " + message.method + "(" + message.arg + "): no EventListener object");
            else
                receiver.SendMessage(message.method, message.arg);
        }
    }
}

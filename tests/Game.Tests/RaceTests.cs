using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The race jobs in a Normal race, played through the host: a later run's save (not the first run,
/// tutorial done) and QuickStart from the splash, as a player gets there.
/// </summary>
public class RaceTests
{
    const string Hud = "GamePlay/Normal/";

    /// <summary>A later run's save: the given player ({money, gold, hpBox, n2o}) and extra entries.</summary>
    static HostSession Later(int money = 0, int gold = 0, int hpBox = 1, int n2o = 1, params string[] extra)
    {
        HostSession session = new HostSession();
        List<string> entries = new List<string>
        {
            "Boolean _|_ IsFirst _|_ False",
            "Boolean _|_ NewbieStatus _|_ False",
            "PlayerModel _|_ Player _|_ {\"money\":" + money + ",\"gold\":" + gold + ",\"hpBox\":" + hpBox + ",\"n2o\":" + n2o + "}",
        };
        entries.AddRange(extra);
        File.WriteAllText(session.SaveFile, string.Join("\n_|_\n", entries));
        return session;
    }

    /// <summary>QuickStart into the race; the commands start once the countdown is over.</summary>
    static string Race(HostSession session, params string[] commands)
    {
        return session.Run(new[] { "click Splash/QuickStart", "wait 12" }.Concat(commands).ToArray());
    }

    /// <summary>Every shown text or value of the objects whose path ends with path, in order.</summary>
    static List<string> Values(string output, string path)
    {
        return Regex.Matches(output, Regex.Escape(path) + " (?:= \"([^\"]*)\"|<([0-9.]+)>)")
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
    }

    static float Number(string text)
    {
        return float.Parse(Regex.Match(text, "[0-9.]+").Value, System.Globalization.CultureInfo.InvariantCulture);
    }

    [Fact]
    public void CountdownEndsThenTheCarSpeedsUpBrakesAndSteersByAxes()
    {
        string output = Race(Later(), "show",
            "axis Vertical 1", "wait 3", "show",
            "axis Vertical 0", "press Brake", "wait 3", "show", "release Brake",
            "axis Horizontal -1", "wait 1", "axis Horizontal 0", "wait 1", "show");
        Assert.Contains("UI Root/StartGame = \"Go\"", output);
        Assert.Contains(Hud + "TopLeft/Hp/Label = \"300/300\"", output);
        List<float> speed = Values(output, Hud + "TopRight/Speed").Select(Number).ToList();
        Assert.Equal(48, speed[0]);
        Assert.True(speed[1] > 80, "throttle: " + speed[1]);
        Assert.Equal(48, speed[2]);
        List<string> wrongWay = Values(output, Hud + "TopRight/Retrograde");
        Assert.Equal("0.0", wrongWay[2]);
        Assert.True(Number(wrongWay[3]) > 0.5f, "left of the middle: " + wrongWay[3]);
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Runs the start (host/) as a player would: a fresh process on a save folder of its own, fed a
/// script of commands on standard input. Each run is a new start of the game.
/// </summary>
public class HostSession
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-host-" + Guid.NewGuid().ToString("N"));

    public HostSession()
    {
        Directory.CreateDirectory(Folder);
    }

    public string SaveFile => Path.Combine(Folder, "GameData.txt");

    /// <summary>Starts the game, types the commands (a `quit` is added) and returns what it printed.</summary>
    public string Run(params string[] commands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "exec \"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            WorkingDirectory = Folder,
        };
        info.Environment["GAME_DATA_PATH"] = Folder;
        info.Environment["GAME_RANDOM_SEED"] = "7";
        using (Process process = Process.Start(info))
        {
            process.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
            process.StandardInput.Close();
            System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
            string output = process.StandardOutput.ReadToEnd();
            if (!process.WaitForExit(120000))
            {
                process.Kill();
            }
            return output + error.Result;
        }
    }

    /// <summary>A later run: a save with the first run and the tutorial behind it, and these entries.</summary>
    public static HostSession Later(params string[] entries)
    {
        HostSession session = new HostSession();
        File.WriteAllText(session.SaveFile, LaterSave(entries));
        return session;
    }

    /// <summary>The save file text of a later run, with these entries.</summary>
    public static string LaterSave(params string[] entries)
    {
        string[] start = { "Boolean _|_ IsFirst _|_ False", "Boolean _|_ NewbieStatus _|_ False" };
        return string.Join("\n_|_\n", start.Concat(entries)) + "\n_|_\n";
    }

    /// <summary>
    /// The host's scenes in this process on a later run's save, the commands run: what the host's
    /// commands cannot show (where things are, a component's state) is read from the objects.
    /// </summary>
    public static void InHome(params string[] commands)
    {
        SaveState.Fresh();
        File.WriteAllText(SaveState.File, LaterSave());
        UnityEngine.Engine.Reset();
        UnityEngine.Engine.RegisterScene("Home", HomeScene.Build);
        UnityEngine.Engine.RegisterScene("GamePlay", GamePlayScene.Build);
        UnityEngine.Engine.Start(0);
        UnityEngine.Engine.Run(0.5f);
        InProcess(commands);
    }

    /// <summary>Runs the commands in this process, as the host does.</summary>
    public static void InProcess(params string[] commands)
    {
        foreach (string command in commands)
        {
            Commands.Run(command);
        }
    }

    /// <summary>Runs the commands; no job may throw.</summary>
    public string Play(params string[] commands)
    {
        string output = Run(commands);
        Assert.DoesNotContain("[Exception]", output);
        return output;
    }

    /// <summary>A key's value as the save file holds it.</summary>
    public string Saved(string key)
    {
        return File.ReadAllText(SaveFile).Split("\n_|_\n").First(e => e.Split(" _|_ ")[1] == key).Split(" _|_ ")[2];
    }

    /// <summary>Every shown text or value of the objects whose path ends with path, in order.</summary>
    public static List<string> Values(string output, string path)
    {
        return Regex.Matches(output, Regex.Escape(path) + " (?:= \"([^\"]*)\"|<([0-9.]+)>)")
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
    }

    /// <summary>The first number in a shown text.</summary>
    public static float Number(string text)
    {
        return float.Parse(Regex.Match(text, "-?[0-9.]+").Value, System.Globalization.CultureInfo.InvariantCulture);
    }
}

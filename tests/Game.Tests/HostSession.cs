using System;
using System.Diagnostics;
using System.IO;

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
}

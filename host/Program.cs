// The start: plays Unity's part for the game. It registers the two scenes (built from the game's
// own classes in HomeScene and GamePlayScene), loads the first, runs the frames and takes a
// player's commands, one a line, from standard input until `quit` or the end of input.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Engine.RegisterScene("Home", HomeScene.Build);
        Engine.RegisterScene("GamePlay", GamePlayScene.Build);
        Engine.Start(0);
        Engine.Run(0.5f);
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Commands.Run(line.Trim()))
            {
                break;
            }
        }
        return 0;
    }
}

using UnityEngine;

/// <summary>Scene 1, "GamePlay", the race, built from the game's classes.</summary>
public static class GamePlayScene
{
    public static void Build()
    {
    }
}

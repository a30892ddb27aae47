using UnityEngine;

/// <summary>Scene 0, the home menu, built from the game's classes.</summary>
public static class HomeScene
{
    public static void Build()
    {
        Kit.Obj("DataInit").AddComponent<DataInit>();
    }
}

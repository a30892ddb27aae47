/*
 * Holds one multiplayer entry: a score, car index, user name and rank, with only a parameterless
 * constructor.
 */
using UnityEngine;

public class MultiplayerModel {
    public MultiplayerModel()
    { }

    public int score
    {
        get;
        set;
    }

    public int carIndex
    {
        get;
        set;
    }

    public string user
    {
        get;
        set;
    }

    public int rank
    {
        get;
        set;
    }
}

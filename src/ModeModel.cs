/*
 * Holds a game mode's unlock status and its best score as two int properties that default to zero.
 */
using UnityEngine;

public class ModeModel {

    public ModeModel()
    { }

    public ModeModel(int status,int highScore)
    {
        this.status = status;
        this.highScore = highScore;
    }

    //模式解锁状态
    public int status
    {
        get;
        set;
    }

    //模式对应最高记录
    public int highScore
    {
        get;
        set;
    }
}

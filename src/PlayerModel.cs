/*
 * Holds the player's money, gold, HP box and N2O counts as ints. DataInit creates one on a first
 * run and stores it through GameData.
 */
using UnityEngine;

public class PlayerModel
{
    public PlayerModel()
    { }

    public PlayerModel(int money = 0, int gold = 0, int hpBox = 0, int n2o = 0)
    {
        this.money = money;
        this.gold = gold;
        this.hpBox = hpBox;
        this.n2o = n2o;
    }

    public int money
    {
        get;
        set;
    }

    public int gold
    {
        get;
        set;
    }

    public int hpBox
    {
        get;
        set;
    }

    public int n2o
    {
        get;
        set;
    }
}

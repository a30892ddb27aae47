/*
 * Holds one leaderboard row with string rank, icon and user and an int score, ordered by score.
 */
using System;

public class RankModel : IComparable
{
    public RankModel()
    { }

    public string rank
    {
        get;
        set;
    }

    public string icon
    {
        get;
        set;
    }

    public string user
    {
        get;
        set;
    }

    public int score
    {
        get;
        set;
    }

    /// <summary>
    /// Sorts higher scores first. Equal scores compare as 0, and so does an argument that is null
    /// or not a RankModel, because the exception is swallowed.
    /// </summary>
    public int CompareTo(object obj)
    {
        int result = 0;
        try
        {
            RankModel model = (RankModel)obj;
            if (this.score < model.score)
                result = 1;
            else if (this.score > model.score)
                result = -1;
        }
        catch (Exception)
        {
        }
        return result;
    }
}

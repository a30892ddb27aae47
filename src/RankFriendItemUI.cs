/*
 * Fills one ranking row with the oilMode entry just above the player's current place. It redraws
 * on Start and on every "rank_friend_change" event.
 */
using UnityEngine;

public class RankFriendItemUI : MonoBehaviour
{
    public UILabel rank;
    public UILabel user;
    public UILabel score;
    public UITexture icon;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("rank_friend_change", RankChange);
    }

    void Start()
    {
        Init();
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("rank_friend_change", RankChange);
    }

    void RankChange(GameEvent gameEvent)
    {
        Init();
    }

    void Init()
    {
        // The displayed rank is one above the player's shown rank, and the list index is one lower
        // again because oilMode is zero-based. Example: myOilModeRank 3 and resultNum 2 show rank
        // 4 and read index 3.
        rank.text = (GlobalVariable.myOilModeRank + GlobalVariable.resultNum - 1).ToString();
        user.text = GlobalVariable.oilMode[GlobalVariable.myOilModeRank + GlobalVariable.resultNum - 2].user;
        score.text = GlobalVariable.oilMode[GlobalVariable.myOilModeRank + GlobalVariable.resultNum - 2].score.ToString();
        // The literal text "null" marks an entry without an icon, so no download is started.
        if (GlobalVariable.oilMode[GlobalVariable.myOilModeRank + GlobalVariable.resultNum - 2].icon != "null")
        {
            AsyncImageDownload.Instance.LoadingTexture(GlobalVariable.oilMode[GlobalVariable.myOilModeRank + GlobalVariable.resultNum - 2].icon, icon);
        }
    }
}

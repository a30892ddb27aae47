/*
 * Player's own row in the ranking result. It shows rank myOilModeRank + resultNum, this round's
 * score and the icon, then replays a highlight and recomputes the rank on each "rank_change".
 */
using UnityEngine;

public class RankMeItemUI : MonoBehaviour
{
    public UILabel rank;
    public UILabel score;
    public UITexture icon;

    public TweenAlpha lightAnim;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("rank_change", RankChange);
    }

    void Start()
    {
        rank.text = (GlobalVariable.myOilModeRank+ GlobalVariable.resultNum).ToString();
        // Copies the round score into meModel, so a later insert or sort of oilMode uses this
        // round's score.
        GlobalVariable.meModel.score = GlobalVariable.roundSocre;
        score.text = GlobalVariable.roundSocre.ToString();
        if (GlobalVariable.meModel.icon!="null")
        {
            AsyncImageDownload.Instance.LoadingTexture(GlobalVariable.meModel.icon, icon);
        }
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("rank_change", RankChange);
    }

    void RankChange(GameEvent gameEvent)
    {
        // Resetting first lets the flash restart even when the previous run already finished.
        lightAnim.ResetToBeginning();
        lightAnim.PlayForward();
        rank.text = (GlobalVariable.myOilModeRank + GlobalVariable.resultNum).ToString();
    }
}

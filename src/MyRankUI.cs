/*
 * Fills the player's own row in the rank view whenever "loading_me_data" arrives, using meModel
 * and, on the friend tab, the oilMode list. Nothing is drawn on enable or start, and nothing
 * happens while meModel is null.
 */
using UnityEngine;

public class MyRankUI : MonoBehaviour {

    public UILabel name;
    public UILabel score;
    public UILabel rank;
    public UITexture icon;
    private string id;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("loading_me_data", LoginResult);
	}
	
    void Start()
    {
    }

    void Update()
    {
	
	}

    void OnEnable () {
	}

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("loading_me_data", LoginResult);
    }

    private void Init()
    {
        if (GlobalVariable.meModel != null)
        {
            int temp = 0;
            // On the friend tab the rank comes from the list entry whose user matches the player,
            // with the last match winning, and is also saved to myOilModeRank. With no match, the
            // row shows 0.
            if (GlobalVariable.oilModeTabFriend)
            {
                for (int i = 0; i < GlobalVariable.oilMode.Count; i++)
                {
                    if (GlobalVariable.meModel.user == GlobalVariable.oilMode[i].user)
                    {
                        temp = int.Parse(GlobalVariable.oilMode[i].rank);
                        GlobalVariable.myOilModeRank = temp;
                    }
                }
            }
            else
            {
                // Off the friend tab the stored rank is zero-based: "0" shows as 1, and a negative
                // value such as "-1" shows "NO RANK".
                temp = int.Parse(GlobalVariable.meModel.rank) + 1;
            }

            if (GlobalVariable.oilModeTabFriend)
            {
                rank.text = temp +string.Empty;
            }
            else if(int.Parse(GlobalVariable.meModel.rank) >= 0)
            {
                rank.text = temp + string.Empty;
            }
            else
            {
                rank.text = "NO RANK";
            }
            name.text = GlobalVariable.meModel.user;
            score.text = GlobalVariable.meModel.score.ToString();
            // The icon loads asynchronously, so it can appear after the text.
            AsyncImageDownload.Instance.LoadingTexture(GlobalVariable.meModel.icon, icon);
        }
    }

    private void LoginResult(GameEvent gameEvent)
    {
        Init();
    }
}

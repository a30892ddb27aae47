/*
 * Draws one row of the friend ranking, picked by index from the oilMode list, at Start and again
 * on each "oilMode_friend_data" event. A row whose index is past the end of the list is blanked
 * instead.
 */
using UnityEngine;

public class OilFriendRankItemUI : MonoBehaviour {

    public int index;
    public UILabel name;
    public UILabel score;
    public UILabel rank;
    public UITexture icon;
    private GameObject meScore;

    void Awake()
    {
        // The My marker is looked up once in Awake and reused on every refresh.
        meScore = transform.FindChild("My").gameObject;
        GameEventHelper.dispatcher.addEventListener("oilMode_friend_data", LoadingData);
    }

	// Use this for initialization
	void Start () {
        Init();
	}
	
    void Update()
    {
	
	}

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("oilMode_friend_data", LoadingData);
    }

    private void LoadingData(GameEvent gameEvent)
    {
        Init();
    }

    private void Init()
    {
        if (GlobalVariable.oilMode.Count > index)
        {
            rank.text = GlobalVariable.oilMode[index].rank;
            name.text = GlobalVariable.oilMode[index].user;
            // Marks the row whose name matches the player, and only that row.
            if (name.text == GlobalVariable.meModel.user)
            {
                meScore.SetActive(true);
            }
            else
            {
                meScore.SetActive(false);
            }
            score.text = GlobalVariable.oilMode[index].score.ToString();
            // An icon given as the string "null" starts no download, so the row keeps whatever
            // texture it already had.
            if (GlobalVariable.oilMode[index].icon != "null")
            {
                AsyncImageDownload.Instance.LoadingTexture(GlobalVariable.oilMode[index].icon, icon);
            }
        }
        else
        {
            // For example, with three entries, rows with index 3 and above are emptied and
            // unmarked.
            rank.text = string.Empty;
            name.text = string.Empty;
            score.text = string.Empty;
            icon.mainTexture = null;
            meScore.SetActive(false);
        }
    }
}

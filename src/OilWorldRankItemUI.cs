/*
 * Fills one world ranking row from GlobalVariable.oilModeWorld at position index. It runs once in
 * Start and again on each oilMode_world_data event, so rows built before the list arrives refresh
 * when it does.
 */
using UnityEngine;

public class OilWorldRankItemUI : MonoBehaviour {
    public int index;
    public UILabel name;
    public UILabel score;
    public UILabel rank;
    public UITexture icon;
    public Texture2D rank_tx;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener(GameEventType.oilMode_world_data.ToString(), LoadingData);
    }

    // Use this for initialization
    void Start () {
        Init();
    }
    
    // Update is called once per frame
    void Update () {
	
	}
    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener(GameEventType.oilMode_world_data.ToString(), LoadingData);
    }

    private void LoadingData(GameEvent gameEvent)
    {
        Init();
    }

    private void Init()
    {
        // Rows past the end of the list are blanked rather than hidden, so a list shorter than the
        // row count leaves empty rows.
        if (GlobalVariable.oilModeWorld.Count > index)
        {
            rank.text = GlobalVariable.oilModeWorld[index].rank;
            name.text = GlobalVariable.oilModeWorld[index].user;
            score.text = GlobalVariable.oilModeWorld[index].score.ToString();
            // The literal text "null" and an empty string both mean no avatar; such rows show
            // rank_tx instead of starting a download.
            if (GlobalVariable.oilModeWorld[index].icon != "null" && GlobalVariable.oilModeWorld[index].icon.Length>0)
                AsyncImageDownload.Instance.LoadingTexture(GlobalVariable.oilModeWorld[index].icon, icon);
            else
                icon.mainTexture = rank_tx;
        }
        else
        {
            rank.text = string.Empty;
            name.text = string.Empty;
            score.text = string.Empty;
            icon.mainTexture = null;
        }
    }
}

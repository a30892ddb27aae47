/*
 * Shows one stage card as locked or unlocked, based on a saved flag keyed by SceneStatus plus
 * index. The card refreshes on each stage_unlock event.
 */
using UnityEngine;

public class StageItemUI : MonoBehaviour {
    public int index;
    private GameObject lockBg;
    private bool stageStatus;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener(GameEventType.stage_unlock.ToString(), StageUnlock);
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
        GameEventHelper.dispatcher.removeEventListener(GameEventType.stage_unlock.ToString(), StageUnlock);
    }

    private void Init()
    {
        if (GameData.HasKey(GameKey.SceneStatus.ToString() + index))
            stageStatus = GameData.GetBool(GameKey.SceneStatus.ToString() + index);
        else
        {
            // With no saved flag, only stage 0 starts unlocked; the default is written and saved
            // at once so later reads find the key.
            stageStatus = index == 0 ? true : false;
            GameData.SetBool(GameKey.SceneStatus.ToString() + index, stageStatus);
            GameData.Save(false);
        }
        lockBg = transform.FindChild("Lock").gameObject;

        // Locked cards are tinted gray and show their Lock child; unlocked ones are white with
        // Lock hidden.
        transform.GetComponent<UISprite>().color = stageStatus ? Color.white : Color.gray;

        transform.FindChild("Name").GetComponent<UILabel>().text = Localization.Get(SceneConfig.scenePropertys[index].name);

        lockBg.SetActive(stageStatus ? false : true);
    }

    private void StageUnlock(GameEvent gameEvent)
    {
        Init();
    }
}

/*
 * HP box item button that shows how many boxes the player has. Recovery does not spend a box
 * itself; it raises item_recovery. The count drops only when an item_consume event arrives, which
 * lowers hpBox, saves it and updates the label. With no boxes, a tap raises gameplay_skip with
 * GetItem outside newbie mode. item_refresh redraws the count and hides the Get hint when boxes
 * are available again.
 */
using UnityEngine;

public class RecoveryHp : MonoBehaviour
{
    private UILabel num;
    private GameObject getTips;

    // Use this for initialization
    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("item_consume", HpBoxComsume);
        GameEventHelper.dispatcher.addEventListener("item_refresh", HpBoxRefresh);
    }

    // Use this for initialization
    void Start()
    {
        num = transform.FindChild("Num").GetComponent<UILabel>();
        getTips = transform.FindChild("Get").gameObject;

        num.text = GlobalVariable.player.hpBox + string.Empty;
        if (GlobalVariable.player.hpBox <= 0)
        {
            getTips.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("item_consume", HpBoxComsume);
        GameEventHelper.dispatcher.removeEventListener("item_refresh", HpBoxRefresh);
    }

    public void Recovery()
    {
        if (GlobalVariable.player.hpBox > 0)
        {
            // No sound plays here, unlike the empty case below.
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("item_recovery"), this);
        }
        else
        {
            if (GlobalVariable.isNewbie == false)
            {
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);

                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("gameplay_skip", "GetItem"), this);
            }
        }
    }

    private void HpBoxComsume(GameEvent gameEvent)
    {
        // This runs for every item_consume event, whichever object raised it.
        GlobalVariable.player.hpBox--;
        num.text = GlobalVariable.player.hpBox + string.Empty;
        GameDataManger.SetPlayerModel();

        if (GlobalVariable.player.hpBox <= 0)
        {
            getTips.SetActive(true);
        }
    }

    private void HpBoxRefresh(GameEvent gameEvent)
    {
        num.text = GlobalVariable.player.hpBox + string.Empty;
        if (GlobalVariable.player.hpBox > 0)
        {
            getTips.SetActive(false);
        }
    }
}

/*
 * Drives the super nitro item button and its count of owned items. OpenSuperN2o spends one item,
 * raises start_n2o and sets isItemN2o. FixedUpdate then counts cdTime down, fills the Black sprite
 * as a cooldown overlay, and when time runs out clears the flag and raises stop_n2o and
 * close_wing. With no items, a tap raises gameplay_skip with GetItem instead, and item_refresh
 * redraws the count.
 */
using UnityEngine;

public class ItemN2o : MonoBehaviour
{
    private UILabel num;
    private UISprite black;
    private GameObject getTips;

    /// <summary>
    /// Seconds of item nitro left. It is set to 17 on use while the overlay divides by 15, so the
    /// ratio stays at or above 1 for the first 2 seconds and reaches 0.5 with 7.5 seconds left.
    /// </summary>
    private float cdTime = 0.0f;

    // Use this for initialization
    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("item_refresh", N2oRefresh);
    }

    // Use this for initialization
    void Start()
    {
        num = transform.FindChild("Num").GetComponent<UILabel>();
        black = transform.FindChild("Black").GetComponent<UISprite>();
        getTips = transform.FindChild("Get").gameObject;

        num.text = GlobalVariable.player.n2o + string.Empty;
        if (GlobalVariable.player.n2o <= 0)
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
        GameEventHelper.dispatcher.removeEventListener("item_refresh", N2oRefresh);
    }

    void FixedUpdate()
    {
        if (GlobalVariable.isItemN2o)
        {
            // This runs in game time: at timeScale 0 no fixed steps happen, so the countdown stops
            // while the game is paused.
            cdTime -= Time.deltaTime;
            black.fillAmount = cdTime / 15.0f;
            if (cdTime < 0.0f)
            {
                GlobalVariable.isItemN2o = false;
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("stop_n2o"), this);
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("close_wing"), this);
            }
        }
    }

    public void OpenSuperN2o()
    {
        if (GlobalVariable.player.n2o > 0)
        {
            // Use needs no item nitro already running and isSuperN2oCacheStatus set to true.
            // Otherwise the tap does nothing, not even a sound.
            if (GlobalVariable.isItemN2o == false && GlobalVariable.isSuperN2oCacheStatus == true)
            {
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);

                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("start_n2o"), this);
                GlobalVariable.isItemN2o = true;
                cdTime = 17.0f;
                GlobalVariable.player.n2o--;
                num.text = GlobalVariable.player.n2o + string.Empty;
                // Saves the lowered count at once.
                GameDataManger.SetPlayerModel();

                if (GlobalVariable.player.n2o <= 0)
                {
                    getTips.SetActive(true);
                }
            }
        }
        else
        {
            // During newbie mode an empty slot ignores the tap.
            if (GlobalVariable.isItemN2o == false && GlobalVariable.isNewbie == false)
            {
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);

                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("gameplay_skip", "GetItem"), this);
            }
        }
    }

    private void N2oRefresh(GameEvent gameEvent)
    {
        num.text = GlobalVariable.player.n2o + string.Empty;
        // The Get hint is only hidden here. Start and OpenSuperN2o show it when the count reaches
        // zero.
        if (GlobalVariable.player.n2o > 0)
        {
            getTips.SetActive(false);
        }
    }
}

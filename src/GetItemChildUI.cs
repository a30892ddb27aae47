/*
 * One offer in the item shop. It spends gold and adds num units to the health box count or the
 * nitrous count, then tells the UI to refresh.
 */
using UnityEngine;

public class GetItemChildUI : MonoBehaviour 
{
    public ItemStore item;
    public int price;
    public int num;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void BuyItem()
    {
        // Holding exactly the price is enough; otherwise a lack-of-gold dialog is requested and
        // nothing changes.
        if (GlobalVariable.player.gold >= price)
        {
            GlobalVariable.player.gold -= price;
            // Every ItemStore value other than Hp adds to n2o.
            if (item == ItemStore.Hp)
            {
                GlobalVariable.player.hpBox += num;
            }
            else
            {
                GlobalVariable.player.n2o += num;
            }

            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("item_refresh", null), this);
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("gold_change", null), this);
        }
        else
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "lack"), "Gold");
        }
    }
}

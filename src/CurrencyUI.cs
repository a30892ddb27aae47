using UnityEngine;

/// <summary>
/// 顶栏的钞票和金币: every purchase and reward changes GlobalVariable.player and sends
/// money_change or gold_change; this shows the new balance and saves the player.
/// </summary>
public class CurrencyUI : MonoBehaviour
{
    public UILabel money;
    public UILabel gold;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener(GameEventType.money_change.ToString(), MoneyChange);
        GameEventHelper.dispatcher.addEventListener(GameEventType.gold_change.ToString(), MoneyChange);
    }

    void OnEnable()
    {
        Refresh();
    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener(GameEventType.money_change.ToString(), MoneyChange);
        GameEventHelper.dispatcher.removeEventListener(GameEventType.gold_change.ToString(), MoneyChange);
    }

    private void MoneyChange(GameEvent gameEvent)
    {
        // The senders (unlock, upgrades, store, game over) only change the balance, so it is saved here.
        GameDataManger.SetPlayerModel();
        Refresh();
    }

    private void Refresh()
    {
        money.text = GlobalVariable.player.money.ToString();
        gold.text = GlobalVariable.player.gold.ToString();
    }
}

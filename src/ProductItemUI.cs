/*
 * Handles one store product. Buy either checks gold on the spot or starts a paid purchase through
 * ProductConfig. On success, either path fires store_buy_success and arms a 1.1 second timer.
 * Update counts that timer down, then calls PlayAnimMoney, which applies the balance change after
 * the coin animation has played.
 */
using UnityEngine;

public class ProductItemUI : MonoBehaviour {
    public MoneyType money;
    public int num;
    public int price;
    public ProductName iabType;

    private bool isAnim;
    private float animTime;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (isAnim)
        {
            // Unscaled time keeps the countdown running even when Time.timeScale is zero.
            animTime -= Time.unscaledDeltaTime;
            if (animTime < 0)
            {
                PlayAnimMoney();
                isAnim = false;
            }
        }
	}

    /// <summary>
    /// 购买
    /// </summary>
    public void Buy()
    {
        switch (money)
        {
            case MoneyType.Dollar:
                // This only checks the balance; nothing is deducted until PlayAnimMoney, which
                // checks gold again and skips the exchange if gold no longer covers price.
                if (GlobalVariable.player.gold >=price)
                {
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.effect_sound.ToString(), "OK"), this);

                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.store_buy_success.ToString(), money), this);

                    isAnim = true;
                    animTime = 1.1f;
                }
                else
                {
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.effect_sound.ToString(), "NoMoney"), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.car_info_tips.ToString(), Localization.Get("Dialog_lake_gold")), "GameOver");
                }
                break;
            case MoneyType.Gold:
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.effect_sound.ToString(), "OK"), this);
                // Nothing more happens here until Pay invokes BuySuccess, which starts the same
                // animation and timer path as the Dollar case.
                ProductConfig.Products[iabType].Pay(BuySuccess);
                break;
        }
    }

    private void PlayAnimMoney()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.effect_sound.ToString(), "StoreBuy"), this);
        switch (money)
        {
            case MoneyType.Dollar:
                if (GlobalVariable.player.gold >= price)
                {
                    GlobalVariable.player.money += num;
                    GlobalVariable.player.gold -= price;
                    
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.money_change.ToString()), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.gold_change.ToString()), this);
                }
                break;
            case MoneyType.Gold:
                // The grant comes from the product config's jewelNum rather than num, and
                // isPaymentComplete is raised only on this branch.
                GlobalVariable.player.gold += ProductConfig.Products[iabType].jewelNum;
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.gold_change.ToString()), this);

                GlobalVariable.isPaymentComplete = true;
                break;
        }
    }
    /// <summary>
    /// 购买成功
    /// </summary>
    private void BuySuccess(ProductName product)
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.store_buy_success.ToString(), MoneyType.Gold), this);

        isAnim = true;
        animTime = 1.1f;
    }
}

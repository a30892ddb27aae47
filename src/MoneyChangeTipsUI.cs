/*
 * Spawns a row of currency icons each time a store purchase succeeds, listening for
 * store_buy_success from Awake until OnDestroy. The event payload picks both the icon sprite and
 * the shared point that every spawned TweenPosition flies toward.
 */
using UnityEngine;

public class MoneyChangeTipsUI : MonoBehaviour {
    public Vector3[] animVector;
    public GameObject money;

    private MoneyType moneyType;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener(GameEventType.store_buy_success.ToString(), AnimStart);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener(GameEventType.store_buy_success.ToString(), AnimStart);
    }

    private void AnimStart(GameEvent gameEvent)
    {
        // The payload is cast through int, so it must be a boxed MoneyType or int; any value other
        // than Dollar gets the gold sprite and the gold target.
        moneyType = (MoneyType)(int)gameEvent.eventParams;

        for (int i = 0; i < animVector.Length; i++)
        {
            // One clone per animVector entry, parented here and started at that entry's local
            // offset, so the array length sets how many icons fly.
            GameObject m_money = Instantiate(money) as GameObject;
            m_money.transform.parent = this.transform;
            m_money.transform.localPosition = animVector[i];
            m_money.GetComponent<TweenPosition>().from = animVector[i];
            m_money.GetComponent<TweenPosition>().to = moneyType == MoneyType.Dollar ? new Vector3(-210, 250, 0) : new Vector3(-380, 250, 0);
            m_money.GetComponent<UISprite>().spriteName = moneyType == MoneyType.Dollar ? "get_an_dollar" : "get_an_gold";
        }
    }
}

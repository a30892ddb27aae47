/*
 * Shows the player's multiplayer place as "n / 4", taking n from the parameter of each
 * "multiplayer_rank_change" event.
 */
using UnityEngine;

public class RankInfoUI : MonoBehaviour
{
    UILabel rank;
    int rankValue;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("multiplayer_rank_change", RankChange);
    }

    void Start()
    {
        rank = GetComponent<UILabel>();
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("multiplayer_rank_change", RankChange);
    }

    void RankChange(GameEvent gameEvent)
    {
        // Example: a parameter of 2 shows "2 / 4".
        rank.text = gameEvent.eventParams.ToString() + " / 4";
    }
}

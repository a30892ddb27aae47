/*
 * Shows the car's forward distance on this object's UILabel every physics step, and when
 * "GameOverData" fires, copies that text onto the game-over screen along with a money value
 * derived from it.
 */
using UnityEngine;
public class DistanceUI : MonoBehaviour {
    private UILabel distance;
    public DistanceUI() {
    }
    private void Awake() {
        GameEventHelper.dispatcher.addEventListener("GameOverData", new GameEventListener.EventListenerDelegate(GameOver));
    }
    private void Start() {
        distance = GetComponent<UILabel>();
    }
    private void Update() {
    }
    private void OnDestroy() {
        GameEventHelper.dispatcher.removeEventListener("GameOverData", new GameEventListener.EventListenerDelegate(GameOver));
    }
    private void FixedUpdate() {
        // The z position is divided by 1000 and shown to two decimals, so z = 1234 displays
        // "1.23".
        distance.text = (CarControl.currentPostion.z / 1000.0f).ToString("0.00");
    }
    private void GameOver(GameEvent gameEvent) {
        GameOverUI data = gameEvent.target as GameOverUI;
        data.distance.text = distance.text.Trim();
        // Ten per displayed unit, rounded up: "1.23" gives 12.3, so 13.
        data.distanceMoney.text = Mathf.CeilToInt(float.Parse(data.distance.text) * 10) + string.Empty;
    }
}

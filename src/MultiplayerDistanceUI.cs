/*
 * Shows the remaining straight-line distance to the finish in a multiplayer race. Nothing is drawn
 * until the multiplayer_distance_finish event supplies both transforms from its DistanceCheck
 * sender; after that, FixedUpdate refreshes the label.
 */
using UnityEngine;

public class MultiplayerDistanceUI : MonoBehaviour
{
    private UILabel distance;
    private Transform player;
    private Transform finish;
    private bool isLoad;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("multiplayer_distance_finish", Distacne);
    }

	// Use this for initialization
	void Start () 
    {
        distance = GetComponent<UILabel>();
        isLoad = false;
	}

	// Update is called once per frame
	void Update () 
    {

	}

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("multiplayer_distance_finish", Distacne);
    }

    void FixedUpdate()
    {
        if (isLoad)
        {
           // The cast truncates, so 12.9 units shows 12.
           distance.text = ((int)Vector3.Distance(player.position, finish.position)).ToString();
        }
    }

    private void Distacne(GameEvent gameEvent)
    {
        DistanceCheck mTemp = gameEvent.target as DistanceCheck;
        player = mTemp.GetFinishTransform(false);
        finish = mTemp.GetFinishTransform(true);
        isLoad = true;
    }
}

/*
 * Switches between the friend and world ranking lists according to the name of the pressed button.
 */
using UnityEngine;

public class RankListUI : MonoBehaviour {
    public GameObject friend;
    public GameObject world;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ChangeList(GameObject obj)
    {
        // Any button not named FriendBtn selects the world list, which is requested only while it
        // is still empty; loading_me_data fires once both lists hold entries.
        GlobalVariable.oilModeTabFriend = obj.name == "FriendBtn";
        friend.SetActive(obj.name=="FriendBtn"?true:false);
        world.SetActive(obj.name == "FriendBtn" ? false : true);

        if (obj.name != "FriendBtn" && GlobalVariable.oilModeWorld.Count<=0)
        {
            RankInterface.GetOilModeWorld();
        }
        if (GlobalVariable.oilMode.Count>0 && GlobalVariable.oilModeWorld.Count>0)
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("loading_me_data"), this);
        }
    }
}

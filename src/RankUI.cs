/*
 * Reveals the ranking panel and hides the login button once the player is logged in, either
 * already at Start or after a loginResult event carrying "OK". MoveRankList slides the list
 * between two heights, spins the arrow, and toggles myRank shortly afterward.
 */
using UnityEngine;

public class RankUI : MonoBehaviour {
    public GameObject rankList;
    public GameObject myRank;
    public GameObject arrow;
    public GameObject loginBtn;
    private bool isMove;
    private int num;
    
    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener(GameEventType.loginResult.ToString(), LoginResult);
    }

	// Use this for initialization
	void Start () {
        if(GlobalVariable.isLogin)
        {
            loginBtn.SetActive(false);
            myRank.SetActive(true);
            rankList.SetActive(true);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener(GameEventType.loginResult.ToString(), LoginResult);
    }

    public void MoveRankList()
    {
        TweenPosition.Begin(rankList, 0.5f, new Vector3(0, isMove ? -408 : -50, 0));
        TweenRotation.Begin(arrow, 0.5f, Quaternion.Euler(new Vector3(0,0,isMove?0:180)));
        // isMove flips only in MyRankHide, 0.4 s later, so a second call inside that window tweens
        // toward the same target again.
        Invoke("MyRankHide", 0.4f);
    }
    private void MyRankHide()
    {
        myRank.SetActive(isMove ? false : true); 
        isMove = !isMove;
    }

    public void LoginFB()
    {
        RankInterface.LoginFacebook();
    }

    private void LoginResult(GameEvent gameEvent)
    {
        // Any other payload leaves the login button in place and isLogin unchanged.
        if (gameEvent.eventParams.ToString() == "OK")
        {
            loginBtn.SetActive(false);
            myRank.SetActive(true);
            rankList.SetActive(true);
            GlobalVariable.isLogin = true;
        }
    }
}

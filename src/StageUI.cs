/*
 * Drives the stage selection carousel: stage holds the cards, and tempSceneIndex marks the centred
 * one. Init places the cards instantly and ItemAnim tweens them over 0.5 s. Buttons and horizontal
 * swipes move the index between 0 and 3 through BtnClick, which then shows either the unlock
 * button with its price or the play button, based on the saved SceneStatus flag. UnlockScene pays
 * in money or gold and saves the flag; PlayGame commits the index and fires homepage_skip.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageUI : MonoBehaviour {
    public GameObject[] stage;
    public GameObject leftBtn;
    public GameObject rightBtn;
    public GameObject unlockBtn;
    public GameObject playBtn;

    /// <summary>
    /// Depth step between cards; each card uses depth d for its sprite and d + 1 for its Name and
    /// Lock children, so the labels draw over their own card.
    /// </summary>
    private int minDepth = 2;
    /// <summary>
    /// Horizontal gap between stacked side cards, added outward from leftStartPonstion and
    /// rightStartPonstion.
    /// </summary>
    private int ponstionX = 50;
    private int tempSceneIndex;
    private int leftStartPonstion = -250;    
    private int rightStartPonstion = 250;
    /// <summary>
    /// Swipe gate: it is cleared when a swipe moves the carousel and set again by ResetAnim, so a
    /// drag moves at most one card until then.
    /// </summary>
    private bool isMove = true;
    private Vector2 first = Vector2.zero;
    private Vector2 second = Vector2.zero;

	// Use this for initialization
	void Start () {
        tempSceneIndex = GlobalVariable.sceneIndex;

        tempSceneIndex = 0;
        // Init runs with index 0, so the first card opens centred.
        Init();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    private void Init()
    {
        for (int i = 0; i < stage.Length; i++)
        {
            if (i < tempSceneIndex)
            {
                // Left cards stack outward from x -250. With tempSceneIndex 3, card 2 sits at
                // -250, card 1 at -300 and card 0 at -350, each turned -60 degrees and pushed back
                // to z 150.
                stage[i].transform.localPosition = new Vector3(leftStartPonstion - ponstionX * (tempSceneIndex - (i+1)), 0, 150);
                stage[i].transform.localRotation = Quaternion.Euler(new Vector3(0,-60,0));
                stage[i].transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                // Depth 2(i+1) grows toward the centre, so nearer left cards draw over farther
                // ones; with index 3, cards 0 to 2 get 2, 4 and 6.
                stage[i].GetComponent<UISprite>().depth = minDepth * (i + 1);
                stage[i].transform.FindChild("Name").GetComponent<UILabel>().depth = minDepth * (i + 1) + 1;
                stage[i].transform.FindChild("Lock").GetComponent<UISprite>().depth = minDepth * (i + 1) + 1;
            }
            else if(i==tempSceneIndex)
            {
                stage[i].transform.localPosition = Vector3.zero;
                stage[i].transform.localRotation = Quaternion.Euler(Vector3.zero);
                stage[i].transform.localScale = Vector3.one;
                // The centred card gets 2 × stage.Length, which is above every side card: with
                // four cards, 8 against at most 6.
                stage[i].GetComponent<UISprite>().depth = minDepth * stage.Length;
                stage[i].transform.FindChild("Name").GetComponent<UILabel>().depth = minDepth * stage.Length + 1;
                stage[i].transform.FindChild("Lock").GetComponent<UISprite>().depth = minDepth * stage.Length + 1;
            }
            else
            {
                // Right cards mirror the left. With four cards and index 0, card 1 sits at 250,
                // card 2 at 300 and card 3 at 350, with depths 6, 4 and 2, so the nearest draws on
                // top.
                stage[i].transform.localPosition = new Vector3( rightStartPonstion + ponstionX * (i - 1 - tempSceneIndex), 0, 150);
                stage[i].transform.localRotation = Quaternion.Euler(new Vector3(0, 60, 0));
                stage[i].transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                stage[i].GetComponent<UISprite>().depth = minDepth * (stage.Length - i);
                stage[i].transform.FindChild("Name").GetComponent<UILabel>().depth = minDepth * (stage.Length - i) + 1;
                stage[i].transform.FindChild("Lock").GetComponent<UISprite>().depth = minDepth * (stage.Length - i) + 1;
            }
        }

        // Index 3 is the fixed last position. At either end only that side's button is hidden; the
        // other button keeps its current state.
        if (tempSceneIndex <= 0)
        {
            leftBtn.SetActive(false);
        }
        else if (tempSceneIndex >= 3)
        {
            rightBtn.SetActive(false);
        }
        else
        {
            leftBtn.SetActive(true);
            rightBtn.SetActive(true);
        }
    }

    void OnGUI()
    {
        if (GlobalVariable.isDialogShow)
            return;

        if(Event.current.type==EventType.mouseDown)
        {
            first = Event.current.mousePosition;
        }
        if(Event.current.type==EventType.mouseDrag)
        {
            second = Event.current.mousePosition;

            // A leftward drag of more than 20 pixels in one event step, starting between a quarter
            // of the screen height and the height divided by 1.4, acts like the right button and
            // moves to the next card.
            if(second.x<first.x && Mathf.Abs(second.x-first.x)>20 &&(first.y>Screen.height/4f && first.y<Screen.height/1.4f) && isMove && tempSceneIndex<3)
            {
                BtnClick(rightBtn);
                isMove = false;
            }
            // A rightward drag does the same through the left button; isMove then blocks further
            // swipes until ResetAnim runs.
            if(second.x>first.x && Mathf.Abs(second.x-first.x)>20 &&(first.y>Screen.height/4f && first.y<Screen.height/1.4f) && isMove && tempSceneIndex>0)
            {
                BtnClick(leftBtn);
                isMove = false;
            }

            first = second;
        }
        if(Event.current.type==EventType.mouseUp)
        {
            first = new Vector2(0,0);
            second = new Vector2(0,0);
        }
    }

    

    private void ChangeScene()
    {
    }

    public void BtnClick(GameObject obj)
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.effect_sound.ToString(), "OK"), this);
        // Only objects named Left or Right move the carousel; any other name still plays the sound
        // and refreshes the unlock and play buttons below.
        switch(obj.name)
        {
            case "Left":
                if (tempSceneIndex > 0)
                {
                    tempSceneIndex--;
                    if (tempSceneIndex == 0)
                    {
                        leftBtn.SetActive(false);
                    }
                }
                // ItemAnim runs even when the index is already at an end, retweening the cards in
                // place and restarting the isMove timer.
                ItemAnim();
                rightBtn.SetActive(true);
                break;
            case "Right":
                if (tempSceneIndex < 3)
                {
                    tempSceneIndex++;
                    if (tempSceneIndex == 3)
                    {
                        rightBtn.SetActive(false);
                    }
                }
                ItemAnim();
                leftBtn.SetActive(true);
                break;
        }

        // isLock holds the saved SceneStatus flag, which StageItemUI treats as unlocked; when it
        // is true, play shows and unlock hides.
        bool isLock = GameData.GetBool(GameKey.SceneStatus.ToString() + tempSceneIndex);
        unlockBtn.SetActive(isLock ? false : true);
        if (unlockBtn.activeInHierarchy)
        {
            unlockBtn.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = SceneConfig.scenePropertys[tempSceneIndex].unLockMoneyType == MoneyType.Dollar ? "get_an_dollar" : "get_an_gold";
            // With an unLockPrice of 500, the label reads x500, next to an icon chosen by the
            // stage's currency.
            unlockBtn.transform.FindChild("Label").GetComponent<UILabel>().text = "x" + SceneConfig.scenePropertys[tempSceneIndex].unLockPrice;
        }
        playBtn.SetActive(isLock ? true : false);
    }

    public void UnlockScene()
    {
        // Both branches follow the same steps in different currencies. On success, the stage
        // becomes GlobalVariable.sceneIndex, its flag is set, and stage_unlock makes each
        // StageItemUI re-read it.
        switch (SceneConfig.scenePropertys[tempSceneIndex].unLockMoneyType)
        {
            case MoneyType.Dollar:
                if (GlobalVariable.player.money >= SceneConfig.scenePropertys[tempSceneIndex].unLockPrice)
                {
                    GlobalVariable.player.money -= SceneConfig.scenePropertys[tempSceneIndex].unLockPrice;
                    GlobalVariable.sceneIndex = tempSceneIndex;
                    GameData.SetBool(GameKey.SceneStatus.ToString() + GlobalVariable.sceneIndex, true);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.money_change.ToString()), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.stage_unlock.ToString()), this);

                    unlockBtn.SetActive(false);
                    playBtn.SetActive(true);

                    GameDataManger.SetPlayerModel();
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.effect_sound.ToString(), "OK"), this);
                    UnlockStats(MoneyType.Dollar);
                }
                else
                {
                    // With too little money, the lack dialog opens for DialogName.Cash and the
                    // NoMoney sound plays; nothing is deducted.
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.show_dialog.ToString(), LayerDialog.lack.ToString()), DialogName.Cash.ToString());
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.effect_sound.ToString(), "NoMoney"), this);
                }
                break;
            case MoneyType.Gold:
                if (GlobalVariable.player.gold >= SceneConfig.scenePropertys[tempSceneIndex].unLockPrice)
                {
                    GlobalVariable.player.gold -= SceneConfig.scenePropertys[tempSceneIndex].unLockPrice;
                    GlobalVariable.sceneIndex = tempSceneIndex;
                    GameData.SetBool(GameKey.SceneStatus.ToString() + GlobalVariable.sceneIndex, true);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.gold_change.ToString()), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.stage_unlock.ToString()), this);
                    unlockBtn.SetActive(false);
                    playBtn.SetActive(true);

                    GameDataManger.SetPlayerModel();
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.effect_sound.ToString(), "OK"), this);
                    UnlockStats(MoneyType.Gold);
                }
                else
                {
                    // A gold shortfall opens the same dialog for DialogName.Gold.
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.show_dialog.ToString(), LayerDialog.lack.ToString()), DialogName.Gold.ToString());
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.effect_sound.ToString(), "NoMoney"), this);
                }
                break;
        }
    }

    public void PlayGame()
    {
        // Commits the centred card as GlobalVariable.sceneIndex and stores it through
        // SetCurrentScene before asking the homepage to switch with Play.
        GlobalVariable.sceneIndex = tempSceneIndex;
        GameDataManger.SetCurrentScene();

        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("homepage_skip", "Play"), this);
    }

    private void ItemAnim()
    {
        // Targets match Init; depths change at once while position, rotation and scale tween over
        // 0.5 s, so draw order switches before cards arrive.
        for(int i=0;i<stage.Length;i++)
        {
            if (i < tempSceneIndex)
            {
                TweenPosition.Begin(stage[i], 0.5f, new Vector3(leftStartPonstion - ponstionX * (tempSceneIndex - (i+1)), 0, 150));
                TweenRotation.Begin(stage[i], 0.5f, Quaternion.Euler(new Vector3(0,-60,0)));
                TweenScale.Begin(stage[i], 0.5f, new Vector3(0.8f, 0.8f, 1f));
                stage[i].GetComponent<UISprite>().depth = minDepth * (i + 1);
                stage[i].transform.FindChild("Name").GetComponent<UILabel>().depth = minDepth * (i + 1) + 1;
                stage[i].transform.FindChild("Lock").GetComponent<UISprite>().depth = minDepth * (i + 1) + 1;
            }
            else if(i==tempSceneIndex)
            {
                TweenPosition.Begin(stage[i], 0.5f, Vector3.zero);
                TweenRotation.Begin(stage[i], 0.5f, Quaternion.Euler(Vector3.zero));
                TweenScale.Begin(stage[i], 0.5f, Vector3.one);
                stage[i].GetComponent<UISprite>().depth = minDepth * stage.Length;
                stage[i].transform.FindChild("Name").GetComponent<UILabel>().depth = minDepth * stage.Length + 1;
                stage[i].transform.FindChild("Lock").GetComponent<UISprite>().depth = minDepth * stage.Length + 1;
            }
            else
            {
                TweenPosition.Begin(stage[i], 0.5f, new Vector3(rightStartPonstion + ponstionX * (i - 1 - tempSceneIndex), 0, 150));
                TweenRotation.Begin(stage[i], 0.5f, Quaternion.Euler(new Vector3(0,60,0)));
                TweenScale.Begin(stage[i], 0.5f, new Vector3(0.8f, 0.8f, 1f));
                stage[i].GetComponent<UISprite>().depth = minDepth * (stage.Length - i);
                stage[i].transform.FindChild("Name").GetComponent<UILabel>().depth = minDepth * (stage.Length - i) + 1;
                stage[i].transform.FindChild("Lock").GetComponent<UISprite>().depth = minDepth * (stage.Length - i) + 1;
            }
        }
        // isMove comes back after 0.4 s, slightly before the 0.5 s tweens end.
        Invoke("ResetAnim", 0.4f);
    }

    private void ResetAnim()
    {
        isMove = true;
    }

    private void UnlockStats(MoneyType money)
    {
        // Reports the unlock with the stage's config name and the currency used through
        // UmengInterface.TrackEvent.
        Dictionary<string, string> stats = new Dictionary<string, string>();
        stats.Add("UnlockScene", SceneConfig.scenePropertys[tempSceneIndex].name);
        stats.Add("UnlockType", money.ToString());

        UmengInterface.TrackEvent(UmengEvent.Unlock, stats);
    }
}

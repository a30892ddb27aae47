/*
 * Runs the car-selection screen. Horizontal swipes step GlobalVariable.carIndex through cars 0 to
 * 9, and Unlock spends cash or gold on the shown car. Play leads either to mode selection or,
 * after a wait of random length, to a randomly chosen multiplayer scene. Changes are announced
 * through GameEventHelper.dispatcher; "carport_upgrade" makes CarAttrUI and CarPortLevelUI redraw
 * from the new car data. The side panels slide out and back on "carport_hide" and "carport_show",
 * and the back action fades a black overlay over a swap to the splash screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarPortUI : MonoBehaviour
{
    public GameObject left;
    public GameObject right;
    public GameObject bottom;
    public GameObject top;
    public GameObject splash;
    public GameObject banner;
    public GameObject black;
    public GameObject car3d;

    public PreviewCarUI previewCar;

    /// <summary>
    /// Pointer position at the last press or drag step. Both values are reset to zero on MouseUp.
    /// </summary>
    private Vector2 first = Vector2.zero;
    private Vector2 second = Vector2.zero;

    /// <summary>
    /// Set to false after a car change and back to true by ResetAnim 0.4 s later, so one swipe
    /// changes the car only once.
    /// </summary>
    private bool isMove = true;

    private void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("carport_hide", HideUI);
        GameEventHelper.dispatcher.addEventListener("carport_show", ShowUI);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnGUI()
    {
        // While a dialog is open, swipes are ignored entirely.
        if (GlobalVariable.isDialogShow)
        {
            return;
        }

        if (Event.current.type == EventType.MouseDown)
        {
            first = Event.current.mousePosition;
        }

        if (Event.current.type == EventType.MouseDrag)
        {
            second = Event.current.mousePosition;

            // A leftward move of more than 20 pixels moves to the next car. Because first is set
            // to second after each drag event, the 20 pixels are measured from the previous drag
            // position, not from the press. The press must lie between height/5 and height/1.2 in
            // GUI coordinates (origin top left), for example y from 200 to about 833 on a 1000 px
            // screen. carIndex < 9 keeps the result at most 9.
            if (second.x < first.x && Mathf.Abs(second.x - first.x) > 20f && first.y > Screen.height / 5f && first.y < Screen.height / 1.2f && isMove && GlobalVariable.carIndex < 9)
            {
                // The string sent to the preview depends on the index before the change: 0 to 3
                // send "Left", and 4 to 8 send "Right".
                if (GlobalVariable.carIndex >= 4)
                {
                    previewCar.ButtonClick("Right");
                }
                else
                {
                    previewCar.ButtonClick("Left");
                }
                ChangeCar(true);
                isMove = false;
            }
            // Mirror case: a rightward swipe moves to the previous car, allowed only above index
            // 0. Indices 1 to 5 send "Left", and 6 to 9 send "Right".
            if (second.x > first.x && Mathf.Abs(second.x - first.x) > 20f && first.y > Screen.height / 5f && first.y < Screen.height / 1.2f && isMove && GlobalVariable.carIndex > 0)
            {
                if (GlobalVariable.carIndex <= 5)
                {
                    previewCar.ButtonClick("Left");
                }
                else
                {
                    previewCar.ButtonClick("Right");
                }
                ChangeCar(false);
                isMove = false;
            }
            first = second;
        }

        if (Event.current.type == EventType.MouseUp)
        {
            first = new Vector2(0, 0);
            second = new Vector2(0, 0);
        }
    }

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    void OnEnable()
    {
        // The 3D car model is shown and hidden together with this screen.
        BackEvent.Register(Back);

        if (car3d != null)
        {
            car3d.SetActive(true);
        }
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    void OnDisable()
    {
        BackEvent.UnRegister(Back);

        if (car3d != null)
        {
            car3d.SetActive(false);
        }
    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("carport_hide", HideUI);
        GameEventHelper.dispatcher.removeEventListener("carport_show", ShowUI);
    }

    /// <summary>
    /// Both branches follow the same order: compare the balance with unlockPrice, deduct it, set
    /// status to 1 and save the model. The events are dispatched only after that, so listeners such
    /// as CarAttrUI already see the unlocked car. With too little money, only the "lack" dialog and
    /// a sound are triggered and nothing is deducted.
    /// </summary>
    public void Unlock(GameObject obj)
    {
        switch (CarConfig.carPropertys[GlobalVariable.carIndex].unlockMoney)
        {
            case MoneyType.Dollar:
                if (GlobalVariable.player.money >= CarConfig.carPropertys[GlobalVariable.carIndex].unlockPrice)
                {
                    GlobalVariable.player.money -= CarConfig.carPropertys[GlobalVariable.carIndex].unlockPrice;

                    GlobalVariable.currentCarModel.status = 1;
                    GameDataManger.SetCurrentCarModel();

                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("money_change", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_upgrade", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_preview", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_unlock", null), this);

                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "UnlockCar"), this);

                    UnlockStats(MoneyType.Dollar);
                }
                else
                {
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "lack"), "Cash");

                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "NoMoney"), this);
                }

                break;
            case MoneyType.Gold:
                if (GlobalVariable.player.gold >= CarConfig.carPropertys[GlobalVariable.carIndex].unlockPrice)
                {
                    GlobalVariable.player.gold -= CarConfig.carPropertys[GlobalVariable.carIndex].unlockPrice;

                    GlobalVariable.currentCarModel.status = 1;
                    GameDataManger.SetCurrentCarModel();

                    // Unlocking car 7 with gold also stores a ModeModel for the Police mode.
                    if (GlobalVariable.carIndex == 7)
                    {
                        GameDataManger.SetModeModel(GameModel.Police, new ModeModel(1, 0));
                    }

                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("gold_change", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_upgrade", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_preview", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_unlock", null), this);

                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "UnlockCar"), this);

                    UnlockStats(MoneyType.Gold);
                }
                else
                {
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "lack"), "Gold");
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "NoMoney"), this);
                }

                break;
        }
    }

    /// <summary>
    /// There is no bounds check here; the carIndex tests in OnGUI keep the index within 0 to 9.
    /// currentCarModel is reloaded before any event is dispatched, because the handlers read
    /// GlobalVariable.currentCarModel for the new index.
    /// </summary>
    private void ChangeCar(bool isAdd)
    {
        if (isAdd)
        {
            GlobalVariable.carIndex++;
        }
        else
        {
            GlobalVariable.carIndex--;
        }

        GlobalVariable.currentCarModel = GameDataManger.GetCurrentCarModel(GlobalVariable.carIndex);

        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("pitch_car", GlobalVariable.carIndex.ToString()), this);
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_upgrade", null), this);
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_preview", null), this);
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_choose", null), this);

        // Invoke finds the method by name, so this string must match ResetAnim, which reopens
        // swiping.
        Invoke("ResetAnim", 0.4f);
    }

    public void Play()
    {
        // The selected car is saved first. A mutliModeVaule of 0 goes to mode selection, and any
        // other value takes the multiplayer path, which checks the network both now and when the
        // wait ends.
        GameDataManger.SetCurrentCar();

        if (GlobalVariable.mutliModeVaule == 0)
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("homepage_skip", "SelectMode"), this);
        }
        else
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "wait"), "Multiplyaer_createRoom");
                // The int overload of Random.Range excludes its upper bound, so the wait is a
                // whole number of seconds from 3 to 9.
                Invoke("MulitplayerWaitDialog", Random.Range(3, 10));
            }
            else
            {
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("car_info_tips", Localization.Get("ShareNoNetwork")), "GameOver");
            }
        }
    }

    private void MulitplayerWaitDialog()
    {
        // Reachability is checked again after the wait, and the wait dialog is closed in both
        // branches.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("close_dialog", null), this);
            // Scene choice and the screen switch happen 0.5 s after the dialog is closed.
            Invoke("StartMulitplayer", 0.5f);
        }
        else
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("close_dialog", null), this);
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("car_info_tips", Localization.Get("Multiplyaer_networkTimeout")), "GameOver");
        }
    }

    private void StartMulitplayer()
    {
        // GlobalVariable.sceneIndex is set before the MultiPlayer screen is requested.
        MutliplayerSceneRandom();

        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("homepage_skip", "MultiPlayer"), this);
    }

    private void HideUI(GameEvent gameEvent)
    {
        // Panels slide off by fixed offsets over 0.3 s, and ShowUI returns each one to zero, its
        // rest position.
        TweenPosition.Begin(left, 0.3f, new Vector3(-250, 0, 0));

        TweenPosition.Begin(right, 0.3f, new Vector3(200, 0, 0));

        TweenPosition.Begin(bottom, 0.3f, new Vector3(0, -130, 0));

        TweenPosition.Begin(top, 0.3f, new Vector3(0, 70, 0));
    }

    private void ShowUI(GameEvent gameEvent)
    {
        TweenPosition.Begin(left, 0.3f, Vector3.zero);

        TweenPosition.Begin(right, 0.3f, Vector3.zero);

        TweenPosition.Begin(bottom, 0.3f, Vector3.zero);

        TweenPosition.Begin(top, 0.3f, Vector3.zero);
    }

    /// <summary>
    /// Back this instance.
    /// </summary>
    private void Back()
    {
        // The fade runs on the overlay, which stays active to its end: closing this screen stops
        // its own coroutines.
        black.SetActive(true);
        black.GetComponent<UIWidget>().StartCoroutine(Close());
    }

    private void ResetAnim()
    {
        isMove = true;
    }

    /// <summary>
    /// The screen swap happens only once the overlay has faded to opaque, and the overlay is
    /// switched off after fading back to clear, taking one second in all.
    /// </summary>
    private System.Collections.IEnumerator Close()
    {
        black.SetActive(true);
        TweenAlpha.Begin(black, 0.5f, 1);

        yield return new WaitForSeconds(0.5f);

        gameObject.SetActive(false);
        banner.SetActive(false);
        splash.SetActive(true);

        TweenAlpha.Begin(black, 0.5f, 0);

        yield return new WaitForSeconds(0.5f);

        black.SetActive(false);
    }

    /// <summary>
    /// Reads the unlock flags for scenes 0 to 3 from GameData. A missing flag is written with its
    /// default (true for scene 0, false for the rest) and saved at once. Example: flags true for
    /// scenes 0 and 2 give the list [0, 2]; Random.Range(0, 2) returns 0 or 1, so sceneIndex
    /// becomes 0 or 2 with equal chance.
    /// </summary>
    private void MutliplayerSceneRandom()
    {
        bool status = false;
        List<int> statusList = new List<int>();

        for (int i = 0; i < 4; i++)
        {
            if (GameData.HasKey(GameKey.SceneStatus.ToString() + i))
            {
                status = GameData.GetBool(GameKey.SceneStatus.ToString() + i, false);

                if (status)
                {
                    statusList.Add(i);
                }
            }
            else
            {
                if (i == 0)
                {
                    status = true;
                }
                else
                {
                    status = false;
                }

                GameData.SetBool(GameKey.SceneStatus.ToString() + i, status);
                GameData.Save(false);

                if (status)
                {
                    statusList.Add(i);
                }
            }
        }

        GlobalVariable.sceneIndex = statusList[Random.Range(0, statusList.Count)];
    }

    /// <summary>
    /// Unlock the stats.
    /// </summary>
    /// <param name="money">Money.</param>
    private void UnlockStats(MoneyType money)
    {
        // Reports the unlock under the Unlock event key, with the car's config name and the
        // currency name, such as "Dollar" or "Gold".
        Dictionary<string, string> event1 = new Dictionary<string, string>();
        event1.Add("UnlockCar", CarConfig.carPropertys[GlobalVariable.carIndex].name);
        event1.Add("UnlockType", money.ToString());
        UmengInterface.TrackEvent(UmengEvent.Unlock, event1);
    }
}

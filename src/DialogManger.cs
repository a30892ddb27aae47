/*
 * Shows and hides modal dialogs in answer to the show_dialog and close_dialog events. ShowDialog
 * picks one of the assigned dialog objects by the event parameter, turns on the black backdrop,
 * sets GlobalVariable.isDialogShow and scales the dialog in. CloseDialog scales the dialog out and
 * starts a 0.3 second timer, which Update counts down in unscaled time before Close hides it. Only
 * the dialog picked last is tracked, so every close acts on the most recent show.
 */
using UnityEngine;

public class DialogManger : MonoBehaviour
{
    public GameObject blackBg;
    public GameObject lackDialog;
    public GameObject policeDialog;
    public GameObject skipNewbieDialog;
    public GameObject densityDialog;
    public GameObject exitDialog;
    public GameObject waitDialog;
    public GameObject shareDialog;
    public GameObject changeNameDialog;
    public GameObject kickDialog;
    public GameObject netErrorDialog;

    /// <summary>
    /// Set only by ShowDialog. The parameter of close_dialog is never read, so closing always
    /// targets this dialog.
    /// </summary>
    private GameObject curretDialog;

    /// <summary>
    /// isClose and closeTime form the pending-close timer: CloseDialog sets them, and Update counts
    /// closeTime down and calls Close once it drops below zero.
    /// </summary>
    private bool isClose = false;
    private float closeTime = 0.0f;

    private void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("show_dialog", ShowDialog);
        GameEventHelper.dispatcher.addEventListener("close_dialog", CloseDialog);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isClose)
        {
            // Unscaled time keeps the countdown running while Time.timeScale is 0, which
            // SkipNewbieDialog sets while it is open, so a dialog still closes during a pause.
            closeTime -= Time.unscaledDeltaTime;
            if (closeTime < 0.0f)
            {
                Close();
                isClose = false;
            }
        }
    }

    private void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("show_dialog", ShowDialog);
        GameEventHelper.dispatcher.removeEventListener("close_dialog", CloseDialog);
    }

    private void ShowDialog(GameEvent gameEvent)
    {
        // A close still pending ends now, so its timer cannot hide the dialog shown here.
        if (isClose)
        {
            Close();
            isClose = false;
        }
        blackBg.SetActive(true);
        GlobalVariable.isDialogShow = true;

        // The parameter selects the dialog. A value not listed leaves curretDialog as the dialog
        // picked before, and that dialog is then shown again.
        switch (gameEvent.eventParams.ToString())
        {
            case "lack":
                curretDialog = lackDialog;
                // For "lack", the event target chooses the title: "Gold" gives the gold text and
                // any other target gives the cash text.
                if (gameEvent.target.ToString() == "Gold")
                {
                    lackDialog.transform.FindChild("Title").GetComponent<UILabel>().text = Localization.Get("Dialog_lake_gold");
                }
                else
                {
                    lackDialog.transform.FindChild("Title").GetComponent<UILabel>().text = Localization.Get("Dialog_lake_cash");
                }
                break;
            case "police":
                curretDialog = policeDialog;
                break;
            case "newbie":
                curretDialog = skipNewbieDialog;
                break;
            case "density":
                curretDialog = densityDialog;
                break;
            case "exit":
                curretDialog = exitDialog;
                break;
            case "wait":
                curretDialog = waitDialog;
                // For "wait", the event target itself is used as the localization key for the
                // title.
                waitDialog.transform.FindChild("Title").GetComponent<UILabel>().text = Localization.Get(gameEvent.target.ToString());
                break;
            case "Share":
                curretDialog = shareDialog;
                break;
            case "kick":
                curretDialog = kickDialog;
                break;
            case "changeName":
                curretDialog = changeNameDialog;
                break;
            case "netError":
                curretDialog = netErrorDialog;
                break;
        }
        curretDialog.SetActive(true);
        // ignoreTimeScale lets the 0.3 second scale-in play even while the game is paused.
        TweenScale.Begin(curretDialog, 0.3f, Vector3.one).ignoreTimeScale = true;
    }

    private void CloseDialog(GameEvent gameEvent)
    {
        TweenScale.Begin(curretDialog, 0.3f, Vector3.zero).ignoreTimeScale = true;
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "Cancel"), this);

        isClose = true;
        // This matches the 0.3 second scale-out tween, so the dialog is hidden only after it has
        // shrunk to zero.
        closeTime = 0.3f;
    }

    private void Close()
    {
        blackBg.SetActive(false);
        curretDialog.SetActive(false);
        GlobalVariable.isDialogShow = false;
    }
}

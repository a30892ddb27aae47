/*
 * Backs one mode card. On each enable it loads the saved record for its GameModel, or creates and
 * saves a default one, then shows the high score and, for Police only, the lock state. A click
 * either opens a dialog or records the chosen mode and sends "homepage_skip" with "SelectScene",
 * which HomePageUI turns into a fade to the scene panel.
 */
using UnityEngine;

public class ModelItemUI : MonoBehaviour {

    public GameModel model;
    public UILabel highScore;
    private ModeModel mode;
    private GameObject normalBg;
    private GameObject lockBg;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = ModeClick;
    }

    void Update()
    {
    
    }

    void OnEnable()
    {
        Init();
    }

    //Initialize the mode
    private void Init()
    {
        // Without a saved entry, Police starts from ModeModel(0, 0) and every other mode from
        // ModeModel(1, 0). The default is saved at once, so later enables read it back instead.
        if (GameData.HasKey(model.ToString()))
        {
            mode = GameDataManger.GetModeModel(model);
        }
        else
        {
            switch (model)
            {
                case GameModel.Police:
                    mode = new ModeModel(0, 0);
                    break;
                default:
                    mode = new ModeModel(1, 0);
                    break;
            }

            GameDataManger.SetModeModel(model, mode);
        }

        if (model == GameModel.Police)
        {
            normalBg = transform.FindChild("Bg").gameObject;
            lockBg = transform.FindChild("Lock").gameObject;

            // A status of 0 shows the Lock child and hides Bg; any other status does the reverse.
            normalBg.SetActive(mode.status == 0 ? false : true);
            lockBg.SetActive(mode.status == 0 ? true : false);
        }

        highScore.text = mode.highScore + string.Empty;
    }

    private void ModeClick(GameObject obj)
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);

        switch (model)
        {
            case GameModel.Police:
                // A locked Police card only opens the police dialog and changes no mode state.
                if (mode.status == 0)
                {
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "police"), this);
                }
                else
                {
                    GameDataManger.SetCurrentMode(model);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("homepage_skip", "SelectScene"), this);
                    GlobalVariable.currentModel = model;
                    GlobalVariable.isFront = true;
                }
                break;
            case GameModel.Casual:
                // Casual does not change screens here; it opens the density dialog and clears
                // isQuickPlayFunny.
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "density"), this);
                GlobalVariable.isQuickPlayFunny = false;
                break;
            default:
                GameDataManger.SetCurrentMode(model);
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("homepage_skip", "SelectScene"), this);
                GlobalVariable.currentModel = model;
                // DoubleLine is the only mode reaching this branch that sets isFront to false.
                if (model == GameModel.DoubleLine)
                {
                    GlobalVariable.isFront = false;
                }
                else
                {
                    GlobalVariable.isFront = true;
                }
                break;
        }
    }
}

using UnityEngine;

/// <summary>
/// Casual mode's traffic density: the button's name sets GlobalVariable.carCountLevel, then the
/// player goes on to the stage select, or straight to the race for a quick start.
/// </summary>
public class DensityDialog : MonoBehaviour
{
    private void OnEnable()
    {
        BackEvent.Register(Back);
    }

    private void OnDisable()
    {
        BackEvent.UnRegister(Back);
    }

    public void Choose(GameObject obj)
    {
        // ObstacleManger: below 3 one to three cars a wave, even levels up to 7, above 15 up to the level.
        switch (obj.name)
        {
            case "Low":
                GlobalVariable.carCountLevel = 1;
                break;
            case "Middle":
                GlobalVariable.carCountLevel = 8;
                break;
            case "High":
                GlobalVariable.carCountLevel = 20;
                break;
        }
        GlobalVariable.currentModel = GameModel.Casual;
        GlobalVariable.isFront = true;
        GameDataManger.SetCurrentMode(GameModel.Casual);

        if (GlobalVariable.isQuickPlayFunny)
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("homepage_skip", "Play"), this);
        }
        else
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("homepage_skip", "SelectScene"), this);
        }
        Close();
    }

    public void Close()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("close_dialog"), this);
    }

    private void Back()
    {
        Close();
    }
}

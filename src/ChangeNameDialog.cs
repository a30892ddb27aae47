using UnityEngine;

/// <summary>
/// 联机昵称: sets and saves the multiplayer name, and tells the lobby (multiplayer_refresh).
/// </summary>
public class ChangeNameDialog : MonoBehaviour
{
    public UIInput nameInput;

    private void OnEnable()
    {
        BackEvent.Register(Back);
        nameInput.value = GlobalVariable.mutliplayerName;
    }

    private void OnDisable()
    {
        BackEvent.UnRegister(Back);
    }

    public void OK()
    {
        // An empty name is not taken, so the lobby keeps a name to show.
        string name = nameInput.value.Trim();
        if (name.Length > 0)
        {
            GlobalVariable.mutliplayerName = name;
            GameData.SetString(GameKey.Username.ToString(), name);
            GameData.Save();
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("multiplayer_refresh"), this);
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

using UnityEngine;

/// <summary>
/// Unpauses the game and hides the given panel.
/// </summary>
public class Resume : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ResumeGame(GameObject obj)
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);

        if (Time.timeScale != 1.0f)
        {
            Time.timeScale = 1.0f;
        }

        obj.SetActive(false);
    }
}

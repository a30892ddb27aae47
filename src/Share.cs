/*
 * Share panel that shows the share reward, if there is one, and builds a share message from the
 * current game mode and round score. InitValue fills the reward label, text and icon whenever the
 * panel is enabled or a share_reward event arrives. ShareGame calls ShareInterface.Share only when
 * some network is reachable. Otherwise it raises car_info_tips with a no-network message.
 */
using UnityEngine;

public class Share : MonoBehaviour
{
    public UILabel rewardValue;
    public UILabel label;
    public UISprite icon;

    private float waitTime;
    private bool isShare = false;
    private string imagePath;

    // Use this for initialization
    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("share_reward", RefreshReward);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("share_reward", RefreshReward);
    }

    private void OnEnable()
    {
        InitValue();
    }

    private void OnDisable()
    {

    }

    private void RefreshReward(GameEvent gameEvent)
    {
        InitValue();
    }

    private void InitValue()
    {
        // A reward of 0 or less blanks both labels and hides the icon. A reward of 50 shows "50"
        // next to the localized reward text.
        rewardValue.text = (GlobalVariable.shareRewardValue > 0) ? GlobalVariable.shareRewardValue.ToString() : string.Empty;
        label.text = (GlobalVariable.shareRewardValue > 0) ? Localization.Get("Share_Reward") : string.Empty;
        icon.enabled = GlobalVariable.shareRewardValue > 0 ? true : false;
    }

    public void ShareGame()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            ShareText();
        }
        else
        {
            // The sender passed here is the string GameOver, not this component.
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("car_info_tips", Localization.Get("ShareNoNetwork")), "GameOver");
        }
    }

    private void ShareText()
    {
        // Starts with the Normal text, so a mode without a case below still gets a name.
        string model = Localization.Get("Sare_Fule");
        switch (GlobalVariable.currentModel)
        {
            case GameModel.Normal:
                model = Localization.Get("Sare_Fule");
                break;

            case GameModel.DoubleLine:
                model = Localization.Get("Sare_DoubleLine");
                break;

            case GameModel.Time:
                model = Localization.Get("Sare_Time");
                break;

            case GameModel.Police:
                model = Localization.Get("Sare_Police");
                break;
        }

        string content = Localization.Get("ShareText");
        // The localized template uses placeholders: %%% becomes the mode name and $$$ becomes the
        // round score, so a score of 1200 puts "1200" where $$$ stood.
        content = content.Replace("%%%", model);
        content = content.Replace("$$$", GlobalVariable.roundSocre.ToString());

        ShareInterface.Share(content, imagePath);
    }
}

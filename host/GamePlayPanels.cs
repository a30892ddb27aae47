/*
 * Builds the race's modal panels under the GamePlay object, each created inactive and returned so
 * GamePlayHud can store it on GamePlayUI. Game over and the multiplayer result keep their info
 * block at zero scale until shown. Game over, pause and the multiplayer result share the button
 * row that Buttons builds, which hands the loading object to Meun and Carport. The friend result
 * chains its tweens through onFinished callbacks into RankVictorUI. Button lambdas refer to
 * components added after Kit.Button returns, through a variable assigned on the next expression.
 */
using UnityEngine;

/// <summary>
/// The race's panels: game over, pause, the in-race item shop, the friend and multiplayer
/// results (the dialogs, store and tips both scenes share are in Panels).
/// </summary>
public static class GamePlayPanels
{
    public static GameObject GameOver(GameObject parent, GameObject loading)
    {
        // The panel starts inactive; the info block below starts at zero scale.
        GameObject panel = Kit.Obj("GameOver", parent, false);
        GameOverUI over = panel.AddComponent<GameOverUI>();
        over.info = Kit.Obj("Info", panel);
        over.info.transform.localScale = Vector3.zero;
        // Each Row call returns the value label and fills the matching money field through its out
        // parameter.
        over.distance = Row(over.info, "Distance", out over.distanceMoney);
        over.overTake = Row(over.info, "OverTake", out over.overTakeMoney);
        over.highSpeed = Row(over.info, "HighSpeed", out over.highSpeedMoney);
        over.destroyCar = Row(over.info, "DestroyCar", out over.destroyCarMoney);
        over.reverLine = Row(over.info, "ReverLine", out over.reverLineMoney);
        over.suspect = Row(over.info, "Suspect", out over.suspectMoney);
        over.thisScore = Kit.Label(over.info, "Score", "0");
        over.totalMoney = Kit.Label(over.info, "Total", "0");

        // The button row starts inactive, separately from the panel.
        over.btn = Kit.Obj("Btn", panel, false);
        GameObject share = Kit.Obj("Share", over.btn);
        Share shareUI = share.AddComponent<Share>();
        Kit.OnClick(share, g => shareUI.ShareGame());
        shareUI.rewardValue = Kit.Label(share, "RewardValue");
        shareUI.label = Kit.Label(share, "Label");
        shareUI.icon = Kit.Sprite(share, "Icon", "gold");
        Buttons(over.btn, loading, true);
        // An empty, inactive placeholder named "FreeGold" in the button row.
        Kit.Obj("FreeGold", over.btn, false);
        return panel;
    }

    /// <summary>A result row: its value label "Num" and its pay label "Money", both numbers from the start.</summary>
    static UILabel Row(GameObject info, string name, out UILabel money)
    {
        // Row(info, "Distance") builds Info/Distance with children Money and Num, both reading
        // "0".
        GameObject row = Kit.Obj(name, info);
        money = Kit.Label(row, "Money", "0");
        return Kit.Label(row, "Num", "0");
    }

    /// <summary>Replay (optional), Meun and Carport, each a script on its button.</summary>
    static void Buttons(GameObject parent, GameObject loading, bool replay)
    {
        // Game over and pause pass true; the multiplayer result passes false and gets no Replay.
        if (replay)
        {
            Replay again = null;
            // The variable is null until AddComponent returns; the lambda reads it only when
            // clicked.
            again = Kit.Button(parent, "Replay", g => again.ReplayGame()).AddComponent<Replay>();
        }
        Meun menu = null;
        menu = Kit.Button(parent, "Meun", g => menu.MeunClick()).AddComponent<Meun>();
        menu.loading = loading;
        Carport carport = null;
        carport = Kit.Button(parent, "Carport", g => carport.ReturnCarport()).AddComponent<Carport>();
        carport.loading = loading;
    }

    public static GameObject Pause(GameObject parent, GameObject loading)
    {
        GameObject panel = Kit.Obj("Pause", parent, false);
        PauseUI pause = panel.AddComponent<PauseUI>();
        Resume resume = null;
        // Resume is handed the pause panel itself.
        resume = Kit.Button(panel, "Resume", g => resume.ResumeGame(panel)).AddComponent<Resume>();
        Kit.Button(panel, "Close", g => pause.Close());
        Buttons(panel, loading, true);
        return panel;
    }

    /// <summary>The in-race shop: an hp box or a super nitro for gold.</summary>
    public static GameObject GetItem(GameObject parent)
    {
        GameObject panel = Kit.Obj("GetItem", parent, false);
        GetItemUI shop = panel.AddComponent<GetItemUI>();
        // Both items cost 10 gold and sell one unit per purchase.
        ShopItem(panel, "HpBox", ItemStore.Hp, 10);
        ShopItem(panel, "N2o", ItemStore.N2o, 10);
        Kit.Button(panel, "Close", g => shop.Close());
        return panel;
    }

    static void ShopItem(GameObject panel, string name, ItemStore store, int price)
    {
        GetItemChildUI item = null;
        item = Kit.Button(panel, name, g => item.BuyItem()).AddComponent<GetItemChildUI>();
        item.item = store;
        item.price = price;
        item.num = 1;
    }

    /// <summary>
    /// The friends passed this run (RankVictorUI). Its animations chain as the inspector wired them:
    /// the light sweep ends → StartAnim; the "passed" stamp ends → AnimEnd; the player's row has moved → ResultOver.
    /// </summary>
    public static GameObject FriendResult(GameObject parent)
    {
        GameObject panel = Kit.Obj("FriendResult", parent, false);
        RankVictorUI victor = panel.AddComponent<RankVictorUI>();
        victor.light = Kit.Sprite(panel, "Light", "light").gameObject.AddComponent<TweenPosition>();
        victor.light.to = new Vector3(400, 0, 0);
        // The light sweeps to x 400 once played; it stays disabled until then.
        victor.light.enabled = false;
        victor.title = Kit.Label(panel, "Title").gameObject;
        victor.title.SetActive(false);

        victor.friendItem = Kit.Obj("FriendItem", panel);
        victor.friendItem.transform.localPosition = new Vector3(-95, 100, 0);
        TweenPosition friendMove = victor.friendItem.AddComponent<TweenPosition>();
        // From and to are the same point, so this tween leaves the friend's row at (-95, 100).
        friendMove.from = friendMove.to = new Vector3(-95, 100, 0);
        friendMove.enabled = false;
        RankFriendItemUI friend = victor.friendItem.AddComponent<RankFriendItemUI>();
        friend.rank = Kit.Label(victor.friendItem, "Rank");
        friend.user = Kit.Label(victor.friendItem, "User");
        friend.score = Kit.Label(victor.friendItem, "Score");
        friend.icon = Kit.Add<UITexture>(victor.friendItem, "Icon");

        victor.meItem = Kit.Obj("MeItem", panel);
        TweenPosition meMove = victor.meItem.AddComponent<TweenPosition>();
        meMove.from = new Vector3(-95, -100, 0);
        // The player's row rises from (-95, -100) to the friend's place at (-95, 100).
        meMove.to = new Vector3(-95, 100, 0);
        meMove.enabled = false;
        RankMeItemUI me = victor.meItem.AddComponent<RankMeItemUI>();
        me.rank = Kit.Label(victor.meItem, "Rank");
        me.score = Kit.Label(victor.meItem, "Score");
        me.icon = Kit.Add<UITexture>(victor.meItem, "Icon");
        me.lightAnim = Kit.Sprite(victor.meItem, "Light", "light").gameObject.AddComponent<TweenAlpha>();
        me.lightAnim.enabled = false;

        // Uses the same hidden, zero-scale "Lose" setup as the Normal HUD's friend rank.
        victor.lose = GamePlayHud.Tweened(panel, "Lose");
        // EventDelegate.Add appends to each tween's finish list, so these calls run alongside any
        // other finish handlers.
        EventDelegate.Add(victor.light.onFinished, victor.StartAnim);
        EventDelegate.Add(victor.lose.GetComponent<TweenScale>().onFinished, victor.AnimEnd);
        EventDelegate.Add(meMove.onFinished, victor.ResultOver);
        Kit.Button(panel, "Close", g => victor.Close());
        return panel;
    }

    /// <summary>The four finishers of a multiplayer race, first place on top.</summary>
    public static GameObject MultiplayerResult(GameObject parent, GameObject loading)
    {
        GameObject panel = Kit.Obj("MultiplayerResult", parent, false);
        MultiplayerGameOverUI over = panel.AddComponent<MultiplayerGameOverUI>();
        over.info = Kit.Obj("Info", panel);
        over.info.transform.localScale = Vector3.zero;
        // Four rows, Player1 to Player4, each knowing its zero-based index.
        for (int i = 0; i < 4; i++)
        {
            GameObject row = Kit.Obj("Player" + (i + 1), over.info);
            MultiplayerResultItemUI item = row.AddComponent<MultiplayerResultItemUI>();
            item.index = i;
            item.name = Kit.Label(row, "Name");
            item.score = Kit.Label(row, "Score");
            item.addScore = Kit.Label(row, "AddScore");
            item.level = Kit.Sprite(row, "Level");
            item.winOrLose = Kit.Sprite(row, "WinOrLose");
        }
        // Unlike game over, this button row starts active.
        over.btn = Kit.Obj("Btn", panel);
        Buttons(over.btn, loading, false);
        return panel;
    }
}

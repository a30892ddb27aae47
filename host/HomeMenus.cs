/*
 * Builds three home panels, each hidden at first and each copying references the page already
 * holds. Mode needs page.carport, Stage needs page.gameModel and Multiplayer needs page.carport,
 * so HomePage must build the garage first and the mode panel before the stage panel. Mode lays out
 * its tiles on two pages through ModeItem and adds the leaderboard through Rank. Each panel's
 * component then gets its buttons, rows and labels by field.
 */
using UnityEngine;

/// <summary>Mode select with the rankings, stage select, and the multiplayer lobby.</summary>
public static partial class HomeScene
{
    static GameObject Mode(GameObject home, HomePageUI page)
    {
        GameObject mode = Kit.Obj("GameModel", home, false);
        ModeUI ui = mode.AddComponent<ModeUI>();
        ui.top = Kit.Obj("Top", mode);
        ui.carport = page.carport;
        ui.black = page.black;

        GameObject select = Kit.Obj("ModeSelect", mode);
        ModeSelectUI selectUI = select.AddComponent<ModeSelectUI>();
        // Both arrows share BtnClick, and Left starts hidden because the first page shows first.
        selectUI.leftBtn = Kit.Button(select, "Left", selectUI.BtnClick, false);
        selectUI.rightBtn = Kit.Button(select, "Right", selectUI.BtnClick);
        GameObject item1 = Kit.Obj("Item1", select);
        GameObject item2 = Kit.Obj("Item2", select);
        // The second page sits 1024 units to the right. It holds Police and Casual, after Normal,
        // DoubleLine and Time on the first page.
        item2.transform.localPosition = new Vector3(1024, 0, 0);
        ModeItem(item1, GameModel.Normal);
        ModeItem(item1, GameModel.DoubleLine);
        ModeItem(item1, GameModel.Time);
        GameObject police = ModeItem(item2, GameModel.Police);
        // Only the Police tile gets the extra Bg and Lock sprites, which sit beside its own
        // mode_Police sprite.
        Kit.Sprite(police, "Bg", "mode_police");
        Kit.Sprite(police, "Lock", "mode_police_lock");
        ModeItem(item2, GameModel.Casual);

        Rank(mode);
        return mode;
    }

    /// <summary>A mode tile (ModelItemUI wires its own click) with its high score.</summary>
    static GameObject ModeItem(GameObject page, GameModel model)
    {
        // The enum's name names both the object and its sprite: GameModel.Time gives an object
        // named Time with the sprite mode_Time.
        GameObject item = Kit.Sprite(page, model.ToString(), "mode_" + model).gameObject;
        ModelItemUI ui = item.AddComponent<ModelItemUI>();
        ui.model = model;
        ui.highScore = Kit.Label(item, "HighScore");
        return item;
    }

    /// <summary>The leaderboard: login button, friend and world lists, the player's own row.</summary>
    static void Rank(GameObject mode)
    {
        GameObject rank = Kit.Obj("Rank", mode);
        RankUI ui = rank.AddComponent<RankUI>();
        ui.loginBtn = Kit.Button(rank, "Login", g => ui.LoginFB());
        ui.arrow = Kit.Button(rank, "Arrow", g => ui.MoveRankList());

        // The list and the player's own row start hidden, so only Login and Arrow show at first.
        ui.rankList = Kit.Obj("RankList", rank, false);
        RankListUI list = ui.rankList.AddComponent<RankListUI>();
        Kit.Button(ui.rankList, "FriendBtn", list.ChangeList);
        Kit.Button(ui.rankList, "WorldBtn", list.ChangeList);
        list.friend = Kit.Obj("Friend", ui.rankList);
        // Friend (pageType 1) starts shown and World (pageType 0) starts hidden, so the friend
        // list is the first one seen.
        list.friend.AddComponent<RankPageUI>().pageType = 1;
        list.world = Kit.Obj("World", ui.rankList, false);
        list.world.AddComponent<RankPageUI>().pageType = 0;
        // Each pass adds one friend row and one world row, so both lists get ten rows named Row0
        // to Row9 with index 0 to 9.
        for (int i = 0; i < 10; i++)
        {
            GameObject row = Kit.Obj("Row" + i, list.friend);
            OilFriendRankItemUI friend = row.AddComponent<OilFriendRankItemUI>();
            friend.index = i;
            friend.rank = Kit.Label(row, "Rank");
            friend.name = Kit.Label(row, "Name");
            friend.score = Kit.Label(row, "Score");
            friend.icon = Kit.Add<UITexture>(row, "Icon");
            // Only friend rows get this marker, and it is hidden at the start.
            Kit.Sprite(row, "My", "rank_me").gameObject.SetActive(false);

            row = Kit.Obj("Row" + i, list.world);
            OilWorldRankItemUI world = row.AddComponent<OilWorldRankItemUI>();
            world.index = i;
            world.rank = Kit.Label(row, "Rank");
            world.name = Kit.Label(row, "Name");
            world.score = Kit.Label(row, "Score");
            world.icon = Kit.Add<UITexture>(row, "Icon");
            // Each world row gets its own 1 by 1 texture.
            world.rank_tx = new Texture2D(1, 1);
        }

        ui.myRank = Kit.Obj("MyRank", rank, false);
        MyRankUI me = ui.myRank.AddComponent<MyRankUI>();
        me.rank = Kit.Label(ui.myRank, "Rank");
        me.name = Kit.Label(ui.myRank, "Name");
        me.score = Kit.Label(ui.myRank, "Score");
        me.icon = Kit.Add<UITexture>(ui.myRank, "Icon");
    }

    static GameObject Stage(GameObject home, HomePageUI page)
    {
        GameObject scene = Kit.Obj("Scene", home, false);
        SceneUI ui = scene.AddComponent<SceneUI>();
        ui.top = Kit.Obj("Top", scene);
        ui.mode = page.gameModel;
        ui.black = page.black;

        GameObject stage = Kit.Obj("Stage", scene);
        StageUI stageUI = stage.AddComponent<StageUI>();
        stageUI.stage = new GameObject[4];
        for (int i = 0; i < stageUI.stage.Length; i++)
        {
            stageUI.stage[i] = Kit.Sprite(stage, "Stage" + i, "stage_" + i).gameObject;
            stageUI.stage[i].AddComponent<StageItemUI>().index = i;
            Kit.Label(stageUI.stage[i], "Name");
            Kit.Sprite(stageUI.stage[i], "Lock", "lock");
        }
        // Unlike the mode and garage strips, both stage arrows start shown.
        stageUI.leftBtn = Kit.Button(stage, "Left", stageUI.BtnClick);
        stageUI.rightBtn = Kit.Button(stage, "Right", stageUI.BtnClick);
        // Unlock starts hidden and Play starts shown.
        stageUI.unlockBtn = Kit.Button(stage, "Unlock", g => stageUI.UnlockScene(), false);
        Kit.Sprite(stageUI.unlockBtn, "Icon");
        Kit.Label(stageUI.unlockBtn, "Label");
        stageUI.playBtn = Kit.Button(stage, "Play", g => stageUI.PlayGame());
        return scene;
    }

    /// <summary>The lobby: three computer players, the player's row, Ready and the countdown.</summary>
    static GameObject Multiplayer(GameObject home, HomePageUI page)
    {
        GameObject lobby = Kit.Obj("MultiPlayer", home, false);
        MulitplayerUI ui = lobby.AddComponent<MulitplayerUI>();
        ui.carport = page.carport;
        ui.black = page.black;
        ui.cdTime = Kit.Obj("CDTime", lobby);
        Kit.Label(ui.cdTime, "Time");
        // Kit.Button returns the object, so the UIButton it added has to be fetched for the field.
        ui.ready = Kit.Button(lobby, "Ready", g => ui.BtnReady()).GetComponent<UIButton>();
        ui.aiPlayer = new MulitplayerItemUI[3];
        for (int i = 0; i < ui.aiPlayer.Length; i++)
        {
            GameObject row = Kit.Obj("Player" + (i + 1), lobby);
            MulitplayerItemUI player = row.AddComponent<MulitplayerItemUI>();
            // playerIndex is one more than the array slot: aiPlayer[0] is Player1 with index 1.
            player.playerIndex = i + 1;
            player.user = Kit.Label(row, "User");
            player.score = Kit.Label(row, "Score");
            player.scoreText = Kit.Label(row, "ScoreText");
            player.waiting = Kit.Label(row, "Waiting");
            player.level = Kit.Sprite(row, "Level");
            player.car = Kit.Sprite(row, "Car");
            player.status = Kit.Sprite(row, "Status");
            player.wait = Kit.Sprite(row, "Wait", "mp_wait");
            ui.aiPlayer[i] = player;
        }

        GameObject meRow = Kit.Obj("Me", lobby);
        MePlayerUI me = meRow.AddComponent<MePlayerUI>();
        me.name = Kit.Label(meRow, "Name");
        me.score = Kit.Label(meRow, "Score");
        me.car = Kit.Sprite(meRow, "Car");
        me.level = Kit.Sprite(meRow, "Level");
        me.status = Kit.Sprite(meRow, "Status", "mp_wh");
        // The change-name button is not stored, and its click goes through MePlayerUI.
        Kit.Button(meRow, "ChangeName", g => me.ShowChangeNameDialog());
        return lobby;
    }
}

/*
 * Builds the race scene's UI under "UI Root": a UI camera, a loading object, a start-game label,
 * and the GamePlay panel carrying GamePlayUI, whose fields receive seven mode HUDs and five
 * panels. The prefabs held in this class's static fields are made first in Build, because Hud and
 * its helpers pass them to managers. Each Hud call builds one subtree from the same corner, speed,
 * nitro, item and control layout, then adds what its mode needs. Multiplayer leaves out hp, oil,
 * score, distance, high speed, road blocks and the hp box. Buttons get lambdas that call methods
 * on components added to the same objects.
 */
using UnityEngine;

/// <summary>
/// The race's UI: GamePlayUI with one HUD per mode (each holding its mode's own managers, since
/// GamePlayUI switches on only the current mode's HUD), the countdown, and the panels.
/// </summary>
public static class GamePlayHud
{
    // Shared prefabs of the HUDs.
    static GameObject numTips, bigBlock, smallBlock, boom;

    /// <summary>
    /// Must run before any Hud call, since the static prefab fields it fills here are read by Hud,
    /// Police and Multiplayer.
    /// </summary>
    public static void Build(GameObject camera)
    {
        numTips = NumTips();
        bigBlock = GamePlayScene.Block("BlockBig", true);
        smallBlock = GamePlayScene.Block("BlockSmall", false);
        boom = GamePlayScene.Boom();

        GameObject ui = Kit.Obj("UI Root");
        GameObject uiCamera = Kit.Obj("UICamera", ui);
        uiCamera.AddComponent<Camera>();
        // The one loading object is handed to game over, pause, the multiplayer result and the
        // dialogs.
        GameObject loading = Kit.Loading(ui, 0);

        StartGameUI start = Kit.Label(ui, "StartGame").gameObject.AddComponent<StartGameUI>();
        start.camera = camera;
        // Starts at zero scale, so the label shows nothing until something scales it up.
        start.transform.localScale = Vector3.zero;

        GameObject panel = Kit.Obj("GamePlay", ui);
        GamePlayUI gamePlay = panel.AddComponent<GamePlayUI>();
        // Each mode gets its own HUD, stored on the GamePlayUI field for that mode, so the seven
        // share no widgets.
        gamePlay.normalModel = Hud(panel, "Normal", GameModel.Normal, gamePlay, camera, uiCamera);
        gamePlay.doubleLineModel = Hud(panel, "DoubleLine", GameModel.DoubleLine, gamePlay, camera, uiCamera);
        gamePlay.timeModel = Hud(panel, "Time", GameModel.Time, gamePlay, camera, uiCamera);
        gamePlay.funnyModel = Hud(panel, "Casual", GameModel.Casual, gamePlay, camera, uiCamera);
        gamePlay.policeModel = Hud(panel, "Police", GameModel.Police, gamePlay, camera, uiCamera);
        gamePlay.newbieModel = Hud(panel, "Newbie", GameModel.Newbie, gamePlay, camera, uiCamera);
        gamePlay.multiplayerModel = Hud(panel, "Multiplayer", GameModel.Multiplayer, gamePlay, camera, uiCamera);
        gamePlay.gameOver = GamePlayPanels.GameOver(panel, loading);
        gamePlay.pause = GamePlayPanels.Pause(panel, loading);
        gamePlay.getItem = GamePlayPanels.GetItem(panel);
        gamePlay.friendResult = GamePlayPanels.FriendResult(panel);
        gamePlay.muitlplayerResult = GamePlayPanels.MultiplayerResult(panel, loading);
        // Dialogs and the store hang from UI Root, not from the GamePlay panel.
        Panels.Dialogs(ui, loading);
        Panels.Store(ui);
        // One tips manager for the race, outside the mode HUDs that game over hides.
        Panels.HudText(ui);
    }

    /// <summary>One mode's HUD, inactive until GamePlayUI picks it.</summary>
    static GameObject Hud(GameObject parent, string name, GameModel mode, GamePlayUI gamePlay, GameObject camera, GameObject uiCamera)
    {
        GameObject hud = Kit.Obj(name, parent, false);
        // Gates everything below that Multiplayer HUDs leave out.
        bool multiplayer = mode == GameModel.Multiplayer;

        // The four corners slide in and the pause button grows on GameStart.
        StartGameModeUI slide = hud.AddComponent<StartGameModeUI>();
        // Left corners start 300 to the left and right corners 300 to the right of their resting
        // place.
        slide.left = Corner(hud, "TopLeft", new Vector3(-300, 0, 0));
        slide.right = Corner(hud, "TopRight", new Vector3(300, 0, 0));
        slide.leftBottom = Corner(hud, "BottomLeft", new Vector3(-300, 0, 0));
        slide.rightBottom = Corner(hud, "BottomRight", new Vector3(300, 0, 0));
        slide.btn = Kit.Button(hud, "PauseBtn", g => gamePlay.Pause());
        slide.btn.transform.localScale = Vector3.zero;

        if (!multiplayer)
        {
            Hp(slide.left);
            // The Time mode shows hp but no oil bar.
            if (mode != GameModel.Time)
            {
                UIProgressBar oil = Kit.Add<UIProgressBar>(slide.left, "Oil");
                oil.gameObject.AddComponent<OilProgressUI>();
                Kit.Label(oil.gameObject, "Label");
            }
            Kit.Label(slide.right, "Score", "0").gameObject.AddComponent<ScoreUI>();
            Kit.Label(slide.right, "Distance", "0.00").gameObject.AddComponent<DistanceUI>();
            RoadBlockManger blocks = Kit.Obj("RoadBlockManger", hud).AddComponent<RoadBlockManger>();
            // Both arrays hold the same big block prefab, for normal roads and the fourth scene's.
            blocks.blackBig = new[] { bigBlock };
            blocks.scen4blackBig = new[] { bigBlock };
        }
        // Speed is the one right-corner readout that every mode has.
        Kit.Label(slide.right, "Speed", "0").gameObject.AddComponent<SpeedUI>();

        GameObject screen = Kit.Obj("ScreenDisplay", hud);
        // The number-tips prefab is shared with HighSpeedUI, which also gets this screen display
        // object.
        screen.AddComponent<ScreenDisplayUI>().NumTips = numTips;
        if (!multiplayer)
        {
            HighSpeedUI highSpeed = Kit.Label(slide.right, "HighSpeed", "0.0").gameObject.AddComponent<HighSpeedUI>();
            highSpeed.numTips = numTips;
            highSpeed.screenDisplay = screen;
        }
        if (mode == GameModel.DoubleLine)
        {
            // Wrong-way time: only DoubleLine has oncoming lanes and pays for it.
            Kit.Label(slide.right, "Retrograde", "0.0").gameObject.AddComponent<RetrogradeUI>();
        }

        N2o(slide.rightBottom);
        // The hp box is added only outside Multiplayer; the super nitro item always is.
        Items(slide.rightBottom, !multiplayer);
        Controls(slide.leftBottom, slide.rightBottom);

        MessageTips tips = Kit.Obj("MessageTips", hud).AddComponent<MessageTips>();
        tips.message = Kit.Label(tips.gameObject, "Message");
        // The message label starts inactive until MessageTips has something to show.
        tips.message.gameObject.SetActive(false);

        // DoubleLine and Casual get nothing further here.
        switch (mode)
        {
            case GameModel.Normal:
                FriendRank(slide.right);
                break;
            case GameModel.Time:
                // The time readout starts at "180.0".
                Kit.Label(slide.right, "Time", "180.0").gameObject.AddComponent<TimeUI>();
                Rainbow(hud);
                break;
            case GameModel.Police:
                Police(hud, slide.right, camera, uiCamera);
                Rainbow(hud);
                break;
            case GameModel.Newbie:
                Newbie(hud);
                break;
            case GameModel.Multiplayer:
                Multiplayer(hud, slide.right);
                break;
        }
        return hud;
    }

    static GameObject Corner(GameObject hud, string name, Vector3 offset)
    {
        GameObject corner = Kit.Obj(name, hud);
        corner.transform.localPosition = offset;
        return corner;
    }

    static void Hp(GameObject parent)
    {
        // HpProgressUI drives the slider; HpTemp, Label and HpAnim are its children.
        UISlider slider = Kit.Add<UISlider>(parent, "Hp");
        slider.gameObject.AddComponent<HpProgressUI>();
        Kit.Sprite(slider.gameObject, "HpTemp", "hpTemp");
        Kit.Label(slider.gameObject, "Label");
        UISprite sprite = Kit.Sprite(slider.gameObject, "HpAnim", "hp");
        sprite.gameObject.AddComponent<UISpriteAnimation>();
        HpAnim anim = sprite.gameObject.AddComponent<HpAnim>();
        // Every change of the slider's value passes the slider to HpAnim.Change. The lambda
        // captures both objects, so no lookup happens per change.
        EventDelegate.Add(slider.onChange, () => anim.Change(slider));
        // The warning sits beside the slider in the same corner, not inside it, and its sprite
        // starts inactive.
        Warning warning = Kit.Obj("Warning", parent).AddComponent<Warning>();
        warning.warning = Kit.Sprite(warning.gameObject, "WarningTip", "warning").gameObject;
        warning.warning.SetActive(false);
    }

    /// <summary>The nitro gauge and its start button (hidden for a car without nitro).</summary>
    static void N2o(GameObject parent)
    {
        GameObject group = Kit.Obj("N2o", parent);
        group.AddComponent<N2oHide>();
        UIProgressBar bar = Kit.Add<UIProgressBar>(group, "N2oBar");
        // The gauge starts empty; both "full" sprites start disabled.
        bar.value = 0;
        N2oProgressUI n2o = bar.gameObject.AddComponent<N2oProgressUI>();
        Kit.Sprite(bar.gameObject, "Thumb", "thumb");
        Kit.Sprite(bar.gameObject, "Foreground", "n2oBg");
        Kit.Sprite(bar.gameObject, "Full", "n2oFull").enabled = false;
        Kit.Sprite(bar.gameObject, "FullBtn", "n2oFullBtn").enabled = false;
        GameObject start = Kit.Button(group, "N2oStart", g => n2o.StartN2o());
        // The start button is wrapped after Kit.Button has set its click handler.
        EnabledOnly(start);
    }

    /// <summary>A disabled UIButton takes no clicks in NGUI (its collider is off).</summary>
    static void EnabledOnly(GameObject button)
    {
        UIEventListener listener = UIEventListener.Get(button);
        // Captures the handler that onClick holds right now, so this must run after the handler is
        // set. A handler set later would replace the wrapper.
        UIEventListener.VoidDelegate click = listener.onClick;
        // The check runs at click time, which matters because Commands' `click` calls onClick
        // directly and bypasses the collider. A disabled button then silently ignores the click.
        listener.onClick = g => { if (button.GetComponent<UIButton>().isEnabled) click(g); };
    }

    /// <summary>The hp box and super nitro items, hidden during the tutorial.</summary>
    static void Items(GameObject parent, bool hpBox)
    {
        GameObject items = Kit.Obj("Items", parent);
        items.AddComponent<NewbieHide>();
        if (hpBox)
        {
            GameObject box = Kit.Obj("HpBox", items);
            RecoveryHp recovery = box.AddComponent<RecoveryHp>();
            box.AddComponent<UIButton>();
            // The click restores hp through the RecoveryHp on the same box; the "Get" sprite
            // starts inactive.
            Kit.OnClick(box, g => recovery.Recovery());
            Kit.Label(box, "Num");
            Kit.Sprite(box, "Get", "get").gameObject.SetActive(false);
        }
        SuperN2oItem(items);
    }

    /// <summary>
    /// Used both in the right-bottom items and in the tutorial's fifth step, so each gets its own
    /// RecoveryHp-free copy with its own ItemN2o.
    /// </summary>
    static GameObject SuperN2oItem(GameObject parent)
    {
        GameObject item = Kit.Obj("SuperN2o", parent);
        ItemN2o n2o = item.AddComponent<ItemN2o>();
        item.AddComponent<UIButton>();
        Kit.OnClick(item, g => n2o.OpenSuperN2o());
        Kit.Label(item, "Num");
        // The "Black" overlay starts with fill 0, so `show` prints it as "[black 0.00]".
        Kit.Sprite(item, "Black", "black").fillAmount = 0;
        Kit.Sprite(item, "Get", "get").gameObject.SetActive(false);
        return item;
    }

    /// <summary>Speed up and brake; the touch steering buttons or the tilt hint, as the settings chose.</summary>
    static void Controls(GameObject leftBottom, GameObject rightBottom)
    {
        SpeedUpUI speedUp = null;
        // The variable is declared null first so the lambdas can refer to the component added
        // after Hold returns; they run only on input, by then it is set.
        speedUp = Kit.Hold(rightBottom, "SpeedUp", g => speedUp.SpeedUp(), g => speedUp.SpeedDown()).AddComponent<SpeedUpUI>();
        SpeedBreakUI brake = null;
        brake = Kit.Hold(leftBottom, "Brake", g => brake.SpeedBreak(), g => brake.SpeedRecovery()).AddComponent<SpeedBreakUI>();

        ControlModel control = Kit.Obj("Control", leftBottom).AddComponent<ControlModel>();
        // Both the gravity sprite and the touch buttons are built; ControlModel holds both to
        // switch between them.
        control.gravity = Kit.Sprite(control.gameObject, "Gravity", "gravity").gameObject;
        control.touch = Kit.Obj("Touch", control.gameObject);
        LeftAndRight steer = control.touch.AddComponent<LeftAndRight>();
        // Left and Right get the same handler method, so any difference between the sides can come
        // only from the object passed to it.
        Kit.Hold(control.touch, "Left", steer.ControlDirection, g => steer.ReleaseDirection());
        Kit.Hold(control.touch, "Right", steer.ControlDirection, g => steer.ReleaseDirection());
    }

    /// <summary>The friend to beat (Normal mode).</summary>
    static void FriendRank(GameObject parent)
    {
        GameObject go = Kit.Obj("FriendRank", parent);
        TweenPosition tween = go.AddComponent<TweenPosition>();
        // The slide starts 300 to the right; the tween is disabled until played.
        tween.from = new Vector3(300, 0, 0);
        tween.enabled = false;
        FriendRankUI rank = go.AddComponent<FriendRankUI>();
        rank.icon = Kit.Add<UITexture>(go, "Icon");
        rank.name = Kit.Label(go, "Name");
        rank.score = Kit.Label(go, "Score");
        rank.lose = Tweened(go, "Lose");
    }

    /// <summary>An inactive object with a disabled TweenScale from zero, for the code to play.</summary>
    public static GameObject Tweened(GameObject parent, string name)
    {
        // The sprite name is the lowercased object name: "Lose" uses sprite "lose".
        GameObject go = Kit.Sprite(parent, name, name.ToLower()).gameObject;
        TweenScale tween = go.AddComponent<TweenScale>();
        tween.from = Vector3.zero;
        tween.enabled = false;
        go.SetActive(false);
        return go;
    }

    static void Rainbow(GameObject hud)
    {
        // The car is built, given a 1.2 by 1 by 4 trigger box that reports the "Time" item, then
        // turned into the prefab RainbowCarManger spawns.
        GameObject car = GamePlayScene.ModeCar("RainbowCar", "Untagged");
        BoxCollider box = car.AddComponent<BoxCollider>();
        box.size = new Vector3(1.2f, 1, 4);
        box.isTrigger = true;
        car.AddComponent<RainbowCarAI>();
        car.AddComponent<ItemCollider>().item = "Time";
        Kit.Obj("RainbowCarManger", hud).AddComponent<RainbowCarManger>().rainbowCar = Engine.Prefab(car);
    }

    static void Police(GameObject hud, GameObject right, GameObject camera, GameObject uiCamera)
    {
        // The suspect's hp bar starts labelled "100%".
        UIProgressBar hp = Kit.Add<UIProgressBar>(right, "SuspectHp");
        hp.gameObject.AddComponent<SuspectHpUI>();
        Kit.Label(hp.gameObject, "Label", "100%");

        GameObject car = GamePlayScene.ModeCar("SuspectCar", "SuspectCar", "SuperFire", "CarCollision");
        car.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1, 4);
        car.AddComponent<SuspectAI>().boom = boom;
        // The "Left" box sits at positive x and the "Right" one at negative x, the same layout as
        // the multiplayer AI's boxes.
        GamePlayScene.Tigger<SuspectFrontTigger>(car, "Front", new Vector3(0, 0, -6), new Vector3(1.5f, 1, 6));
        GamePlayScene.Tigger<SuspectLeftTigger>(car, "Left", new Vector3(1.9f, 0, 0), new Vector3(1.5f, 1, 8));
        GamePlayScene.Tigger<SuspectRightTigger>(car, "Right", new Vector3(-1.9f, 0, 0), new Vector3(1.5f, 1, 8));

        SuspectManger suspects = Kit.Obj("SuspectManger", hud).AddComponent<SuspectManger>();
        suspects.suspectCar = new[] { Engine.Prefab(car) };
        suspects.mile = Kit.Label(hud, "Mile");
        // The mile label starts inactive.
        suspects.mile.gameObject.SetActive(false);
        suspects.mainCamera = camera.GetComponent<Camera>();
        suspects.uiCamera = uiCamera.GetComponent<Camera>();
    }

    /// <summary>The tutorial: five steps, each closed by its OK; the fifth fires the super nitro.</summary>
    static void Newbie(GameObject hud)
    {
        NewbieUI newbie = Kit.Obj("NewbieUI", hud).AddComponent<NewbieUI>();
        // Both arrays have five slots, one step object and one tips object per tutorial step,
        // named Step1 to Step5.
        newbie.step = new GameObject[5];
        newbie.tips = new GameObject[5];
        for (int i = 0; i < newbie.step.Length; i++)
        {
            // Close hides only the tip: the step (the fifth's super nitro keeps counting) stays.
            newbie.step[i] = Kit.Obj("Step" + (i + 1), newbie.gameObject, false);
            newbie.tips[i] = Kit.Obj("Tips", newbie.step[i]);
            // Every OK button calls the same Close on NewbieUI.
            Kit.Button(newbie.tips[i], "OK", g => newbie.Close());
        }
        // Index 4 is the fifth step.
        SuperN2oItem(newbie.step[4]);
        Skip skip = null;
        skip = Kit.Button(hud, "Skip", g => skip.SkipNewbie()).AddComponent<Skip>();
    }

    static void Multiplayer(GameObject hud, GameObject right)
    {
        Kit.Label(right, "Rank").gameObject.AddComponent<RankInfoUI>();
        Kit.Label(right, "FinishDistance").gameObject.AddComponent<MultiplayerDistanceUI>();

        PlayerManger players = Kit.Obj("PlayerManger", hud).AddComponent<PlayerManger>();
        // Ten AI cars, each given its index so PlayerAI knows which one it is.
        players.aiCar = new GameObject[10];
        for (int i = 0; i < players.aiCar.Length; i++)
        {
            GameObject car = GamePlayScene.ModeCar("AICar" + i, "PlayerAI", "CarCollision", "NomalFire", "SuperFire", "SpeedUp");
            car.AddComponent<Animator>();
            PlayerAI ai = car.AddComponent<PlayerAI>();
            ai.carIndex = i;
            ai.boom = boom;
            Kit.Add<BoxCollider>(car, "Body").size = new Vector3(1.2f, 1, 4);
            // All three boxes use AIFrontTigger and tell themselves apart only by the side string.
            GamePlayScene.Tigger<AIFrontTigger>(car, "Front", new Vector3(0, 0, -6), new Vector3(1.5f, 1, 6)).side = "Front";
            GamePlayScene.Tigger<AIFrontTigger>(car, "Left", new Vector3(1.9f, 0, 0), new Vector3(1.5f, 1, 8)).side = "Left";
            GamePlayScene.Tigger<AIFrontTigger>(car, "Right", new Vector3(-1.9f, 0, 0), new Vector3(1.5f, 1, 8)).side = "Right";
            // Each configured car becomes a prefab in its slot.
            players.aiCar[i] = Engine.Prefab(car);
        }
        players.disatance = Kit.Obj("DistanceCheck", hud).AddComponent<DistanceCheck>();

        MultiplayerRoadBlockManger blocks = Kit.Obj("MultiplayerRoadBlockManger", hud).AddComponent<MultiplayerRoadBlockManger>();
        // Multiplayer roads use the small block prefab for both arrays, not the big one.
        blocks.blockSmall = new[] { smallBlock };
        blocks.scene4BlockSmall = new[] { smallBlock };
        Kit.Obj("CheckNetwork", hud).AddComponent<CheckNetwork>();
    }

    /// <summary>The floating score of an overtake or a fast run.</summary>
    static GameObject NumTips()
    {
        // Built without a parent and made into a prefab; each copy tweens up to y 200.
        GameObject tips = Kit.Obj("NumTips");
        TweenPosition tween = tips.AddComponent<TweenPosition>();
        tween.to = new Vector3(0, 200, 0);
        NumTipsUI ui = tips.AddComponent<NumTipsUI>();
        ui.icon = Kit.Sprite(tips, "Icon");
        ui.numValue = Kit.Label(tips, "Num");
        return Engine.Prefab(tips);
    }
}

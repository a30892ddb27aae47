/*
 * Builds the garage panel of the home page and wires each built piece into its UI component by
 * assigning fields. Carport is the entry point: it copies the page's shared splash, banner and
 * black objects into CarPortUI, then adds the attribute column, the upgrade column, the tile strip
 * and the 3D cars in turn. Attributes takes the CarPortUI so its Unlock and Play buttons call back
 * into it. Upgrades builds five panels with UpgradePanel and then fills each panel's details with
 * one of the Desc methods. Nothing here runs game logic; it only sets references and starting
 * visibility.
 */
using UnityEngine;

/// <summary>The garage: car attributes, unlock, the five upgrade panels, the car tiles and the 3D cars.</summary>
public static partial class HomeScene
{
    static GameObject Carport(GameObject home, HomePageUI page)
    {
        // The garage starts inactive while its children are created active, so showing this one
        // object shows all of them.
        GameObject carport = Kit.Obj("Carport", home, false);
        CarPortUI ui = carport.AddComponent<CarPortUI>();
        // These come from the page, so HomePage must set its splash, banner and black before it
        // calls Carport, or CarPortUI gets nulls.
        ui.splash = page.splash;
        ui.banner = page.banner;
        ui.black = page.black;
        ui.top = Kit.Obj("Top", carport);
        // Attributes receives ui so the Unlock and Play buttons bind to this CarPortUI, which is
        // why ui must exist before this call.
        ui.left = Attributes(carport, ui);
        ui.right = Upgrades(carport);
        ui.bottom = Kit.Obj("Bottom", carport);
        ui.previewCar = Preview(ui.bottom);
        ui.car3d = Cars3D(carport);
        return carport;
    }

    /// <summary>Left: the car's figures and bars, the Unlock (price) or Play button.</summary>
    static GameObject Attributes(GameObject carport, CarPortUI carPort)
    {
        GameObject left = Kit.Obj("Left", carport);
        CarAttrUI ui = left.AddComponent<CarAttrUI>();
        ui.speed = Kit.Label(left, "Speed");
        ui.acceleration = Kit.Label(left, "Acceleration");
        ui.brake = Kit.Label(left, "Brake");
        ui.tank = Kit.Label(left, "Tank");
        ui.hp = Kit.Label(left, "Hp");
        ui.speedbar = Kit.Add<UIProgressBar>(left, "SpeedBar");
        ui.accelerationBar = Kit.Add<UIProgressBar>(left, "AccelerationBar");
        ui.brakeBar = Kit.Add<UIProgressBar>(left, "BrakeBar");
        ui.tankBar = Kit.Add<UIProgressBar>(left, "TankBar");
        ui.hpBar = Kit.Add<UIProgressBar>(left, "HpBar");
        ui.speedUpdate = Kit.Sprite(left, "SpeedUpdate", "bar_up");
        ui.accelerationUpdate = Kit.Sprite(left, "AccelerationUpdate", "bar_up");
        ui.brakeUpdate = Kit.Sprite(left, "BrakeUpdate", "bar_up");
        ui.tankUpdate = Kit.Sprite(left, "TankUpdate", "bar_up");
        ui.hpUpdate = Kit.Sprite(left, "HpUpdate", "bar_up");
        // Unlock is passed straight in as the click handler, so it receives the button object;
        // Play is wrapped in a lambda that drops it.
        ui.unlockBtn = Kit.Button(left, "Unlock", carPort.Unlock);
        // The price label and icon are children of the Unlock button, so they show and hide with
        // it; their references are not kept here.
        GameObject moneyBg = Kit.Obj("MoneyBg", ui.unlockBtn);
        Kit.Label(moneyBg, "Label");
        Kit.Sprite(moneyBg, "Icon");
        ui.startBtn = Kit.Button(left, "Play", g => carPort.Play());

        CarPortAttrLocation location = left.AddComponent<CarPortAttrLocation>();
        location.cnObj = Kit.Obj("AttrCn", left);
        location.enObj = Kit.Obj("AttrEn", left);
        return left;
    }

    /// <summary>Right: the five upgrade panels, shown for an unlocked car only.</summary>
    static GameObject Upgrades(GameObject carport)
    {
        GameObject right = Kit.Obj("Right", carport);
        GameObject upgrade = Kit.Obj("Upgrade", right);
        // The component gets the Upgrade container, which is the parent of all five panels, and
        // not any single panel.
        right.AddComponent<CarUpDateComponent>().upGradeComponent = upgrade;

        CarPortUpGradeUI n2o = UpgradePanel(upgrade, "N2o", CarAttr.N2o, 150);
        CarPortUpGradeUI hp = UpgradePanel(upgrade, "Hp", CarAttr.Armor, 100);
        CarPortUpGradeUI engin = UpgradePanel(upgrade, "Engin", CarAttr.Engine, 50);
        CarPortUpGradeUI tyres = UpgradePanel(upgrade, "Tyres", CarAttr.Tyre, 0);
        CarPortUpGradeUI tank = UpgradePanel(upgrade, "Tank", CarAttr.Tank, -50);
        CarPortUpGradeUI[] panels = { n2o, hp, engin, tyres, tank };
        for (int i = 0; i < panels.Length; i++)
        {
            // Every panel holds the objects of all five panels, itself included, so whichever
            // panel is opened can reach the others.
            panels[i].n2o = n2o.gameObject;
            panels[i].hp = hp.gameObject;
            panels[i].engin = engin.gameObject;
            panels[i].tyres = tyres.gameObject;
            panels[i].tank = tank.gameObject;
            // Open panel i: the panels above stay, the ones below move down past its details.
            panels[i].height = new int[5];
            for (int j = 0; j < 5; j++)
            {
                // The first terms rebuild each panel's base y (150, 100, 50, 0, -50, as passed to
                // UpgradePanel above), and the last term drops later panels by 150. For i = 1 (Hp)
                // the row is 150, 100, -100, -150, -200, so Engin, Tyres and Tank move down. For i
                // = 4 (Tank) nothing moves.
                panels[i].height[j] = 150 - 50 * j - (j > i ? 150 : 0);
            }
        }

        // The details are filled after the loop. Each Desc method adds its component to the Detail
        // object that UpgradePanel created inactive, so all the figures start hidden.
        N2oDesc(n2o.detailData);
        ArmorDesc(hp.detailData);
        EngineDesc(engin.detailData);
        TyreDesc(tyres.detailData);
        TankDesc(tank.detailData);
        return right;
    }

    /// <summary>One upgrade panel: its title (opens it), backgrounds, level marks and details.</summary>
    static CarPortUpGradeUI UpgradePanel(GameObject upgrade, string name, CarAttr attr, int y)
    {
        GameObject panel = Kit.Obj(name, upgrade);
        // All panels share x = 370, and only y differs, which gives the closed stacking order.
        panel.transform.localPosition = new Vector3(370, y, 0);
        CarPortUpGradeUI ui = panel.AddComponent<CarPortUpGradeUI>();
        // The lambda captures ui, which is already assigned on the line above, so a click opens
        // this same panel.
        ui.title = Kit.Button(panel, "Title", g => ui.Open());
        ui.smallBg = Kit.Obj("SmallBg", panel);
        ui.smallBgSprite = ui.smallBg.AddComponent<UISprite>();
        ui.smallBgSprite.width = 284;
        ui.bigBg = Kit.Sprite(panel, "BigBg").gameObject;
        // A panel starts closed: the big background is off, the detail background is squashed by a
        // scale of (1, 0, 0), and the details are inactive.
        ui.bigBg.SetActive(false);
        ui.detailBg = Kit.Sprite(panel, "DetailBg").gameObject;
        ui.detailBg.transform.localScale = new Vector3(1, 0, 0);
        ui.detailData = Kit.Obj("Detail", panel, false);

        GameObject levels = Kit.Obj("Levels", panel);
        CarPortLevelUI levelUI = levels.AddComponent<CarPortLevelUI>();
        levelUI.type = attr;
        // Each attribute gets five level marks, Level0 to Level4, and each mark has a Value sprite
        // named level_on; type ties the row to the CarAttr passed in.
        levelUI.level = new GameObject[5];
        for (int i = 0; i < levelUI.level.Length; i++)
        {
            levelUI.level[i] = Kit.Obj("Level" + i, levels);
            Kit.Sprite(levelUI.level[i], "Value", "level_on");
        }
        return ui;
    }

    /// <summary>The price button of a next level: currency icon and price.</summary>
    static GameObject PriceButton(GameObject detail, string name, System.Action click)
    {
        // The parameterless action is wrapped in a click handler that ignores the clicked button.
        // The Icon and Money children are not kept here.
        GameObject button = Kit.Button(detail, name, g => click());
        Kit.Sprite(button, "Icon");
        Kit.Label(button, "Money");
        return button;
    }

    static void N2oDesc(GameObject detail)
    {
        CarUpdateDescN2oUI ui = detail.AddComponent<CarUpdateDescN2oUI>();
        // N2o is the only detail with two price buttons: UpGrade calls ui.UpGrade and Install
        // calls ui.Unlock. Binding works before the other fields are set because only the
        // component is captured.
        ui.upGrade = PriceButton(detail, "UpGrade", ui.UpGrade);
        ui.install = PriceButton(detail, "Install", ui.Unlock);
        ui.max = Kit.Sprite(detail, "Max", "max").gameObject;
        ui.durtion = Kit.Label(detail, "Duration");
        ui.cd = Kit.Label(detail, "CD");
        ui.level = Kit.Label(detail, "Level");
        ui.updateLv = Kit.Label(detail, "UpdateLv");
        ui.updateCd = Kit.Label(detail, "UpdateCD");
        ui.updateDurtion = Kit.Label(detail, "UpdateDuration");
    }

    static void ArmorDesc(GameObject detail)
    {
        CarUpdateDescArmorUI ui = detail.AddComponent<CarUpdateDescArmorUI>();
        ui.upGrade = PriceButton(detail, "UpGrade", ui.UpGrade);
        ui.max = Kit.Sprite(detail, "Max", "max").gameObject;
        ui.hp = Kit.Label(detail, "Hp");
        ui.level = Kit.Label(detail, "Level");
        ui.updateLv = Kit.Label(detail, "UpdateLv");
        ui.updateHp = Kit.Label(detail, "UpdateHp");
    }

    static void EngineDesc(GameObject detail)
    {
        CarUpdateDescEngineUI ui = detail.AddComponent<CarUpdateDescEngineUI>();
        ui.upGrade = PriceButton(detail, "UpGrade", ui.UpGrade);
        ui.max = Kit.Sprite(detail, "Max", "max").gameObject;
        ui.topSpeed = Kit.Label(detail, "TopSpeed");
        ui.acceleration = Kit.Label(detail, "Acceleration");
        ui.level = Kit.Label(detail, "Level");
        ui.updateLv = Kit.Label(detail, "UpdateLv");
        ui.updateAcceleration = Kit.Label(detail, "UpdateAcceleration");
        ui.updateTopSpeed = Kit.Label(detail, "UpdateTopSpeed");
    }

    static void TyreDesc(GameObject detail)
    {
        CarUpdateDescTyreUI ui = detail.AddComponent<CarUpdateDescTyreUI>();
        ui.upGrade = PriceButton(detail, "UpGrade", ui.UpGrade);
        ui.max = Kit.Sprite(detail, "Max", "max").gameObject;
        ui.brake = Kit.Label(detail, "Brake");
        ui.level = Kit.Label(detail, "Level");
        ui.updateLv = Kit.Label(detail, "UpdateLv");
        ui.updateBrake = Kit.Label(detail, "UpdateBrake");
    }

    static void TankDesc(GameObject detail)
    {
        CarUpdateDescTankUI ui = detail.AddComponent<CarUpdateDescTankUI>();
        ui.upGrade = PriceButton(detail, "UpGrade", ui.UpGrade);
        ui.max = Kit.Sprite(detail, "Max", "max").gameObject;
        ui.tank = Kit.Label(detail, "Tank");
        ui.level = Kit.Label(detail, "Level");
        ui.updateLv = Kit.Label(detail, "UpdateLv");
        ui.updateTank = Kit.Label(detail, "UpdateTank");
    }

    /// <summary>Bottom: the two pages of car tiles, their arrows and the selection marker.</summary>
    static PreviewCarUI Preview(GameObject bottom)
    {
        GameObject preview = Kit.Obj("PreviewCar", bottom);
        PreviewCarUI ui = preview.AddComponent<PreviewCarUI>();
        // Both arrows share BtnClick, which receives the clicked button. Left starts hidden
        // because the strip opens on its first page.
        ui.leftBtn = Kit.Button(preview, "Left", ui.BtnClick, false);
        ui.rightBtn = Kit.Button(preview, "Right", ui.BtnClick);
        for (int page = 0; page < 2; page++)
        {
            GameObject item = Kit.Obj("Item" + (page + 1), preview);
            // The pages sit 920 units apart, with Item1 at x 0 and Item2 at x 920.
            item.transform.localPosition = new Vector3(920 * page, 0, 0);
            // Indices run 0 to 4 on the first page and 5 to 9 on the second. Sprite names are
            // one-based, so tile 7 uses car_8.
            for (int i = page * 5; i < page * 5 + 5; i++)
            {
                // PreviewCarItemUI wires its own click in Start.
                GameObject tile = Kit.Sprite(item, "Car" + i, "car_" + (i + 1)).gameObject;
                tile.AddComponent<PreviewCarItemUI>().carIndex = i;
                Kit.Sprite(tile, "Lock", "lock");
                Kit.Label(tile, "Label");
            }
        }
        Kit.Sprite(preview, "Pitch", "pitch").gameObject.AddComponent<PitchUI>();
        return ui;
    }

    /// <summary>The 3D cars in the garage, and the light that an unlock spawns.</summary>
    static GameObject Cars3D(GameObject carport)
    {
        // With no parent, the 3D cars sit at the scene root, outside the UI tree, and start
        // inactive.
        GameObject car3d = Kit.Obj("Car3D", null, false);
        Car3DUI ui = car3d.AddComponent<Car3DUI>();
        // There are ten model slots, Model0 to Model9, one for each tile index made in Preview.
        ui.car = new GameObject[10];
        for (int i = 0; i < ui.car.Length; i++)
        {
            ui.car[i] = Kit.Obj("Model" + i, car3d);
        }
        // The UnlockLight object is made at the root and passed through Engine.Prefab before
        // CarPortUnlock stores the result.
        car3d.AddComponent<CarPortUnlock>().unlockLight = Engine.Prefab(Kit.Obj("UnlockLight"));
        return car3d;
    }
}

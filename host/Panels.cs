using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What both scenes have the same: the dialogs DialogManger shows in either scene, the store and
/// the floating tips.
/// </summary>
public static class Panels
{
    /// <summary>DialogManger with the lack-of-money, skip-tutorial and network-error dialogs; the scene adds its own.</summary>
    public static DialogManger Dialogs(GameObject ui, GameObject loading)
    {
        GameObject dialogs = Kit.Obj("Dialogs", ui);
        DialogManger manger = dialogs.AddComponent<DialogManger>();
        manger.blackBg = Kit.Sprite(dialogs, "BlackBg", "black").gameObject;
        manger.blackBg.SetActive(false);

        manger.lackDialog = Dialog(dialogs, "LackDialog");
        LackDialogUI lack = manger.lackDialog.AddComponent<LackDialogUI>();
        Kit.Label(manger.lackDialog, "Title");
        Kit.Button(manger.lackDialog, "Get", g => lack.Get());
        Kit.Button(manger.lackDialog, "Close", g => lack.Close());

        manger.skipNewbieDialog = Dialog(dialogs, "SkipNewbieDialog");
        SkipNewbieDialog skip = manger.skipNewbieDialog.AddComponent<SkipNewbieDialog>();
        skip.loading = loading;
        Kit.Button(manger.skipNewbieDialog, "Skip", g => skip.Skip());
        Kit.Button(manger.skipNewbieDialog, "Close", g => skip.Close());

        manger.netErrorDialog = Dialog(dialogs, "NetErrorDialog");
        NetErrorDialogUI netError = manger.netErrorDialog.AddComponent<NetErrorDialogUI>();
        netError.loading = loading;
        Kit.Button(manger.netErrorDialog, "Exit", g => netError.Exit());
        return manger;
    }

    /// <summary>A dialog: hidden, and shrunk to nothing until DialogManger's pop-in tween.</summary>
    public static GameObject Dialog(GameObject dialogs, string name)
    {
        GameObject dialog = Kit.Sprite(dialogs, name, "dialog_bg").gameObject;
        dialog.transform.localScale = Vector3.zero;
        dialog.SetActive(false);
        return dialog;
    }

    /// <summary>
    /// The store: cash for gold (page MoneyItem1/2) and gold packs through billing (GoldItem1/2).
    /// It is always active; StoreUI shows it by scaling it up from nothing.
    /// </summary>
    public static void Store(GameObject ui)
    {
        GameObject root = Kit.Obj("Store", ui);
        StoreUI storeUI = root.AddComponent<StoreUI>();
        storeUI.blackBg = Kit.Sprite(root, "StoreBg", "black").gameObject;
        storeUI.blackBg.SetActive(false);
        storeUI.store = Kit.Obj("StorePanel", root);
        storeUI.store.transform.localScale = Vector3.zero;
        storeUI.store.AddComponent<StoreUIChild>();
        Kit.Button(storeUI.store, "Close", g => storeUI.CloseStore());

        // Cash items: gold paid (price) for cash given (num).
        int[] prices = { 10, 30, 60, 120, 300, 600 };
        int[] cash = { 1000, 3300, 7000, 15000, 40000, 85000 };
        GameObject[] cashPages = Products(storeUI.store, "Cash", MoneyType.Money);
        for (int i = 0; i < 6; i++)
        {
            ProductItemUI item = null;
            item = Kit.Button(cashPages[i / 3], "Cash" + (i + 1), g => item.Buy()).AddComponent<ProductItemUI>();
            item.money = MoneyType.Dollar;
            item.price = prices[i];
            item.num = cash[i];
        }
        // Gold packs: paid through billing; the gold given comes from ProductConfig.
        GameObject[] goldPages = Products(storeUI.store, "Gold", MoneyType.Gold);
        List<ProductAttribute> packs = GameDataFiles.Products();
        for (int i = 0; i < 6; i++)
        {
            ProductItemUI item = null;
            item = Kit.Button(goldPages[i / 3], "Gold" + (i + 1), g => item.Buy()).AddComponent<ProductItemUI>();
            item.money = MoneyType.Gold;
            item.iabType = packs[i].ProductName;
            item.num = packs[i].jewelNum;
        }

        GameObject tips = Kit.Obj("MoneyChangeTips", storeUI.store);
        MoneyChangeTipsUI tipsUI = tips.AddComponent<MoneyChangeTipsUI>();
        tipsUI.animVector = new[] { new Vector3(-60, 0, 0), new Vector3(0, 0, 0), new Vector3(60, 0, 0) };
        GameObject coin = Kit.Sprite(tips, "Coin").gameObject;
        coin.AddComponent<TweenPosition>().duration = 1f;
        // The coin removes itself once it has flown (counting while time is stopped, too).
        coin.AddComponent<DestroyObj>();
        tipsUI.money = Engine.Prefab(coin);
    }

    /// <summary>A product list (ProductUI) with its Up/Down buttons and two pages; returns the pages.</summary>
    static GameObject[] Products(GameObject store, string name, MoneyType type)
    {
        GameObject list = Kit.Obj(name, store);
        ProductUI ui = list.AddComponent<ProductUI>();
        ui.type = type;
        ui.upBtn = Kit.Button(list, "Up", ui.BtnClick, false);
        ui.downBtn = Kit.Button(list, "Down", ui.BtnClick);
        string page = type == MoneyType.Money ? "MoneyItem" : "GoldItem";
        GameObject item1 = Kit.Obj(page + "1", list);
        GameObject item2 = Kit.Obj(page + "2", list);
        item2.transform.localPosition = new Vector3(0, -390, 0);
        return new[] { item1, item2 };
    }

    /// <summary>The floating tips (car_info_tips): hp, fuel, time and gold changes, and messages.</summary>
    public static void HudText(GameObject ui)
    {
        GameObject hud = Kit.Obj("HudText", ui);
        HudTextManger manger = hud.AddComponent<HudTextManger>();
        manger.hp = Kit.Add<HUDText>(hud, "Hp");
        manger.oil = Kit.Add<HUDText>(hud, "Oil");
        manger.message = Kit.Add<HUDText>(hud, "Message");
    }
}

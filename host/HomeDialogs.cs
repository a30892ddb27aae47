using UnityEngine;

/// <summary>The dialogs (DialogManger) and the store.</summary>
public static partial class HomeScene
{
    static void Dialogs(GameObject ui, GameObject loading)
    {
        GameObject dialogs = Kit.Obj("Dialogs", ui);
        DialogManger manger = dialogs.AddComponent<DialogManger>();
        manger.blackBg = Kit.Sprite(dialogs, "BlackBg", "black").gameObject;
        manger.blackBg.SetActive(false);

        GameObject lack = Dialog(dialogs, "Lack");
        LackDialogUI lackUI = lack.AddComponent<LackDialogUI>();
        Kit.Label(lack, "Title");
        Kit.Button(lack, "Get", g => lackUI.Get());
        Kit.Button(lack, "Close", g => lackUI.Close());
        manger.lackDialog = lack;

        GameObject police = Dialog(dialogs, "Police");
        PoliceModeDialog policeUI = police.AddComponent<PoliceModeDialog>();
        Kit.Button(police, "Get", g => policeUI.Get());
        Kit.Button(police, "Close", g => policeUI.Close());
        manger.policeDialog = police;

        GameObject newbie = Dialog(dialogs, "SkipNewbie");
        SkipNewbieDialog newbieUI = newbie.AddComponent<SkipNewbieDialog>();
        newbieUI.loading = loading;
        Kit.Button(newbie, "Skip", g => newbieUI.Skip());
        Kit.Button(newbie, "Close", g => newbieUI.Close());
        manger.skipNewbieDialog = newbie;

        GameObject density = Dialog(dialogs, "Density");
        DensityDialog densityUI = density.AddComponent<DensityDialog>();
        Kit.Button(density, "Low", densityUI.Choose);
        Kit.Button(density, "Middle", densityUI.Choose);
        Kit.Button(density, "High", densityUI.Choose);
        Kit.Button(density, "Close", g => densityUI.Close());
        manger.densityDialog = density;

        GameObject exit = Dialog(dialogs, "Exit");
        ExitDialog exitUI = exit.AddComponent<ExitDialog>();
        Kit.Button(exit, "Exit", g => exitUI.Exit());
        Kit.Button(exit, "Close", g => exitUI.Close());
        Kit.Button(exit, "Try", g => exitUI.Try());
        manger.exitDialog = exit;

        GameObject wait = Dialog(dialogs, "Wait");
        wait.AddComponent<WaitDialog>();
        Kit.Label(wait, "Title");
        manger.waitDialog = wait;

        GameObject share = Dialog(dialogs, "Share");
        ShareDialog shareUI = share.AddComponent<ShareDialog>();
        shareUI.shareContent = Kit.Add<UIInput>(share, "Content");
        Kit.Button(share, "ShareFb", g => shareUI.ShareFb());
        Kit.Button(share, "Close", g => shareUI.Close());
        manger.shareDialog = share;

        GameObject changeName = Dialog(dialogs, "ChangeName");
        ChangeNameDialog changeNameUI = changeName.AddComponent<ChangeNameDialog>();
        changeNameUI.nameInput = Kit.Add<UIInput>(changeName, "Input");
        Kit.Button(changeName, "OK", g => changeNameUI.OK());
        Kit.Button(changeName, "Close", g => changeNameUI.Close());
        manger.changeNameDialog = changeName;

        GameObject kick = Dialog(dialogs, "Kick");
        KickDialogUI kickUI = kick.AddComponent<KickDialogUI>();
        Kit.Button(kick, "Close", g => kickUI.Close());
        manger.kickDialog = kick;

        GameObject netError = Dialog(dialogs, "NetError");
        NetErrorDialogUI netErrorUI = netError.AddComponent<NetErrorDialogUI>();
        netErrorUI.loading = loading;
        Kit.Button(netError, "Exit", g => netErrorUI.Exit());
        manger.netErrorDialog = netError;
    }

    /// <summary>A dialog: hidden, and shrunk to nothing until DialogManger's pop-in tween.</summary>
    static GameObject Dialog(GameObject dialogs, string name)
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
    static void Store(GameObject ui)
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
        System.Collections.Generic.List<ProductAttribute> packs = GameDataFiles.Products();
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
}

/*
 * Adds the home page's own dialogs to the dialog manager that Panels.Dialogs makes. Each dialog is
 * built in the same steps: make the dialog object, add its component, wire its buttons to that
 * component, and store the object in its DialogManger field. The manager's object is the parent of
 * every dialog here.
 */
using UnityEngine;

/// <summary>The home page's own dialogs, beside the ones both scenes have (Panels.Dialogs).</summary>
public static partial class HomeScene
{
    static void Dialogs(GameObject ui, GameObject loading)
    {
        DialogManger manger = Panels.Dialogs(ui, loading);
        GameObject dialogs = manger.gameObject;

        GameObject police = Panels.Dialog(dialogs, "Police");
        PoliceModeDialog policeUI = police.AddComponent<PoliceModeDialog>();
        Kit.Button(police, "Get", g => policeUI.Get());
        Kit.Button(police, "Close", g => policeUI.Close());
        manger.policeDialog = police;

        GameObject density = Panels.Dialog(dialogs, "Density");
        DensityDialog densityUI = density.AddComponent<DensityDialog>();
        // The three density buttons share Choose, which receives the clicked button; that is the
        // only thing here that tells the levels apart.
        Kit.Button(density, "Low", densityUI.Choose);
        Kit.Button(density, "Middle", densityUI.Choose);
        Kit.Button(density, "High", densityUI.Choose);
        Kit.Button(density, "Close", g => densityUI.Close());
        manger.densityDialog = density;

        GameObject exit = Panels.Dialog(dialogs, "Exit");
        ExitDialog exitUI = exit.AddComponent<ExitDialog>();
        Kit.Button(exit, "Exit", g => exitUI.Exit());
        Kit.Button(exit, "Close", g => exitUI.Close());
        Kit.Button(exit, "Try", g => exitUI.Try());
        manger.exitDialog = exit;

        GameObject wait = Panels.Dialog(dialogs, "Wait");
        // The wait dialog has no button and holds only its Title label.
        wait.AddComponent<WaitDialog>();
        Kit.Label(wait, "Title");
        manger.waitDialog = wait;

        GameObject share = Panels.Dialog(dialogs, "Share");
        ShareDialog shareUI = share.AddComponent<ShareDialog>();
        // The input is the only widget stored on its component; the buttons reach it through
        // shareUI.
        shareUI.shareContent = Kit.Add<UIInput>(share, "Content");
        Kit.Button(share, "ShareFb", g => shareUI.ShareFb());
        Kit.Button(share, "Close", g => shareUI.Close());
        manger.shareDialog = share;

        GameObject changeName = Panels.Dialog(dialogs, "ChangeName");
        ChangeNameDialog changeNameUI = changeName.AddComponent<ChangeNameDialog>();
        changeNameUI.nameInput = Kit.Add<UIInput>(changeName, "Input");
        Kit.Button(changeName, "OK", g => changeNameUI.OK());
        Kit.Button(changeName, "Close", g => changeNameUI.Close());
        manger.changeNameDialog = changeName;

        GameObject kick = Panels.Dialog(dialogs, "Kick");
        KickDialogUI kickUI = kick.AddComponent<KickDialogUI>();
        Kit.Button(kick, "Close", g => kickUI.Close());
        manger.kickDialog = kick;
    }
}

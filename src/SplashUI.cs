/*
 * Handles splash-screen button presses by switching on the clicked object's name. Each branch
 * writes shared GlobalVariable fields that other code reads, and dispatches a GameEvent through
 * GameEventHelper.dispatcher, with the event type and argument picking a dialog, sound or page.
 * Whether a field is written before or after the dispatch differs from branch to branch.
 */
using UnityEngine;
using System.Collections.Generic;

public class SplashUI : MonoBehaviour {

	public GameObject setting;
	public GameObject test;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private static Dictionary<string, int> cu = null;

	/// <summary>
	/// The branch is picked by obj.name, so button GameObjects must be named exactly like these
	/// case strings. Any other name does nothing.
	/// </summary>
	public void BtnClick(GameObject obj)
	{
		switch (obj.name)
		{
			case "Share":
				GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "Share"), this);
				break;
			case "Start":
				// Newbies go straight to Play, and currentModel becomes Newbie only after the
				// event is dispatched. Everyone else goes to Carport with mutliModeVaule 0, where
				// the Multiplayer case would set 1.
				if (GlobalVariable.isNewbie)
				{
					GameEventHelper.dispatcher.dispatchEvent(new GameEvent("homepage_skip", "Play"), this);
					GlobalVariable.currentModel = GameModel.Newbie;
				}
				else
				{
					GlobalVariable.mutliModeVaule = 0;
					GameEventHelper.dispatcher.dispatchEvent(new GameEvent("homepage_skip", "Carport"), this);
				}
				break;
			case "Multiplayer":
				GlobalVariable.mutliModeVaule = 1;
				GameEventHelper.dispatcher.dispatchEvent(new GameEvent("homepage_skip", "Carport"), this);
				break;
			case "QuickStart":
				// Reuses the last chosen car. Casual opens the density dialog instead of playing.
				// DoubleLine clears isFront and every other model sets it. In both branches
				// mutliModeVaule is reset to 0 after the dispatch.
				GlobalVariable.carIndex = GlobalVariable.lastCarIndex;
                if (GlobalVariable.currentModel == GameModel.Casual)
                {
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "density"), this);
                    GlobalVariable.isQuickPlayFunny = true;
                }
                else
                {
                    if (GlobalVariable.currentModel == GameModel.DoubleLine)
                        GlobalVariable.isFront = false;
                    else
                        GlobalVariable.isFront = true;
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("homepage_skip", "Play"), this);
                }
                GlobalVariable.mutliModeVaule = 0;
                break;
            case "Setting":
				GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);
				setting.SetActive (true);
				break;
			case "MoreGame":
				GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);
				Application.OpenURL("http://www.gamestudio.example/moregames/");
				break;
			case "Test":
                // The list is filled only when empty, so repeated clicks add no duplicates. Scores
                // fall with rank. For example, i=2 with a random value of 900 gives
                // 10000-2*900=8200.
                if (GlobalVariable.oilMode.Count <= 0)
                {
                    for (var i = 0; i < 10; i++)
                    {
                        RankModel model=new RankModel();
                        model.rank=(i+1).ToString();
                        model.score=10000-i*Random.Range(800,1000);
                        model.user="Guest"+(i+1);
                        model.icon="null";
                        GlobalVariable.oilMode.Add(model);
                    }
                    GlobalVariable.meModel.score = 0;
                    GlobalVariable.meModel.user = "Tester";
                    GlobalVariable.meModel.icon = "null";
                }
				// Gold is overwritten, not added to, before SetPlayerModel is called.
				GlobalVariable.player.gold=200000;
				GameDataManger.SetPlayerModel();
				break;
		}
	}
}

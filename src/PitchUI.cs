/*
 * Slides this object to one of five fixed slots on one row when a car is picked, and shifts it a
 * page sideways when the car list pages. Both moves are short TweenPosition animations triggered
 * by dispatcher events.
 */
using UnityEngine;

public class PitchUI : MonoBehaviour {

    int[] postionX = {-340,-170,0,170,340};
    int postionY = -240;

	// Use this for initialization
    void Awake() {
        GameEventHelper.dispatcher.addEventListener("pitch_car", PitchCar);
        GameEventHelper.dispatcher.addEventListener("pitch_move", PitchMove);
        GameEventHelper.dispatcher.addEventListener("carport_buy_copcar", BuyCopCar);
    }

	void Start () {
        PitchCar(new GameEvent("pitch_car",GlobalVariable.carIndex.ToString()));//初始化选中汽车
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnDestroy() {
        GameEventHelper.dispatcher.removeEventListener("pitch_car", PitchCar);
        GameEventHelper.dispatcher.removeEventListener("pitch_move", PitchMove);
        GameEventHelper.dispatcher.removeEventListener("carport_buy_copcar", BuyCopCar);
    }

    /// <summary>
    /// 买了警车回到左边
    /// </summary>
    void BuyCopCar(GameEvent gameEvent) {
        PitchCar(new GameEvent("pitch_car", GlobalVariable.carIndex.ToString()));
    }

    /// <summary>
    /// 选择物件
    /// </summary>
    void PitchCar(GameEvent gameEvent) {
        int index = int.Parse(gameEvent.eventParams.ToString());
        // The car index is taken modulo 5, so each page of five cars reuses the same slots: car 7
        // lands in slot 2 at x = 0. The parameter must parse as a non-negative integer.
        int pitchPostionX = postionX[index % 5];
        TweenPosition.Begin(base.gameObject, 0.25f, new Vector3(pitchPostionX, postionY,0));
    }


    /// <summary>
    /// 动画
    /// </summary>
    void PitchMove(GameEvent gameEvent) {
        int isLeft = int.Parse(gameEvent.eventParams.ToString());
        float x = base.transform.localPosition.x;
        // "0" moves this object +920 and any other value moves it −920, the same distance the list
        // pages slide.
        int cJIndex = isLeft==0? -920 : 920 ;
        TweenPosition.Begin(base.gameObject, 0.3f, new Vector3(x-cJIndex, postionY, 0));
    }

}

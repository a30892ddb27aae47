/*
 * Pages the car preview list between page 0 and page 1 by sliding Item1 and Item2 920 units and
 * sending pitch_move to listeners. The left or right button is hidden at the matching end. Pages
 * change on button clicks, on horizontal swipes that start in the bottom band of the screen, and
 * when the selected car changes; cars above index 4 sit on the second page.
 */
using UnityEngine;
using System.Collections.Generic;

public class PreviewCarUI : MonoBehaviour {

    public GameObject leftBtn;
    public GameObject rightBtn;
    GameObject item1;
    GameObject item2;
    Vector2 first = Vector2.zero;
    Vector2 second = Vector2.zero;

    private int index = 0;

    static Dictionary<string, int> cp;

    /// <summary>
    /// Lets one swipe move at most one page: a swipe clears it, and ResetAnim sets it again 0.4 s
    /// after a slide starts.
    /// </summary>
    private bool isMove = true;

    // Use this for initialization
    void Awake() {
        GameEventHelper.dispatcher.addEventListener("carport_buy_copcar", BuyCopCar);
    }

	void Start () {
        item1 = transform.FindChild("Item1").gameObject;
        item2 = transform.FindChild("Item2").gameObject;
        // Car 7 opens on page 1. For cars 0 to 4 the Left call moves nothing, since index starts
        // at 0, but it still plays the OK sound.
        ButtonClick(GlobalVariable.carIndex > 4 ? "Right":"Left");
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnDestroy() {
        GameEventHelper.dispatcher.removeEventListener("carport_buy_copcar", BuyCopCar);
    }

    /// <summary>
    /// 滑动
    /// </summary>
    void OnGUI() {
        if (GlobalVariable.isDialogShow) {
            return;
        }
        // 触摸的第一点和触摸的第二点
        if (Event.current.type == EventType.mouseDown) {  // 如果按下  
            first = Event.current.mousePosition;
        }
        // GUI mouse y grows downward, so first.y above Screen.height / 1.2 limits swipes to the
        // lowest sixth of the screen, e.g. 600 to 720 on a 720 high screen. first becomes second
        // after each drag event, so the 20 unit threshold applies between two drag events, not to
        // the distance since the press.
        if (Event.current.type == EventType.mouseDrag) {
            second = Event.current.mousePosition;
            if (second.x < first.x && Mathf.Abs(second.x-first.x)>20f && first.y>Screen.height/1.2f && first.y<Screen.height && isMove && index<1) { //向右滑动了
                BtnClick(rightBtn);
                isMove = false;
            }
            if (second.x > first.x && Mathf.Abs(second.x - first.x) > 20f && first.y > Screen.height / 1.2f && first.y < Screen.height && isMove && index > 0) {  //向左滑动了
                BtnClick(leftBtn);
                isMove = false;
            }
            first = second;
        }
        if (Event.current.type == EventType.mouseUp) {
            first = new Vector2(0,0);
            second = new Vector2(0, 0);
        }
    }

    /// <summary>
    /// 买了中间的警车，界面往右滑动
    /// </summary>
    void BuyCopCar(GameEvent gameEvent) {
        // The page is chosen again from the selected car; on page 1 a car at index 4 or below
        // slides the list back to page 0.
        ButtonClick(GlobalVariable.carIndex > 4 ? "Right" : "Left");
    }

    /// <summary>
    /// 按键动画
    /// </summary>
    /// <param name="obj">上左右按钮</param>
    public void BtnClick(GameObject obj) {
        ButtonClick(obj.name);
    }
    
    public void ButtonClick(string name) {
        // The sound is sent before the bounds checks, so a click at either end still plays it.
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);
        switch (name) {
            case "Left":
                if (index > 0) {
                    index--;
                    if (index == 0) {
                        leftBtn.SetActive(false);
                    }
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("pitch_move", "0"), this);
                    ItemAnim(false);
                    rightBtn.SetActive(true);
                }
                break;
            case "Right":
                if (index < 1) {
                    index++;
                    if (index == 1) {
                        rightBtn.SetActive(false);
                    }
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("pitch_move", "1"), this);
                    ItemAnim(true);
                    leftBtn.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// 右移 左移 动画
    /// </summary>
    void ItemAnim(bool isRight) {
        if (isRight) {
            TweenPosition.Begin(item1, 0.3f, new Vector3(Target(item1).x - 920, 0, 0));
            TweenPosition.Begin(item2, 0.3f, new Vector3(Target(item2).x - 920, 0, 0));
        }
        else {
            TweenPosition.Begin(item1, 0.3f, new Vector3(Target(item1).x + 920, 0, 0));
            TweenPosition.Begin(item2, 0.3f, new Vector3(Target(item2).x + 920, 0, 0));
        }
        base.Invoke("ResetAnim",0.4f);//一定时间后重置左右移动开关
    }

    void ResetAnim() {
        isMove = true;
    }

    /// <summary>
    /// Where item is headed: the end of a slide still under way, else where it stands, so a tap
    /// during the slide still ends on a page.
    /// </summary>
    Vector3 Target(GameObject item) {
        TweenPosition tween = item.GetComponent<TweenPosition>();
        return tween != null && tween.enabled ? tween.to : item.transform.localPosition;
    }
}

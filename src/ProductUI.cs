/*
 * Pages between two product items, using the Up and Down buttons or vertical drags. index is the
 * page, 0 or 1. Down moves both items up by 390 to show page 1 and Up moves them back, and each
 * button is hidden at its end. Drags are read in OnGUI and count only on this type's part of the
 * screen. Once a drag turns a page, further drags are ignored for 0.4 seconds of unscaled time.
 */
using UnityEngine; 
public class ProductUI : MonoBehaviour
{ 
  public GameObject upBtn; 
  public GameObject downBtn; 
  public MoneyType type; 
  
  GameObject item1; 
  GameObject item2;
  
  int index = 0; 
  Vector2 first = Vector2.zero; 
  Vector2 second= Vector2.zero; 
  bool isMove = true; 
  float moveTime = 0.4f; 
  
  void Start () 
  { 
    // Children are found by names that depend on type, so those children must exist under this
    // object.
    item1 = transform.FindChild(type==MoneyType.Money?"MoneyItem1":"GoldItem1").gameObject; 
    item2 = transform.FindChild(type==MoneyType.Money?"MoneyItem2":"GoldItem2").gameObject; 
  } 
  
  void OnGUI() 
  { 
    if (Event.current.type == EventType.MouseDown) 
    { 
      first = Event.current.mousePosition; 
    }
    if (Event.current.type == EventType.MouseDrag) 
    { 
      second = Event.current.mousePosition; 
      // GUI mouse y grows downward, so a falling y means an upward drag, which shows the next page
      // just as Down does.
      if (second.y < first.y && Mathf.Abs(second.y-first.y)>20f) 
      { 
        // Money reacts to drags that start between a fifth and half of the screen width, gold
        // between half and width/1.2. On a 1000 px screen that means 200–500 or 500–833.
        if ((type == MoneyType.Money ? first.x < Screen.width/2 && first.x>Screen.width/5f : first.x>Screen.width/2 && first.x<Screen.width/1.2f) && isMove && index<1)
        {     
          BtnClick(downBtn);
          isMove=false; 
        }
      } 
      if (second.y > first.y && Mathf.Abs(second.y-first.y)>20f) 
      { 
        if ((type == MoneyType.Money ? first.x < Screen.width/2 && first.x>Screen.width/5f : first.x>Screen.width/2 && first.x<Screen.width/1.2f) && isMove && index>0) 
        {      
          BtnClick(upBtn); 
          isMove=false; 
        } 
      } 
      // first follows the pointer, so the 20 px must be covered between two drag events, not over
      // the whole drag.
      first = second; 
    } 
    
    if (Event.current.type == EventType.MouseUp) 
    { 
      first = new Vector2(0f,0f); 
      second = new Vector2(0f,0f); 
    } 
  } 
  
  void Update () 
  { 
    if (!isMove) 
    { 
      moveTime -= Time.unscaledDeltaTime; 
      if (moveTime < 0) 
      { 
        isMove = true; 
        moveTime = 0.4f; 
      } 
    } 
  } 
  
  public void BtnClick(GameObject obj) 
  { 
    // Buttons are told apart by GameObject name, so they must be named Up and Down.
    switch (obj.name) 
    { 
      case "Up": 
      if (index>0) 
      { 
        index--; 
        if (index == 0) 
        { 
          upBtn.SetActive(false); 
        }
      } 
      ItemAnim(false); 
      downBtn.SetActive(true); 
      break; 
    case "Down": 
      if (index < 1) 
      { 
        index++; 
        if (index == 1) 
        { 
          downBtn.SetActive(false); 
        }
      } 
      ItemAnim(true);
      upBtn.SetActive(true); 
      break; 
    } 
  } 
  
  void ItemAnim(bool isUp) 
  { 
    if (isUp) 
    { 
      // Offsets are added to where each item is headed, not where it stands. The tweens ignore
      // timeScale, so paging works while the game is paused.
      TweenPosition.Begin(item1,0.3f,new Vector3(0,Target(item1).y+390,0)).ignoreTimeScale = true;
      TweenPosition.Begin(item2,0.3f,new Vector3(0,Target(item2).y+390,0)).ignoreTimeScale = true; 
    } 
    else 
    { 
      TweenPosition.Begin(item1,0.3f,new Vector3(0,Target(item1).y-390,0)).ignoreTimeScale = true;
      TweenPosition.Begin(item2,0.3f,new Vector3(0,Target(item2).y-390,0)).ignoreTimeScale = true; 
    } 
  } 
  
  /// <summary>
  /// Where item is headed: the end of a page turn still under way, else where it stands, so a
  /// tap during the tween still ends on a page.
  /// </summary>
  Vector3 Target(GameObject item) 
  { 
    TweenPosition tween = item.GetComponent<TweenPosition>(); 
    return tween != null && tween.enabled ? tween.to : item.transform.localPosition; 
  } 
} 

/*
 * Opens and closes the store panel. show_store shows the dark background, scales the panel up and
 * registers Back with BackEvent. CloseStore does nothing until GlobalVariable.isPaymentComplete is
 * set; after that it asks for carport, mode and stage to show, scales the panel down and plays the
 * cancel sound. Then, 0.3 seconds of unscaled time later, Close hides the background and
 * unregisters Back.
 */
using UnityEngine; 
public class StoreUI : MonoBehaviour 
{ 
  public GameObject blackBg; 
  public GameObject store; 
  
  bool isAnim = false; 
  float animTime;
  
  void Awake () 
  {       
    GameEventHelper.dispatcher.addEventListener(GameEventType.show_store.ToString(), ShowStore); 
  } 
  
  void Start () 
  { 

  } 
  
  void Update () 
  {
    // Unscaled time lets the close finish while the game is paused.
    if(isAnim)
    {
      animTime -= Time.unscaledDeltaTime;
      if(animTime<0)
      {
        Close();//关闭商店页面
        isAnim = false;
      }
    }
  } 
  
  void OnDestroy() 
  { 
      GameEventHelper.dispatcher.removeEventListener(GameEventType.show_store.ToString(), ShowStore); 
  } 
  
  void ShowStore(GameEvent gameEvent)
  //显示商店页面,事件触发
  { 
    blackBg.SetActive(true);
    BackEvent.Register(Back);
    TweenScale.Begin(store,0.3f,Vector3.one).ignoreTimeScale = true;
  } 
  
  public void CloseStore()
  //关闭商店页面，调用动画
  { 
    if (!GlobalVariable.isPaymentComplete)
    {
      return;
    }
    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.carport_show.ToString()),this);
    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.mode_show.ToString()),this);
    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.stage_show.ToString()),this);
    TweenScale.Begin(store,0.3f,Vector3.zero).ignoreTimeScale = true;
    isAnim = true;
    animTime = 0.3f;
    GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.effect_sound.ToString(),"Cancel"),this);
  } 
  
  void Close()
  //关闭商店页面,关闭背景
  { 
    blackBg.SetActive(false);
    BackEvent.UnRegister(Back);
  } 
  
  void Back()
  { 
    // While a payment is under way, back does nothing and the handler stays registered, so the
    // next back press tries again.
    if (!GlobalVariable.isPaymentComplete)
    {
      return;
    }
    CloseStore();
  } 
} 

/*
 * Plays sound effects by name. Each effect_sound event whose parameter matches a known name plays
 * the matching clip on a free source from effectSource, as long as sound is on. The listener is
 * attached only while this component is enabled. Several sources let effects overlap, and when all
 * of them are busy the first source is taken over.
 */
using UnityEngine;

public class EffectSoundManger : MonoBehaviour 
{
  public AudioSource[] effectSource;
  public AudioClip btnOK;
  public AudioClip btnNoMoney;
  public AudioClip btnCancel;
  public AudioClip btnPlay;
  public AudioClip btnUnlcokCar;
  public AudioClip buyGold;
  public AudioClip nosChange;
  public AudioClip nosArrow;
  public AudioClip itemBox;
  public AudioClip itemTime;
  public AudioClip collision;
  public AudioClip warning;
  public AudioClip score;
  public AudioClip boom;
  public AudioClip engineStart;

  void OnEnable()
  {
    GameEventHelper.dispatcher.addEventListener(GameEventType.effect_sound.ToString(),PlayEffect);
  }
  
  void OnDisable()
  {
    GameEventHelper.dispatcher.removeEventListener(GameEventType.effect_sound.ToString(),PlayEffect);
  }
  
  void Start () 
  {

  }
  
  void Update () 
  {
  
  }
  
  public void PlayEffect(GameEvent gameEvent)
  {
    // With sound off the event is dropped, not queued, so turning sound on later plays nothing
    // that was missed.
    if (GlobalVariable.isSound)
    {
      AudioSource source = GetUnUsedSource();
      AudioClip clip = null;

      // Names are matched case-sensitively, and eventParams must not be null because ToString is
      // called on it.
      switch (gameEvent.eventParams.ToString())
      {
          case "OK":
            clip = btnOK;
          break;
          case "NoMoney":
            clip  = btnNoMoney;
          break;
          case "Cancel":
            clip  = btnCancel;
          break;
          case "Play":
            clip  = btnPlay;
          break;
          case "UnlockCar":
            clip  = btnUnlcokCar;
          break;
          case "StoreBuy":
            clip  = buyGold;
          break;
          case "NOSChange":
            clip  = nosChange;
          break;
          case "NOSLaunch":
            clip  = nosArrow;
          break;
          case "HealthAndOil":
            clip  = itemBox;
          break;
          case "Time":
            clip  = itemTime;
          break;
          case "Collision":
            clip  = collision;
          break;
          case "Tips":
            clip  = warning;
          break;
          case "Score":
            clip  = score;
          break;
          case "Boom":
            clip  = boom;
          break;
          case "EngineStart":
            clip  = engineStart;
          break;
      }

      source.clip = clip;
      source.Play();
    }
  }
  /// <summary>
  /// Returns the first source that is not playing, scanning in array order. If every source is
  /// busy, source 0 is reused and its current effect is cut off, so effectSource needs at least one
  /// entry.
  /// </summary>
  AudioSource GetUnUsedSource()
  {
    for(int i=0;i<effectSource.Length;i++)
    {
      if (!effectSource[i].isPlaying)
      {
        return effectSource[i];
      }
    }
    return effectSource[0];
  }
}

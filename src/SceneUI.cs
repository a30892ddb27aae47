/*
 * Controls the scene screen's top bar and back navigation. stage_hide and stage_show slide the top
 * bar up to y 70 and back to the origin. A back press, registered only while the object is
 * enabled, fades a black overlay in, swaps this screen for mode, then fades the overlay out.
 */
using UnityEngine;
using System.Collections;

public class SceneUI : MonoBehaviour {
    public GameObject top;
    public GameObject mode;
    public GameObject black;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener(GameEventType.stage_hide.ToString(), HideUI);
        GameEventHelper.dispatcher.addEventListener(GameEventType.stage_show.ToString(), ShowUI);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        BackEvent.Register(Back);
    }

    void OnDisable()
    {
        BackEvent.UnRegister(Back);
    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener(GameEventType.stage_hide.ToString(), HideUI);
        GameEventHelper.dispatcher.removeEventListener(GameEventType.stage_show.ToString(), ShowUI);
    }

    private void HideUI(GameEvent gameEvent)
    {
        TweenPosition.Begin(top, 0.3f, new Vector3(0, 70, 0));
    }

    private void ShowUI(GameEvent gameEvent)
    {
        TweenPosition.Begin(top, 0.3f, Vector3.zero);
    }

    private void Back()
    {
        // The fade runs on the overlay, which stays active to its end: closing this screen stops
        // its own coroutines.
        black.SetActive(true);
        black.GetComponent<UIWidget>().StartCoroutine(Close());
    }

    private IEnumerator Close()
    {
        black.SetActive(true);
        TweenAlpha.Begin(black,0.5f, 1);
        // The swap happens at the midpoint, while the overlay is fully opaque, so the change of
        // screens is covered; the whole close takes one second.
        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);
        mode.SetActive(true);
        TweenAlpha.Begin(black, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        // The overlay is turned off only after its fade back to transparent has had its full 0.5
        // s.
        black.SetActive(false);
    }
}

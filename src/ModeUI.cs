using UnityEngine;
using System.Collections;

/// <summary>
/// Mode selection panel; the back key fades back to the carport.
/// </summary>
public class ModeUI : MonoBehaviour {

    public GameObject top;
    public GameObject carport;
    public GameObject black;

	// Use this for initialization
    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("mode_hide", HideUI);
        GameEventHelper.dispatcher.addEventListener("mode_show", ShowUI);
        // Sets up the image downloader singleton used by the rank items.
        AsyncImageDownload.CreateSingleton();
    }

    void Start()
    {
        //get facebook login status
        GlobalVariable.isLogin = FunctionInterface.GetFacebookStatus();
        //login facebook automatic
        if (GlobalVariable.isLogin)
        {
            RankInterface.LoginFacebook();
        }
    }

	void Update () {
	
	}
    /// <summary>
    /// The back handler is registered only while the panel is visible.
    /// </summary>
    void OnEnable()
    {
        //Register back event
        BackEvent.Register(Back);
    }

    void OnDisable()
    {
        //Unregister back event
        BackEvent.UnRegister(Back);
    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("mode_hide", HideUI);
        GameEventHelper.dispatcher.removeEventListener("mode_show", ShowUI);
    }
    
    private void HideUI(GameEvent gameEvent)
    {
        // Slides the top bar up by 70 units to hide it; ShowUI returns it to zero.
        TweenPosition.Begin(top, .3f, new Vector3(0, 70, 0));
    }

    private void ShowUI(GameEvent gameEvent)
    {
        TweenPosition.Begin(top, .3f, Vector3.zero);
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
        TweenAlpha.Begin(black, .5f, 1);
        yield return new WaitForSeconds(.5f);
        gameObject.SetActive(false);
        carport.SetActive(true);
        TweenAlpha.Begin(black, .5f, 0);
        yield return new WaitForSeconds(.5f);
        black.SetActive(false);
    }
}

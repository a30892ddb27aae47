using UnityEngine;
using System.Collections;

/// <summary>
/// Loads the scene set in "scene" asynchronously and holds activation until the shown percentage
/// reaches 100.
/// </summary>
public class LoadingUI : MonoBehaviour {

    public int scene;
    //loading percentage
    private UIProgressBar progressBar;
    //loading bar chinese version
    public UIProgressBar cnBar;
    //loading bar english version
    public UIProgressBar enBar;
    //display current percentage
    public UILabel progressText;
    //Tips label
    public UILabel tipsDesc;
    private AsyncOperation op;
    //The loading percentage current displayed
    private int displayProgress;
    //The actual loading percentage 
    private int toProgress;
    //Loading tips
    private string[] tipsKey = new string[] { "Loading_Tip1", "Loading_Tip2", "Loading_Tip3" };
    //Whether loading started
    private bool isLoading;

	void Awake () {
        
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//Loading percentage control
        if (isLoading)
        {
            //Rendering of the loading percentage is not over, then 
            if (op.progress < 0.9f)
            {
                // Unity reports progress up to 0.9 while activation is held, so it is scaled to
                // 0–90 here.
                toProgress = (int)(op.progress * 100);
                //Rendering of loading progress
                if (displayProgress < toProgress)
                {
                    // The shown value climbs one point per frame, so the bar never jumps ahead.
                    displayProgress ++;
                    //Display the loading progress
                    SetLoadingPercentage(displayProgress);
                }
            }
            else
            {
                // At 0.9 loading is done, so the target becomes 100 and the bar runs on to the
                // end.
                toProgress = 100;
                SetLoadingPercentage(displayProgress);
                if (displayProgress < toProgress)
                {
                    displayProgress ++;
                    //Display the loading progress
                    SetLoadingPercentage(displayProgress);
                }

                if (displayProgress >= 100)
                {
                    // The scene activates only once 100% is shown; isLoading stops further
                    // updates.
                    op.allowSceneActivation = true;
                    isLoading = false;
                }
            }
        }
	}

    void OnEnable()
    {
        AdMobInterface.DisplayBanner();
        if (tipsDesc != null)
        {
            ChangeTips();
        }
        // The Chinese bar is used only when the language is "Chinese"; otherwise the English one.
        progressBar = Localization.language == "Chinese" ? cnBar : enBar;
        cnBar.gameObject.SetActive(Localization.language == "Chinese" ? true : false);
        enBar.gameObject.SetActive(Localization.language == "Chinese" ? false : true);
        SetLoadingPercentage(displayProgress);
        // Loading starts on every enable; displayProgress is not reset, so a second enable resumes
        // from the last shown value.
        op = Application.LoadLevelAsync(scene);
        op.allowSceneActivation = false;
        isLoading = true;
    }

    //Start loading scene
    private IEnumerator StartLoading()
    {
        op = Application.LoadLevelAsync(scene);
        op.allowSceneActivation = false;
        yield return op;
    }


    //Set loading progress
    private void SetLoadingPercentage(int progress)
    {
        progressBar.value = progress/100f;
        progressText.text = progress + "%";
    }

    private void ChangeTips()
    {
        tipsDesc.text = Localization.Get(tipsKey[Random.Range(0, tipsKey.Length)]);
    }
}

/*
 * Animates five upgrade tabs (N2o, Hp, Engin, Tyres, Tank) between a collapsed and an expanded
 * look, with one instance on each tab and every instance referencing all five tab objects. Open
 * toggles its own tab, guarded by the shared GlobalVariable.isCarPortStatus flag: Open clears it
 * and the finishing coroutine sets it again. PlayForward folds every detail panel and widens its
 * own tab. It then starts SwitchTitleAnim to restore the other four tabs and reset their state,
 * moves all tabs, and opens its own detail panel. PlayRever runs similar steps in reverse.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Each tab object must carry this component, because the methods fetch it from the five referenced
/// objects with GetComponent and pick switch cases by the object name.
/// </summary>
public class CarPortUpGradeUI : MonoBehaviour {
    
    /// <summary>
    /// The five tab objects; this instance drives their title, backgrounds and detail objects
    /// directly, not only its own.
    /// </summary>
    public GameObject n2o;
    public GameObject hp;
    public GameObject engin;
    public GameObject tyres;
    public GameObject tank;
    public GameObject title;
    /// <summary>
    /// Collapsed (smallBg) and expanded (bigBg) backgrounds; each animation leaves one active and
    /// the other hidden.
    /// </summary>
    public GameObject smallBg;
    public GameObject bigBg;
    /// <summary>
    /// Opened by tweening the scale to one, folded by tweening to y and z scale zero; detailData is
    /// hidden before folding and shown only after opening ends.
    /// </summary>
    public GameObject detailBg;
    public GameObject detailData;
    
    /// <summary>
    /// Tab heights used when this tab expands, read at indexes 0 to 4 in the order n2o, hp, engin,
    /// tyres, tank, so it needs at least five entries.
    /// </summary>
    public int[] height;
    
    public UISprite smallBgSprite;

    /// <summary>
    /// Length of every tween and of each wait; both coroutines wait three times, so with 0.2 the
    /// lock is held for 0.6 seconds.
    /// </summary>
    private float animTime = 0.2f;
    /// <summary>
    /// True when the next Open expands this tab; Open flips it and SwitchStatus forces it back to
    /// true.
    /// </summary>
    private bool isForward = true;

    /// <summary>
    /// Only the N2o tab opens itself at startup, and only if the shared flag is already set then.
    /// </summary>
    void Start() {
        if (gameObject.name == "N2o") {
            Open();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Open() {
        // The flag works as a lock across all five tabs, so any Open during an animation does
        // nothing, not even the sound.
        if (GlobalVariable.isCarPortStatus) {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);
            if (isForward) {
                StartCoroutine(PlayForward());
                // carport_attr_close is sent before carport_attr, both carrying this tab's object
                // name.
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_attr_close", gameObject.name), this);
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_attr", gameObject.name), this);
            } else {
                StartCoroutine(PlayRever());
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_attr_close", gameObject.name), this);
            }
            // Flipped at once, not when the animation ends.
            isForward = !isForward;
            GlobalVariable.isCarPortStatus = false;
        }
    }

    /// <summary>
    /// True means the tab is collapsed or collapsing, so the next Open would expand it.
    /// </summary>
    public bool GetStatus() {
        return isForward;
    }

    /// <summary>
    /// Called by an expanding tab on the other four, whose collapsed look SwitchTitleAnim has just
    /// restored.
    /// </summary>
    public void SwitchStatus() {
        isForward = true;
    }

    /// <summary>
    /// 背景缩放隐藏
    /// </summary>
    private void SwitchBgAnim() {
        // Folds the detail panel of all five tabs, this one included, so any open panel closes
        // without its own Open being called.
        n2o.GetComponent<CarPortUpGradeUI>().detailData.SetActive(false);
        TweenScale.Begin(n2o.GetComponent<CarPortUpGradeUI>().detailBg, animTime, new Vector3(1f, 0f, 0f));
        
        hp.GetComponent<CarPortUpGradeUI>().detailData.SetActive(false);
        TweenScale.Begin(hp.GetComponent<CarPortUpGradeUI>().detailBg, animTime, new Vector3(1f, 0f, 0f));

        engin.GetComponent<CarPortUpGradeUI>().detailData.SetActive(false);
        TweenScale.Begin(engin.GetComponent<CarPortUpGradeUI>().detailBg, animTime, new Vector3(1f, 0f, 0f));

        tyres.GetComponent<CarPortUpGradeUI>().detailData.SetActive(false);
        TweenScale.Begin(tyres.GetComponent<CarPortUpGradeUI>().detailBg, animTime, new Vector3(1f, 0f, 0f));

        tank.GetComponent<CarPortUpGradeUI>().detailData.SetActive(false);
        TweenScale.Begin(tank.GetComponent<CarPortUpGradeUI>().detailBg, animTime, new Vector3(1f, 0f, 0f));

    }

    /// <summary>
    /// 切换大小背景
    /// </summary>
    private IEnumerator SwitchTitleAnim() {
        // First stage: every tab except this one, picked by this object's name, gets its small
        // background back; an unmatched name changes nothing.
        switch (gameObject.name) {
            case "N2o":
                hp.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                hp.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);
                
                engin.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                engin.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);
                
                tyres.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                tyres.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);
                
                tank.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                tank.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);
                break;

            case "Hp":
                n2o.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                n2o.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);

                engin.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                engin.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);

                tyres.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                tyres.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);

                tank.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                tank.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);
                break;

            case "Engin":
                n2o.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                n2o.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);

                hp.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                hp.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);

                tyres.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                tyres.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);

                tank.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                tank.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);
                break;


            case "Tyres":
                n2o.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                n2o.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);

                hp.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                hp.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);

                engin.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                engin.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);

                tank.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                tank.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);
                break;

            case "Tank":
                n2o.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                n2o.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);

                hp.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                hp.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);

                engin.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                engin.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);

                tyres.GetComponent<CarPortUpGradeUI>().smallBg.SetActive(true);
                tyres.GetComponent<CarPortUpGradeUI>().bigBg.SetActive(false);
                break;
        }

        // Started after PlayForward's first wait, so the tweens below begin 0.4 seconds into the
        // expand with the default animTime.
        yield return new WaitForSeconds(animTime);

        // Second stage: the other tabs get title x -142 and width 284, the values PlayRever
        // restores, and SwitchStatus marks each collapsed.
        switch (gameObject.name) {
            case "N2o":
                TweenPosition.Begin(hp.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(hp.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                hp.GetComponent<CarPortUpGradeUI>().SwitchStatus();

                TweenPosition.Begin(engin.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(engin.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                engin.GetComponent<CarPortUpGradeUI>().SwitchStatus();

                TweenPosition.Begin(tyres.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(tyres.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                tyres.GetComponent<CarPortUpGradeUI>().SwitchStatus();

                TweenPosition.Begin(tank.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(tank.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                tank.GetComponent<CarPortUpGradeUI>().SwitchStatus();
                break;

            case "Hp":
                TweenPosition.Begin(n2o.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(n2o.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                n2o.GetComponent<CarPortUpGradeUI>().SwitchStatus();

                TweenPosition.Begin(engin.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(engin.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                engin.GetComponent<CarPortUpGradeUI>().SwitchStatus();

                TweenPosition.Begin(tyres.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(tyres.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                tyres.GetComponent<CarPortUpGradeUI>().SwitchStatus();

                TweenPosition.Begin(tank.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(tank.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                tank.GetComponent<CarPortUpGradeUI>().SwitchStatus();
                break;

            case "Engin":
                TweenPosition.Begin(n2o.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(n2o.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                n2o.GetComponent<CarPortUpGradeUI>().SwitchStatus();

                TweenPosition.Begin(hp.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(hp.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                hp.GetComponent<CarPortUpGradeUI>().SwitchStatus();

                TweenPosition.Begin(tyres.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(tyres.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                tyres.GetComponent<CarPortUpGradeUI>().SwitchStatus();

                TweenPosition.Begin(tank.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(tank.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                tank.GetComponent<CarPortUpGradeUI>().SwitchStatus();
                break;

            case "Tyres":
                TweenPosition.Begin(n2o.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(n2o.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                n2o.GetComponent<CarPortUpGradeUI>().SwitchStatus();

                TweenPosition.Begin(hp.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(hp.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                hp.GetComponent<CarPortUpGradeUI>().SwitchStatus();

                TweenPosition.Begin(engin.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(engin.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                engin.GetComponent<CarPortUpGradeUI>().SwitchStatus();

                TweenPosition.Begin(tank.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(tank.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                tank.GetComponent<CarPortUpGradeUI>().SwitchStatus();
                break;

            case "Tank":
                TweenPosition.Begin(n2o.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(n2o.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                n2o.GetComponent<CarPortUpGradeUI>().SwitchStatus();

                TweenPosition.Begin(hp.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(hp.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                hp.GetComponent<CarPortUpGradeUI>().SwitchStatus();

                TweenPosition.Begin(engin.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(engin.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                engin.GetComponent<CarPortUpGradeUI>().SwitchStatus();

                TweenPosition.Begin(tyres.GetComponent<CarPortUpGradeUI>().title, animTime, new Vector3(-142f, 0f, 0f));
                TweenWidth.Begin(tyres.GetComponent<CarPortUpGradeUI>().smallBgSprite, animTime, 284);
                tyres.GetComponent<CarPortUpGradeUI>().SwitchStatus();
                break;
        }
    }

    /// <summary>
    /// 展开
    /// </summary>
    private IEnumerator PlayForward() {
        // Widening, title move and folding of all detail panels run together in the first step.
        TweenWidth.Begin(smallBgSprite, animTime, 380);
        TweenPosition.Begin(title, animTime, new Vector3(-235f, 0f, 0f));

        SwitchBgAnim();
        yield return new WaitForSeconds(animTime);

        smallBg.SetActive(false);
        bigBg.SetActive(true);

        // Started, not yielded, so the other tabs reset while the position tweens below run.
        StartCoroutine(SwitchTitleAnim());

        // Heights come from this tab's own height array, e.g. height[1] for hp, so each expanded
        // tab can use its own layout.
        TweenPosition.Begin(n2o, animTime, new Vector3(370f, height[0], 0f));
        TweenPosition.Begin(hp, animTime, new Vector3(370f, height[1], 0f));
        TweenPosition.Begin(engin, animTime, new Vector3(370f, height[2], 0f));
        TweenPosition.Begin(tyres, animTime, new Vector3(370f, height[3], 0f));
        TweenPosition.Begin(tank, animTime, new Vector3(370f, height[4], 0f));
        yield return new WaitForSeconds(animTime);

        // The panel opens only after the tabs reach their places, and its data appears only once
        // the scale tween ends.
        TweenScale.Begin(detailBg, animTime, Vector3.one);
        yield return new WaitForSeconds(animTime);

        detailData.SetActive(true);
        GlobalVariable.isCarPortStatus = true;
    }

    /// <summary>
    /// 回收
    /// </summary>
    private IEnumerator PlayRever() {
        // Each step waits animTime: fold the panel, swap backgrounds, restore title and width.
        detailData.SetActive(false);
        TweenScale.Begin(detailBg, animTime, new Vector3(1f, 0f, 0f));
        yield return new WaitForSeconds(animTime);

        smallBg.SetActive(true);
        bigBg.SetActive(false);
        yield return new WaitForSeconds(animTime);

        TweenPosition.Begin(title, animTime, new Vector3(-142f, 0f, 0f));
        TweenWidth.Begin(smallBgSprite, animTime, 284);
        yield return new WaitForSeconds(animTime);

        // Fixed heights 150, 100, 50, 0 and -50, independent of the height array.
        TweenPosition.Begin(n2o, animTime, new Vector3(370f, 150f, 0f));
        TweenPosition.Begin(hp, animTime, new Vector3(370f, 100f, 0f));
        TweenPosition.Begin(engin, animTime, new Vector3(370f, 50f, 0f));
        TweenPosition.Begin(tyres, animTime, new Vector3(370f, 0f, 0f));
        TweenPosition.Begin(tank, animTime, new Vector3(370f, -50f, 0f));
        // Released as these last tweens start, so another Open can begin while the tabs still
        // move.
        GlobalVariable.isCarPortStatus = true;
    }
}

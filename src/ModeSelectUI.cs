/*
 * Pages between two mode cards, Item1 and Item2, by sliding both sideways by 1024 units. Either
 * the arrow buttons or a horizontal swipe read in OnGUI can turn the page. index is the page
 * shown, 0 or 1, and the arrow at the matching end is hidden. isMove blocks another swipe until
 * 0.4 s after a slide starts, and no swipe is read while a dialog is open.
 */
using UnityEngine;

public class ModeSelectUI : MonoBehaviour {

    public GameObject leftBtn;
    public GameObject rightBtn;
    private GameObject item1;
    private GameObject item2;
    private int index;
    private Vector2 first = Vector2.zero;
    private Vector2 second = Vector2.zero;
    private bool isMove = true;

	// Use this for initialization
	void Start () {
        item1 = transform.FindChild("Item1").gameObject;
        item2 = transform.FindChild("Item2").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnGUI()
    {
        if (GlobalVariable.isDialogShow)
        {
            return;
        }

        if (Event.current.type == EventType.MouseDown)
        {
            first = Event.current.mousePosition;
        }
        if (Event.current.type == EventType.MouseDrag)
        {
            second = Event.current.mousePosition;
            // first moves to second after every drag event, so the 20-pixel threshold applies
            // between two consecutive drag samples and a slow drag never turns the page. The press
            // must also lie between a quarter and about 71% of the screen height from the top: on
            // a 1080-pixel screen, between 270 and about 771.
            if ((second.x < first.x) && Mathf.Abs(second.x - first.x) > 20 && (first.y > Screen.height / 4f) && (first.y < Screen.height / 1.4f) && isMove && index < 1)
            {
                BtnClick(rightBtn);
                isMove = false;
            }
            if ((second.x > first.x) && Mathf.Abs(second.x - first.x) > 20 && (first.y > Screen.height / 4f) && (first.y < Screen.height / 1.4f) && isMove && index > 0)
            {
                BtnClick(leftBtn);
                isMove = false;
            }

            first = second;
        }

        if (Event.current.type == EventType.MouseUp)
        {
            first = new Vector2(0, 0);
            second = new Vector2(0, 0);
        }
    }

    public void BtnClick(GameObject obj)
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);
        switch (obj.name)
        {
            case "Left":
                if (index > 0)
                {
                    index--;
                    // Landing on the first page hides the left arrow.
                    if (index == 0)
                    {
                        leftBtn.SetActive(false);
                    }
                }
                ItemAnim(false);
                rightBtn.SetActive(true);
                break;
            case "Right":
                if (index < 1)
                {
                    index++;
                    if (index == 1)
                    {
                        // Landing on the last page hides the right arrow.
                        rightBtn.SetActive(false);
                    }
                }
                ItemAnim(true);
                leftBtn.SetActive(true);
                break;
        }
    }

    private void ItemAnim(bool isRight)
    {
        if (isRight)
        {
            // Turning right shifts both cards left by 1024 from where they are headed, so a tap
            // during a slide still ends on a page.
            TweenPosition.Begin(item1, .3f, new Vector3(Target(item1).x - 1024f, 0, 0));
            TweenPosition.Begin(item2, .3f, new Vector3(Target(item2).x - 1024f, 0, 0));
        }
        else
        {
            TweenPosition.Begin(item1, .3f, new Vector3(Target(item1).x + 1024f, 0, 0));
            TweenPosition.Begin(item2, .3f, new Vector3(Target(item2).x + 1024f, 0, 0));
        }

        // 0.4 s is later than the 0.3 s tween, so the next swipe waits until the slide has
        // finished.
        Invoke("ResetAnim", .4f);
    }

    private void ResetAnim()
    {
        isMove = true;
    }

    /// <summary>
    /// Where item is headed: the end of a page turn still under way, else where it stands, so a
    /// tap during the tween still ends on a page.
    /// </summary>
    private Vector3 Target(GameObject item)
    {
        TweenPosition tween = item.GetComponent<TweenPosition>();
        return tween != null && tween.enabled ? tween.to : item.transform.localPosition;
    }
}

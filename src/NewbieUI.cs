/*
 * Walks through the tutorial. While GlobalVariable.isNewbie is set and no step is showing, a timer
 * opens the step objects in order: the first after 3 s, then 5 s after each close. Each step
 * freezes game time, and Close advances to the next step and resumes time.
 */
using UnityEngine;

public class NewbieUI : MonoBehaviour 
{
    public GameObject[] step;
    public GameObject[] tips;

    private int index;

    private GameObject currentObject;
    private GameObject currentTips;
    private bool isShow;

    private float tipsTime = 3;

    void Awake()
    {

    }

	// Use this for initialization
	void Start () 
    {
	}

	// Update is called once per frame
	void Update () 
    {
        if (GlobalVariable.isNewbie && !isShow)
        {
            tipsTime -= Time.deltaTime;

            if (tipsTime < 0)
            {
                NewbieStep();
                tipsTime = 5;
            }
        }
	}

    void OnDestroy()
    {

    }

    private void NewbieStep()
    {
        // tips needs at least as many entries as step, since both use index.
        if (!isShow && index < step.Length)
        {
            currentObject = step[index];
            currentTips = tips[index];
            currentObject.SetActive(true);
            isShow = true;
            Time.timeScale = 0;
        }
    }

    public void Close()
    {
        // The fifth step, index 4, also opens super nitrous through that step's SuperN2o child.
        if (index == 4)
        {
            currentObject.transform.FindChild("SuperN2o").GetComponent<ItemN2o>().OpenSuperN2o();
        }

        index++;

        isShow = false;
        // Close hides the tips entry, not the step object.
        currentTips.SetActive(false);
        Time.timeScale = 1;
    }
}

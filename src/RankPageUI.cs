/*
 * Watches vertical drags that start in a strip between one tenth and one quarter of the screen
 * width, and reacts by pageType. Only type 0 does anything, printing a message in each direction.
 */
using UnityEngine;

public class RankPageUI : MonoBehaviour {
    public int pageType;//0:全球，1：好友

    private Vector2 first = Vector2.zero;
    private Vector2 second = Vector2.zero;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if(Event.current.type==EventType.mouseDown)
        {
            first = Event.current.mousePosition;
        }
        if(Event.current.type==EventType.mouseDrag)
        {
            second = Event.current.mousePosition;

            // GUI mouse y grows downward, so second.y < first.y is an upward drag. Because first
            // is reset to second after each drag event, the 20 pixel threshold applies to each
            // event step rather than to the whole gesture.
            if(second.y<first.y && Mathf.Abs(second.y-first.y)>20 && first.x>Screen.width/10f && first.x<Screen.width/4f)
            {
                switch(pageType)
                {
                        case 0:
                        print("shang");
                        break;
                        case 1:
                        break;
                }
            }
            if(second.y>first.y && Mathf.Abs(second.y-first.y)>20 && first.x>Screen.width/10f && first.x<Screen.width/4f)
            {
                switch(pageType)
                {
                        case 0:
                        print("xia");
                        break;
                        case 1:
                        break;
                }
            }

            first = second;
        }

        if(Event.current.type==EventType.mouseUp)
        {
            first = new Vector2(0,0);
            second = new Vector2(0,0);
        }
    }
}

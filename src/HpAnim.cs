/*
 * Recolours the HP bar sprite by choosing one of three atlases from the fill of a slider. It also
 * sends a "warning" event whose parameter is "true" only in the red band; Warning listens for that
 * event. Change uses hpSprite, which is set in Start, so Change must not be called before Start.
 */
using UnityEngine;

public class HpAnim : MonoBehaviour {
	public UIAtlas green;
	public UIAtlas yellow;
	public UIAtlas red;

	private UISprite hpSprite;

	// Use this for initialization
	void Start () {
		hpSprite = GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Change(UISlider hp) {
		// The bands are: below 0.35 is red, 0.35 up to but not including 0.7 is yellow, and
		// anything else is green. For example, a value of 0.5 picks yellow and clears the warning.
		if(hp.value < 0.35f) {
			hpSprite.atlas = red;
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("warning", "true"), this);
			// RebuildSpriteList runs after each atlas swap so the animation takes its frames from
			// the new atlas.
			transform.GetComponent<UISpriteAnimation>().RebuildSpriteList();
		}else if(hp.value >= 0.35 && hp.value < 0.7f) {
			hpSprite.atlas = yellow;
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("warning", "false"), this);
			transform.GetComponent<UISpriteAnimation>().RebuildSpriteList();
		} else {
			hpSprite.atlas = green;
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("warning", "false"), this);
			transform.GetComponent<UISpriteAnimation>().RebuildSpriteList();
		}
	}
}

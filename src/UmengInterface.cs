using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 友盟统计
/// </summary>
public class UmengInterface : MonoBehaviour {

	/// <summary>
	/// Sends an analytics event; the parameters go as one "key=value,key=value" text.
	/// </summary>
	public static void TrackEvent(UmengEvent eventId, Dictionary<string, string> parameters){
		if (Application.platform == RuntimePlatform.Android) {
			List<string> items = new List<string>();
			foreach (KeyValuePair<string, string> item in parameters) {
				items.Add(item.Key + "=" + item.Value);
			}
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("UmengTrackEvent", eventId.ToString(), string.Join(",", items.ToArray()));
		}
	}
}

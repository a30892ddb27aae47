using UnityEngine;

/// <summary>
/// 视频广告
/// </summary>
public class VideoADInterface : MonoBehaviour {

	/// <summary>
	/// Whether a video ad is ready to show.
	/// </summary>
	public static bool GetVideoADStatus(){
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			return jo.Call<string>("GetVideoADStatus") == "true";
		}
		return false;
	}
}

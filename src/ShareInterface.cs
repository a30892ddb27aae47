using UnityEngine;

/// <summary>
/// 分享
/// </summary>
public class ShareInterface : MonoBehaviour {

	/// <summary>
	/// Shares the text and, if given, the image at imagePath; the phone answers with the share result.
	/// </summary>
	public static void Share(string content, string imagePath){
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("Share", content, imagePath);
		}
	}
}

/*
 * Shows interstitial and banner ads by calling methods on the current Android activity, or logs a
 * message in the editor; on other platforms the calls do nothing.
 */
using UnityEngine;

public class AdMobInterface : MonoBehaviour {

	private static float activeCounter = 100.0f;
	public static void DisplayInterstitial(float adDisplayRate){
		// The draw is uniform from 0 to activeCounter plus 0.01, so with counter 100 and rate 30
		// about 30% of calls show an ad. Each miss lowers the counter by 30, which makes a show
		// more likely next time, and a show resets it to 120.
		float randomValue = Random.Range (0, activeCounter * 100.0f + 1) / 100.0f;
		if (randomValue < adDisplayRate) {
			activeCounter = 120.0f;
			if(!Application.isEditor){
				if(Application.platform == RuntimePlatform.Android){
					AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
					jo.Call("showInterstitialAd");
				}
			}else{
				Debug.Log("Display Interstital.");
			}
		}else if(activeCounter < 0.0){
			activeCounter = 0;
		}else{
			activeCounter -= 30.0f;
		}
	}

	public static void RequestInterstital(){
	}

	public static void DisplayBanner(){
		if(Application.isEditor){
			Debug.Log("Display bannerAd.");
		}else if(Application.platform == RuntimePlatform.Android){
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call ("showBannerAd");
		}
	}

	public static void RemoveBanner(){
		if(Application.isEditor){
			Debug.Log("Hide bannerAd.");
		}else if(Application.platform == RuntimePlatform.Android){
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call ("hideBannerAd");
		}
	}
}

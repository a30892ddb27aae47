/*
 * Wraps queries and calls to the current Android activity; on other platforms each method returns
 * a fixed answer or does nothing.
 */
using UnityEngine;

public class FunctionInterface : MonoBehaviour {

	/// <summary>
	/// 获取当前系统的质量级别
	/// </summary>
	/// <returns><c>true</c>, if quality level was gotten, <c>false</c> otherwise.</returns>
	public static bool GetQualityLevel(){
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// The activity returns memory as a decimal string, and int.Parse throws on anything
			// else. Example: "2048" gives true and "1800" gives false.
			string memory = jo.Call<string>("GetMemory");
			if(int.Parse(memory) > 1800){
				return true;
			}else{
				return false;
			}
		}
		// Platforms other than Android always report the higher level.
		return true;
	}

	/**
	 * 显示Toast
	 */
	public static void ShowToast(string msg){
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("ShowToast",msg);
		}
	}

	/**
	 * 获取Facebook登陆状态
	 */
	public static bool GetFacebookStatus(){
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			string state = jo.Call<string> ("GetTokenStatus");
			// Only the exact string "true" counts as logged in.
			if(state == "true"){
				return true;
			}else{
				return false;
			}
		}else{
			return false;
		}
	}

	/**
	 * 向AppsFlyer上报购买
	 */
	public static void AppsFlyerTrackPurchase(string price){
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// The price string is passed on as given; EventListener passes the product's Price.
			jo.Call("AppsFlyerTrackPurchase",price);
		}
	}
}

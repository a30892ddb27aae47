/*
 * Calls leaderboard and Facebook methods on the current Android activity through static wrappers,
 * which do nothing on other platforms, and sorts RankModel lists by reflection.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ranking interface.
/// </summary>
public class RankInterface : MonoBehaviour {

	/// <summary>
	/// Login facebook.
	/// </summary>
	public static void  LoginFacebook(){
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("LoginFacebook");
		}
	}

	/// <summary>
	/// 获取好友的分数，是异步任务
	/// </summary>
	/// <param name="leaderboardID">排行榜ID</param>
	public static void GetFriendScore(string leaderboardID){
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("GetFriendInfo",leaderboardID);
		}
	}

	/// <summary>
	/// Gets the oil mode world.
	/// </summary>
	public static void  GetOilModeWorld(){
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("GetOilModeWorld");
		}
	}
	
	public static void SubmitScore(string leaderboardID, int score){
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// The score is sent as its decimal string.
			jo.Call("SubmitScore", leaderboardID,score.ToString());
		}
	}
	
	public static void OnceSumbit(){
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("SubmitFacebookScore");
		}
	}
	/// <summary>
	/// 对数组进行排序
	/// </summary>
	/// <param name="list">List.</param>
	/// <param name="field">Field.</param>
	/// <param name="rule">Rule.</param>
	public static void ListSort(List<RankModel> list, string field, string rule){   
	    // The rule is case-insensitive; null, empty or anything other than "asc" or "desc" leaves
	    // the list untouched.
	    if(!string.IsNullOrEmpty(rule)){   
	        if(rule.ToLower().Equals("desc") || rule.ToLower().Equals("asc")){   
	            // Any exception, including one from a missing property, is caught and the method
	            // returns normally.
	            try{   
	                list.Sort(delegate(RankModel mode1 , RankModel mode2){   
	                    System.Type t = typeof(RankModel);   
	                    // field must name a public property of RankModel whose value implements
	                    // IComparable, and it is looked up again on every comparison.
	                    System.Reflection.PropertyInfo p = t.GetProperty(field);  
						// "desc" swaps the operands so larger values come first. Example: for a
						// string property, "asc" puts "10" before "2", because strings compare
						// character by character.
						return rule.ToLower().Equals("asc") ? ((System.IComparable)p.GetValue(mode1,null)).CompareTo(p.GetValue(mode2,null)) : ((System.IComparable)p.GetValue(mode2,null)).CompareTo(p.GetValue(mode1,null));
	                });   
					foreach(RankModel m in list){
						
					}
	            }catch(System.Exception){   
	            }   
	        }   
	    }   
	}
}

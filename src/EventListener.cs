using System;
using System.Collections.Generic;
using UnityEngine;

public class EventListener : MonoBehaviour
{

    // 临时存储最近的Product信息用于订阅事件触发
	private static ProductName lastProductName;
	private static string lastPaycode;
	private static DateTime startTime;

	public static EventListener Instance;

	/// <summary>
	/// 购买流程进行中
	/// </summary>
	private static bool isEventExist = false;
	private static float eventBlockTime = 0.0f;
	private static Callback callbackFailed;
	private static Callback callbackCancel;
	private static Dictionary<string, Callback> callbackSuccess = new Dictionary<string, Callback>();

	/// <summary>
	/// 增加了购买回调的订阅
	/// </summary>
	/// <param name="pn">Pn.</param>
	/// <param name="success">Success.</param>
	/// <param name="failed">Failed.</param>
	/// <param name="cancel">Cancel.</param>
	public static bool AddEvent(ProductName pn, string payCode , Callback success, Callback failed, Callback cancel)
	{
		if (isEventExist) {
			return false;
		}
		startTime = System.DateTime.Now;
		isEventExist = true;
		lastProductName = pn;
		lastPaycode = payCode;
		
		callbackSuccess[payCode] = success;
		callbackFailed = failed;
		callbackCancel = cancel;
		return true;
	}

	// Use this for initialization
	void Start ()
	{
		Instance = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isEventExist) {
			if(eventBlockTime < 0.1f){//开始倒计时
				eventBlockTime = Time.time + 10.0f;//在10秒内返回购买状态，不然解除block
			} else if(Time.time > eventBlockTime){
				//解除block
				isEventExist = false;
				eventBlockTime = 0.0f;
			}
		}
	}

    /// <summary>
    /// Native 代码会调用此方法，告知购买成功
    /// 注意！不同product购买成功后，不完全等于消费成功
    /// </summary>
    /// <param name="info">Info.</param>
	public void PurchaseSuccessEvent(string info)
	{
		Debug.Log("PurchaseSuccessEvent: "+info);
		isEventExist = false;
		eventBlockTime = 0.0f;

		if (string.IsNullOrEmpty(info)) {
			return;
		}
		string[] infomation = info.Split('|');
		string info1 = infomation[0];
		string paycode = infomation[1];

		ProductAttribute pa = ProductConfig.Products[paycode];
		pa.EventSuccess();

		if (callbackSuccess.ContainsKey(paycode) && callbackSuccess[paycode] != null)
		{
			callbackSuccess[paycode](pa.ProductName);
		}
		
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("success_product", pa.ProductName.ToString());
		parameters.Add("result", "success");
		UmengInterface.TrackEvent(UmengEvent.Store_buy, parameters);

		FunctionInterface.AppsFlyerTrackPurchase (pa.Price);
	
	}

    /// <summary>
    /// Native 代码会调用此方法，告知购买失败
    /// </summary>
    /// <param name="info">Info.</param>
    public void PurchaseFailedEvent(string info)
	{

		isEventExist = false;
		eventBlockTime = 0.0f;
		if (!string.IsNullOrEmpty(info))
		{
			Debug.LogError("========>>>Purchase Failed: " + info);
		}
		if (callbackFailed != null) {
			callbackFailed(lastProductName);
		}
		
		//Analytic
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("product", lastProductName.ToString());
		parameters.Add("result", "failed");
		UmengInterface.TrackEvent(UmengEvent.Store_buy, parameters);
		GlobalVariable.isPaymentComplete = true;
	}

    /// <summary>
    /// Native 代码会调用此方法，告知购买取消
    /// </summary>
    /// <param name="info">Info.</param>
    public void PurchaseCancelEvent(string info)
	{

		isEventExist = false;
		eventBlockTime = 0.0f;
		if (!string.IsNullOrEmpty(info))
		{
			Debug.Log("========>>>Purchase Canceled: " + info);
		}
		if (callbackCancel != null) {
			callbackCancel( lastProductName );
		}
		
		//Analytic
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("product", lastProductName.ToString());
		parameters.Add("result", "Cancel");
		UmengInterface.TrackEvent(UmengEvent.Store_buy, parameters);
		GlobalVariable.isPaymentComplete = true;
	}

	//购买回调的方法类型
	public delegate void Callback(ProductName pt);
}

/*
 * Carries native purchase, login, ranking and share results into the game. AddEvent allows one
 * pending purchase at a time and stores its callbacks and product in static fields. The
 * string-argument handlers then clear the pending flag, run the matching callback, record
 * analytics and update GlobalVariable. Update releases the flag if no result arrives within about
 * ten seconds. The ranking handlers parse JSON rows into RankModel lists and announce them through
 * the game event dispatcher.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class EventListener : MonoBehaviour
{

    // 临时存储最近的Product信息用于订阅事件触发
	private static ProductName lastProductName;
	private static string lastPaycode;
	private static DateTime startTime;

	/// <summary>
	/// Assigned in Start, so it stays null until this component has started.
	/// </summary>
	public static EventListener Instance;

	/// <summary>
	/// 购买流程进行中
	/// </summary>
	private static bool isEventExist = false;
	/// <summary>
	/// Zero means no countdown is running; otherwise it holds the Time.time at which the pending
	/// flag is released.
	/// </summary>
	private static float eventBlockTime = 0.0f;
	private static Callback callbackFailed;
	private static Callback callbackCancel;
	/// <summary>
	/// Success callbacks are kept per paycode, while the failed and cancel slots hold only the
	/// callbacks of the latest purchase.
	/// </summary>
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
		// While a purchase is pending this returns false, and the caller must not start payment.
		if (isEventExist) {
			return false;
		}
		startTime = System.DateTime.Now;
		isEventExist = true;
		lastProductName = pn;
		lastPaycode = payCode;
		
		// Registering the same paycode again overwrites its earlier success callback.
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
			// Example: a purchase started at Time.time 5 gets a deadline of 15, and the first
			// frame after 15 clears the flag.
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
		// Expects "something|paycode"; the second segment selects the product through
		// ProductConfig's string indexer.
		string[] infomation = info.Split('|');
		string info1 = infomation[0];
		string paycode = infomation[1];

		ProductAttribute pa = ProductConfig.Products[paycode];
		pa.EventSuccess();

		// The success callback is not removed after it runs, so a later success for the same
		// paycode calls it again.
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
		// The failure is reported against the product of the most recent AddEvent, because the
		// native info string is not parsed.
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

	/// <summary>
	/// Native 代码会调用此方法，告知登录结果，"OK"为成功；成功后获取好友排行
	/// </summary>
	/// <param name="info">Info.</param>
	public void LoginResult(string info)
	{
		Debug.Log("LoginResult: " + info);
		// Only the exact string "OK" counts as success; the loginResult event is dispatched with
		// the raw info either way.
		if (info == "OK")
		{
			RankInterface.GetFriendScore("NormalMode");
		}
		GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.loginResult.ToString(), info), this);
	}

	/// <summary>
	/// Native 代码会调用此方法，返回好友排行 [{"rank":"1","score":123,"user":"You","icon":"null","me":true}]
	/// 本局从榜尾开始追赶：myOilModeRank 为榜单人数+1（与默认的前十名之后的11相同）
	/// </summary>
	/// <param name="info">Info.</param>
	public void FriendRankData(string info)
	{
		GlobalVariable.oilMode = ParseRank(info);
		// Example: five friend rows give myOilModeRank 6.
		GlobalVariable.myOilModeRank = GlobalVariable.oilMode.Count + 1;
		GameEventHelper.dispatcher.dispatchEvent(new GameEvent("oilMode_friend_data", null), this);
	}

	/// <summary>
	/// Native 代码会调用此方法，返回全球排行
	/// </summary>
	/// <param name="info">Info.</param>
	public void WorldRankData(string info)
	{
		GlobalVariable.oilModeWorld = ParseRank(info);
		GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.oilMode_world_data.ToString(), null), this);
	}

	/// <summary>
	/// 解析排行榜，标记"me"的一行即为自己(meModel)
	/// </summary>
	private static List<RankModel> ParseRank(string info)
	{
		List<RankModel> list = new List<RankModel>();
		// Each row must hold rank, score, user and icon, and score is cast to int; "me" is
		// optional. If several rows are marked me, the last one becomes meModel.
		JsonData rows = JsonMapper.ToObject(info);
		for (int i = 0; i < rows.Count; i++)
		{
			RankModel model = new RankModel();
			model.rank = rows[i]["rank"].ToString();
			model.score = (int)rows[i]["score"];
			model.user = rows[i]["user"].ToString();
			model.icon = rows[i]["icon"].ToString();
			if (rows[i].ContainsKey("me") && (bool)rows[i]["me"])
			{
				GlobalVariable.meModel = model;
			}
			list.Add(model);
		}
		return list;
	}

	/// <summary>
	/// Native 代码会调用此方法，告知分享结果；今天第一次分享成功奖励金币(首次20，以后5)
	/// </summary>
	/// <param name="info">Info.</param>
	public void ShareResult(string info)
	{
		Debug.Log("ShareResult: " + info);
		// The reward is paid once: after crediting, the value is zeroed, so a second "OK" adds
		// nothing until shareRewardValue is set again. Gold and today's share status are saved
		// before the gold change event fires.
		if (info == "OK" && GlobalVariable.shareRewardValue > 0)
		{
			GlobalVariable.player.gold += GlobalVariable.shareRewardValue;
			GameDataManger.SetPlayerModel();
			GameDataManger.SetTodayShareStatus(true);
			GlobalVariable.shareRewardValue = 0;
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.gold_change.ToString()), this);
		}
		// Dispatched for every result, including failures.
		GameEventHelper.dispatcher.dispatchEvent(new GameEvent("share_reward", info), this);
	}

	//购买回调的方法类型
	public delegate void Callback(ProductName pt);
}

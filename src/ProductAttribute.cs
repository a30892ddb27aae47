/*
 * Describes one store product and its native purchase call. The jewel count is held XOR-masked in
 * _JewelNum; ProductConfig copies jewelNum into it at startup, and JewelNum removes the mask on
 * read.
 */
using UnityEngine;

[System.Serializable]
public class ProductAttribute {

	//一个具体的产品
    public ProductName ProductName;//产品字符串

    public string Name;
	public string IABPaycode;//产品Google Play后台中配置的Paycode
    public string Price;//价钱
	public string PriceCNY;
	private string _formattedPrice;//市面销售的价钱
	
	public int jewelNum;//钻石数
	private int _JewelNum;//Xor加密钻石数
	
	public string PayCode {
		get {
			return IABPaycode;
		}
	}
	
	public string FormattedPrice {
		get {
			// Defaults to "$" plus Price on first read, unless a value was set.
			if (_formattedPrice == null) {
				_formattedPrice = "$" + Price;
			}
			return _formattedPrice;
		}
		set {
			_formattedPrice = value;
		}
	}
	
	public int JewelNum {
		get {
			return _JewelNum ^ 2023406814;//加密钻石数
		}
		set {
			_JewelNum = value ^ 2023406814;
		}
	}

	public void EventSuccess(){

	}

	public void Pay(EventListener.Callback sucess, EventListener.Callback failed = null, EventListener.Callback cancel = null)
	{
		if (!EventListener.AddEvent (ProductName, PayCode, sucess, failed, cancel)) {
			return;
		}
		
		// Any exception is swallowed; the pending flag set by AddEvent then clears only through
		// EventListener's ten-second timeout.
		try{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			string price = Price;
			//执行支付
			string paycode = PayCode;
			jo.Call("doPay", Name, paycode, price);
			GlobalVariable.isPaymentComplete = false;
		}catch{}
	}
}

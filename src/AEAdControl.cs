using System;


public class AEAdControl
{
	/// <summary>
	/// Occurs when request interstitial event.
	/// </summary>
	public static event EventHandler<EventArgs> RequestFullScreenADEventArgs;
	
	/// <summary>
	/// Occurs when show ad event.
	/// </summary>
	public static event EventHandler<AdEventArgs> ShowAdEventArgs;
	
	/// <summary>
	/// Raises the display banner.
	/// </summary>
	internal static void ShowAd(bool showad)
	{
		// These events are static, so the sender is always null. Raising is skipped when nobody
		// has subscribed.
		if (ShowAdEventArgs != null) {
			ShowAdEventArgs (null, new AdEventArgs (showad));
		}
	}
	
	/// <summary>
	/// Raises the full screen ad request event.
	/// </summary>
	internal static void RequestFullScreenAD()
	{
		// Same null-sender, no-subscriber pattern as ShowAd.
		if (RequestFullScreenADEventArgs != null) {
			RequestFullScreenADEventArgs(null, new EventArgs());
		}
	}
}

using System;

/// <summary>
/// Carries the show or hide flag raised through AEAdControl.ShowAdEventArgs.
/// </summary>
public class AdEventArgs : EventArgs
{
	public AdEventArgs(bool show)
	{
		Show = show;
	}

	/// <summary>
	/// Gets or sets whether the ad is shown.
	/// </summary>
	/// <value><c>true</c> to show the ad, <c>false</c> to hide it.</value>
	public bool Show { get; set; }
}

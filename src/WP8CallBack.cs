using System;

/// <summary>
/// The bridge that the phone's app listens on: the Windows Phone side subscribes to these events and
/// shows or hides its ad control.
/// </summary>
public static class WP8CallBack{
	public static event Action<string> OnCreateAd;
	public static event Action<string> OnHideAd;
	
	public static void CreateAd( string adUnit ){
		OnCreateAd?.Invoke( adUnit );
	}
	
	public static void HideAd( string adUnit ){
		OnHideAd?.Invoke( adUnit );
	}
}

// Stand-in for the Google Mobile Ads plug-in: nothing is fetched; an ad shown is a console line.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api {

public class AdRequest {
	public Dictionary<string, string> extras = new();
	public class Builder {
		AdRequest request = new();
		public Builder AddTestDevice (string deviceId) => this;
		public Builder AddExtra (string key, string value) { request.extras[key] = value; return this; }
		public AdRequest Build () => request;
	}
}

public enum AdSize { SmartBanner }
public enum AdPosition { Bottom }

public class BannerView (string adUnitId, AdSize adSize, AdPosition position) {
	public void LoadAd (AdRequest request) => Console.WriteLine($"banner ad {adUnitId}: {adSize}, {position}");
	public void Destroy () { }
}

public class InterstitialAd (string adUnitId) {
	AdRequest request;
	public event EventHandler<EventArgs> OnAdClosed;
	public void LoadAd (AdRequest request) => this.request = request;
	public bool IsLoaded () => request != null;
	public void Show () {
		Console.WriteLine($"interstitial ad {adUnitId}, non-personalised: {request.extras.GetValueOrDefault("npa") == "1"}");
		// Here OnAdClosed fires at once inside Show; the real plug-in raises it only after the
		// user closes the ad.
		OnAdClosed?.Invoke(this, EventArgs.Empty);
	}
}
}

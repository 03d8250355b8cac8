using GoogleMobileAds.Api;


namespace GoogleMobileAds.Common
{  
	// Client-side interface for an interstitial ad.
	internal interface IGoogleMobileAdsInterstitialClient
	{
		// Creates an instance of IInterstitial that will load ads with the given ad unit ID.
		void CreateInterstitialAd(string adUnitId);
    
		// Makes a load request for the current interstitial ad.
		void LoadAd(AdRequest request);

		// Returns true if the ad is ready to be shown to the user, false otherwise.
		bool IsLoaded();

		// Shows the interstitial ad to the user. Must be called when ad is loaded, otherwise
		// this method has no effect.
		void ShowInterstitial();

		// Destroys the interstitial ad and cleans up resources associated with it.
		void DestroyInterstitial();
	}
}

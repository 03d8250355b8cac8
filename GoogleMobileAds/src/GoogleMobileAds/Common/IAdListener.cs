using GoogleMobileAds.Api;


namespace GoogleMobileAds.Common
{
    // Interface for listening to ad events.
    internal interface IAdListener
	{
        // Called when an ad request has successfully loaded.
        void FireAdLoaded();
    
        // Called when an ad request failed to load.
        void FireAdFailedToLoad(string message);

        // Called when an ad is clicked and going to start a new Activity that will
        // leave the application (e.g. breaking out to the Browser or Maps
        // application).
        void FireAdOpened();

        // Called when an ad is about to close, after the user clicks a button
        void FireAdClosing();

        // Called when an ad is dismissed from an overlay view.
        void FireAdClosed();

        // Called when an ad action could cause the user to leave the application
        // The user might be taken somewhere else, for example if the ad section that
        // was clicked opens a new application.
        void FireAdLeftApplication();
	}
}

using GoogleMobileAds.Api;


namespace GoogleMobileAds.Common
{
  // Client-side interface for a banner view.
  internal interface IGoogleMobileAdsBannerClient
  {
    // Creates an instance of IBannerView that will load ads with the given ad unit ID
    // and ad size.  Note that a size of (0, 0) corresponds to a Smart Banner.
    void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

    // Loads the given request into the current banner view. None of the methods on this
    // interface will research until this method has been called.
    void LoadAd(AdRequest request);

    // Shows the banner view on the screen.
    void ShowBannerView();

    // Hides the banner view from the screen.
    void HideBannerView();

    // Destroys the banner view and cleans up resources associated with it.
    void DestroyBannerView();
 
  }
}

// Stand-in for the ad plugin's parameter types: IGoogleMobileAdsBannerClient and
// IGoogleMobileAdsInterstitialClient name them and nothing calls a member of them.
namespace GoogleMobileAds.Api
{
	public class AdSize { }

	public class AdRequest { }
}

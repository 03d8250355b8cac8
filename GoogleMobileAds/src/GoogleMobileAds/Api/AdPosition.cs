/*
 * Six placement values that CreateBannerView takes to position a banner view.
 */
namespace GoogleMobileAds.Api
{
	public enum AdPosition
    {
        Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight
    }
 
}

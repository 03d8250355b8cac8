// Plain stand-in for the ad plugin's EasyGoogleMobileAds entry point: no ad service and no
// network; preparing and showing an interstitial are logged.
using UnityEngine;

public class EasyGoogleMobileAds
{
	public class InterstitialManager
	{
		private string preparedAdUnitId;

		public void PrepareInterstitial(string adUnitId)
		{
			preparedAdUnitId = adUnitId;
			Debug.Log("EasyGoogleMobileAds: interstitial loaded for ad unit " + adUnitId);
		}

		// A shown interstitial is used up; the next one must be prepared again.
		public void ShowInterstitial()
		{
			if (preparedAdUnitId == null)
			{
				Debug.Log("EasyGoogleMobileAds: no interstitial is ready");
				return;
			}
			Debug.Log("EasyGoogleMobileAds: showing interstitial of ad unit " + preparedAdUnitId);
			preparedAdUnitId = null;
		}
	}

	private static InterstitialManager interstitialManager;

	public static InterstitialManager GetInterstitialManager()
	{
		if (interstitialManager == null) interstitialManager = new InterstitialManager();
		return interstitialManager;
	}
}

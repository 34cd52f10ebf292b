using UnityEngine;
//------インタースティシャルはこれ-------
public class AdmobInterstetial : MonoBehaviour {
	 private void Start(){
		RequestInterstitial();
	}

	private void RequestInterstitial(){
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		// Initialize an InterstitialAd.
		GoogleMobileAds.Api.InterstitialAd interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);

		// Create an empty ad request.
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		
		// Shows once loading has finished; the SDK loads in the background.
		interstitial.OnAdLoaded += delegate {
			if (interstitial.IsLoaded()) {
				interstitial.Show();
			}
		};

		// Load the interstitial with the request.
		interstitial.LoadAd(request);
	}

}

using UnityEngine;

/// <summary>
/// Bottom banner. It is static, so it is created once across scenes and starts hidden.
/// </summary>
public class AdmobBottom : MonoBehaviour {
	
	private static GoogleMobileAds.Api.BannerView bannerView;
	
	void Start () {
		RequestBanner();
	}
	
	private void RequestBanner()
	{
		// Create a 320x50 banner at the bottom of the screen.
		
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		
		// Create an empty ad request.
		if(bannerView==null){
			//AdSize (int width, int height) width 320 height 50
			bannerView = new GoogleMobileAds.Api.BannerView(adUnitId, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		
		// Load the banner with the request.
		bannerView.LoadAd(request);	
		bannerView.Hide();
		}

	}
	//エレメインシーンで使う
	public static void ShowAd(){
	bannerView.Show ();
	}
	public static void HideAd(){
	bannerView.Hide ();
	}

}

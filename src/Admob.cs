using UnityEngine;
using System;
// Example script showing how to invoke the Google Mobile Ads Unity plugin.
public class Admob : MonoBehaviour {
	
	/// <summary>
	/// These are static, so one banner and one interstitial serve all scenes. Only the first Admob
	/// instance creates the banner.
	/// </summary>
	private static GoogleMobileAds.Api.BannerView bannerView;
	private static GoogleMobileAds.Api.InterstitialAd interstitial;
	bool is_close_interstitial = false;
	
	void Start(){
		RequestBanner ();
		RequestInterstitial ();
	}
	
	private void RequestBanner()	{

		// 下のUniqueIDはメニュー画面かマルチ画面かどっちかで使うやつ
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

		// Create an empty ad request.
		if(bannerView==null){
			bannerView = new GoogleMobileAds.Api.BannerView (adUnitId, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Top);
			GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder ().Build ();
			bannerView.LoadAd (request);	
			// The banner loads hidden and appears only through ShowAd.
			bannerView.Hide();
		}

	}
	
	/// <summary>
	/// bannerView is null until some Admob instance has run Start.
	/// </summary>
	public static void ShowAd(){
				bannerView.Show ();
	}
	public static void HideAd(){
				bannerView.Hide ();
	}
	
	private void RequestInterstitial(){
		// インタースティシャル広告
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		// The previous interstitial is destroyed only once HandleAdClosed has set the flag.
		if(is_close_interstitial){
			interstitial.Destroy();//前に使ったインタースティシャルを一度破棄
			is_close_interstitial = false;
		}

		// Initialize an InterstitialAd.
		interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);
		//並行してインタースティシャルも準備しておく

		// Create an empty ad request.
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		// Load the interstitial with the request.
		interstitial.LoadAd(request);

	}
	// タイトルから戻ったときなどインタースティシャルを見せたいとき用表示メソッド
	public static void ShowInterstitial(){
		// An ad that is not loaded yet is skipped and not retried.
		if (interstitial.IsLoaded()){
			interstitial.Show();
		}else{
			Debug.Log("Interstitial is not ready yet.");
		}
	}

    // メニューに戻ったら広告を消す
    void HandleAdClosed(object sender, System.EventArgs e){
        is_close_interstitial = true;
    }


}

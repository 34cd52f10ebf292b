// Stand-in for the Google Mobile Ads plugin: no network; loads finish at once, and each show and
// hide is written to the device log so a run shows which ad a player would see.
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Top, Bottom }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		static readonly SortedSet<string> showing = new SortedSet<string>();
		/// <summary>Host: the banners on screen.</summary>
		public static IEnumerable<string> Showing() { return showing; }
		readonly AdPosition position;
		public BannerView(string adUnitId, AdSize size, AdPosition position) { this.position = position; }
		public void LoadAd(AdRequest request) { }
		public void Show() { showing.Add("banner " + position); Engine.Log("ad banner " + position + " shown"); }
		public void Hide() { showing.Remove("banner " + position); Engine.Log("ad banner " + position + " hidden"); }
	}

	public class InterstitialAd
	{
		bool loaded;
		public InterstitialAd(string adUnitId) { }
		public event System.EventHandler<System.EventArgs> OnAdLoaded;
		public void LoadAd(AdRequest request) { loaded = true; OnAdLoaded?.Invoke(this, System.EventArgs.Empty); }
		public bool IsLoaded() { return loaded; }
		public void Show() { Engine.Log("ad interstitial shown"); }
		public void Destroy() { loaded = false; }
	}
}

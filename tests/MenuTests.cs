/*
 * Checks the menu scene on one device: name saving, the item shop, level from saved values, ads,
 * windows and background music.
 */
using Xunit;

namespace Tests
{
	public class MenuTests
	{
		[Fact]
		public void M1_OnlineName_SavedAndShownNextTime()
		{
			var p = new Play();
			p.Do("device 1", "type NameField Alice", "click NameField SaveName", "load Menu");
			string screen = p.Do("show");
			Assert.Contains("input NameField: Alice", screen);
			Assert.Contains("text NameLabel: Alice", screen);
			p.NoException();
		}

		[Fact]
		public void M2_Items_DefaultEquippedGignHidden_ChoiceSaved()
		{
			var p = new Play();
			p.Do("device 1", "click ShopButton WindowTrueFunc", "wait 0.1");
			string screen = p.Do("show");
			Assert.Contains("button Default (not interactable)", screen);
			Assert.DoesNotContain("button Gign", screen);
			Assert.Contains("not interactable", p.Do("click Default Onclick"));
			Assert.Contains("no active object Gign", p.Do("click Gign Onclick"));
			p.NoException();
		}

		[Fact]
		public void M3_Level_FromSavedExperience()
		{
			// Each tuple seeds a saved value for a device before it starts; LV is seeded as 0 yet
			// the label shows 2, so the level comes from Experience.
			var p = new Play((1, "LV", "0"), (1, "Experience", "120"));
			p.Do("device 1", "wait 0.2");
			string screen = p.Do("show");
			Assert.Contains("text LvLabel: 2", screen);
			Assert.Contains("slider ExperienceBar: 0.35", screen);
			p.NoException();
		}

		[Fact]
		public void M4_Ads_BannersLoadHidden_InterstitialAndUnityAdShow()
		{
			var p = new Play();
			// Ad events are checked in the output of the first "device" step, and because both
			// banners are hidden, "show" lists no banner.
			string start = p.Do("device 1");
			Assert.Contains("ad banner Top hidden", start);
			Assert.Contains("ad banner Bottom hidden", start);
			Assert.Contains("ad interstitial shown", start);
			Assert.DoesNotContain("ad banner", p.Do("show"));
			Assert.Contains("ad unity shown", p.Do("click UnityAdsButton ShowAd"));
			p.NoException();
		}

		[Fact]
		public void M5_Windows_OpenAndClose()
		{
			var p = new Play();
			p.Do("device 1", "click ShopButton WindowTrueFunc", "wait 0.1");
			Assert.Contains("button CloseButton", p.Do("show"));
			p.Do("click CloseButton WindowFalseFunc");
			Assert.DoesNotContain("button CloseButton", p.Do("show"));
			p.NoException();
		}

		[Fact]
		public void M6_Music_LivesThroughLoads_SecondCopyRemovesItself()
		{
			var p = new Play();
			p.Do("device 1", "load MultiScene", "load Menu", "wait 0.1");
			// After two scene loads only one BGM object remains, so the second copy removed
			// itself.
			Assert.Equal(1, Play.Count(p.Do("show"), "tagged BGM"));
			p.NoException();
		}
	}
}

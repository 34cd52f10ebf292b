// Stand-in for Unity Ads: always ready, no network; a show is written to the device log.
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady() { return true; }
		public static void Show() { Engine.Log("ad unity shown"); }
	}
}

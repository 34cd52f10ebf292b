/*
 * Shows a Unity Ads advertisement when one is ready, and otherwise does nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManeger : MonoBehaviour
{
    public void ShowAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
}

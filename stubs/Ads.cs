// Stand-ins for the ad services, which cannot be had here: the Unity Ads service (UnityEngine.Advertisements)
// and the AdMob interstitial wrapper GoogleMobileAdsDemoScript. No ad is fetched: an ad is ready once the
// service is initialised, and showing one prints a line.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        internal static bool initialized;

        /// <summary>
        /// gameId and testMode are ignored.
        /// </summary>
        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady() => initialized;

        public static void Show() => Console.WriteLine("Unity Ads: an ad is shown");
    }
}

public class GoogleMobileAdsDemoScript : UnityEngine.MonoBehaviour
{
    public void ShowInterstitial() => print("AdMob: an interstitial is shown");
}

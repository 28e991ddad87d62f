// Stand-in for the Heyzap ad SDK (host code, not the product): no ad service is reached. Nothing is
// available before the SDK is started and a video fetched; showing an ad prints that it was shown.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 1;

        internal static bool started;

        public static void Start(string publisherId, int flags) => started = true;
    }

    public static class HZVideoAd
    {
        private static bool fetched;

        public static int shownCount;

        public static void Fetch() => fetched = HeyzapAds.started;

        public static bool IsAvailable() => fetched;

        public static void Show()
        {
            if (!fetched) return;
            fetched = false;
            shownCount++;
            Console.WriteLine("  [ads] video ad shown");
        }
    }

    public static class HZInterstitialAd
    {
        public static int shownCount;

        public static void Show()
        {
            if (!HeyzapAds.started) return;
            shownCount++;
            Console.WriteLine("  [ads] interstitial ad shown");
        }
    }
}

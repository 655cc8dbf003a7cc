// Stand-in for the Heyzap ads SDK: no ad network here. Banners and interstitials print what a device
// would show; a fetched interstitial is available until it is shown, and a shown one closes only when
// the host says so (Close), which reports "hide" to the listener.
using System;

namespace Heyzap {
    public static class HeyzapAds {
        public static void Start(string publisherId, int options) => Console.WriteLine("ads: started");

        public static void HideDebugLogs() {
        }

        public static void HideThirdPartyDebugLogs() {
        }
    }

    public class HZBannerShowOptions {
        public string Position;
    }

    public static class HZBannerAd {
        public static void ShowWithOptions(HZBannerShowOptions options) => Console.WriteLine("ad: banner shown at the " + options.Position);

        public static void Hide() => Console.WriteLine("ad: banner hidden");

        public static void Destroy() => Console.WriteLine("ad: banner destroyed");
    }

    public static class HZInterstitialAd {
        public delegate void AdDisplayListener(string adState, string adTag);

        private static AdDisplayListener listener;
        private static bool fetched;
        private static bool shown;

        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

        public static void Fetch() => fetched = true;

        public static bool IsAvailable() => fetched;

        public static void Show() {
            fetched = false;
            shown = true;
            Console.WriteLine("ad: interstitial shown");
            listener?.Invoke("show", null);
        }

        // The player closes the shown interstitial; false when none is shown.
        public static bool Close() {
            if (!shown) return false;
            shown = false;
            Console.WriteLine("ad: interstitial closed");
            listener?.Invoke("hide", null);
            return true;
        }

        internal static void Reset() {
            listener = null;
            fetched = false;
            shown = false;
        }
    }
}

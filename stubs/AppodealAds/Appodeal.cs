// A plain stand-in for the Appodeal ad service (not the real package): no ad is ever loaded
// unless a test makes one ready; a shown ad tells its listener it was shown, and closed a moment
// later, as a played ad would.
using System.Collections.Generic;
using UnityEngine;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    public interface INonSkippableVideoAdListener
    {
        void onNonSkippableVideoLoaded(bool isPrecache);
        void onNonSkippableVideoFailedToLoad();
        void onNonSkippableVideoShown();
        void onNonSkippableVideoFinished();
        void onNonSkippableVideoClosed(bool finished);
        void onNonSkippableVideoExpired();
    }

    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded(bool isPrecache);
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
        void onInterstitialExpired();
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded(bool precache);
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(double amount, string name);
        void onRewardedVideoClosed(bool finished);
        void onRewardedVideoExpired();
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 3, BANNER = 4, BANNER_BOTTOM = 8, REWARDED_VIDEO = 128;
        const float AdSeconds = 2f;

        static readonly HashSet<int> loaded = new HashSet<int>();
        static IInterstitialAdListener interstitialListener;
        static IRewardedVideoAdListener rewardedListener;

        static Appodeal() { EngineHost.Cleared += loaded.Clear; }

        // Only a test makes an ad ready; the service itself never loads one here.
        public static void MakeReadyForTest(int adType) => loaded.Add(adType);

        public static void disableLocationPermissionCheck() { }
        public static void disableWriteExternalStoragePermissionCheck() { }
        /// <summary>
        /// This stub drops the listener, so no non-skippable video callback ever fires; the real
        /// SDK keeps it and calls it for those events.
        /// </summary>
        public static void setNonSkippableVideoCallbacks(INonSkippableVideoAdListener listener) { }
        public static void setInterstitialCallbacks(IInterstitialAdListener listener) => interstitialListener = listener;
        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => rewardedListener = listener;
        public static void setTesting(bool test) { }
        public static void disableNetwork(string network) { }
        public static void initialize(string appKey, int adTypes) { }
        public static bool isLoaded(int adType) => loaded.Contains(adType);
        public static bool canShow(int adType) => loaded.Contains(adType);
        public static void hide(int adType) => EngineHost.Print("ad: banner hidden");

        public static bool show(int adType)
        {
            if (adType == BANNER_BOTTOM) { EngineHost.Print("ad: banner shown"); return true; }
            if (!loaded.Remove(adType)) return false;
            EngineHost.Print(adType == INTERSTITIAL ? "ad: interstitial shown" : "ad: rewarded video shown");
            if (adType == INTERSTITIAL) interstitialListener?.onInterstitialShown(); else rewardedListener?.onRewardedVideoShown();
            EngineHost.Schedule(Time.time + AdSeconds, () =>
            {
                EngineHost.Print("ad: closed");
                // A rewarded video here only ends with onRewardedVideoClosed(true). The real SDK
                // calls onRewardedVideoFinished with the reward amount and name for a video
                // watched through, which never happens in this stub.
                if (adType == INTERSTITIAL) interstitialListener?.onInterstitialClosed(); else rewardedListener?.onRewardedVideoClosed(true);
            });
            return true;
        }
    }
}

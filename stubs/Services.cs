// Stand-ins for the Umeng analytics SDK and the AdMob plug-in: services that are not rebuilt. No
// network; they keep what the calls set and write each call through Debug.Log.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static string appKey, channelId;
        public static bool logEnabled;

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Analytics.appKey = appKey;
            Analytics.channelId = channelId;
            Write("start " + appKey + " " + channelId);
        }

        public static void SetLogEnabled(bool value) { logEnabled = value; }

        public static void onPause() { Write("onPause"); }

        public static void onResume() { Write("onResume"); }

        public static void onKillProcess() { Write("onKillProcess"); }

        internal static void Write(string call)
        {
            if (logEnabled) Debug.Log("Umeng " + call);
        }
    }

    public static class GA
    {
        public static void StartLevel(string level) { Analytics.Write("StartLevel " + level); }

        public static void FinishLevel(string level) { Analytics.Write("FinishLevel " + level); }
    }
}

namespace admob
{
    /// <summary>A loaded rewarded video is ready at once, and until it is shown.</summary>
    public class Admob
    {
        private static Admob sInstance;
        private bool mVideoReady;

        public static Admob Instance()
        {
            if (sInstance == null) sInstance = new Admob();
            return sInstance;
        }

        public bool isRewardedVideoReady() { return mVideoReady; }

        public void showRewardedVideo()
        {
            mVideoReady = false;
            Debug.Log("Admob showRewardedVideo");
        }

        public void loadRewardedVideo(string adUnitId)
        {
            mVideoReady = true;
            Debug.Log("Admob loadRewardedVideo " + adUnitId);
        }
    }
}

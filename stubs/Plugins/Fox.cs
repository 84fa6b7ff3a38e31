/*
 * Stand-in for the F.O.X analytics plug-in's Android bridge (Cyz.Android.FoxTrackPluginAndroid)
 * and its option and event types. Nothing is sent: it remembers the config and the user info,
 * hands back what was set and makes the xuniq id once.
 */
using System;

namespace Cyz
{
    public class FoxTrackOption { }

    public class FoxEvent { }
}

namespace Cyz.Android
{
    public static class FoxTrackPluginAndroid
    {
        static FoxConfig config;
        static string userInfo = string.Empty;
        static string xuniqId;
        static bool installTracked;

        public static void activate(FoxConfig foxConfig) => config = foxConfig;
        public static void trackInstall() => installTracked = config != null;
        public static void trackInstall(FoxTrackOption option) => trackInstall();
        public static void trackSession() { }
        public static void trackEvent(FoxEvent foxEvent) { }
        public static void trackEventByBrowser(string url) { }
        public static bool isConversionCompleted() => installTracked;
        public static void setUserInfo(string info) => userInfo = info;
        public static string getUserInfo() => userInfo;
        public static string getXuniqId() => xuniqId ??= Guid.NewGuid().ToString();
    }
}

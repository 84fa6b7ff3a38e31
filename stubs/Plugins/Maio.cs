/*
 * Stand-in for the maio rewarded-video plug-in. An ad service is not rebuilt: showing a video
 * reports, through the registered callbacks, that it finished with its reward and then closed.
 */
using System;

public static class Maio
{
    public enum FailReason { Unknown, NetworkConnection, AdStockOut }

    public static event Action<string, int, bool, string> OnFinished;
    public static event Action<string> OnClosedAd;
    public static event Action<string, FailReason> OnFailed;

    public static void Show(string zoneId)
    {
        Console.WriteLine("[ad] rewarded video shown");
        OnFinished?.Invoke(zoneId, 30, false, string.Empty);
        OnClosedAd?.Invoke(zoneId);
    }
}

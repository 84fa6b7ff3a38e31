/*
 * Stand-in for the SocialConnector share plug-in: prints what it would hand the phone's share
 * sheet for the chosen service.
 */
using System;

public static class SocialConnector
{
    public enum ServiceType { Twitter, Facebook, Line }

    public static void PostMessage(ServiceType type, string message, string url) =>
        Console.WriteLine("[share " + type + "] " + message + " " + url);
}

// Stand-ins for the outside services that the game calls, none of them rebuilt: Google Play Games, Unity Ads,
// AdColony, AdMob, Google Analytics, the local notification plug-in and the store's billing. Each does its plain work
// on this machine (online or not as Application.internetReachability says) and prints a line for each thing it does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        private readonly Dictionary<string, long> Best = new Dictionary<string, long>();
        private readonly SortedSet<string> Unlocked = new SortedSet<string>();
        public static void Activate() { Social.Active = new PlayGamesPlatform(); }
        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get; private set; }
        public void Authenticate(Action<bool> callback)
        {
            authenticated = Application.internetReachability != NetworkReachability.NotReachable;
            Log(authenticated ? "signed in" : "sign-in failed: offline"); callback(authenticated);
        }
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated && (!Best.TryGetValue(board, out long best) || score > best)) Best[board] = score;
            Log(authenticated ? "score " + score + " reported to " + board : "score not reported: not signed in"); callback(authenticated);
        }
        public void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            if (authenticated && progress >= 100 && Unlocked.Add(achievement)) Log("unlocked " + achievement);
            callback(authenticated);
        }
        public void ShowLeaderboardUI() { Log("leaderboards: " + string.Join(", ", Best.Select(b => b.Key + " " + b.Value))); }
        public void ShowAchievementsUI() { Log("achievements: " + string.Join(", ", Unlocked)); }
        private static void Log(string line) { if (DebugLogEnabled) Console.WriteLine("Play Games: " + line); }
    }
}
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Finished }
    public class ShowOptions { public Action<ShowResult> resultCallback; }
    public static class Advertisement
    {
        public static bool isReady(string zone) { return Application.internetReachability != NetworkReachability.NotReachable; }
        public static void Show(string zone, ShowOptions options)
        {
            bool ready = isReady(zone);
            Console.WriteLine(ready ? "Unity Ads: " + zone + " video watched to the end" : "Unity Ads: " + zone + " not ready");
            options.resultCallback(ready ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
namespace GoogleMobileAds.Api
{
    public class AdRequest { public class Builder { public AdRequest Build() { return new AdRequest(); } } }
    public class InterstitialAd
    {
        private readonly string Unit; private bool Loaded;
        public InterstitialAd(string unit) { Unit = unit; }
        public void LoadAd(AdRequest request)
        {
            Loaded = Application.internetReachability != NetworkReachability.NotReachable;
            Console.WriteLine("AdMob: interstitial " + Unit + (Loaded ? " loaded" : " not loaded: offline"));
        }
        public bool IsLoaded() { return Loaded; }
        public void Show() { Console.WriteLine("AdMob: interstitial " + Unit + " shown"); Loaded = false; }
        public void Destroy() { Console.WriteLine("AdMob: interstitial " + Unit + " destroyed"); Loaded = false; }
    }
}
namespace UnityEngine.Purchasing
{
    // The store answers unpaid: a purchase fails and a restore finds nothing. Only a test's own call marks a product owned.
    public static class Store
    {
        internal static readonly SortedSet<string> Owned = new SortedSet<string>();
        public static void Mark_Owned(string product) { Owned.Add(product); }
        public static void Purchase(string product, Action<string> owned)
        {
            if (!Owned.Contains(product)) { Console.WriteLine("Store: purchase of " + product + " failed: not paid"); return; }
            Console.WriteLine("Store: " + product + " owned"); owned(product);
        }
        public static void Restore(Action<string> owned)
        {
            Console.WriteLine("Store: restore found " + (Owned.Count == 0 ? "nothing" : string.Join(", ", Owned)));
            foreach (string product in Owned) owned(product);
        }
    }
}
public static class AdColony
{
    private static readonly HashSet<string> Zones = new HashSet<string>();
    public static void Configure(params string[] zones) { Zones.UnionWith(zones); Console.WriteLine("AdColony: zones " + string.Join(", ", zones)); }
    public static bool IsVideoAvailable(string zone) { return Zones.Contains(zone) && Application.internetReachability != NetworkReachability.NotReachable; }
    public static void ShowVideoAd(string zone, Action<bool> finished)
    {
        bool shown = IsVideoAvailable(zone);
        Console.WriteLine(shown ? "AdColony: " + zone + " video watched to the end" : "AdColony: " + zone + " no video");
        finished(shown);
    }
}
public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogEvent(string category, string action, string label, long value) { Console.WriteLine("Analytics: " + category + " " + action + " " + label + " " + value); }
}
public static class LocalNotification
{
    public enum NotificationExecuteMode { Inexact }
    public static void SendNotification(int id, long delay, string title, string message, Color32 color, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode mode)
    {
        Console.WriteLine("Reminder " + id + " in " + delay + " s: " + title + " " + message);
    }
}

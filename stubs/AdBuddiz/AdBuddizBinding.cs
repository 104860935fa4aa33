// Stand-in for the AdBuddiz ad plugin: remembers the key, caches, and prints that an ad is shown.
using UnityEngine;

public class AdBuddizBinding
{
    static string publisherKey;
    static bool cached;

    public static void SetAndroidPublisherKey(string key)
    {
        publisherKey = key;
    }

    public static void CacheAds()
    {
        cached = true;
    }

    public static void ShowAd()
    {
        Debug.Log(cached ? "AdBuddiz: ad shown for " + publisherKey : "AdBuddiz: no ad cached");
    }
}

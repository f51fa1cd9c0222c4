// Stand-ins for the device services behind the game's wrappers (IAPManager, Admob, ShareMgr): the
// app store's billing, the ad network's rewarded video and the share sheet. Each prints what the
// device would show.
using System;

/// <summary>The app store: every purchase is answered unpaid, unless a test's own call sets pays.</summary>
public static class Store
{
    public static bool pays;
    public static void purchase(string product, Action<bool> done)
    {
        Console.WriteLine("store: " + product + (pays ? " paid" : " not paid"));
        done(pays);
    }
}

/// <summary>The ad network: a rewarded video plays to its end, unless a test's own call sets closes_early.</summary>
public static class RewardedVideo
{
    public static bool closes_early;
    public static void show(Action rewarded, Action closed)
    {
        Console.WriteLine(closes_early ? "ad: rewarded video closed early" : "ad: rewarded video played to its end");
        if (!closes_early)
        {
            rewarded();
        }
        closed();
    }
}

/// <summary>The device's share sheet.</summary>
public static class ShareSheet
{
    public static void share(string text) => Console.WriteLine("share: " + text);
}

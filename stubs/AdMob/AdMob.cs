// Stand-in for the AdMob ads plug-in: it shows no ads. It keeps what it was asked (initialized,
// the banner shown and where, an interstitial loaded and how many were shown) for a host to read.
// A shown interstitial is dismissed at once, which raises the dismiss event.
using System;

public enum AdMobBanner
{
    BANNER,
    IAB_MRREC,
}

public enum AdMobLocation
{
    BOTTOM_CENTER,
    CENTER,
}

public static class AdMob
{
    public static string PublisherId { get; private set; }
    public static bool BannerShown { get; internal set; }
    public static AdMobBanner BannerType { get; private set; }
    public static AdMobLocation BannerLocation { get; private set; }
    public static bool InterstitialLoaded { get; private set; }
    public static int InterstitialsShown { get; private set; }

    public static void init(string androidPublisherId, string iosPublisherId) { PublisherId = androidPublisherId; }

    public static void requestInterstital(string androidUnitId, string iosUnitId) { InterstitialLoaded = true; }

    public static void displayInterstital()
    {
        if (!InterstitialLoaded) return;
        InterstitialLoaded = false;
        InterstitialsShown++;
        AdMobAndroidManager.Dismiss();
    }

    public static void createBanner(string androidUnitId, string iosUnitId, AdMobBanner type, AdMobLocation location) { createBanner(type, location); }

    public static void createBanner(AdMobBanner type, AdMobLocation location)
    {
        BannerShown = true;
        BannerType = type;
        BannerLocation = location;
    }
}

public static class AdMobAndroid
{
    // A new ad for the banner: there are none to fetch.
    public static void refreshAd() { }

    public static void hideBanner(bool hide) { AdMob.BannerShown = !hide; }
}

public static class AdMobAndroidManager
{
    public static event Action interstitialDismissingScreenEvent;

    internal static void Dismiss()
    {
        if (interstitialDismissingScreenEvent != null) interstitialDismissingScreenEvent();
    }
}

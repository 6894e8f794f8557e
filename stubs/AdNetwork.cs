// Stand-in for the ad networks (AdMob banner and interstitial, Chartboost) and the store links
// behind them: it shows no ads; it prints a line for each ad it would show.
using System;

public static class AdNetwork
{
    static bool bannerShown, interstitialLoaded;

    public static void showAdMob()
    {
        if (!bannerShown)
            Console.WriteLine("AdMob: shows a banner");
        bannerShown = true;
    }

    public static void stopAdMob()
    {
        if (bannerShown)
            Console.WriteLine("AdMob: hides the banner");
        bannerShown = false;
    }

    public static void LoadInterstitail() => interstitialLoaded = true;

    public static void showAdMobInterstitial()
    {
        if (interstitialLoaded)
            Console.WriteLine("AdMob: shows an interstitial");
        interstitialLoaded = false;
    }

    public static void showChartboost() => Console.WriteLine("Chartboost: shows an ad");
    public static string rateUsLink() => "https://play.google.com/store/apps/details?id=com.example.dinogame";
    public static string moreAppsLink() => "https://play.google.com/store/apps/developer?id=Example";
}

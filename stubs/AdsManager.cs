// Stand-in for the ad service: it shows no ad and only writes a line to standard error for each call.
using System;

public class AdsManager
{
    public static AdsManager instance = new AdsManager();

    public void ShowBannerBottom() => Console.Error.WriteLine("ads: banner at the bottom (none shown)");

    public void ShowInterstitial() => Console.Error.WriteLine("ads: interstitial (none shown)");

    public void ReloadInterstitial() => Console.Error.WriteLine("ads: interstitial reloaded");
}

// Stand-in for the AdMob mediation manager: shows no ads and says so; a rewarded video counts as watched at once.
using System;

public interface RewardedVideoListenrer
{
    void RewardedVideoComplete();
}

public class AdmobMediationManager
{
    public static AdmobMediationManager Instance { get; } = new AdmobMediationManager();

    public void initilaizeAds(bool consent) => Console.WriteLine("Admob: initialize, consent " + consent);

    public void showInterstitialAd(bool show) => Console.WriteLine("Admob: no interstitial ad shown");

    public void showRewardedAd(RewardedVideoListenrer listener)
    {
        Console.WriteLine("Admob: no rewarded ad shown, counted as watched");
        listener.RewardedVideoComplete();
    }
}

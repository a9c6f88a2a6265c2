// Stand-in for the game's ad plugin (AdMob and Unity Ads interstitials): it shows no ad, it only
// says which interstitial was asked for.
using System;

public class AdPlugin
{
    public static AdPlugin Instance { get; } = new AdPlugin();

    public void ShowInterstital() => Console.WriteLine("AdMob interstitial asked for");

    public void ShowInterstitialUnity() => Console.WriteLine("Unity Ads interstitial asked for");
}

// Stand-in for the MoPub banner and interstitial ad network: no network and no ads; it keeps what
// a player would see, the banner shown or hidden and the interstitials shown, each only once its
// ad unit was loaded.
using System.Collections.Generic;

public enum MoPubAdPosition { Bottom }

public static class MoPubAds
{
    public const string _bannerAdUnitId = "banner";
    public const string _interstitialOnStartId = "interstitial-start";
    public const string _interstitialOnGpEndId = "interstitial-end";

    public static bool banner_shown;
    public static readonly HashSet<string> loaded = new HashSet<string>();
    /// <summary>
    /// The interstitials shown, in order.
    /// </summary>
    public static readonly List<string> shown = new List<string>();

    /// <summary>
    /// A new banner shows at once.
    /// </summary>
    public static void initBanner(string ad_unit_id, MoPubAdPosition position)
    {
        banner_shown = true;
    }

    public static void showBanner(string ad_unit_id)
    {
        banner_shown = true;
    }

    public static void hideBanner(string ad_unit_id)
    {
        banner_shown = false;
    }

    public static void loadAd(string ad_unit_id)
    {
        loaded.Add(ad_unit_id);
    }

    public static void showAd(string ad_unit_id)
    {
        if (loaded.Contains(ad_unit_id))
        {
            shown.Add(ad_unit_id);
        }
    }
}

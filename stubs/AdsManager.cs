// Stand-in for the ad service: no ads are fetched or shown; it prints when the banner comes up or goes
// and when an interstitial shows.
using UnityEngine;

public class AdsManager
{
    public static bool showAdmobInsterstitial;
    static bool banner;

    public static void ShowBanner()
    {
        if (!banner) MonoBehaviour.print("banner shows");
        banner = true;
    }

    public static void HideBanner()
    {
        if (banner) MonoBehaviour.print("banner hides");
        banner = false;
    }

    public static void ShowAdmobInterstitial()
    {
        MonoBehaviour.print("interstitial shows");
    }
}

using UnityEngine;

public class adscript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Requests the banner and the interstitial once, when this object starts.
        AdsManager.ShowBanner();
        AdsManager.ShowAdmobInterstitial();
    }
}

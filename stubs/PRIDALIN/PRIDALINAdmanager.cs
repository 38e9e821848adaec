// Stand-in for the maker's ad service (PRIDALIN.Ads), which can't be had here: it keeps what the game asks
// for and tells the host in a log line; it shows no ads.
using UnityEngine;

namespace PRIDALIN.Ads
{
    public class PRIDALINAdmanager : MonoBehaviour
    {
        public static PRIDALINAdmanager Instance;
        public bool adsOn;
        public bool bannerOn;
        public int interstitials;

        void Awake()
        {
            Instance = this;
        }

        public void ShowAds(bool show)
        {
            adsOn = show;
            Debug.Log("Ads: " + (show ? "on" : "off"));
        }

        public void ShowBannerAd()
        {
            bannerOn = adsOn;
            Debug.Log("Ads: banner " + (bannerOn ? "shown" : "held back"));
        }

        public void StartInterstitial()
        {
            interstitials++;
            Debug.Log("Ads: interstitial");
        }
    }
}

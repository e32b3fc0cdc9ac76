// Stand-ins for the ad services (AdMob banners and interstitials, the cross-promotion icons, rewarded videos):
// not rebuilt; each prints what it would show.
using UnityEngine;
using UnityEngine.Events;

public enum ShowAdsMenu { Pause, Lose, Win }

public class AdmobManager
{
    public static AdmobManager Instance { get; } = new AdmobManager();
    public void ShowBanner(bool bShow) => Debug.Log("Ad: banner " + (bShow ? "shown" : "hidden"));
    public void ShowInterstitialAds(ShowAdsMenu eMenu) => Debug.Log("Ad: interstitial on " + eMenu);
}

namespace SolreRen
{
    public enum WatchVideoAction { Revive, GetCoin }

    public class CrossPromotionManager
    {
        public static CrossPromotionManager Instance { get; } = new CrossPromotionManager();
        public void ShowIconButtons(bool bShow) => Debug.Log("Ad: cross-promotion icons " + (bShow ? "shown" : "hidden"));
    }

    public class UnityRewardVideoManager
    {
        public static UnityRewardVideoManager Instance { get; } = new UnityRewardVideoManager();
        public WatchVideoAction m_eAction;
        public UnityEvent OnWatchVideoSuccess = new UnityEvent();

        // The video is reported as watched to the end.
        public void ShowRewardedAd(WatchVideoAction eAction)
        {
            m_eAction = eAction;
            Debug.Log("Ad: rewarded video for " + eAction + ", watched to the end");
            OnWatchVideoSuccess.Invoke();
        }
    }
}

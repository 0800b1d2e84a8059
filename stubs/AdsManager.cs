// Stands in for the ad network's AdsManager: no ad is shown, each call prints the ad it stands for, and a
// rewarded video counts as watched to its end.
using UnityEngine;

public class AdsManager
{
    private static AdsManager _instance = null;
    public static AdsManager getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AdsManager();
            }
            return _instance;
        }
    }

    public delegate void RewardVideoAction();
    public static event RewardVideoAction OnCompleteRewardVideo;
#pragma warning disable CS0067 // never raised: every video here is watched to its end
    public static event RewardVideoAction OnCancelRewardVideo;
#pragma warning restore CS0067

    public void ShowCrosspromotionalInterstitial()
    {
        Debug.Log("ad: cross-promotional interstitial");
    }

    public void ShowGameOverInterstitial()
    {
        Debug.Log("ad: game over interstitial");
    }

    public void ShowRewardedVideo()
    {
        Debug.Log("ad: rewarded video");
        if (OnCompleteRewardVideo != null)
        {
            OnCompleteRewardVideo();
        }
    }
}

/*
 * Callbacks for rewarded video dismissal and reward, and for interstitial dismissal.
 */
namespace TeltaNix.Bridge
{
    public interface AdsResponse
    {
        void OnRewardedVideoAdDismissed();
        void OnRewardedVideoAdDidRewardUser();
        void OnInterstitialAdDismissed();
    }
}

/*
 * Interstitial operations a platform client provides: create, load a request, check readiness,
 * show and destroy.
 */
namespace GoogleMobileAds.Common {
  using GoogleMobileAds.Api;

  internal interface IGoogleMobileAdsInterstitialClient {
    void CreateInterstitialAd(string adUnitId);
    void LoadAd(AdRequest request);
    bool IsLoaded();
    void ShowInterstitial();
    void DestroyInterstitial();
  }
}

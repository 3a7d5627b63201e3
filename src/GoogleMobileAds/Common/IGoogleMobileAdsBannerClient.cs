/*
 * Banner operations a platform client provides: create a positioned view, load a request, show,
 * hide and destroy it.
 */
namespace GoogleMobileAds.Common {
  using GoogleMobileAds.Api;

  internal interface IGoogleMobileAdsBannerClient {
    void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

    void LoadAd(AdRequest request);

    void ShowBannerView();

    void HideBannerView();

    void DestroyBannerView();
  }
}

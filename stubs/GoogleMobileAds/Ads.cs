// Stand-in for the Google Mobile Ads plug-in: no ad service is reached. The interstitial client
// loads at once, and showing logs the ad unit id.
using UnityEngine;

namespace GoogleMobileAds.Api {
  public class AdSize {
  }

  public class AdRequest {
  }
}

namespace GoogleMobileAds.Common {
  using GoogleMobileAds.Api;

  internal class InterstitialClient : IGoogleMobileAdsInterstitialClient {
    string m_AdUnitId;
    bool m_Loaded;

    public void CreateInterstitialAd(string adUnitId) {
      m_AdUnitId = adUnitId;
    }
    public void LoadAd(AdRequest request) {
      m_Loaded = true;
    }
    public bool IsLoaded() {
      return m_Loaded;
    }
    public void ShowInterstitial() {
      Debug.Log("interstitial ad: " + m_AdUnitId);
    }
    public void DestroyInterstitial() {
      m_Loaded = false;
    }
  }
}

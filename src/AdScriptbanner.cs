using UnityEngine;
using GoogleMobileAds.Api;

public class AdScriptbanner : MonoBehaviour
{
    BannerView bannerView;

    // Start is called before the first frame update
    void Start()
    {
        showBannerAd();
    }

    void showBannerAd()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        // Listed test devices receive test ads rather than live ones.
        AdRequest request = new AdRequest.Builder()
              .AddTestDevice("SIMULATOR") // Simulator.
              .AddTestDevice("YOUR_TEST_DEVICE_ID") // My test device.
              .Build();
        // SmartBanner fits the screen width, docked at the bottom.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        bannerView.LoadAd(request);
    }

    void OnDestroy()
    {
        bannerView.Destroy();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

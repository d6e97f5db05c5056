/*
 * Wires up a test scene: attaches handlers to the in-app purchase helper and the ad wrapper,
 * initializes both, then looks up UI objects under Canvas by path and binds their buttons. Once
 * the helper reports ready, the purchase flow queries the single non-consumable product and any
 * existing purchases. The ad callbacks only log.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TestScript : MonoBehaviour
{

    private Text price;
    private Button showInterstitialBtn;
    private Button showVideoBtn;
    private Button buyBtn;
    private Button bannerBtn;
    private bool bannerHidden;
    private bool bannerInited;

    /// <summary>
    /// The same identifier is used for the product query and for Buy.
    /// </summary>
    private const string PRODUCT_ID = "com.papoworld.apps.papotownplayground.fullversion";
    // Start is called before the first frame update
    void Start()
    {
        bannerHidden = false;
        bannerInited = false;
        // The handlers are attached before Init is called, so they are in place for the helper's
        // notifications.
        HuaweiIAHelper.GetInstance().onReadyCallback += () =>
        {
            print("Huawei Ready");
            List<string> productIds = new List<string>() { PRODUCT_ID };
            HuaweiIAHelper.GetInstance().QueryProducts(HuaweiIAHelper.NONCONSUME, productIds);
            HuaweiIAHelper.GetInstance().QueryPurchases(HuaweiIAHelper.NONCONSUME);
        };

        HuaweiIAHelper.GetInstance().onProductsListedCallback += (List<HuaweiIAHelper.ProductDetail> details) =>
        {
            print("Products Listed");
            foreach (HuaweiIAHelper.ProductDetail detail in details)
            {
                print("id " + detail.productId + "// price " + detail.price);
                // Each listed product overwrites the label, so with several products the last
                // one's price remains; only PRODUCT_ID is queried here.
                price.text = detail.price;
            }
        };

        HuaweiIAHelper.GetInstance().onBoughtCallback += (string productId,bool isNew) =>
        {
            print("bought" + productId);
        };

        HuaweiIAHelper.GetInstance().Init("YOUR_IAP_PUBLIC_KEY");

        GarteviaAds.Instance.adLoadedCallback += (string adType) =>
        {
            Debug.Log("ad loaded" + adType);
        };
        GarteviaAds.Instance.onSplashCompleteCallback += () => {
            Debug.Log("SplashComplete");

        };

        GarteviaAds.Instance.onVideoShowCallback += () =>
        {
            Debug.Log("Video start");
        };
        GarteviaAds.Instance.onVideoClosedCallback += () =>
        {
            Debug.Log("video closed");
        };
        GarteviaAds.Instance.onRewardCallback += () =>
        {
            Debug.Log("video rewarded");
        };
        GarteviaAds.Instance.onInterstitialShowCallback += () =>
        {
            Debug.Log("interstitial show");
        };
        GarteviaAds.Instance.onInterstitialClosedCallback += () =>
        {
            Debug.Log("interstitial closed");
        };
        // A non-empty server string selects the six-argument Java init.
        GarteviaAds.Instance.Init(false, "http://192.168.0.103/ads/?");

        price = GameObject.Find("Canvas/priceText").GetComponent<Text>();
        showInterstitialBtn = GameObject.Find("Canvas/interstitialAd").GetComponent<Button>();
        showVideoBtn = GameObject.Find("Canvas/videoAd").GetComponent<Button>();
        buyBtn = GameObject.Find("Canvas/buyBtn").GetComponent<Button>();
        bannerBtn = GameObject.Find("Canvas/bannerBtn").GetComponent<Button>();
        // The first click shows a top banner at half width and forces bannerHidden to false; later
        // clicks toggle it. For example, click 1 shows the banner, click 2 passes true and hides
        // it, and click 3 passes false and shows it again.
        bannerBtn.onClick.AddListener(() =>
        {
            bannerHidden = !bannerHidden;
            Debug.Log("banner clicked");
            if (!bannerInited)
            {
                bannerInited = true;
                GarteviaAds.Instance.ShowBanner(GarteviaAds.BannerPosition.TOP, 0.5f);
                bannerHidden = false;
            }
            else
            {
                GarteviaAds.Instance.HideBanner(bannerHidden);
            }
            
            // The label text is chosen from bannerHidden after the update above.
            bannerBtn.GetComponentInChildren<Text>().text = bannerHidden ? "显示Banner" : "隐藏Banner";
        });
        showInterstitialBtn.onClick.AddListener(() =>
        {
            // When no interstitial is ready, the click does nothing.
            if (GarteviaAds.Instance.IsInterstitialReady())
            {
                GarteviaAds.Instance.ShowInterstitial();
            }
        });

        showVideoBtn.onClick.AddListener(() =>
        {
            if (GarteviaAds.Instance.IsVideoReady())
            {
                GarteviaAds.Instance.ShowVideo();
            }
        });

        buyBtn.onClick.AddListener(() =>
        {
            HuaweiIAHelper.GetInstance().Buy(PRODUCT_ID);
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

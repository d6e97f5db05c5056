/*
 * Shows full-screen interstitial ads through the GarteviaAds SDK, as a single persistent manager
 * object. Awake hooks the SDK callbacks, which keep the private haveAds flag and the static
 * isClose and isFailed flags current, then starts the SDK and adds one to a saved launch counter.
 * Update counts Timer down from 8 seconds and resets it on any mouse input, so Show runs after 8
 * idle seconds when no ad is playing. Coming back to the app more than 2 seconds after the last
 * interstitial closed also calls Show. Show displays an ad only when none is playing, Buy reports
 * no purchase and an interstitial is ready, and sets isFailed otherwise.
 */
using UnityEngine;



public class AdMagr : MonoBehaviour
{

    static AdMagr _instance;
    public bool PlayAds;
    public static bool isClose = true;
    public static bool isFailed;
    public float Timer;

    private bool haveAds;//当前是否有广告正在播放
    private bool isPaused;
    private int limits;//第几次安装的app
    private int limits_GDT;
    System.DateTime CloseTime;
    System.DateTime BackTime;

    private bool banner_init;
    /// <summary>
    /// Returns the cached instance if there is one, then any AdMagr already in the scene, and
    /// otherwise creates a GameObject named "AdManager" holding a new component. Unity runs Awake
    /// during AddComponent, so the new instance has its callbacks hooked before it is returned.
    /// </summary>
    public static AdMagr GetInstance()
    {

        if (_instance == null)
        {
            _instance = FindObjectOfType<AdMagr>();

            if (_instance == null)
            {
                GameObject managerObject = new GameObject("AdManager");
                _instance = managerObject.AddComponent<AdMagr>();

            }
        }
        return _instance;
    }
    void Awake()
    {
        // Keeps this object across scene loads, so the SDK callbacks hooked below stay tied to a
        // live object.
        DontDestroyOnLoad(gameObject);
        GarteviaAds.Instance.onSplashCompleteCallback +=
            delegate ()
            {
                // The scene that is loaded when the splash ends must contain a GameStartAnim,
                // because FindObjectOfType returns null when there is none.
                FindObjectOfType<GameStartAnim>().StartAni();
            };
        GarteviaAds.Instance.onErrorCallback +=
            delegate (string error)
            {
                Debug.LogError(error);
                isFailed = true;
            };

        GarteviaAds.Instance.onInterstitialShowCallback +=
            delegate ()
            {
                Debug.Log("插屏广告开始播放");
                haveAds = true;

            };
        // CloseTime is what OnApplicationFocus measures against, and setting Timer back to 8 gives
        // the player a full idle period before the next automatic attempt.
        GarteviaAds.Instance.onInterstitialClosedCallback +=
            delegate ()
            {
                Debug.Log("插屏结束");

                isClose = true;
                haveAds = false;
                CloseTime = System.DateTime.Now;
                Timer = 8;
            };
        GarteviaAds.Instance.onRewardCallback +=
           delegate ()
           {
               Debug.Log("视频可以给奖励");


           };
        GarteviaAds.Instance.onVideoClosedCallback +=
           delegate ()
           {
               Debug.Log("视频广告关闭了");


               haveAds = false;
           };
        GarteviaAds.Instance.onVideoShowCallback +=
           delegate ()
           {
               Debug.Log("视频广告开始了 ");
               haveAds = true;

           };
        GarteviaAds.Instance.adLoadedCallback +=
          delegate (string message)
          {

              Debug.Log(message);
          };

        // The handlers are attached before Init, so they are already in place for any callback the
        // SDK raises.
        GarteviaAds.Instance.Init();







        Application.runInBackground = true;

        // Counts launches: the stored value is 0 on the first run, so the first launch saves 1 and
        // the second saves 2.
        limits = PlayerPrefs.GetInt("limits", 0);
        limits++;
        PlayerPrefs.SetInt("limits", limits);



        Timer = 8;


    }
    void Update()
    {
        // Timer measures idle time: a press, a hold or a release puts it back to 8, so only 8
        // seconds without mouse input can bring it to zero.
        if (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0)) Timer = 8;
        Timer -= Time.deltaTime;
        if (Timer <= 0)
        {
            if (haveAds == false)
            {
                print(11111111111L);
                Show();
            }
            // The countdown restarts even when an ad is already playing, so the next automatic
            // attempt comes 8 seconds later.
            Timer = 8;
        }

    }

    void OnApplicationFocus(bool hasFocus)
    {

        if (!hasFocus)
        {

            isPaused = true;
        }
        if (hasFocus && isPaused)
        {


            BackTime = System.DateTime.Now;
            // CloseTime stays at DateTime.MinValue until an interstitial has closed, so the first
            // return to the app always passes this test. When the return comes within 2 seconds,
            // isPaused stays true and the next focus gain tries again.
            if ((BackTime - CloseTime).TotalSeconds > 2)
            {
                Show();
                isPaused = false;
            }


        }
    }

    void Start()
    {




    }
    public void Show()
    {
        print("^^^^^^^^^^^^");
        // Paid users and ads that are already playing both take the outer failure branch. Being
        // unable to show because no interstitial is loaded sets isFailed through the inner branch.
        if (haveAds == false && Buy.GetInstance().Payed == false)
        {
            isFailed = false;
            if (GarteviaAds.Instance.IsInterstitialReady())
            {
                isClose = false;
                // haveAds is set at once and not only in the show callback, so Update and focus
                // changes can't request a second ad while the first one opens.
                haveAds = true;

                GarteviaAds.Instance.ShowInterstitial();
                return;
            }
            isFailed = true;
            return;
        }
        isFailed = true;
    }

    /// <summary>
    /// The first call creates the bottom banner, and later calls only make it visible again through
    /// HideBanner(false).
    /// </summary>
    public void Show_Banner()
    {
        if (!banner_init)
        {
            GarteviaAds.Instance.ShowBanner(GarteviaAds.BannerPosition.BOTTOM, 0.5f);
            banner_init = true;
        }

        GarteviaAds.Instance.HideBanner(false);

    }
    public void Hide_Banner()
    {
        GarteviaAds.Instance.HideBanner(true);
    }

}
/// <summary>
/// Holds ad-unit identifiers and ad options; every ID string starts out empty.
/// </summary>
public class AdData
{
    public string appId = "";
    public string bannerId = "";
    public string interstitialId = "";
    public string nativeId = "";
    public string splashId = "";
    public string unifiedBannerId = "";
    public string unifiedInterstitial = "";
    public string videoId = "";
    public int bannerPosition;
    public int limits;
    public bool test;
}

/*
 * Bridges a Java ads manager to C#. Init creates the Java object and registers this proxy as its
 * client, so the Java side later calls the private On* methods by name. Each of those forwards to
 * the matching public Action if one is attached. The public methods pass straight through to Java
 * calls on the stored object, so Init must run before any of them. Init also forces portrait mode,
 * and OnSplashComplete restores the earlier orientation.
 */
using System;
using UnityEngine;

public class GarteviaAds : AndroidJavaProxy
{
    private static GarteviaAds instance;
    public enum BannerPosition
    {
        TOP = 0,
        BOTTOM = 1,
    }
    static GarteviaAds()
    {
    }
    /// <summary>
    /// Creates the single instance on first access; the base constructor names the Java client
    /// interface that the ads manager calls back into.
    /// </summary>
    public static GarteviaAds Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GarteviaAds();
            }
            return instance;
        }
    }

    /// <summary>
    /// Null until Init runs; every public query and show method calls into it.
    /// </summary>
    private AndroidJavaObject ads;

    public Action onSplashCompleteCallback;
    public Action onInterstitialShowCallback;
    public Action onInterstitialClosedCallback;
    public Action onVideoShowCallback;
    public Action onVideoClosedCallback;
    public Action onRewardCallback;
    public Action<string> onErrorCallback;
    public Action<string> adLoadedCallback;

    private ScreenOrientation srcOrientation;
    private bool orientationChanged;

    public void Init()
    {
        Init(false, "");
    }
    /// <summary>
    /// Saves the current orientation and switches to portrait if it differs, then passes the
    /// original orientation to Java as its enum integer value.
    /// </summary>
    public void Init(bool test, string localServer)
    {
        Debug.Log("init gartevia ads");
        orientationChanged = false;
        srcOrientation = Screen.orientation;
        if (srcOrientation != ScreenOrientation.Portrait)
        {
            Screen.orientation = ScreenOrientation.Portrait;
            orientationChanged = true;
        }
        using (AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject activity = jo.GetStatic<AndroidJavaObject>("currentActivity");
            ads = new AndroidJavaObject("com.papoworld.unity.ads.AdsManager");
            // A null or empty localServer selects the five-argument Java init; otherwise
            // localServer is appended as a sixth argument.
            if (string.IsNullOrEmpty(localServer))
            {
                ads.Call("init", activity, this, test, Convert.ToInt32(srcOrientation));
            } else
            {
                ads.Call("init", activity, this, test, Convert.ToInt32(srcOrientation), localServer);
            }
        }
    }

    public GarteviaAds() : base("com.papoworld.unity.ads.AdsManager$IAdsClient") { }

    /// <summary>
    /// Called from Java through the proxy by method name, so renaming this or the other On* methods
    /// breaks the lookup. The orientation is restored, and cacheAds is called, only when Init had
    /// changed the orientation.
    /// </summary>
    private void OnSplashComplete()
    {
        if (orientationChanged)
        {
            Screen.orientation = srcOrientation;
            ads.Call("cacheAds");
        }
        Debug.Log("splashcomplete");
        if (onSplashCompleteCallback != null)
        {
            onSplashCompleteCallback.Invoke();
        }
    }

    private void OnInterstitialShow()
    {
        if (onInterstitialShowCallback != null)
        {
            onInterstitialShowCallback.Invoke();
        }
    }

    private void OnError(string errorMessage)
    {
        if (onErrorCallback != null)
        {
            onErrorCallback.Invoke(errorMessage);
        }
    }

    private void OnInterstitialClosed()
    {
        if (onInterstitialClosedCallback != null)
        {
            onInterstitialClosedCallback.Invoke();
        }
    }

    private void OnRewardedShow()
    {
        if (onVideoShowCallback != null)
        {
            onVideoShowCallback.Invoke();
        }
    }

    private void OnRewardedClosed()
    {
        if (onVideoClosedCallback != null)
        {
            onVideoClosedCallback.Invoke();
        }
    }

    private void OnRewarded()
    {
        if (onRewardCallback != null)
        {
            onRewardCallback.Invoke();
        }
    }

    private void OnAdLoaded(string adType)
    {
        if (adLoadedCallback != null)
        {
            adLoadedCallback(adType);
        }
    }
    #region 公共接口方法
     
    /// <summary>
    /// Asks Java whether an interstitial is loaded; the test scene checks this before calling
    /// ShowInterstitial.
    /// </summary>
    public bool IsInterstitialReady()
    {
        return ads.Call<bool>("isInterstitialReady");
    }

    public bool IsVideoReady()
    {
           
        return ads.Call<bool>("isRewardVideoReady");
    }

    /// <summary>
    /// 展示插页广告
    /// </summary>
    public void ShowInterstitial()
    {
        ads.Call("showInterstitial");
         
    }

    /// <summary>
    /// 展示视频广告
    /// </summary>
    public void ShowVideo()
    {
        ads.Call("showRewardVideo");
         
    }

    /// <summary>
    /// 移除banner
    /// </summary>
    public void RemoveBanner()
    {
        ads.Call("removeBanner");
         
    }

    /// <summary>
    /// 隐藏banner
    /// </summary>
    /// <param name="hidden">如果展示则传false，如果隐藏则传true</param>
    public void HideBanner(bool hidden)
    {
        ads.Call("hideBanner", hidden);
         
    }

    /// <summary>
    /// 移除所有广告（视频广告仍可展示）
    /// </summary>
    public void RemoveAds()
	{
		ads.Call("removeAds");		
	}

    /// <summary>
    /// 展示banner广告
    /// </summary>
    /// <param name="position">防止位置 BannerPosition.TOP/BannerPosition.BOTTOM</param>
    /// <param name="widthPercent">横向（以width来算）占用百分比</param>
    public void ShowBanner(BannerPosition position, float widthPercent)
    {
        // The enum is sent as its integer, TOP as 0 and BOTTOM as 1; widthPercent is passed
        // through unchanged, for example 0.5.
        ads.Call("showBanner", Convert.ToInt32(position), widthPercent);
         
    }

    /// <summary>
    /// 设置banner位置
    /// </summary>
    /// <param name="position">防止位置 BannerPosition.TOP/BannerPosition.BOTTOM</param>
    public void SetBannerPosition(BannerPosition position)
    {
        ads.Call("setBannerPosition", Convert.ToInt32(position));
         
    }

    #endregion
}

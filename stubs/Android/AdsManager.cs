// Stand-in for the ads manager's Java side: ads are always ready and report show and close through the client's callbacks; it calls no server.
using UnityEngine;

namespace JavaSide
{
    public class AdsManager : JavaObject
    {
        const float AdSeconds = 3f;

        public static int InterstitialsShown { get; private set; }
        public static bool BannerShown { get { return banner && !bannerHidden && !adsRemoved; } }
        public static int BannerPosition { get; private set; }
        static bool banner, bannerHidden, adsRemoved;
        static AndroidJavaProxy lastClient;

        AndroidJavaProxy client;

        static AdsManager()
        {
            Host.Cleared += () =>
            {
                InterstitialsShown = 0;
                BannerPosition = 0;
                banner = bannerHidden = adsRemoved = false;
                lastClient = null;
            };
        }

        // Reports an error to the client, as the ads network does when an ad fails to load.
        public static void Fail(string message)
        {
            Later(lastClient, "OnError", message);
        }

        internal override object Call(string method, object[] args)
        {
            switch (method)
            {
                case "init":
                    // args: activity, client, test, orientation and maybe a server address, which is not called.
                    client = lastClient = (AndroidJavaProxy)args[1];
                    Later(client, "OnSplashComplete");
                    return null;
                case "cacheAds":
                    return null;
                case "isInterstitialReady":
                    return !adsRemoved;
                case "isRewardVideoReady":
                    return true;
                case "showInterstitial":
                    InterstitialsShown++;
                    Host.Log("ads: interstitial shown");
                    Later(client, "OnInterstitialShow");
                    Host.After(AdSeconds, () => client.Invoke("OnInterstitialClosed"));
                    return null;
                case "showRewardVideo":
                    Host.Log("ads: rewarded video shown");
                    Later(client, "OnRewardedShow");
                    Host.After(AdSeconds, () =>
                    {
                        client.Invoke("OnRewarded");
                        client.Invoke("OnRewardedClosed");
                    });
                    return null;
                case "showBanner":
                    banner = true;
                    bannerHidden = false;
                    BannerPosition = (int)args[0];
                    return null;
                case "setBannerPosition":
                    BannerPosition = (int)args[0];
                    return null;
                case "hideBanner":
                    bannerHidden = (bool)args[0];
                    return null;
                case "removeBanner":
                    banner = false;
                    return null;
                case "removeAds":
                    adsRemoved = true;
                    return null;
            }
            return base.Call(method, args);
        }
    }
}

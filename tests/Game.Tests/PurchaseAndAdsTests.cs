/*
 * Covers the paid and the free paths: the purchase popup, the limit of three room entries with a
 * four-hour refill, interstitial and banner ads, the rate dialog, the map icon's store link and
 * the test screen's buttons. Purchases arrive only through ReportPurchase, and Map builds the
 * shared scene with SceneContrl and its panels. Outcomes are read from PlayerPrefs, the static
 * counters on AdsManager, TouchFrame.CantClick, the recorded intents and the lines the host
 * prints.
 */
using System;
using JavaSide;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PurchaseAndAdsTests
{
    /// <summary>
    /// n fresh sprites; the int array only sets the count.
    /// </summary>
    static Sprite[] Sprites(int n) => Array.ConvertAll(new int[n], i => World.Sprite());

    /// <summary>
    /// n Images under parent, all named "image".
    /// </summary>
    static Image[] Images(Transform parent, int n) => Array.ConvertAll(new int[n], i => World.Make<Image>("image", parent));

    // Only a test reports a purchase, through the billing client's own callback.
    static void ReportPurchase() => HuaweiIAHelper.GetInstance().onBoughtCallback("full", true);

    // The main map: camera, Main and Windmill rooms, loading, count and timer panels, the tray, the shop.
    static SceneContrl Map()
    {
        SceneContrl sc = null;
        Host.Load(() =>
        {
            var cam = World.Camera();
            cam.gameObject.AddComponent<MoveCamera>();
            // BGContrl's Light field is private and is set by reflection to a renderer under the
            // camera.
            World.Set(cam.gameObject.AddComponent<BGContrl>(), "Light", World.Make<SpriteRenderer>("light", cam.transform));
            foreach (var name in new[] { "BG1", "CardGame" }) World.Make(name, cam.transform);
            var main = World.Make("Main");
            var mill = World.Make("Windmill");
            mill.SetActive(false);
            sc = World.Make<SceneContrl>("SceneContrl");
            sc.MainCamera = cam.gameObject;
            // The two rooms SceneContrl switches between by name; Windmill starts inactive.
            sc.sceneNames = new[] { new SceneName { Name = "Main", Scene = main }, new SceneName { Name = "Windmill", Scene = mill } };
            var canvas = World.Make("Canvas").transform;
            World.Make("buyBtn", canvas);
            var shop = World.Make<BuyContrl>("shop", canvas);
            World.Make<Button>("close", shop.transform).onClick.AddListener(shop.Close);
            shop.gameObject.SetActive(false);
            // buyContrl is private and is given the shop, which starts hidden.
            World.Set(sc, "buyContrl", shop);
            sc.gb = World.Make("gb", canvas);
            sc.LoadingPanel = World.Make("loading", canvas, typeof(LoadingAnimation));
            for (int i = 0; i < 5; i++) World.Make("pet" + i, sc.LoadingPanel.transform);
            sc.LoadingPanel.SetActive(false);
            var count = World.Make<CountPanel>("count", canvas);
            count.sprites = Sprites(4);
            count.sprites_num = Sprites(3);
            // Two images for the picture and two for the digit. Tips holds the Chinese and then
            // the English object, so index 1 is the English tip.
            count.Srs = Images(count.transform, 2);
            count.Srs_num = Images(count.transform, 2);
            count.Tips = new[] { World.Make("zh", count.transform), World.Make("en", count.transform) };
            (sc.CountPanel = count.gameObject).SetActive(false);
            // The count and timer panels start hidden and are shown by the entry limit.
            var timer = World.Make<TimePanel>("timer", canvas);
            timer.Tips = Images(timer.transform, 1)[0];
            timer.TimeText = World.Make<Text>("time", timer.transform);
            (sc.TimerPanel = timer.gameObject).SetActive(false);
            var tray = new GameObject("tray", typeof(RectTransform)).AddComponent<ScrollAnimation>();
            World.Make("Grid", tray.transform).SetActive(false);
            var open = World.Make<Button>("open", canvas);
            // The tray's open button sits on the canvas and its close button inside the tray; its
            // Grid starts hidden.
            open.onClick.AddListener(tray.OpenScroll);
            World.Make<Button>("close", tray.transform).onClick.AddListener(tray.Close);
            World.Set(tray, "OpenBtn", open.gameObject);
        });
        return sc;
    }

    [Fact]
    public void PurchasePopupShowsPriceAsksToBuyAndClosesOnceBought()
    {
        // The Chinese language is set, so the full-version label takes its Chinese text.
        World.Fresh(language: "ChineseSimplified");
        BuyContrl shop = null;
        GameObject buyBtn = null, pay = null;
        Host.Load(() =>
        {
            var canvas = World.Make("Canvas").transform;
            buyBtn = World.Make("buyBtn", canvas);
            shop = World.Make<BuyContrl>("shop", canvas);
            World.Make<Button>("close", shop.transform).onClick.AddListener(shop.Close);
            pay = World.Make("pay", shop.transform, typeof(Button));
            pay.GetComponent<Button>().onClick.AddListener(() => shop.Pay("full"));
            shop.FullVersionsText = World.Make<Text>("full", shop.transform);
            shop.Pricetext = World.Make<Text>("price", shop.transform);
            shop.image = Images(shop.transform, 1)[0];
            shop.sprites = Sprites(2);
        });
        // Two frames let the shop fill in the price, the label and the first sprite.
        Host.Frame(2);
        Assert.Equal("$2.99", shop.Pricetext.text);
        Assert.Equal("完整版：", shop.FullVersionsText.text);
        Assert.Same(shop.sprites[0], shop.image.sprite);

        // Paying with no report prints "not completed" and leaves Payed false and the shop open.
        Host.Click(pay);
        Assert.True(World.Printed("not completed"));
        Assert.False(Buy.GetInstance().Payed);
        Assert.True(shop.gameObject.activeSelf);

        // Once the billing callback reports success, a frame later Payed is true, buyBtn is hidden
        // and the shop is closed.
        ReportPurchase();
        Host.Frame();
        Assert.True(Buy.GetInstance().Payed);
        Assert.False(buyBtn.activeSelf);
        Assert.False(shop.gameObject.activeSelf);
    }

    [Fact]
    public void UnpaidPlayerHasThreeEntriesThenWaitsFourHours()
    {
        World.Fresh();
        var sc = Map();
        var count = sc.CountPanel.GetComponent<CountPanel>();
        var time = sc.TimerPanel.GetComponent<TimePanel>().TimeText;
        // After 1.1 s a new player has a count of 3 in PlayerPrefs.
        Host.Run(1.1f);
        Assert.Equal(3, PlayerPrefs.GetInt("count"));
        // Each round trip to the Windmill costs one entry, so left runs 2, 1 and 0. The digit
        // shows sprites_num[2 - left]: index 0 with two left, index 2 with none.
        for (int left = 2; left >= 0; left--)
        {
            sc.ToScene("Windmill");
            Host.Run(3.5f);
            sc.BackScene("Windmill");
            Host.Run(3.5f);
            Assert.Equal(left, PlayerPrefs.GetInt("count"));
            Assert.Same(count.sprites_num[2 - left], count.Srs_num[0].sprite);
            Assert.True(count.Tips[1].activeSelf);
            // The panel is closed by hand so the next trip must reopen it.
            sc.CountPanel.SetActive(false);
        }

        // With no entries left, entering locks touch and shows the timer at about four hours. It
        // also saves RefreshTime as JSON, close to four hours ahead.
        sc.ToScene("Windmill");
        Host.Frame();
        Assert.True(TouchFrame.CantClick);
        Assert.True(sc.TimerPanel.activeSelf);
        Assert.Matches(@"^(3:59:\d+|4:0:0)$", time.text);
        var refill = JsonConvert.DeserializeObject<DateTime>(PlayerPrefs.GetString("RefreshTime"));
        Assert.InRange((refill - DateTime.Now).TotalHours, 3.99, 4.0);
        // Going back unlocks touch and leaves the count panel closed.
        Host.Run(3.5f);
        sc.BackScene("Windmill");
        Host.Run(3.5f);
        Assert.False(TouchFrame.CantClick);
        Assert.False(sc.CountPanel.activeSelf);

        // Clearing the text shows that the next entry writes the countdown again.
        time.text = "";
        sc.ToScene("Windmill");
        Host.Frame();
        Assert.Matches(@"^(3:59:\d+|4:0:0)$", time.text);

        // A later session, after the saved refill time has passed.
        Host.Reset();
        // A refill time a minute in the past lets the new TimeManager restore the count to 3
        // within 1.1 s.
        PlayerPrefs.SetString("RefreshTime", JsonConvert.SerializeObject(DateTime.Now.AddMinutes(-1)));
        TimeManager.GetInstance();
        Host.Run(1.1f);
        Assert.Equal(3, PlayerPrefs.GetInt("count"));
    }

    [Fact]
    public void PayingPlayerIsNeverLimitedNorShownAds()
    {
        World.Fresh();
        Buy.GetInstance();
        ReportPurchase(); // bought before the map starts: its never opened shop closes without error
        var sc = Map();
        Host.Frame();
        // No error trace from BuyContrl.payed is printed, and buyBtn is not found because
        // GameObject.Find skips inactive objects.
        Assert.False(World.Printed("at BuyContrl.payed") || GameObject.Find("buyBtn"));
        // For a paying player, entering neither locks touch nor shows the timer. After a round
        // trip and nine idle seconds the count is still 3 and no interstitial has shown.
        sc.ToScene("Windmill");
        Assert.False(TouchFrame.CantClick);
        Assert.False(sc.TimerPanel.activeSelf);
        Host.Run(3.5f);
        sc.BackScene("Windmill");
        Host.Run(9);
        Assert.False(sc.CountPanel.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("count"));
        Assert.Equal(0, AdsManager.InterstitialsShown);
    }

    [Fact]
    public void AdsShowOnFocusRoomEntryTrayAndIdleTimeButNeverOverAnother()
    {
        World.Fresh();
        var sc = Map();
        Host.Run(1.1f);
        var ads = AdMagr.GetInstance();
        // A focus loss and return followed by a direct Show leave the count at one interstitial.
        Host.Focus(false);
        Host.Focus(true);
        ads.Show();
        Assert.Equal(1, AdsManager.InterstitialsShown);
        // Another focus return 3.1 s later adds none.
        Host.Run(3.1f);
        Host.Focus(false);
        Host.Focus(true);
        Assert.Equal(1, AdsManager.InterstitialsShown);

        // Entering a room shows an interstitial at once, then a frame later a banner at the
        // bottom, which is gone once the room has loaded.
        sc.ToScene("Windmill");
        Assert.Equal(2, AdsManager.InterstitialsShown);
        Host.Frame();
        Assert.True(AdsManager.BannerShown);
        Assert.Equal((int)GarteviaAds.BannerPosition.BOTTOM, AdsManager.BannerPosition);
        Host.Run(3.5f);
        Assert.False(AdsManager.BannerShown);
        // Two open-and-close cycles of the tray add only one interstitial, bringing the count to
        // 3.
        for (int i = 0; i < 2; i++)
        {
            Host.Click(GameObject.Find("open"));
            Host.Click(GameObject.Find("close"));
            Host.Run(1.2f);
        }
        Assert.Equal(3, AdsManager.InterstitialsShown);
        // Eleven idle seconds bring the fourth.
        Host.Run(11);
        Assert.Equal(4, AdsManager.InterstitialsShown);

        // A video prints its reward line and its close line. A reported failure prints "error: no
        // fill" a frame later and sets AdMagr.isFailed.
        GarteviaAds.Instance.ShowVideo();
        Host.Run(3.1f);
        Assert.True(World.Printed("视频可以给奖励") && World.Printed("视频广告关闭了"));
        AdsManager.Fail("no fill");
        Host.Frame();
        Assert.True(World.Printed("error: no fill"));
        Assert.True(AdMagr.isFailed);
    }

    [Fact]
    public void RateButtonOpensTheStorePageAndHidesTheBuyButtonOncePurchased()
    {
        World.Fresh();
        var buyBtn = World.Make("buyBtn", World.Make("Canvas").transform);
        var rate = World.Make<Button>("rate");
        // Estimate's OnClick opens a dialog whose first entry is the title.
        rate.onClick.AddListener(rate.gameObject.AddComponent<Estimate>().OnClick);
        Host.Frame();
        Host.Click(rate.gameObject);
        Assert.Equal("Rate this game", MyPlugin.Dialog[0]);
        // Option 0 opens nothing; option 1 sends one intent to a market details page, with a
        // package set.
        MyPlugin.Tap(0);
        Host.Frame();
        Assert.Empty(UnityPlayer.Intents);

        Host.Click(rate.gameObject);
        MyPlugin.Tap(1);
        Host.Frame();
        var intent = Assert.Single(UnityPlayer.Intents);
        Assert.StartsWith("market://details?id=", intent.Data);
        Assert.NotEmpty(intent.Package);

        // A purchase report hides buyBtn at once, without waiting a frame.
        ReportPurchase();
        Assert.False(buyBtn.activeSelf);
    }

    [Fact]
    public void MapIconBobsShowsItsNameAndOpensTheStorePage()
    {
        World.Fresh(language: "ChineseSimplified");
        World.Camera();
        MapOnClick icon = null;
        Host.Load(() =>
        {
            icon = World.Make<MapOnClick>("icon");
            icon.gameObject.AddComponent<BoxCollider>();
            World.Make<SpriteRenderer>("name", World.Make("bob", icon.transform).transform);
            icon.sprite1 = Sprites(1)[0];
            icon.sprite2 = Sprites(1)[0];
            World.Set(icon, "Android", "market://details?id=com.example.farm");
        });
        // After 1.5 s the bob child is between 0.01 and 0.69 up, and with Chinese set the name
        // renderer shows sprite1.
        Host.Run(1.5f);
        var bob = icon.transform.GetChild(0);
        Assert.InRange(bob.localPosition.y, 0.01f, 0.69f);
        Assert.Same(icon.sprite1, bob.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        // Tapping the icon at the origin sends one intent whose data starts with the configured
        // Android link followed by a dot.
        Host.Tap(Vector3.zero);
        var intent = Assert.Single(UnityPlayer.Intents);
        Assert.StartsWith("market://details?id=com.example.farm.", intent.Data);
    }

    [Fact]
    public void TestScreenButtonsReachBillingAndAds()
    {
        World.Fresh();
        Text price = null;
        Host.Load(() =>
        {
            var canvas = World.Make("Canvas").transform;
            price = World.Make<Text>("priceText", canvas);
            foreach (var name in new[] { "interstitialAd", "videoAd", "buyBtn", "bannerBtn" }) World.Make<Button>(name, canvas);
            World.Make<Text>("label", canvas.Find("bannerBtn"));
            World.Make<TestScript>("test");
        });
        // Three frames let TestScript find its buttons and show the price.
        Host.Frame(3);
        Assert.Equal("$2.99", price.text);
        var banner = GameObject.Find("Canvas/bannerBtn");
        // The banner button toggles the banner on and off, and after hiding, its label shows the
        // Chinese show text.
        Host.Click(banner);
        Assert.True(AdsManager.BannerShown);
        Host.Click(banner);
        Assert.False(AdsManager.BannerShown);
        Assert.Equal("显示Banner", banner.GetComponentInChildren<Text>().text);

        // The interstitial and video buttons each print their show and close lines within 3.1 s,
        // and only the interstitial is counted.
        Host.Click(GameObject.Find("Canvas/interstitialAd"));
        Host.Click(GameObject.Find("Canvas/videoAd"));
        Host.Run(3.1f);
        Assert.Equal(1, AdsManager.InterstitialsShown);
        foreach (var line in new[] { "interstitial show", "interstitial closed", "Video start", "video rewarded", "video closed" })
            Assert.True(World.Printed(line), line);

        // Buying from the test screen with no report prints "not completed" and never "bought".
        Host.Click(GameObject.Find("Canvas/buyBtn"));
        Assert.True(World.Printed("not completed"));
        Assert.False(World.Printed("bought"));
    }
}

/*
 * Tests the game's start flow with xUnit: splash animation, title screen, promotion slots, scene
 * switching, room scenes and the loading screen. A test host builds scenes from lambdas and moves
 * time forward by single frames or by seconds. Each test begins with World.Fresh, builds its
 * objects inside Host.Load, and checks effects only after Host.Frame or Host.Run has moved the
 * game on. Title, Slots and Promo put together the title canvas and promotion server that several
 * tests share.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DragonBones;
using JavaSide;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Object;

public class StartTests
{
    [Fact]
    public void SplashPlaysTheThreeIntroArmaturesInTurnAndRaisesAnimFinishedOnce()
    {
        World.Fresh();
        GameStartAnim anim = null;
        int finished = 0;
        Host.Load(() =>
        {
            anim = World.Make<GameStartAnim>("GameStartAnim");
            anim.UAC_paopaoqiu = World.Make<UnityArmatureComponent>("paopaoqiu", anim.transform);
            anim.UAC_qiu = World.Make<UnityArmatureComponent>("qiu", anim.transform);
            anim.UAC_paopaotu = World.Make<UnityArmatureComponent>("paopaotu", anim.transform);
            anim.UAC_papoword = World.Make<UnityArmatureComponent>("word", anim.transform);
        });
        // The listener is added after loading, so it counts every finish event raised once time
        // starts moving.
        anim.animFinished.AddListener(() => finished++);
        Host.Frame();
        // The first frame must create the ad, time and buy managers and set the "limits"
        // preference to 1.
        Assert.True(FindObjectOfType<AdMagr>() && FindObjectOfType<TimeManager>() && FindObjectOfType<Buy>());
        Assert.Equal(1, PlayerPrefs.GetInt("limits"));
        // Expected timeline: the first armature shows by 0.5 s, and only the second is visible at
        // 1.5 s. Only the third is visible at 2.5 s. By 3.5 s none is visible and the splash
        // object itself is inactive, and by 5.5 s the finish event has fired exactly once.
        Host.Run(0.5f);
        Assert.True(anim.UAC_paopaoqiu.gameObject.activeSelf);
        Host.Run(1);
        Assert.Equal(new[] { false, true, false }, Shown(anim));
        Host.Run(1);
        Assert.Equal(new[] { false, false, true }, Shown(anim));
        Host.Run(1);
        Assert.Equal(new[] { false, false, false }, Shown(anim));
        Assert.False(anim.gameObject.activeSelf);
        Host.Run(2);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void TitleShowsTheStartButtonAfterItsIntroInTheSystemLanguage()
    {
        StartGame game = null;
        // The index is the display index that the title slot "timu1" must pick for each system
        // language: 0 for English, 1 for simplified Chinese.
        foreach (var (language, index) in new[] { ("English", 0), ("ChineseSimplified", 1) })
        {
            World.Fresh(language: language);
            game = Title();
            var button = game.transform.Find("StartBtn").gameObject;
            Host.Frame();
            var title = game.transform.Find("StartGame").GetComponent<UnityArmatureComponent>();
            Assert.Equal(index, title.armature.GetSlot("timu1").displayIndex);
            Assert.Equal(index == 1, game.yszc.sprite == game.yszc_zh_spr);
            Assert.Equal(index == 1, game.transform.Find("Chinese").gameObject.activeSelf);
            Assert.Equal(index == 0, game.transform.Find("English").gameObject.activeSelf);
            Assert.False(button.activeSelf);
            // The start button stays hidden through the first frame and must be showing 1.1 s
            // later.
            Host.Run(1.1f);
            Assert.True(button.activeSelf);
        }
        // After the loop the title is the Chinese one, and the privacy view must open with the
        // prefab's urlOnStart value.
        game.LoadURL();
        Assert.True(World.Printed("web view shows privacy"));
        game.MoreAppsBtn();
        Assert.True(World.Printed("open url https://"));
    }

    [Fact]
    public void TitleFillsPhoneOrPadSlotsFromThePromotionServer()
    {
        // One server serves both screen sizes below.
        Promo();
        // A 1920x1080 screen must fill the four phone slots and a 2048x1536 screen the five pad
        // slots, leaving the other set empty.
        foreach (var (screen, pad) in new[] { ("1920x1080", false), ("2048x1536", true) })
        {
            World.Fresh(screen);
            var game = Title();
            var filled = pad ? game.App_pad : game.Apps;
            var empty = pad ? game.Apps : game.App_pad;
            // Polls for up to 400 frames with 5 ms sleeps, about two seconds, while the images
            // arrive. It stops as soon as every filled slot has a sprite.
            for (int i = 0; i < 400 && filled.Any(s => s.GetComponent<Image>().sprite == null); i++)
            {
                Host.Frame();
                Thread.Sleep(5);
            }
            foreach (var slot in filled)
            {
                // Each filled slot gets an icon 8 pixels wide, and its first child, the "more"
                // image made in Slots, gets one 24 pixels wide.
                Assert.Equal(8, slot.GetComponent<Image>().sprite.texture.width);
                Assert.Equal(24, slot.transform.GetChild(0).GetComponent<Image>().sprite.texture.width);
            }
            Assert.All(empty, s => Assert.Null(s.GetComponent<Image>().sprite));
            // A click on an empty slot sends no intent. A click on the second filled slot sends
            // exactly one, aimed at that entry's store page.
            Host.Click(empty[0].gameObject);
            Assert.Empty(UnityPlayer.Intents);
            Host.Click(filled[1].gameObject);
            var intent = Assert.Single(UnityPlayer.Intents);
            Assert.Equal("market://details?id=com.example.farm2", intent.Data);
            Assert.EndsWith(".appmarket", intent.Package);
        }
    }

    [Fact]
    public void StartButtonShowsAnAdAndLoadsItsSceneThroughLoading()
    {
        World.Fresh();
        // Scenes are registered by name with a builder that runs when the scene loads.
        Host.AddScene("Loading", () => World.Make<scenename>("Loading"));
        Host.AddScene("Main", () => World.Make("map"));
        GameObject button = null;
        Host.Load(() =>
        {
            button = World.Make("StartBtn", null, typeof(Button), typeof(ToScene));
            button.GetComponent<Button>().onClick.AddListener(() => button.GetComponent<ToScene>().Common_Async("Main"));
        });
        Host.Click(button);
        // The click must show one interstitial and switch to Loading at once, destroying the
        // button with the old scene. The check relies on Unity's equality, which treats a
        // destroyed object as null.
        Assert.Equal(1, AdsManager.InterstitialsShown);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Assert.True(button == null);
        // One more frame finishes loading Main, and the ad manager survives the switch.
        Host.Frame();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("map"));
        Assert.NotNull(FindObjectOfType<AdMagr>());
    }

    [Fact]
    public void ScenesLoadByNameOrIndexAndTheLaunchesAreCounted()
    {
        World.Fresh();
        Host.AddScene("Start", () => World.Make<ToScene>("title"));
        Host.AddScene("Main", () => World.Make<ToScene>("map"));
        // Registration order sets the build indices, Start 0 and Main 1, which ToScene(1) relies
        // on below.
        Util.CommonUtil.ToScene("Start");
        Host.Frame();
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
        FindObjectOfType<ToScene>().Common("Main");
        Host.Frame();
        Assert.NotNull(GameObject.Find("map"));
        Assert.Null(GameObject.Find("title"));
        FindObjectOfType<ToScene>().Common_NoAsync("Start");
        Host.Frame();
        Assert.NotNull(GameObject.Find("title"));
        Util.CommonUtil.ToScene(1);
        Host.Frame();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        var counter = FindObjectOfType<ToScene>();
        // Each Count call adds one to the "Count" preference, so two calls give 2.
        counter.Count();
        counter.Count();
        Assert.Equal(2, PlayerPrefs.GetInt("Count"));
    }

    [Fact]
    public void RoomScenesAreAddedReloadedLeftAndRemoved()
    {
        World.Fresh();
        Host.AddScene("Main", () =>
        {
            // The camera position set here must come back from the JSON that AddScene stores under
            // "CamPos".
            World.Camera().transform.position = new Vector3(3, 1, -10);
            var canvas = World.Make("Canvas");
            canvas.tag = "Canvas";
            World.Make("Panel", canvas.transform).SetActive(false);
            World.Make<ToScene>("map");
        });
        Host.AddScene("Windmill", () => World.Make<ToScene>("room"));
        SceneManager.LoadScene("Main");
        Host.Frame();
        var map = FindObjectOfType<ToScene>();
        var panel = GameObject.Find("Canvas").transform.Find("Panel").gameObject;
        map.AddScene("Windmill");
        Assert.True(panel.activeSelf);
        Assert.Equal(new Vector3(3, 1, -10), JsonConvert.DeserializeObject<Vector3>(PlayerPrefs.GetString("CamPos")));
        // A second reload must replace the first room with a new one while Main stays the active
        // scene.
        map.ReloadScene("Windmill");
        Host.Frame();
        var room = GameObject.Find("room");
        Assert.NotNull(room);
        map.ReloadScene("Windmill");
        Host.Frame();
        var again = GameObject.Find("room");
        Assert.True(room == null && again != null);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        // The panel is hidden again before each call, so the checks prove that LevelScene and
        // RemoveScene reopen it. LevelScene hides the room at once, while RemoveScene unloads it
        // over a frame.
        panel.SetActive(false);
        again.GetComponent<ToScene>().LevelScene();
        Assert.True(panel.activeSelf && !again.activeSelf);
        panel.SetActive(false);
        map.RemoveScene("Windmill");
        Host.Frame();
        Assert.True(panel.activeSelf && again == null);
    }

    [Fact]
    public void LoadingScreenShowsOneCharacterAndTheBannerForThreeSeconds()
    {
        World.Fresh();
        SceneContrl contrl = null;
        GameObject panel = null;
        int loaded = 0;
        Host.Load(() =>
        {
            contrl = World.Make<SceneContrl>("SceneContrl");
            contrl.enabled = false; // only its event is used here
            panel = World.Make("LoadingPanel", null, typeof(LoadingAnimation));
            // Five character children, of which enabling the panel must show exactly one.
            for (int i = 0; i < 5; i++) World.Make<UnityArmatureComponent>("character " + i, panel.transform);
            panel.SetActive(false);
        });
        contrl.LoadedScene.AddListener(() => loaded++);
        // Two runs check that each enabling restarts the three-second timer and raises LoadedScene
        // again. The panel is still up at 2.9 s and gone, with the banner, by 3.1 s.
        for (int run = 1; run <= 2; run++)
        {
            panel.SetActive(true);
            Assert.Single(panel.transform.Cast<Transform>(), c => c.gameObject.activeSelf);
            Assert.True(AdsManager.BannerShown);
            Host.Run(2.9f);
            Assert.True(panel.activeSelf && AdsManager.BannerShown);
            Host.Run(0.2f);
            Assert.False(panel.activeSelf || AdsManager.BannerShown);
            Assert.Equal(run, loaded);
        }
    }

    /// <summary>
    /// Reports the three armatures in the order they appear on the splash, leaving out UAC_qiu.
    /// </summary>
    static bool[] Shown(GameStartAnim a)
        => new[] { a.UAC_paopaoqiu, a.UAC_paopaotu, a.UAC_papoword }.Select(u => u.gameObject.activeSelf).ToArray();

    // The title canvas as the scene holds it, shown.
    static StartGame Title()
    {
        StartGame game = null;
        Host.Load(() =>
        {
            // World.Set fills private fields by name. The start button and buy popup begin hidden,
            // as the test for the start button expects.
            game = World.Make<StartGame>("Canvas");
            World.Set(game, "StartGame_UAC", World.Make<UnityArmatureComponent>("StartGame", game.transform));
            var button = World.Make("StartBtn", game.transform);
            button.SetActive(false);
            World.Set(game, "StartBtn", button);
            // Four phone slots and five pad slots, as the promotion test expects.
            game.Apps = Slots(game.transform, 4);
            game.App_pad = Slots(game.transform, 5);
            game.yszc = World.Make<Image>("yszc", game.transform);
            game.yszc_zh_spr = World.Sprite();
            game.view_prefab = World.Make<UniWebView>("WebView").gameObject;
            game.view_prefab.GetComponent<UniWebView>().urlOnStart = "privacy";
            game.view_prefab.SetActive(false);
            var local = game.gameObject.AddComponent<Util.LocalLanguage>();
            World.Set(local, "EnglishGb", World.Make("English", game.transform));
            World.Set(local, "ChineseGb", World.Make("Chinese", game.transform));
            World.Make("buyBtn", game.transform);
            var popup = World.Make<BuyContrl>("BuyContrl", game.transform);
            popup.gameObject.SetActive(false);
            World.Set(game, "buyContrl", popup);
        });
        return game;
    }

    static recommendApp[] Slots(Transform parent, int n) => Enumerable.Range(0, n).Select(i =>
    {
        // Each slot carries an Image and a recommendApp, plus an inactive child Image named
        // "more".
        var slot = World.Make("app " + i, parent, typeof(Image), typeof(recommendApp)).GetComponent<recommendApp>();
        World.Make<Image>("more", slot.transform).gameObject.SetActive(false);
        return slot;
    }).ToArray();

    // The promotion server on a free port, apart from a running example.
    static void Promo()
    {
        // Binding port 0 lets the system pick a free loopback port. Its number goes into
        // GAME_PROMO_HOST, and the probe releases the port before the server starts, so the server
        // can bind it.
        PromoServer.Stop();
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Environment.SetEnvironmentVariable("GAME_PROMO_HOST", "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port);
        probe.Stop();
        PromoServer.Start();
    }
}

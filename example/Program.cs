// The start: does what Unity's scene loading does for the title and main scenes, then plays a short
// session: splash and intro, the start button, one room and back.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using DragonBones;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Set by Title and read by Main: the wait loop polls whether it is active, and then it is
    /// clicked.
    /// </summary>
    static GameObject startBtn;
    /// <summary>
    /// The title screen's nine promotion slots, with Apps first and App_pad after them; the wait
    /// loop ends once any of them has a sprite.
    /// </summary>
    static recommendApp[] slots;

    /// <summary>
    /// Returns 1 when any logged line begins with "error:", and 0 otherwise, so the exit code shows
    /// whether the session logged an error.
    /// </summary>
    static int Main()
    {
        PromoServer.Start();
        // Start builds the title, Loading holds only scenename, and Main builds the map and its
        // rooms.
        Host.AddScene("Start", Title);
        // When the Loading scene starts, scenename.Start loads whatever name ToScene.Common_Async
        // stored; the start button passes "Main".
        Host.AddScene("Loading", () => Make("Loading", null, typeof(scenename)));
        Host.AddScene("Main", MainScene);
        // startBtn and slots stay null until Title has run, and the loop condition below reads
        // both, so the scene is loaded and a frame is run first.
        SceneManager.LoadScene("Start");
        Host.Frame();
        // Splash, intro, title animation and the catalogue from the promotion server.
        for (int i = 0; i < 1200 && !(startBtn.activeSelf && slots.Any(s => s.sprite != null)); i++)
        {
            // The loop gives up after 1200 frames, with a 2 ms sleep in each, even if the button
            // never shows or no slot gets a sprite.
            Host.Frame();
            Thread.Sleep(2);
        }
        Host.Frame();
        Host.Log("example: press the start button");
        // The click runs the listener added in Title, which goes through Loading to Main.
        Host.Click(startBtn);
        Host.Run(2);
        var rooms = GameObject.Find("SceneContrl").GetComponent<SceneContrl>();
        Host.Log("example: enter the windmill");
        // The name must match an entry of sceneNames; Windmill is the second of the seven rooms.
        rooms.ToScene("Windmill");
        Host.Run(4);
        Host.Log("example: back to the map");
        rooms.BackScene("Windmill");
        Host.Run(4);
        PromoServer.Stop();
        return Host.Output.Any(l => l != null && l.StartsWith("error:")) ? 1 : 0;
    }

    // The title scene: the intro armatures, then the title canvas that animFinished shows.
    static void Title()
    {
        var anim = Make("GameStartAnim", null, typeof(GameStartAnim)).GetComponent<GameStartAnim>();
        anim.UAC_paopaoqiu = Armature("paopaoqiu", anim.transform);
        anim.UAC_qiu = Armature("qiu", anim.transform);
        anim.UAC_paopaotu = Armature("paopaotu", anim.transform);
        anim.UAC_papoword = Armature("word", anim.transform);
        var canvas = Make("Canvas", null, typeof(RectTransform), typeof(StartGame));
        // The canvas stays hidden until animFinished fires, and the listener below then shows it.
        canvas.SetActive(false);
        anim.animFinished = new UnityEvent();
        anim.animFinished.AddListener(() => canvas.SetActive(true));
        var game = canvas.GetComponent<StartGame>();
        // Set writes private fields by reflection, so each field name must match StartGame's
        // exactly; otherwise GetField returns null and SetValue throws.
        Set(game, "StartGame_UAC", Armature("StartGame", canvas.transform));
        startBtn = Make("StartBtn", canvas.transform, typeof(RectTransform), typeof(Image), typeof(Button), typeof(ToScene));
        // The button starts hidden, so the wait in Main goes on until it is activated.
        startBtn.SetActive(false);
        Set(game, "StartBtn", startBtn);
        startBtn.GetComponent<Button>().onClick.AddListener(() => startBtn.GetComponent<ToScene>().Common_Async("Main"));
        // Four slots for Apps and five for App_pad, all of them children of the canvas.
        game.Apps = Slots(canvas.transform, 4);
        game.App_pad = Slots(canvas.transform, 5);
        slots = game.Apps.Concat(game.App_pad).ToArray();
        game.yszc = Make("yszc", canvas.transform, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        game.yszc_zh_spr = Blank();
        Set(game, "buyContrl", BuyPopup(canvas.transform));
        var local = canvas.AddComponent<Util.LocalLanguage>();
        Set(local, "EnglishGb", Make("English", canvas.transform, typeof(RectTransform)));
        Set(local, "ChineseGb", Make("Chinese", canvas.transform, typeof(RectTransform)));
    }

    // The main scene: the map and its rooms, the camera, the panels, the tray and SceneContrl.
    static void MainScene()
    {
        var contrl = Make("SceneContrl", null, typeof(SceneContrl)).GetComponent<SceneContrl>();
        contrl.LoadedScene = new UnityEvent();
        contrl.GetGround = new UnityEvent();
        contrl._backScene = new UnityEvent();
        // Seven rooms, each a bare root object; index 0, Main, is the map, and the next line hides
        // every other room.
        contrl.sceneNames = new[] { "Main", "Windmill", "Florist", "Farmland", "Mews", "Home", "Barton" }
            .Select(n => new SceneName { Name = n, Scene = Make(n, null) }).ToArray();
        foreach (var room in contrl.sceneNames.Skip(1)) room.Scene.SetActive(false);
        var map = contrl.sceneNames[0].Scene.transform;
        var cam = Make("Main Camera", map, typeof(Camera), typeof(MoveCamera), typeof(BGContrl));
        // With this tag, Camera.main returns this camera; ModelDrag needs it before it reads any
        // touch.
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        Make("BG1", cam.transform);
        Make("CardGame", cam.transform).SetActive(false);
        contrl.MainCamera = cam;
        // The day and night layers BGContrl fades, and the sun or moon button.
        var bg = cam.GetComponent<BGContrl>();
        // Every SpriteRenderer field of BGContrl, public or not, gets its own new object under the
        // map, named after the field; the Find below therefore relies on a field named
        // SunOrMoonSR, and without one it gets null and throws.
        foreach (var f in typeof(BGContrl).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(SpriteRenderer)))
            f.SetValue(bg, Make(f.Name, map, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>());
        map.Find("SunOrMoonSR").gameObject.AddComponent<BoxCollider>();
        Set(bg, "SunOrMoonSprites", new[] { Blank(), Blank() });
        // Twenty-five clips with indexes 0 to 24, so the tray's sound ids 19 and 20 in Audio fall
        // inside the list.
        contrl.clips = Enumerable.Range(0, 25).Select(i => new AudioClip { name = "clip " + i }).ToList();

        var canvas = Make("Canvas", null, typeof(RectTransform));
        canvas.tag = "Canvas";
        Set(contrl, "buyContrl", BuyPopup(canvas.transform));
        contrl.LoadingPanel = Make("LoadingPanel", canvas.transform, typeof(RectTransform), typeof(LoadingAnimation));
        for (int i = 0; i < 5; i++) Armature("character " + i, contrl.LoadingPanel.transform);
        contrl.LoadingPanel.SetActive(false);
        contrl.CountPanel = Make("CountPanel", canvas.transform, typeof(RectTransform), typeof(CountPanel));
        var count = contrl.CountPanel.GetComponent<CountPanel>();
        count.Srs_num = new[] { UiImage("num 0", count.transform), UiImage("num 1", count.transform) };
        count.Srs = new[] { UiImage("count 0", count.transform), UiImage("count 1", count.transform) };
        // Three number sprites and four count sprites, while each row of images has two entries.
        count.sprites_num = new[] { Blank(), Blank(), Blank() };
        count.sprites = new[] { Blank(), Blank(), Blank(), Blank() };
        count.Tips = new[] { Make("tip zh", count.transform), Make("tip en", count.transform) };
        contrl.CountPanel.SetActive(false);
        contrl.gb = Make("CountTip", canvas.transform, typeof(RectTransform));
        contrl.gb.SetActive(false);
        contrl.TimerPanel = Make("TimerPanel", canvas.transform, typeof(RectTransform), typeof(TimePanel));
        var timer = contrl.TimerPanel.GetComponent<TimePanel>();
        timer.Tips = UiImage("Tips", timer.transform);
        timer.Tips_en = Blank();
        timer.TimeText = Make("Time", timer.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        contrl.TimerPanel.SetActive(false);
        // The tray: its grid and the button that opens it.
        var tray = Make("Scroll", canvas.transform, typeof(RectTransform), typeof(ScrollAnimation));
        Make("Grid", tray.transform, typeof(RectTransform));
        Set(tray.GetComponent<ScrollAnimation>(), "OpenBtn", Make("OpenBtn", canvas.transform, typeof(RectTransform), typeof(Image), typeof(Button)));
    }

    // The full-version popup (closed) beside the canvas's shop button.
    static BuyContrl BuyPopup(Transform canvas)
    {
        // The button is built on whichever canvas is passed in, the title's or Main's, and is made
        // before the popup as its sibling.
        Make("buyBtn", canvas, typeof(RectTransform), typeof(Image), typeof(Button));
        var popup = Make("BuyContrl", canvas, typeof(RectTransform), typeof(BuyContrl));
        // Its first child is its close button.
        Make("Close", popup.transform, typeof(RectTransform), typeof(Button)).GetComponent<Button>().onClick.AddListener(popup.GetComponent<BuyContrl>().Close);
        popup.SetActive(false);
        return popup.GetComponent<BuyContrl>();
    }

    // Promotion slots: an icon whose first child shows the "more" image once filled.
    static recommendApp[] Slots(Transform parent, int n) => Enumerable.Range(0, n).Select(i =>
    {
        var slot = Make("app " + i, parent, typeof(RectTransform), typeof(Image), typeof(recommendApp)).GetComponent<recommendApp>();
        slot.Link = "";
        // The image is created as the slot's first and only child and stays hidden until the slot
        // is filled.
        UiImage("more", slot.transform).gameObject.SetActive(false);
        return slot;
    }).ToArray();

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        // Because worldPositionStays is false, the child keeps its default local position,
        // rotation and scale; a null parent leaves the object at the scene root.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static UnityArmatureComponent Armature(string name, Transform parent)
        => Make(name, parent, typeof(UnityArmatureComponent)).GetComponent<UnityArmatureComponent>();

    static Image UiImage(string name, Transform parent)
        => Make(name, parent, typeof(RectTransform), typeof(Image)).GetComponent<Image>();

    /// <summary>
    /// Each call makes a new 100 by 100 texture; the sprite covers the whole texture and is pivoted
    /// at its centre.
    /// </summary>
    static Sprite Blank() => Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));

    // What the Inspector sets on a private [SerializeField] field.
    static void Set(object target, string field, object value)
        => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}

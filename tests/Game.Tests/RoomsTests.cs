/*
 * Exercises the farm map: loading rooms through SceneContrl, camera panning and its limits,
 * fitting wide screens, followers, the leapfrogging map, day and night, the secret door, moving
 * scenery, depth sorting and the sound manager. Farm builds the whole scene once per fact, with
 * Main active and every other room and panel hidden, then runs one frame. Other facts build only
 * the objects they need after World.Fresh. The camera numbers assume an orthographic size of 5 and
 * a 16:9 view, so half the view is 5 * 16 / 9, about 8.89 units wide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class RoomsTests
{
    /// <summary>
    /// A blank sprite with a name, so the shown sprite can be checked by name.
    /// </summary>
    static Sprite Named(string name) { var s = World.Sprite(); s.name = name; return s; }
    /// <summary>
    /// A UI object with a RectTransform first, then the given components, parented without keeping
    /// its world position.
    /// </summary>
    static Transform UI(string name, Transform parent, params Type[] more)
    {
        var go = new GameObject(name, more.Prepend(typeof(RectTransform)).ToArray());
        go.transform.SetParent(parent, false);
        return go.transform;
    }

    /// <summary>The main scene: the map and the rooms, the camera with its backdrop and day and night layers,
    /// and the UI: loading panel, panels and the tray with one character whose start spot is in the Windmill.</summary>
    static SceneContrl Farm()
    {
        SceneContrl sc = null;
        Host.Load(() =>
        {
            // Seven rooms, each with a Ground child holding LinearEquation; roots[0] is Main and
            // roots[1] is the Windmill.
            var roots = new[] { "Main", "Windmill", "Florist", "Farmland", "Mews", "Home", "Barton" }
                .Select(n => World.Make("Ground", World.Make(n).transform, typeof(LinearEquation)).transform.parent.gameObject).ToArray();
            var cam = World.Camera();
            cam.transform.SetParent(roots[0].transform);
            var mc = cam.gameObject.AddComponent<MoveCamera>();
            // Pan limits of -34 and 62 with a tolerance of 1; UseSpring is private and set by
            // reflection.
            mc.Left = -34; mc.Right = 62; mc.ToleranceValue = 1;
            World.Set(mc, "UseSpring", true);
            var bg = cam.gameObject.AddComponent<BGContrl>();
            bg.source = cam.gameObject.AddComponent<AudioSource>();
            var bg1 = World.Make("BG1", cam.transform).transform;
            World.Make("CardGame", cam.transform);
            // Every SpriteRenderer field of BGContrl, public or private, gets a renderer named
            // after the field under BG1, so facts can fetch each renderer by its field name.
            foreach (var f in typeof(BGContrl).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(SpriteRenderer)))
                f.SetValue(bg, World.Make<SpriteRenderer>(f.Name, bg1));
            var sun = ((SpriteRenderer)World.Get(bg, "SunOrMoonSR")).gameObject;
            // The sun sits at (-4.5, 4) with a collider, so a tap reaches its ModelButton, which
            // toggles between day and night.
            sun.AddComponent<BoxCollider>().transform.localPosition = new Vector3(-4.5f, 4);
            sun.AddComponent<ModelButton>().MyOnClick.AddListener(bg.DayFollowsNight);
            World.Set(bg, "SunOrMoonSprites", new[] { Named("sun"), Named("moon") });

            var run = World.Make<Camera>("UICamera", World.Make("Run").transform).transform.parent;
            // The UI root is moved 100 units down, away from the area the main camera shows.
            run.position = Vector3.down * 100;
            var canvas = World.Make("Canvas", run).transform;
            World.Make("Image", canvas);
            var buy = World.Make<BuyContrl>("BuyPanel", canvas);
            World.Make("Close", buy.transform); // its first child closes it
            var loading = World.Make<LoadingAnimation>("Loading", canvas).gameObject;
            for (int i = 0; i < 5; i++) World.Make("Role" + i, loading.transform);
            var view = UI("Scroll View", canvas, typeof(ScrollRect), typeof(ScrollAnimation));
            var grid = UI("Grid", view, typeof(FitScroll));
            World.Make("Renwubanshi_1", view, typeof(BoxCollider));
            World.Make("Cloth", null, typeof(Cloth));
            World.Make("eat");
            // The girl is a tray item with renderers for her parts, and her only start spot is in
            // the Windmill.
            var girl = UI("Girl", grid, typeof(BoxCollider), typeof(OrderContrl), typeof(character), typeof(ScrollItem), typeof(AudioSource));
            foreach (var n in new[] { "yizi", "tou", "zuoshou", "youshou", "zuotui", "youtui", "box" }) World.Make<SpriteRenderer>(n, girl);
            var order = girl.GetComponent<OrderContrl>();
            order._type = ObjType.model;
            order.StartData = new List<StartParentData> { new StartParentData { Sn = "Windmill", StartParent = World.Make("Spot", roots[1].transform).transform } };

            sc = World.Make<SceneContrl>("SceneContrl");
            sc.sceneNames = roots.Select(r => new SceneName { Name = r.name, Scene = r }).ToArray();
            sc.MainCamera = cam.gameObject;
            sc.LoadingPanel = loading; sc.CountPanel = World.Make("Count", canvas);
            sc.TimerPanel = World.Make("Timer", canvas); sc.gb = World.Make("Tip", canvas);
            World.Set(sc, "buyContrl", buy);
            // Clips s0 to s20, so every sound id up to 20 prints by name.
            sc.clips = Enumerable.Range(0, 21).Select(i => new AudioClip { name = "s" + i }).ToList();
            // Only Main starts active; the other rooms, the shop and the loading, count, timer and
            // tip panels start off.
            foreach (var go in roots.Skip(1).Concat(new[] { buy.gameObject, loading, sc.CountPanel, sc.TimerPanel, sc.gb })) go.SetActive(false);
        });
        Host.Frame();
        return sc;
    }

    [Fact]
    public void EachRoomOpensBehindTheLoadingPanelAndClosesBackToTheMap()
    {
        World.Fresh();
        var sc = Farm();
        var cam = sc.MainCamera.transform;
        var main = sc.sceneNames[0].Scene;
        var bg1 = cam.Find("BG1").gameObject;
        var girl = UnityEngine.Object.FindObjectOfType<ScrollItem>().transform;
        foreach (var room in sc.sceneNames.Skip(1))
        {
            // Entering puts the camera under the room and takes its right limit from SceneDataDic
            // while the loading panel covers the switch; the room appears 3.5 s later.
            sc.ToScene(room.Name);
            Assert.Same(room.Scene.transform, cam.parent);
            Assert.Equal(sc.SceneDataDic[room.Name].MaxRight, cam.GetComponent<MoveCamera>().Right);
            Assert.True(sc.LoadingPanel.activeSelf && sc.TimerPanel.activeSelf); // no free plays left
            Assert.False(main.activeSelf || room.Scene.activeSelf || bg1.activeSelf);
            Host.Run(3.5f);
            Assert.True(room.Scene.activeSelf && !sc.LoadingPanel.activeSelf);
            // Only the Windmill holds the girl's start spot; in every other room she stays in the
            // tray.
            Assert.Equal(room.Name == "Windmill" ? "Spot" : "Grid", girl.parent.name);
            // Going back hides the timer and the CardGame layer at once. After 3.5 s, Main, BG1
            // and the camera's parent are restored and the girl is back in the Grid.
            sc.BackScene(room.Name);
            Assert.False(sc.TimerPanel.activeSelf || cam.Find("CardGame").gameObject.activeSelf);
            Host.Run(3.5f);
            Assert.True(main.activeSelf && !room.Scene.activeSelf && bg1.activeSelf);
            Assert.Same(main.transform, cam.parent);
            Assert.Equal("Grid", girl.parent.name);
        }
        Assert.True(World.Printed("sound s20")); // the tray closes with sound id 20

        sc.ToScene("Windmill");
        Host.Run(3.5f);
        // A shifted camera and a changed NowLuminance must come back exactly on the next entry.
        cam.position += Vector3.right * 3;
        SceneContrl.NowLuminance = 0.5f;
        var left = (cam.position, SceneContrl.NowLuminance);
        sc.BackScene("Windmill");
        Host.Run(3.5f);
        sc.ToScene("Windmill"); // it resumes where it was left
        Assert.Equal(left, (cam.position, SceneContrl.NowLuminance));
    }

    [Fact]
    public void FingersAndCarriedThingsPanTheCameraWithinTheRoom()
    {
        World.Fresh();
        var cam = Farm().MainCamera.transform;
        cam.position = new Vector3(50, 0, -10);
        // Moving 108 pixels to the left moves the camera one unit to the right, from 50 to 51.
        Host.Press(new Vector2(960, 540));
        Host.Move(new Vector2(852, 540));
        Assert.Equal(51, cam.position.x, 3);
        // Following the drag fully would take the camera to 56. The right edge allows only 62 -
        // 8.89, about 53.11, and the expected range stops at that edge plus the tolerance of 1.
        for (int i = 2; i <= 6; i++) Host.Move(new Vector2(960 - 108 * i, 540));
        Assert.InRange(cam.position.x, 53.2f, 54.11f);
        Host.Release(new Vector2(312, 540));
        // After release the spring returns the camera exactly to that edge.
        Host.Run(0.3f);
        Assert.Equal(62 - 5 * 16 / 9f, cam.position.x, 3);
        // Something carried to the left edge scrolls the camera, up to the view meeting the limit -34.
        cam.position = new Vector3(0, 0, -10);
        World.Make("Box", cam.parent, typeof(BoxCollider), typeof(ModelDrag), typeof(DragMoveCam));
        Host.PressWorld(Vector3.zero);
        Host.Move(new Vector2(50, 540));
        Host.Run(2);
        Host.Release(new Vector2(50, 540));
        Assert.InRange(cam.position.x, -25.5f, -25.1f);
    }

    [Fact]
    public void WideScreensNarrowTheViewAndFollowersKeepToTheirTarget()
    {
        World.Fresh("2340x1080");
        Camera cam = null;
        // CameraUtil scales the orthographic size by 1920 / 2340, from 5 to about 4.10.
        Host.Load(() => cam = World.Camera().gameObject.AddComponent<CameraUtil>().GetComponent<Camera>());
        Assert.Equal(5 * 1920f / 2340, cam.orthographicSize, 3);
        var car = World.Make("Car").transform;
        car.position = new Vector3(50, 3);
        var follow = World.Make<CamTarget>("Follow"); follow.Target = car; follow.offset = Vector3.up;
        var chase = World.Make<CameTaget>("Chase"); chase.Target = car; chase.offset = new Vector3(0, 1, -10);
        Host.Frame(2);
        // CamTarget keeps the full offset: (50, 3) plus up gives (50, 4, 0).
        Assert.Equal(new Vector3(50, 4, 0), follow.transform.position);
        Assert.Equal(new Vector3(50, 1, -10), chase.transform.position); // holds its height
        // After the car jumps to x 100, the chaser covers only part of the way in one frame,
        // reaching 89.35.
        car.position = Vector3.right * 100;
        Host.Frame();
        Assert.Equal(new Vector3(89.35f, 0, -10), chase.transform.position);
    }

    [Fact]
    public void DraggingTheMapLeapfrogsItsPanels()
    {
        World.Fresh();
        World.Camera();
        var map = World.Make<Map>("map").transform;
        var a = World.Make("A", map).transform;
        var b = World.Make("B", map).transform;
        b.localPosition = Vector3.right * 24; // the panel after A
        Host.Press(new Vector2(960, 540));
        // A drag of 216 pixels to the right moves A by 2 units; B, 24 units to the right of A,
        // jumps to 2 - 24 = -22.
        Host.Move(new Vector2(1176, 540));
        Host.Release(new Vector2(1176, 540));
        Assert.Equal(2, a.localPosition.x, 3);
        Assert.Equal(-22, b.localPosition.x, 3); // now the one before A
    }

    [Fact]
    public void TheSunBringsNightLampsLightItAndEachLoadAppliesIt()
    {
        World.Fresh();
        // SM_Count is static, so it is reset before the scene is built.
        BGContrl.SM_Count = 0;
        var sc = Farm();
        var bg = sc.MainCamera.GetComponent<BGContrl>();
        SpriteRenderer R(string f) => (SpriteRenderer)World.Get(bg, f);
        // Tapping the sun starts night: after 2.5 s the hill layer is opaque, the moon is shown,
        // Light is at 0.5 and s14 has played.
        Host.Tap(R("SunOrMoonSR").transform.position);
        Host.Run(2.5f);
        Assert.Equal(1, R("NightHill2").color.a, 3);
        Assert.Equal("moon", R("SunOrMoonSR").sprite.name);
        Assert.Equal(0.5f, R("Light").color.a, 3);
        Assert.True(World.Printed("sound s14"));
        var lamp = World.Make("Lamp");
        lamp.SetActive(false);
        bg.LightSwitch_2(lamp); // on
        // Lighting a lamp halves Light from 0.5 to 0.25.
        Host.Run(0.5f);
        Assert.Equal(0.25f, R("Light").color.a, 3);
        // Loading the Windmill at night also makes its window layer opaque.
        sc.ToScene("Windmill");
        Host.Run(5.1f);
        Assert.Equal(1, R("Night_Windows").color.a, 3);
        bg.WindowsIsDayOrNight(null); // day again, from the windmill's window
        sc.BackScene("Windmill");
        // Back on the map after day was chosen, every night layer and Light are clear and the sun
        // is shown again.
        Host.Run(5.7f);
        Assert.All(new[] { "NightSR", "NightHill2", "Night_Windows", "Light" }, f => Assert.Equal(0, R(f).color.a, 3));
        Assert.Equal("sun", R("SunOrMoonSR").sprite.name);
    }

    [Fact]
    public void TheSecretDoorOpensTheHiddenAreaAndWidensTheView()
    {
        World.Fresh();
        var sc = Farm();
        var florist = sc.sceneNames[2].Scene.transform;
        Hidden_Level door = null;
        Host.Load(() =>
        {
            // The door is built inside the Florist and is switched only after the room has loaded.
            door = World.Make("Hidden", florist, typeof(DragonBones.UnityArmatureComponent), typeof(Hidden_Level)).GetComponent<Hidden_Level>();
            door.Door = World.Make("Door", florist).transform;
            door.Wall = World.Make("Wall", florist).transform;
            door.source = World.Make<AudioSource>("open", florist);
            door.source2 = World.Make<AudioSource>("close", florist);
        });
        sc.ToScene("Florist");
        Host.Run(4);
        var mc = sc.MainCamera.GetComponent<MoveCamera>();
        // The first Switch sets the right limit to 41 and moves the wall; the second sets it to 28
        // and puts the door back. Each switch plays one of the two sources.
        door.Switch();
        Host.Run(2.1f);
        Assert.Equal(41, mc.Right);
        Assert.Equal(new Vector3(51, -1), door.Wall.localPosition);
        door.Switch();
        Host.Run(2.1f);
        Assert.Equal(28, mc.Right);
        Assert.Equal(new Vector3(22.83f, 0), door.Door.localPosition);
        Assert.True(World.Printed("sound open") && World.Printed("sound close"));
    }

    [Fact]
    public void SceneryDriftsBlinksGrowsAndScrolls()
    {
        World.Fresh();
        World.Camera();
        var cloud = World.Make<Clound>("Cloud").transform;
        cloud.localPosition = new Vector3(-22.9f, 3.8f);
        var lamps = World.Make("Lamps");
        for (int i = 0; i < 3; i++) World.Make<SpriteRenderer>("L" + i, lamps.transform);
        // Three lamps, each of which steps one sprite along, so a, b, c becomes b, c, a by 1.1 s.
        World.Set(lamps.AddComponent<Marquees>(), "sprites", new List<Sprite> { Named("a"), Named("b"), Named("c") });
        var tip = World.Make("Tip", null, typeof(SpriteRenderer), typeof(TipsAnimation)).transform;
        var trees = World.Make("Trees").transform;
        World.Make("P0", trees); World.Make("P1", trees);
        // StartPointTree fills the points one at a time: P0 has a tree at 0.5 s and P1 has one by
        // 1.1 s.
        World.Set(trees.gameObject.AddComponent<StartPointTree>(), "Prefab", World.Make("Tree"));
        var board = World.Make("Board").transform;
        World.Make("Line1", board).transform.localPosition = Vector3.up * 3.3f;
        World.Make("Line2", board).transform.localPosition = Vector3.up * 0.381f;
        // The board's two lines start 3.3 and 0.381 up and have swapped places after 10.6 s.
        board.gameObject.AddComponent<Prompt_Dialog_Box>();
        Host.Run(0.5f);
        Assert.InRange(cloud.localPosition.x, 22.9f, 23f); // wrapped round to the right
        Assert.Equal(1.05f, tip.localScale.x, 2);
        Assert.Equal(new[] { 1, 0 }, trees.Cast<Transform>().Select(t => t.childCount));
        Host.Run(0.6f);
        Assert.Equal(1, trees.GetChild(1).childCount);
        Assert.Equal(new[] { "b", "c", "a" }, lamps.GetComponentsInChildren<SpriteRenderer>().Select(r => r.sprite.name));
        Host.Run(6);
        // By 7.1 s the tip has faded fully out; it had grown to 1.05 scale at 0.5 s.
        Assert.Equal(0, tip.GetComponent<SpriteRenderer>().color.a, 3);
        Host.Run(3.5f);
        Assert.Equal(new[] { 0.381, 3.3 }, board.Cast<Transform>().Select(t => Math.Round(t.localPosition.y, 3))); // next line up
    }

    [Fact]
    public void DepthFollowsTheBottomEdgeAndHoverGrowsTheElement()
    {
        World.Fresh();
        World.Camera();
        var house = World.Make<SpriteRenderer>("House");
        var step = World.Make<SpriteRenderer>("Step", house.transform);
        house.sprite = step.sprite = World.Sprite();
        step.transform.localPosition = Vector3.down;
        house.gameObject.AddComponent<StartSurePos>();
        var tree = World.Make("Tree");
        World.Make<SpriteRenderer>("Leaf", World.Make<SpriteRenderer>("Trunk", tree.transform).transform);
        // Tools gives the nested renderers orders 1 and 2 by depth. Both setup scripts remove
        // themselves after their first frame.
        tree.AddComponent<Tools>();
        var button = World.Make<UIChange>("Play");
        Host.Frame();
        // The house's z is 1 - 6.5 / 10 = 0.35.
        Assert.Equal(1 - 6.5f / 10, house.transform.position.z, 3); // bottom 6.5 below the screen top
        Assert.Equal(new[] { 1, 2 }, tree.GetComponentsInChildren<SpriteRenderer>().Select(r => r.sortingOrder));
        Assert.Null(house.GetComponent<StartSurePos>() ?? (object)tree.GetComponent<Tools>());
        ((IPointerEnterHandler)button).OnPointerEnter(new PointerEventData());
        // Hovering grows the button to 1.2 scale, and leaving restores 1.
        Assert.Equal(Vector3.one * 1.2f, button.transform.localScale);
        ((IPointerExitHandler)button).OnPointerExit(new PointerEventData());
        Assert.Equal(Vector3.one, button.transform.localScale);
    }

    [Fact]
    public void SoundsTakeIdsInOrderAndReachTheirSources()
    {
        World.Fresh();
        var sounds = AudionManager.GetInstance();
        sounds.AddSound(new AudioClip { name = "moo" });
        // The missing resource still takes id 1, so moo is id 0 and baa is id 2.
        sounds.AddSound("Sounds/missing");
        sounds.AddSound(new AudioClip { name = "baa" });
        sounds.PlaySound(2);
        // While muted, a play still prints, marked "(muted)".
        sounds.SettingMute(true);
        sounds.PlaySound(0);
        Assert.True(World.Printed("sound baa") && World.Printed("sound moo (muted)") && sounds.IsPlaying(2));
        sounds.PauseSound(2);
        sounds.StopSound(0);
        Assert.False(sounds.IsPlaying(0) || sounds.IsPlaying(2));
        int lines = Host.Output.Count;
        // Id 3 was never added, so the only new output line is an error.
        sounds.PlaySound(3);
        Assert.StartsWith("error: ", Host.Output.Skip(lines).Single()); // and nothing played
    }
}

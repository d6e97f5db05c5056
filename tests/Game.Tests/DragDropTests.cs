/*
 * Tests for dragging and dropping in a Unity room, run through the `Host` input and frame driver
 * and the `World` scene builders. Each test builds its objects inside `Host.Load`, then drives
 * presses, moves, releases and frames. It asserts on positions, parents, sorting orders, sprites
 * and the "sound …" and "effect …" lines that `Host.Output` collects. The static helpers build
 * three things the tests share: things with a `SortingGroup`, container bins, and characters with
 * named limbs. `Farm` gives a room whose ground line is at y -3. The world offsets, sizes and
 * sibling indices set here are the numbers the assertions check against.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Util;
using Xunit;

public class DragDropTests
{
    /// <summary>
    /// Each limb of a character, as a name with a local offset from the character's root; `Critter`
    /// builds one child per entry in this order.
    /// </summary>
    static readonly (string name, float x, float y)[] Limbs = { ("box", 0, 0), ("zuotui", -.25f, -.6f), ("youtui", .25f, -.6f),
        ("zuoshou", -.5f, 0), ("youshou", .5f, 0), ("shenti", 0, 0), ("tou", 0, .8f) };

    // The room "Windmill" with its ground line at y -3.
    static Transform Farm() => World.Room(name: "Windmill", ground: -3);

    /// <summary>
    /// Every test thing gets a `SortingGroup`, so its `sorting.sortingOrder` can be read back while
    /// it is held and after it is dropped.
    /// </summary>
    static OrderContrl Thing(string name, ObjType type, Vector3 at, Transform parent, float w = 1, float h = 1)
        => World.Thing(name, parent, at, type, w, h, typeof(SortingGroup));

    static OrderContrl Bin(string name, Vector3 at, Transform room)
    {
        // A bin is 2 wide by 0.6 high. The `BoxCollider2D` matches that size, so a drop only
        // counts as over the bin inside that rectangle.
        var o = Thing(name, ObjType.container, at, room, 2, .6f);
        o.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, .6f);
        o.gameObject.AddComponent<Container>();
        return o;
    }

    // A character (typed food): hit area "box" with mouth "zui", limbs (0.4 x 0.6) each holding a cloth piece, and a head.
    static OrderContrl Critter(string name, Vector3 at, Transform parent)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        go.transform.position = at;
        foreach (var (n, x, y) in Limbs)
        {
            // "box" is the 1 by 2 hit area and "tou" is the 0.8 square head. The other limbs are
            // 0.4 by 0.6. Only "box" and "tou" get 2D colliders.
            var limb = World.Make(n, go.transform, typeof(SpriteRenderer));
            limb.transform.localPosition = new Vector3(x, y);
            var size = n == "box" ? new Vector2(1, 2) : n == "tou" ? new Vector2(.8f, .8f) : new Vector2(.4f, .6f);
            limb.GetComponent<SpriteRenderer>().sprite = World.Sprite(size.x, size.y);
            if (n == "box" || n == "tou") limb.AddComponent<BoxCollider2D>().size = size;
            // Every limb except the head gets one child. "box" gets "zui", 0.8 above its centre,
            // which the eating test aims at. Each other limb gets a "piece", which the outfit test
            // reads as `GetChild(0)`.
            if (n != "tou") World.Make(n == "box" ? "zui" : "piece", limb.transform, typeof(SpriteRenderer)).transform.localPosition = new Vector3(0, n == "box" ? .8f : 0);
        }
        // The 3D collider spans y from -1.1 to 1.3 around the root (height 2.4, centre 0.1), so
        // presses anywhere on the body or head pick the character up.
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(1, 2.4f, 1); box.center = new Vector3(0, .1f);
        go.AddComponent<ModelDrag>();
        var o = go.AddComponent<OrderContrl>();
        o._type = ObjType.food;
        // The character takes whatever `LinearEquation` is already in the scene;
        // `Object.FindObjectOfType` can return null if there is none.
        o.linearEquation = Object.FindObjectOfType<LinearEquation>();
        var ch = go.AddComponent<character>();
        // The "smile", "eat" and "blink" faces each get their own sprite, so the tests can tell
        // them apart with `Assert.Same`.
        foreach (var face in new[] { "smile", "eat", "blink" }) World.Set(ch, face, World.Sprite());
        go.AddComponent<SortingGroup>();
        return o;
    }

    [Fact]
    public void ADroppedThingFallsOntoTheGroundLineOrGoesIntoTheNearestContainerTakingItOrSlidesOffACliff()
    {
        var room = Farm();
        OrderContrl crate = null, box = null, ball = null, basket = null;
        Host.Load(() =>
        {
            // The bowl only takes seeds, so the box dropped above both bins passes it over and
            // lands in the basket below.
            Bin("bowl", new Vector3(-3, -1), room).OnlySeed = true;
            basket = Bin("basket", new Vector3(-3, -2.2f), room);
            Cliff(room);
            crate = Thing("crate", ObjType.other, new Vector3(-1, 3.5f), room);
            box = Thing("box", ObjType.other, new Vector3(0, 2), room);
            ball = Thing("ball", ObjType.other, new Vector3(2, 2), room);
        });
        Host.PressWorld(crate.position);
        // Picking up plays one of the four sounds s15 to s18; any of them passes.
        Assert.Contains(Host.Output, l => l is "sound s15" or "sound s16" or "sound s17" or "sound s18");
        // A held thing is raised to sorting order 50 so it draws above the rest of the room.
        Assert.Equal(50, crate.sorting.sortingOrder);
        Host.MoveWorld(new Vector3(1, 1));
        Assert.Equal(new Vector3(1, 1), crate.position);
        Host.ReleaseWorld(new Vector3(1, 1));
        World.Drop(box, -3, 1, 0);
        World.Drop(ball, 4.6f, .9f, 1.6f);
        Assert.Equal(("Ground", 0), (crate.transform.parent.name, crate.sorting.sortingOrder));
        // The crate is 1 high, so resting on the ground line at -3 puts its centre at -2.5. Its z
        // is whatever `SortingOrder` gives for the ground point.
        Assert.Equal(new Vector3(1, -2.5f, crate.SortingOrder(Vector2.up * -3)), crate.position);
        Assert.Same(basket.transform, box.transform.parent);
        Assert.Equal(new Vector2(-3, -2), (Vector2)box.position);
        // The ball is dropped over the cliff at x 5. It ends at the left edge (5 - 1.5 = 3.5) and
        // at ground height -2.5, not on top of the cliff.
        Assert.Equal(new Vector2(3.5f, -2.5f), (Vector2)ball.position);
    }

    // A 2 by 2 cliff at (5, 0) with its edges 1.5 to either side.
    static void Cliff(Transform room)
    {
        // The cliff's two "edge" children are where things dropped on it are sent. The
        // `BoxCollider2D` is the area that counts as the cliff.
        var cliff = World.Make("cliff", room, typeof(BoxCollider2D), typeof(OrderContrl));
        cliff.transform.position = new Vector3(5, 0);
        cliff.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
        cliff.GetComponent<OrderContrl>()._type = ObjType.cliff;
        World.Make("edge", cliff.transform).transform.localPosition = new Vector3(-1.5f, 0);
        World.Make("edge", cliff.transform).transform.localPosition = new Vector3(1.5f, 0);
    }

    [Fact]
    public void OnNeptuneAThingDroppedOnACliffGoesToItsEdgeAndCanBeFoundAgain()
    {
        OrderContrl ball = null;
        // The Neptune room is built as a scene with the same ground line at -3. The ball gets a
        // collider so the test can check that it is still enabled after landing.
        World.Room(r => { Cliff(r); ball = Thing("ball", ObjType.other, new Vector3(2, 2), r); ball.gameObject.AddComponent<BoxCollider2D>(); },
            "Neptune", -3, asScene: true);
        World.Drop(ball, 4.6f, .9f, 2);
        // In this room the ball stays at the edge's own height (y 0) instead of falling to the
        // ground line as it does in the farm.
        Assert.Equal(new Vector2(3.5f, 0), (Vector2)ball.position);
        Assert.True(ball.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void ACharacterBlinksEatsHoldsThingsSleepsAndSmilesAndSwaysWhenPickedUp()
    {
        var room = Farm();
        OrderContrl dog = null, apple = null, cup = null, ball = null;
        Host.Load(() =>
        {
            dog = Critter("gou", Vector3.zero, room);
            apple = Critter("apple", new Vector3(4, 2), room);
            cup = Thing("cup", ObjType.other, new Vector3(-4, 2), room, .4f, .4f);
            ball = Thing("ball", ObjType.other, new Vector3(-2, 3), room, .4f, .4f);
        });
        var head = dog.transform.Find("tou").GetComponent<SpriteRenderer>();
        var arm = dog.transform.Find("zuoshou");
        var general = head.sprite;
        Sprite Face(string name) => (Sprite)World.Get(dog.Character, name);
        bool blinked = false;
        // Runs at most 660 frames, stopping at the first frame where the head shows the blink
        // face.
        for (int i = 0; i < 660 && !blinked; i++) { Host.Frame(); blinked = head.sprite == Face("blink"); }
        Assert.True(blinked);
        // The mouth "zui" sits at local (0, 0.8) under "box", so this drop lands on it; the apple
        // is then destroyed and the head shows the eat face.
        World.Drop(apple, .1f, .8f, 0); // at the mouth
        Assert.True(apple == null);
        Assert.Same(Face("eat"), head.sprite);
        Assert.True(World.Printed("effect eat") && World.Printed("sound s28"));
        World.Drop(cup, -.9f, -.5f, 0);
        World.Drop(ball, 0, 1.3f, 1.3f);
        Assert.Equal((cup, "zuoshou"), (dog.OrderLeft, cup.transform.parent.name));
        // The cup is centred in the 0.4 by 0.6 left-hand limb at (-0.2, -0.3) and held at half
        // scale.
        Assert.Equal((new Vector3(-.2f, -.3f), Vector3.one * .5f), (cup.localPosition, cup.localScale));
        // A thing dropped above the body goes to the head "tou" and becomes the `OrderCenter`.
        Assert.Equal((ball, "tou"), (dog.OrderCenter, ball.transform.parent.name));
        dog.Character.Sleep(); // as a seat does
        Assert.Same(Face("blink"), head.sprite);
        Host.PressWorld(Vector3.zero);
        Assert.Same(Face("smile"), head.sprite);
        Host.MoveWorld(new Vector3(.5f, 0)); // 54 pixels to the right
        // The arm sways against the drag at 0.4 degrees per pixel: 54 pixels gives 360 - 21.6 =
        // 338.4 degrees, checked to one decimal.
        Assert.Equal(360 - .4f * 54, arm.localEulerAngles.z, 1);
        Host.ReleaseWorld(new Vector3(.5f, 0));
        // Releasing resets the arm to 0 and brings back the head sprite from before, not the blink
        // face of sleep.
        Assert.Equal((0f, general), (arm.localEulerAngles.z, head.sprite)); // put down awake
    }

    [Fact]
    public void AHatSitsWhereItsLayoutSaysOnEachCharacter()
    {
        var room = Farm();
        OrderContrl dog = null;
        Host.Load(() => dog = Critter("dog", Vector3.zero, room));
        var names = new[] { "houzi", "gou", "cjl", "dx", "huli", "ls", "lu", "hm", "mao", "niao", "shizi", "tuzi", "zhu" };
        // Runs 18 hats over 13 names. `k % 13` reuses names from k 13 on, so "houzi" is tried with
        // cap IDs 0 and 13.
        for (int k = 0; k < 18; k++)
        {
            dog.name = names[k % 13];
            OrderContrl hat = null;
            Host.Load(() => { hat = Thing("mz", ObjType.clothes, new Vector3(3, 3), room, .6f, .4f); hat.cap_ID = k; });
            World.Drop(hat, 0, 1, .35f);
            // Cap ID k reads the placement table "TransData" + (k + 1). For example, k 0 uses
            // TransData1 and k 17 uses TransData18, each keyed by the character's name.
            var want = ((Dictionary<string, CapPlacement>)World.Get(CapData.GetInstance(), "TransData" + (k + 1)))[dog.name];
            Assert.Same(dog.transform.Find("tou"), hat.transform.parent);
            Assert.Equal((want.pos, want.Scale), (hat.localPosition, hat.localScale));
            Assert.Equal(Quaternion.Euler(want.Rotation), hat.transform.localRotation);
        }
    }

    [Fact]
    public void AnOutfitDressesTheLimbsFromTheTableAndTestWritesThatTable()
    {
        var room = Farm();
        OrderContrl dog = null, yi = null;
        Host.Load(() => { dog = Critter("gou", Vector3.zero, room); yi = Thing("yi1", ObjType.clothes, new Vector3(4, 2), room); });
        // Dropped at (0.2, 0.1), the outfit lands on the body hit area and is taken by the
        // character.
        World.Drop(yi, .2f, .1f, 0);
        var table = Object.FindObjectOfType<Cloth>().Cloths_Dic["yi1"].clothDataDic;
        foreach (var limb in new[] { "zuotui", "youtui", "zuoshou", "youshou", "shenti" })
        {
            var piece = dog.transform.Find(limb).GetChild(0);
            // Limbs listed in the outfit's table show their piece in white. Limbs missing from it
            // are cleared to transparent.
            Assert.Equal(table.ContainsKey(limb) ? Color.white : Color.clear, piece.GetComponent<SpriteRenderer>().color);
            if (table.TryGetValue(limb, out var d))
            {
                Assert.Equal((d.Pos, d.name), (piece.localPosition, piece.GetComponent<SpriteRenderer>().sprite?.name));
                // The piece is renamed to the table's sprite name; this is the name the `Test`
                // component is expected to write back out.
                piece.name = d.name;
            }
        }
        // The outfit is parented to the character and hidden once it is worn.
        Assert.Equal((dog.transform, false), (yi.transform.parent, yi.gameObject.activeSelf));
        Assert.True(World.Printed("effect eat"));
        World.Make<Test>("Test");
        Host.Frame();
        // `Test` prints the table as JSON on its first frame. The last output line starting with
        // {"Dic" is that table, and its "yi1" entry must match the resource "Clothjson" exactly.
        var written = JsonConvert.DeserializeObject<ClothDic>(Host.Output.Last(l => l?.StartsWith("{\"Dic\"") == true));
        var shipped = JsonConvert.DeserializeObject<ClothDic>(Resources.Load<TextAsset>("Clothjson").text);
        Assert.Equal(20, written.Dic.Count);
        Assert.Equal(JsonConvert.SerializeObject(shipped.Dic["yi1"]), JsonConvert.SerializeObject(written.Dic["yi1"]));
    }

    [Fact]
    public void TakingAThingOutOfADispenserBringsANewOneOfTheDispensersKind()
    {
        var room = Farm();
        ObjController spawner = null;
        Host.Load(() =>
        {
            var shelf = World.Make("Prefabs");
            // The prefab shelf is inactive, so the spawner's source thing never runs; only its
            // clones do.
            shelf.SetActive(false);
            spawner = World.Make<ObjController>("Seed", room);
            spawner.transform.position = new Vector3(-2, 2);
            spawner.type = ObjType.seed;
            World.Set(spawner, "Prefabs", Thing("thing", ObjType.other, Vector3.zero, shelf.transform).gameObject);
            World.Set(spawner, "LargePattern", true);
        });
        // One frame lets the spawner make its first clone.
        Host.Frame();
        var first = spawner.clone.GetComponent<OrderContrl>();
        // The clone reports the spawner's seed type, not the `other` type its prefab was built
        // with.
        Assert.Equal(ObjType.seed, first.GetObjType());
        World.Drop(first, 1, 1, 1.1f);
        // Taking the clone away makes a new clone, which sits under the spawner again.
        Assert.NotSame(first.gameObject, spawner.clone);
        Assert.True(spawner.clone.transform.parent == spawner.transform && World.Printed("effect eat"));
    }

    [Fact]
    public void ASpriteFollowsTheMouseAndAButtonRaisesItsEvents()
    {
        World.Fresh();
        World.Camera();
        var sprite = World.Make<SpriteRenderer>("sprite");
        sprite.sprite = World.Sprite();
        sprite.gameObject.AddComponent<SpriteDrag>();
        var button = World.Make("button", null, typeof(BoxCollider), typeof(MyButton)).GetComponent<MyButton>();
        button.transform.position = new Vector3(4, 0);
        int down = 0, up = 0;
        button.MouseDown.AddListener(() => down++);
        button.MouseUp.AddListener(() => up++);
        // The sprite is moved to (2, 1) and held there for a frame, so `SpriteDrag` has to keep it
        // under the pointer.
        World.Drop(sprite, 2, 1, 0);
        Host.Frame();
        Assert.Equal(new Vector3(2, 1), sprite.transform.position);
        Host.Tap(new Vector3(4, 0));
        Host.PressWorld(new Vector3(4, 0));
        Host.ReleaseWorld(new Vector3(0, -3)); // released off the button
        // The tap gives one down and one up. The press then adds a down, but the release off the
        // button adds no up, so the counts are 2 and 1.
        Assert.Equal((2, 1), (down, up));
    }

    [Fact]
    public void ASteepDragLiftsACharacterOutOfTheTrayTheRoomKeepsItAndDroppingItBackMakesRoom()
    {
        var room = Farm();
        ScrollItem[] t = null;
        Host.Load(() =>
        {
            var view = new GameObject("Scroll View", typeof(RectTransform), typeof(ScrollRect));
            view.transform.SetParent(room);
            view.transform.position = new Vector3(0, -3.5f);
            var grid = new GameObject("Grid", typeof(RectTransform), typeof(FitScroll)).transform;
            grid.SetParent(view.transform, false);
            // The 8 by 2 box collider is the tray's hit area under the characters.
            World.Make<BoxCollider>("Renwubanshi_1", view.transform).size = new Vector3(8, 2, 1);
            t = new[] { "houzi", "gou", "mao" }.Select((name, i) =>
            {
                // Characters sit at x -2, 0 and 2 with z -1, so they are hit before the tray. They
                // cannot be dragged freely while in the tray.
                var c = Critter(name, new Vector3(2 * i - 2, -3.5f, -1), grid); // in front of the tray
                ((RectTransform)c.transform).sizeDelta = new Vector2(2, 2);
                c.GetComponent<ModelDrag>().Canmove = false;
                c.gameObject.AddComponent<AudioSource>();
                World.Make("yizi", c.transform);
                return c.gameObject.AddComponent<ScrollItem>();
            }).ToArray();
        });
        // Each sideways swipe, from the centre and from near the top of the middle character, must
        // leave that character in the grid.
        foreach (var start in new[] { new Vector3(0, -3.5f), new Vector3(.2f, -3.1f) }) // sideways swipes scroll
        {
            Host.PressWorld(start);
            Host.MoveWorld(start + Vector3.right);
            Assert.Equal("Grid", t[1].transform.parent?.name);
            Host.ReleaseWorld(start + Vector3.right);
        }
        Host.PressWorld(new Vector3(0, -3.5f));
        // Two steps that are steep and upward lift the middle character out of the tray. Lifting
        // it plays its own name as a sound.
        Host.MoveWorld(new Vector3(.1f, -2.5f)); // steep and upward
        Host.MoveWorld(new Vector3(.2f, -1.5f)); // lifted out
        Assert.Null(t[1].transform.parent);
        Assert.True(World.Printed("sound gou"));
        // The two characters left close the gap, moving their targets from -2 and 2 to -1 and 1.
        Assert.Equal((-1f, 1f), (t[0].endPos.x, t[2].endPos.x));
        Host.MoveWorld(new Vector3(.2f, 1.5f));
        Host.ReleaseWorld(new Vector3(.2f, 1.5f));
        // Waits 1.5 seconds so the characters' moves finish before their positions are read.
        Host.Run(1.5f);
        Assert.Equal(("Ground", -1f), (t[1].transform.parent.name, ((RectTransform)t[0].transform).anchoredPosition.x));
        var spot = t[1].transform.position;
        t[1].ToGrid(); // leaving the room and coming back, as SceneContrl does
        // In the grid a character and all its children are on layer 9.
        Assert.Equal(9, t[1].transform.Find("tou").gameObject.layer); // the tray layer, children too
        // Going to the "Main" room sends the character back into the grid.
        t[1].ToScene("Main");
        Assert.Equal("Grid", t[1].transform.parent.name);
        // Coming back to "Windmill" puts it on the ground again at the spot where it was left.
        t[1].ToScene("Windmill");
        Assert.Equal(("Ground", spot), (t[1].transform.parent.name, t[1].transform.position));
        // Dropping it back at x 0.5 over the tray puts it in the middle slot (sibling 1), with
        // targets -2, 0 and 2 again, and shows its "yizi" child.
        World.Drop(t[1], .5f, -3.5f, 0);
        Assert.Equal((1, true), (t[1].transform.GetSiblingIndex(), t[1].transform.Find("yizi").gameObject.activeSelf));
        Assert.Equal((-2f, 0f, 2f), (t[0].endPos.x, t[1].endPos.x, t[2].endPos.x));
        Host.Run(1);
        Host.PressWorld(t[1].transform.position);
        Host.MoveWorld(t[1].transform.position + new Vector3(.1f, 1));
        Host.MoveWorld(t[1].transform.position + new Vector3(.1f, 1));
        Assert.Null(t[1].transform.parent);
        // After being returned, the character can be lifted out again, and it plays its sound a
        // second time.
        Assert.Equal(2, Host.Output.Count(l => l == "sound gou")); // it calls out again
    }

    [Fact]
    public void TheTrayOpensAndClosesWithItsSoundsAndCameraAndClosesByItselfOnlyOnce()
    {
        Farm();
        ScrollAnimation tray = null;
        GameObject open = null;
        Host.Load(() =>
        {
            tray = new GameObject("Scroll View", typeof(RectTransform), typeof(ScrollAnimation)).GetComponent<ScrollAnimation>();
            World.Make("Grid", tray.transform);
            open = World.Make<Button>("Open").gameObject;
            World.Set(tray, "OpenBtn", open);
            // The open button is wired to `OpenScroll` by hand; clicking it plays s19 and hides
            // the button.
            open.GetComponent<Button>().onClick.AddListener(tray.OpenScroll);
        });
        Host.Frame();
        Host.Click(open);
        Assert.True(World.Printed("sound s19") && !open.activeSelf);
        Host.Run(1);
        var rect = (RectTransform)tray.transform;
        var cam = Camera.main.transform;
        // One second after opening, the tray is at anchored y 141 and the camera has moved down to
        // y -0.7.
        Assert.Equal((141f, -.7f), (rect.anchoredPosition.y, cam.position.y));
        // 10.5 more seconds pass the 10 seconds at which the tray closes itself: it goes back to y
        // -500, the camera to 0, and the open button shows again. s20 plays only once.
        Host.Run(10.5f); // closes by itself 10 s after opening
        Assert.Equal((-500f, 0f, true), (rect.anchoredPosition.y, cam.position.y, open.activeSelf));
        Assert.Single(Host.Output, l => l == "sound s20");
    }
}

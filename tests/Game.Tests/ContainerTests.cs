/*
 * Tests the game's container behaviours in small rooms built through World.Room. Each test places
 * containers with Box and draggable OrderContrl things with Thing, drops things with Drop, and
 * drives time and input through Host. It then asserts on parents, positions, mask interaction,
 * event counts and lines the host printed. Thing and Box default their parent to the static room
 * field, which Room sets just before the build action runs, so they belong inside that action.
 * Assert.Equal on Vector3 uses the stub Equals, so positions match to within a length of 1e-5.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DragonBones;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;
using static World;

public class ContainerTests
{
    /// <summary>
    /// Shared by every test in the class. xUnit runs the tests of one class one after another by
    /// default, so each Room call simply replaces it.
    /// </summary>
    static Transform room;

    static void Room(Action build) => World.Room(r => { room = r; build(); });

    /// <summary>
    /// Things stand at y -3.5 at the given x, in the room unless another parent is given; w goes to
    /// World.Thing unchanged.
    /// </summary>
    static OrderContrl Thing(string name, float x, ObjType type = ObjType.other, float w = 1, Transform parent = null)
        => World.Thing(name, parent ?? room, new Vector3(x, -3.5f), type, w);

    // A container whose area spans 2 units at y -2.
    static T Box<T>(string name, float x, float w = 2, float h = 1) where T : Container
    {
        var go = World.Make(name, room, typeof(BoxCollider2D), typeof(OrderContrl), typeof(T));
        go.transform.position = new Vector3(x, -2);
        go.GetComponent<BoxCollider2D>().size = new Vector2(w, h);
        go.GetComponent<OrderContrl>()._type = ObjType.container;
        return go.GetComponent<T>();
    }

    [Fact]
    public void BowlTakesWhatFitsMaskedPushesOutTheEarlierAndSendsBackTheRest()
    {
        Container bowl = null; OrderContrl apple = null, pear = null, plank = null, seed = null;
        int ins = 0, outs = 0;
        Room(() =>
        {
            bowl = Box<Container>("bowl", 0);
            Set(bowl, "maskInteraction", SpriteMaskInteraction.VisibleInsideMask);
            bowl.ComeInEvents.AddListener(() => ins++);
            bowl.ComeOutEvents.AddListener(() => outs++);
            apple = Thing("apple", -4.5f); plank = Thing("plank", -1.5f, w: 3); pear = Thing("pear", 3); seed = Thing("seed", 4.5f, ObjType.seed);
        });
        // The plank, 3 wide against the bowl's 2, and the seed go first; the test only requires
        // the bowl to appear in their LastParents.
        Drop(plank, 0);
        Drop(seed, 0);
        Assert.True(plank.LastParents.Contains(bowl.transform) && seed.LastParents.Contains(bowl.transform));
        Drop(apple, 0);
        Assert.Equal(bowl.transform, apple.transform.parent);
        Assert.Equal(new Vector3(0, -2), apple.position);
        Assert.Equal(SpriteMaskInteraction.VisibleInsideMask, apple.Sr.maskInteraction);
        // Dropping the pear on the occupied bowl must move the apple out to the room's Ground
        // object and reset its mask interaction to None.
        Drop(pear, 0);
        Assert.Equal(bowl.transform, pear.transform.parent);
        Assert.Equal("Ground", apple.transform.parent.name);
        Assert.Equal(SpriteMaskInteraction.None, apple.Sr.maskInteraction);
        // Only the apple and pear count, so the plank and seed drops raise no ComeInEvents.
        Assert.Equal(2, ins);
        Host.PressWorld(pear.position);
        Assert.Equal(1, outs);
    }

    [Fact]
    public void MudStainsWhatIsInsideAndTheTubCleansIt()
    {
        OrderContrl pig = null;
        Room(() =>
        {
            var mud = Box<Container>("mud", -2);
            var tub = Box<Container>("tub", 2);
            // Stain and ClearStain are wired as ComeInEvents listeners here, so they run when the
            // pig enters each box.
            mud.ComeInEvents.AddListener(mud.Stain);
            tub.ComeInEvents.AddListener(tub.ClearStain);
            pig = Thing("pig", -4.5f);
            World.Make<SpriteRenderer>("wuzi", pig.transform);
        });
        var stain = pig.transform.Find("wuzi").GetComponent<SpriteRenderer>();
        Drop(pig, -2);
        Assert.True(stain.color == Color.white && World.Printed("sound s5"));
        Drop(pig, 2);
        Assert.Equal(Color.clear, stain.color);
    }

    [Fact]
    public void SeatTakesItsCharacterTurnsItAndPutsItToSleepUntilTakenOut()
    {
        Container_Point seat = null, bench = null; OrderContrl boy = null;
        Room(() =>
        {
            bench = Box<Container_Point>("bench", -6); // two things placed on it in the scene
            bench.UseCenterPoint = true;
            Set(bench, "IsInfinite", true);
            Thing("cup", -7, parent: bench.transform);
            Thing("jug", -5, parent: bench.transform);
            seat = Box<Container_Point>("seat", 2, 1.5f);
            seat.Name = "boy"; seat.UseRotation = true;
            seat.transform.eulerAngles = new Vector3(0, 0, 10);
            seat.ComeInEvents.AddListener(seat.CloseEyes);
            seat.ComeOutEvents.AddListener(seat.OpenEyes);
            boy = Thing("boy", -3, ObjType.food, 0.8f);
            boy.gameObject.AddComponent<character>();
            boy.linearEquation = room.Find("Ground").GetComponent<LinearEquation>();
            World.Make<BoxCollider2D>("box", boy.transform);
            World.Make<SpriteRenderer>("tou", boy.transform).transform.localPosition = new Vector3(0, 0.4f);
            World.Make<SpriteRenderer>("zuotui", boy.transform).transform.localPosition = new Vector3(0, -0.3f);
            foreach (var n in new[] { "zuoshou", "youshou", "youtui" }) World.Make(n, boy.transform);
        });
        Host.Run(0.5f);
        // The bench's two children must sit on its x and y after half a second. The Vector2 casts
        // leave z out of the comparison.
        Assert.All(new[] { 0, 1 }, i => Assert.Equal((Vector2)bench.transform.position, (Vector2)bench.transform.GetChild(i).position));
        Drop(boy, 2);
        Assert.Equal(seat.transform, boy.transform.parent);
        // The boy must rest half a unit above the lower edge of the seat collider's bounds, to
        // three decimals.
        Assert.Equal(seat.GetComponent<Collider2D>().bounds.min.y + 0.5f, boy.position.y, 3);
        // The seat was turned 10 degrees about z with UseRotation on, so the boy must take that
        // angle.
        Assert.Equal(10, boy.transform.eulerAngles.z, 2);
        Assert.True(boy.Character.isSleep);
        // Pressing the boy where he sits must wake him; OpenEyes is the seat's ComeOutEvents
        // listener.
        Host.PressWorld(boy.position);
        Assert.False(boy.Character.isSleep);
    }

    [Fact]
    public void BasketHangsAThingFromItsRimInsideItsMask()
    {
        Container_basket basket = null; OrderContrl egg = null;
        Room(() => { basket = Box<Container_basket>("basket", 0, 2, 2); egg = Thing("egg", 3); });
        // The third Drop argument is the height, as the desk test's positions show. The egg let go
        // at 0.5 must hang at y -1.5 in the 2 by 2 basket centred at y -2.
        Drop(egg, 0, 0.5f);
        Assert.Equal(basket.transform, egg.transform.parent);
        Assert.Equal(-1.5f, egg.position.y, 3);
        Assert.Equal(SpriteMaskInteraction.VisibleInsideMask, egg.Sr.maskInteraction);
    }

    [Fact]
    public void DeskKeepsThingsWhereDroppedAndDrawsLowerOnesInFront()
    {
        Container_Desk desk = null; OrderContrl cup = null, jug = null;
        Room(() => { desk = Box<Container_Desk>("desk", 0, 4); desk.MaxCount = 5; cup = Thing("cup", -3); jug = Thing("jug", 3); });
        Drop(cup, -1, -1.8f);
        Drop(jug, 1, -1.6f);
        Assert.True(cup.transform.parent == desk.transform && jug.transform.parent == desk.transform);
        // z is -1 - (0.5 - y) / 20. The cup at y -1.8 gets -1.115 and the jug at -1.6 gets -1.105,
        // so the lower one has the smaller z.
        Assert.Equal(new Vector3(-1, -1.8f, -1 - 2.3f / 20), cup.position);
        Assert.Equal(new Vector3(1, -1.6f, -1 - 2.1f / 20), jug.position);
    }

    [Fact]
    public void BinDestroysRubbishAndReturnsEverythingElse()
    {
        OrderContrl peel = null, ball = null;
        Room(() =>
        {
            var bin = Box<Container_Ash_bin>("bin", 2, 1.5f);
            bin.gameObject.AddComponent<AudioSource>();
            // Both types are accepted, yet only the other_2 peel is destroyed; the ball of type
            // other must return to its start with its OrderContrl and box enabled.
            Set(bin, "ComeIntypes", new List<ObjType> { ObjType.other, ObjType.other_2 });
            peel = Thing("peel", -2, ObjType.other_2); ball = Thing("ball", -4);
        });
        Drop(peel, 2);
        Assert.True(peel == null && World.Printed("sound bin") && World.Printed("effect eat"));
        Drop(ball, 2);
        Assert.Equal(new Vector3(-4, -3.5f), ball.position);
        Assert.True(ball.enabled && ball.box.enabled);
    }

    [Fact]
    public void HenhouseSwapsBirdsAndAHenInItLaysOneEgg()
    {
        Henhouse house = null; OrderContrl hen = null, cock = null;
        Room(() =>
        {
            house = Box<Henhouse>("henhouse", 2);
            Set(house, "ComeIntypes", new List<ObjType> { ObjType.animals });
            var shelf = World.Make("prefabs").transform;
            shelf.gameObject.SetActive(false);
            hen = Thing("muji", -4, ObjType.animals);
            hen.MyUAC = hen.gameObject.AddComponent<UnityArmatureComponent>();
            hen.Prefab_jd1 = Egg("Egg", shelf);
            hen.Prefab_jd2 = Egg("GoldEgg", shelf);
            // Layeggs is wired to the hen's ModelDrag OverEvent. One egg named after either prefab
            // must exist once the hen is in the house.
            hen.GetComponent<ModelDrag>().OverEvent.AddListener(hen.Layeggs);
            cock = Thing("gongji", -2, ObjType.animals);
        });
        Drop(hen, 2);
        Assert.Equal(house.transform.position, hen.position);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<egg>().Single().name, new[] { "Egg", "GoldEgg" });
        Assert.True(house.haveEgg && World.Printed("sound s8"));
        // The cock entering the occupied house must push the hen out to Ground, and the hen coming
        // back must push the cock out.
        Drop(cock, 2);
        Assert.Equal("Ground", hen.transform.parent.name);
        Drop(hen, 2);
        Assert.Equal("Ground", cock.transform.parent.name);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<egg>());
    }

    /// <summary>
    /// Builds an egg prefab as a thing under the shelf, with a SortingGroup and the egg component.
    /// </summary>
    static GameObject Egg(string name, Transform shelf)
    {
        var go = Thing(name, 0, parent: shelf).gameObject;
        go.AddComponent<SortingGroup>();
        go.AddComponent<egg>();
        return go;
    }

    [Fact]
    public void CowFillsAnEmptyCupAfterTheMilkingClip()
    {
        OrderContrl cup = null; SpriteRenderer milk = null;
        Room(() =>
        {
            var cow = Box<MilkWithCow>("cow", 2);
            cow.UAC = cow.gameObject.AddComponent<UnityArmatureComponent>();
            cup = Thing("leglen", -3);
            milk = World.Make<SpriteRenderer>("milk", World.Make<SpriteRenderer>("bei", cup.transform).transform);
            milk.color = Color.clear;
        });
        // After the drop with settle 0.5 the cup must be hidden, then shown again 0.7 s later with
        // its milk at full alpha.
        Drop(cup, 2, settle: 0.5f);
        Assert.False(cup.gameObject.activeSelf);
        Host.Run(0.7f);
        Assert.True(cup.gameObject.activeSelf && milk.color.a == 1);
    }

    [Fact]
    public void MachineCarriesAnIngredientThroughAndGivesOutItsProduct()
    {
        Processmachine mill = null; OrderContrl wheat = null;
        var flour = World.Sprite(1.4f, 0.6f);
        Room(() =>
        {
            mill = Box<Processmachine>("mill", 2);
            mill.gameObject.AddComponent<AudioSource>();
            mill._UnityArmatureComponent = mill.gameObject.AddComponent<UnityArmatureComponent>();
            mill._UnityArmatureComponent_2 = World.Make<UnityArmatureComponent>("belt", room);
            wheat = Thing("food3", -3);
            Set(mill, "StartSprites", new List<Sprite> { wheat.GetComponent<SpriteRenderer>().sprite });
            Set(mill, "OverSprites", new List<Sprite> { flour });
            var lever = World.Make<ModelButton>("lever", room);
            lever.gameObject.AddComponent<BoxCollider2D>();
            lever.MyOnClick.AddListener(mill.Made);
        });
        var slot = mill._UnityArmatureComponent.armature.GetSlot("wupin");
        Drop(wheat, 2);
        // The lever sits at the room origin with a collider, so a tap at zero reaches it and calls
        // Made.
        Host.Tap(Vector3.zero);
        Assert.True(slot.displayIndex == 3 && World.Printed("sound mill"));
        // Expected sequence: right after the tap come index 3 and the mill sound, then the flour
        // sprite 2 s later. After 3 s more the product must be at (-1, -3.7) with index 11.
        Host.Run(2);
        Assert.Equal(flour, wheat.Sr.sprite);
        Host.Run(3);
        Assert.Equal(new Vector2(-1, -3.7f), (Vector2)wheat.position);
        Assert.Equal(new Vector2(1.4f, 0.6f), (Vector2)wheat.box.size);
        Assert.Equal(11, slot.displayIndex);
    }

    [Fact]
    public void CabinetDoorsOpenAndCloseOnTapAndOnlyOpenOnesGiveWhatIsInside()
    {
        OrderContrl jam = null; SpriteRenderer left = null;
        var doors = new[] { World.Sprite(), World.Sprite(), World.Sprite(), World.Sprite() };
        // The cabinet's BoxCollider is centred on this point, so taps here reach its ModelButton.
        var handle = new Vector3(0, 1.5f);
        Room(() =>
        {
            var cabinet = World.Make<Cabinet>("cabinet", room);
            cabinet.gameObject.AddComponent<ModelButton>();
            cabinet.gameObject.AddComponent<BoxCollider>().center = handle;
            Set(cabinet, "Doors", doors);
            left = World.Make<SpriteRenderer>("left", cabinet.transform);
            World.Make<SpriteRenderer>("right", cabinet.transform);
            jam = Thing("jam", 0, parent: cabinet.transform);
            jam.GetComponent<BoxCollider>().enabled = false;
        });
        Host.Tap(handle);
        Assert.Equal(doors[0], left.sprite);
        // Two taps step the left door from doors[0] to doors[2]. In that state a press on the jam
        // must not start a click.
        Host.Tap(handle);
        Assert.Equal(doors[2], left.sprite);
        Host.PressWorld(jam.position);
        Assert.False(jam.drag.isClick);
        // Releasing ends the failed press before the third tap, after which the same press on the
        // jam counts as a click.
        Host.Release(Vector2.zero);
        Host.Tap(handle);
        Host.PressWorld(jam.position);
        Assert.True(jam.drag.isClick);
    }
}

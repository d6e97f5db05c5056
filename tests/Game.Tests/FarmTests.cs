/*
 * Farm tests for planting, watering and fertilising, picking, feeding, the wagon train, the car
 * and its road, all built in a "Farmland" room whose ground line is at y -3. The helpers below
 * build shared pieces. `Plot` makes a soil bed with three growth stages and a flower. `Tool` makes
 * a watering can or fertiliser, and `Car` makes a car whose children are found by index. `Road`
 * and `Crossing` place trigger strips along the x axis. The tests drive them with `Host` presses,
 * moves and `Run` seconds, and check stage visibility, parents, sounds and the exact positions the
 * components reach.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using DragonBones;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;

public class FarmTests
{
    [Fact]
    public void SeedsArePlantedFromTheHandFromTheBagAndAtStart()
    {
        Container_Soil hand = null, early = null, sown = null;
        OrderContrl seed = null, bag = null;
        Farm(r =>
        {
            (hand, early, sown) = (Plot(r, -3), Plot(r, 0, true), Plot(r, 3));
            seed = World.Thing("Seed_0", r, new Vector3(-3, 1.2f), ObjType.seed);
            seed.tag = "seed";
            bag = World.Thing("Seed_ym", r, new Vector3(0, 3));
            bag.gameObject.AddComponent<SowSeed>();
            World.Make<ParticleSystem>("Sprinkle", bag.transform);
        });
        // The plot built with `planted` true already holds a seed at start and shows the first
        // stage.
        Assert.True(early.Have && early.PlantName.StartsWith("Seed_") && Shown(early, 0));
        // Dropped where it already stands, high above the soil, the seed is not taken; it falls to
        // the ground.
        World.Drop(seed, seed.position.x, seed.position.y); // too high: it falls to the ground
        World.Drop(seed, -3, 0, 0);
        Assert.Equal("Seed_0", hand.PlantName);
        // Once sown, the hand's seed is hidden, the first stage shows, and the tip shows the `js`
        // sprite.
        Assert.True(!seed.gameObject.activeSelf && Shown(hand, 0) && hand.TipsSr.sprite == hand.js && World.Printed("effect eat"));

        var sprinkle = bag.GetComponentInChildren<ParticleSystem>();
        Host.PressWorld(bag.position);
        Host.MoveWorld(sown.transform.position);
        Host.Run(0.6f);
        // Holding the bag over the third plot for 0.6 seconds sows "Seed_ym", plays the sprinkle
        // and tilts the bag to 53 degrees.
        Assert.True(sown.PlantName == "Seed_ym" && sprinkle.isPlaying && Mathf.Abs(bag.transform.eulerAngles.z - 53) < 0.1f);
        Host.ReleaseWorld(bag.position);
        // Releasing the bag stops the sprinkle and brings the tilt back to 0.
        Assert.False(sprinkle.isPlaying || bag.transform.eulerAngles.z > 0.1f);
    }

    [Fact]
    public void WaterThenFertiliserGrowTheSeedIntoItsFlower()
    {
        Container_Soil soil = null;
        OrderContrl seed = null;
        Kettle can = null, npk = null;
        Farm(r => (soil, seed, can, npk) = (Plot(r, 0), World.Thing("Seed_ym", r, new Vector3(-4, 3)), Tool(r, -2, false), Tool(r, 2, true)));
        soil.Sow(seed);
        Host.Run(1.1f);
        // Fertiliser is poured before any water, so the count stays at 1.
        Pour(npk); // this seed wants water first
        Assert.Equal(1, soil.Count);
        Pour(can);
        // Water moves the seed to stage 1, shown by the second growth clip and the `sf` tip.
        Assert.True(soil.Count == 2 && Shown(soil, 1) && soil.TipsSr.sprite == soil.sf);
        // Fertiliser poured at once is ignored while the stage's clip is still playing.
        Pour(npk); // the stage's clip still plays
        Assert.Equal(2, soil.Count);
        Host.Run(1);
        // One second later the fertiliser takes, and stage 2 shows.
        Pour(npk);
        Assert.True(Shown(soil, 2));
        Host.Run(1.1f);
        var flower = soil.seeds[0].Flower.GetComponent<Flower>();
        // After 1.1 seconds the flower is shown with one fruit in each slot, and s2 plays.
        Assert.True(flower.gameObject.activeSelf && flower.pos.All(p => p.childCount == 1) && Host.Output.Contains("sound s2"));
        // The tip is cleared, and the seed object still exists after growing.
        Assert.True(soil.TipsSr.sprite == null && seed != null);
    }

    [Fact]
    public void PickingEmptiesTheFlowerAndTheTreeWhichGrowsAgain()
    {
        Container_Soil soil = null;
        Tree tree = null;
        int shakes = 0;
        Farm(r =>
        {
            soil = Plot(r, -3, true);
            tree = World.Make<Tree>("Tree", r);
            tree.Prefab = World.Thing("Apple", Shelf(r), Vector3.zero).gameObject;
            World.Set(tree, "FruitSprites", new List<Sprite> { World.Sprite(), World.Sprite() });
            World.Set(tree, "FruitSprite", World.Sprite());
            for (int i = 0; i < 2; i++) World.Make("Spot", tree.transform).transform.position = new Vector3(2 + i * 1.5f, 1);
            tree.Leaf = World.Make<UnityArmatureComponent>("Leaf", tree.transform);
            tree.Leaf.AddDBEventListener(EventObject.COMPLETE, (t, e) => shakes++);
        });
        var flower = soil.seeds[0].Flower.GetComponent<Flower>();
        var grown = soil.seeds[0].Value[2].gameObject;
        // The flower is shown as if the last stage had grown, without going through watering.
        flower.SetModel(grown);
        Host.Run(1);
        // The first fruit, dragged away to (0, 3), leaves the flower in place because one fruit
        // remains.
        World.Drop(flower.pos[0].GetChild(0), 0, 3, 0);
        Assert.True(flower.gameObject.activeSelf);
        World.Drop(flower.pos[1].GetChild(0), 0, 3, 0);
        // Picking the second fruit hides the flower and the grown stage, and empties the soil.
        Assert.False(flower.gameObject.activeSelf || grown.activeSelf || soil.Have);

        var spots = new[] { tree.transform.GetChild(0), tree.transform.GetChild(1) };
        // Each spot starts with one fruit at full scale.
        Assert.All(spots, s => Assert.True(s.GetChild(0).localScale == Vector3.one));
        World.Drop(spots[0].GetChild(0), 2, 3, 1.1f);
        // Each fruit taken from the tree plays the leaf animation to completion once, counted by
        // the listener.
        Assert.Equal(1, shakes);
        World.Drop(spots[1].GetChild(0), 2, 3, 1.6f);
        // After both are picked, each spot holds one fruit again, since the tree grows them back.
        Assert.True(shakes == 2 && spots.All(s => s.childCount == 1));
    }

    [Fact]
    public void FeedFromTheMachineIsEatenAtTheMouth()
    {
        MakeForage machine = null;
        Transform mouth = null;
        var root = Farm(r =>
        {
            machine = World.Make("Machine", r, typeof(BoxCollider), typeof(MakeForage)).GetComponent<MakeForage>();
            (machine.transform.position, machine.sprite) = (new Vector3(-3, 0), World.Sprite());
            machine.Prefab = World.Thing("Forage", Shelf(r), Vector3.zero).gameObject;
            var horse = World.Make<OrderContrl>("Horse", r);
            (horse.transform.position, horse._type) = (new Vector3(3, 0), ObjType.animals);
            machine.AnimalsOrders = new[] { horse };
            mouth = World.Make("mouth", machine.AnimalsOrders[0].transform).transform;
        });
        Host.PressWorld(new Vector3(-3, 0.2f));
        // A press on the machine makes a "Forage(Clone)" under the room root, at the press point,
        // showing the machine's sprite.
        var feed = root.Find("Forage(Clone)");
        Assert.True(feed.position == new Vector3(-3, 0.2f) && feed.GetComponent<SpriteRenderer>().sprite == machine.sprite);
        Host.MoveWorld(mouth.position + Vector3.right);
        Assert.Equal(mouth.position + Vector3.right, feed.position);
        Host.ReleaseWorld(feed.position);
        // Released one unit right of the horse's mouth, the feed is eaten. s4 plays, the feed is
        // destroyed, and an "eat" object appears at the mouth.
        Assert.True(World.Printed("sound s4") && feed == null && GameObject.Find("eat").transform.position == mouth.position);
    }

    [Fact]
    public void AWagonCouplesAndTheFullTrainRocksThenSettles()
    {
        Transform car = null;
        OrderContrl wagon = null;
        Farm(r =>
        {
            car = World.Make("car", r, typeof(BoxCollider)).transform;
            // The train's resting local x; the final assertion expects it back here to three
            // decimals.
            car.localPosition = new Vector3(25.10699f, 0);
            for (int i = 0; i < 7; i++) World.Make<SpriteRenderer>("c" + i, car).sprite = World.Sprite();
            // Child c6 is set at world 0 so the wagon dropped at x -1.2 lands next to it.
            car.GetChild(6).position = Vector3.zero; // the last of six wagons
            wagon = World.Thing("wagon", r, new Vector3(-3, 2));
            wagon.gameObject.AddComponent<SortingGroup>();
            wagon.gameObject.AddComponent<FarmlabdCar>();
        });
        World.Drop(wagon, -1.2f, 0, 0);
        // Coupling plays s3 and parents the wagon to the train.
        Assert.True(World.Printed("sound s3") && wagon.transform.parent == car);
        Host.Run(0.8f);
        // After 0.8 seconds the wagon has settled into this exact local position in the train.
        Assert.Equal(new Vector3(-9.058f, 0.2982359f, 0), wagon.localPosition);
        Host.Run(0.5f);
        // Half a second later the train has rocked forward past x 27.
        Assert.True(car.localPosition.x > 27);
        Host.Run(3.7f);
        // After 3.7 more seconds it is back at its resting x.
        Assert.Equal(25.10699f, car.localPosition.x, 3);
    }

    [Fact]
    public void TheSeatedDriverDrivesTheCarWhichCoastsOnRelease()
    {
        MoveCar car = null;
        Driver driver = null;
        Farm(r =>
        {
            car = Car(r, new Vector3(2, -2));
            driver = World.Make("Driver", r, typeof(BoxCollider), typeof(ModelDrag), typeof(Driver)).GetComponent<Driver>();
            driver.transform.position = new Vector3(-3, 0);
            (driver.Car, driver.shouzhi, driver.button) = (car.transform, World.Make("Hand", r), World.Make<Button>("Clock"));
            driver.button.enabled = false;
        });
        var parts = car.transform;
        // The driver is dropped one unit above the car's centre to seat it.
        World.Drop(driver, parts.position.x, parts.position.y + 1, 0);
        Assert.False(driver.gameObject.activeSelf || driver.shouzhi.activeSelf);
        // Seating hides the driver and its hand, enables the car and the clock button, shows the
        // "Seat" child (index 2) and plays s21.
        Assert.True(car.enabled && driver.button.enabled && parts.GetChild(2).gameObject.activeSelf && World.Printed("sound s21"));

        Host.Press(new Vector2(1800, 300));
        Host.Run(1);
        var x = parts.position.x;
        // Holding the screen press for a second drives the car past x 4 from its start at 2. It
        // also turns the "Che_4" wheel and shows "Smoke" (index 3).
        Assert.True(x > 4 && parts.GetChild(0).eulerAngles.z > 1 && parts.GetChild(3).gameObject.activeSelf);
        Host.Release(new Vector2(1800, 300));
        Assert.False(parts.GetChild(3).gameObject.activeSelf);
        Host.Run(0.5f);
        // On release the smoke goes out, yet the car coasts more than one unit further in half a
        // second.
        Assert.True(parts.position.x > x + 1);
        Host.Run(1);
        x = parts.position.x;
        Host.Run(0.5f);
        // After another second it has stopped: its x does not change over the next half second.
        Assert.Equal(x, parts.position.x, 3);
    }

    [Fact]
    public void TheRoadRunsAnEventALapCarriesTheCarOverBridgesAndLoops()
    {
        MoveCar car = null;
        Trigger events = null;
        Transform lift = null, stone = null, land = null;
        int fired = 0;
        var root = Farm(r =>
        {
            car = Car(r, new Vector3(-20, 0));
            // The events strip at x 10 holds four event children, each wired to call the
            // `RadomEvents` method that shares its name.
            events = Road<Trigger>(r, "Events", 10);
            events.TriggerEnterEvent.AddListener(() => fired++);
            foreach (var run in new[] { "Fructify", "Whack_a_mole", "Daocao", "BackToStartingPoint" })
            {
                var e = World.Make<RadomEvents>(run, events.transform);
                e.ToPoint = new Vector3(-20, 0);
                // Each event's name picks the method it runs, found by reflection on
                // `RadomEvents`.
                e.RadomEvent.AddListener(() => typeof(RadomEvents).GetMethod(run).Invoke(e, null));
                World.Make<SpriteRenderer>("Fruit", World.Make<SpriteRenderer>("Look", e.transform).transform).color = Color.clear;
                var mole = World.Make("Mole", e.transform, typeof(ModelButton), typeof(AudioSource));
                mole.GetComponent<ModelButton>().MyOnClick.AddListener(mole.GetComponent<AudioSource>().Play);
            }
            var lap = Road<Trigger>(r, "Lap", 20);
            lap.isPoint = true;
            // The lift crossing at x 30 gets a rotate tween on its "Deck" (child 0) that turns it
            // 60 degrees when played.
            lift = Crossing(r, "Lift", 30, Bridge.bridge.bridge_t, car);
            var turn = lift.GetChild(0).gameObject.AddComponent<DOTweenAnimation>();
            (turn.animationType, turn.endValueV3, turn.autoPlay) = (DOTweenAnimationType.LocalRotate, new Vector3(0, 0, 60), false);
            stone = Crossing(r, "Stone", 40, Bridge.bridge.bridge_s, car);
            land = Road<Land>(r, "Land", 60, 10).transform;
        });
        // Moves the car to x on the road and runs two frames so the triggers see it.
        void DriveTo(float x) { car.transform.position = new Vector3(x, 0); Host.Frame(2); }
        DriveTo(10);
        // Exactly one of the four events is shown when the car enters.
        var shown = events.transform.Cast<Transform>().Single(e => e.gameObject.activeSelf);
        Host.Run(1);
        // Each event is checked by its own effect. Fructify shows its fruit, Whack_a_mole plays
        // the mole sound, and Daocao turns its look white. BackToStartingPoint sends the car to
        // (-20, 0).
        Assert.True(shown.name switch
        {
            "Fructify" => shown.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color.a == 1,
            "Whack_a_mole" => World.Printed("sound Mole"),
            "Daocao" => shown.GetChild(0).GetComponent<SpriteRenderer>().color == Color.white,
            _ => car.transform.position == new Vector3(-20, 0),
        });
        DriveTo(0);
        DriveTo(10);
        // Leaving the strip and entering it again does not fire a second time until the car has
        // passed the lap point at x 20.
        Assert.Equal(1, fired); // once a lap
        DriveTo(20);
        DriveTo(10);
        Assert.Equal(2, fired);

        DriveTo(30);
        Host.Run(1);
        // Reaching the lift plays its sound and turns the deck to 60 degrees.
        Assert.True(World.Printed("sound Lift") && Mathf.Abs(lift.GetChild(0).localEulerAngles.z - 60) < 0.1f);
        DriveTo(38);
        // At x 38 the car rides on the stone crossing's deck.
        Assert.Same(stone.GetChild(0), car.transform.parent);
        Host.Run(1.1f);
        // After 1.1 seconds the car has been carried 2.61 and then 2.7 units: 38 + 5.31 = 43.31.
        Assert.Equal(38 + 2.61f + 2.7f, car.transform.position.x, 2);
        // It is then back under the room root with its speed lowered from 0.2 to 0.18.
        Assert.True(car.transform.parent == root && car.Speed == 0.18f);
        DriveTo(60);
        DriveTo(70);
        // Driving through the land strip at x 60 to 70 parents the car to it, and the land moves
        // to this exact position.
        Assert.True(car.transform.parent == land && land.position == new Vector3(-63.95808f, -4.604985f));
    }

    // The farm room with its ground line at y -3.
    static Transform Farm(Action<Transform> build) => World.Room(build, "Farmland", -3);

    // Prefabs wait here, never woken; their clones are.
    static Transform Shelf(Transform root)
    {
        var shelf = World.Make("Shelf", root);
        // Inactive, so prefabs under it never run their components.
        shelf.SetActive(false);
        return shelf.transform;
    }

    // Soil at (x, -2) taking seeds Seed_0..6 and Seed_ym, all growing through the same three stages into one flower.
    static Container_Soil Plot(Transform root, float x, bool planted = false)
    {
        var plot = World.Make("Plot", root).transform;
        var soil = World.Make("Soil", plot, typeof(BoxCollider2D), typeof(Container_Soil), typeof(OrderContrl)).GetComponent<OrderContrl>();
        (soil.transform.position, soil._type, soil.OnlySeed) = (new Vector3(x, -2), ObjType.container, true);
        soil.GetComponent<BoxCollider2D>().size = new Vector2(2, 1);
        var c = soil.GetComponent<Container_Soil>();
        World.Set(c, "ComeIntypes", new List<ObjType> { ObjType.seed });
        (c.StartHave, c.TipsSr, c.js, c.sf) = (planted, World.Make<SpriteRenderer>("Tips", plot), World.Sprite(), World.Sprite());
        var flower = World.Make<Flower>("Flower", World.Make("Flowers", plot).transform);
        flower.gameObject.SetActive(false);
        (flower.Prefab, flower.sprites) = (World.Thing("Rose", Shelf(plot), Vector3.zero).gameObject, new[] { World.Sprite(), World.Sprite() });
        // Slots sit at x - 0.6 and x + 0.6, at y 0.5; each holds one fruit when the flower is
        // grown.
        flower.pos = new[] { -0.6f, 0.6f }.Select(dx => World.Make("Slot", flower.transform).transform).ToArray();
        for (int i = 0; i < 2; i++) flower.pos[i].position = new Vector3(x + i * 1.2f - 0.6f, 0.5f);
        var stages = Enumerable.Range(0, 3).Select(i => World.Make<UnityArmatureComponent>("Stage", plot)).ToList();
        stages.ForEach(s => s.gameObject.SetActive(false));
        // Eight seed keys, "Seed_0" to "Seed_6" and "Seed_ym", share the same stage list and
        // flower, so checking `seeds[0]` covers any of them.
        c.seeds = Enumerable.Range(0, 7).Select(i => "Seed_" + i).Append("Seed_ym")
            .Select(k => new Seed { Key = k, Value = stages, Flower = flower.gameObject }).ToList();
        return c;
    }

    /// <summary>
    /// True only when the given stage is the one stage shown. For example, stage 1 needs the
    /// pattern hidden, shown, hidden.
    /// </summary>
    static bool Shown(Container_Soil soil, int stage)
        => soil.seeds[0].Value.Select(s => s.gameObject.activeSelf).SequenceEqual(new[] { 0, 1, 2 }.Select(i => i == stage));

    static Kettle Tool(Transform root, float x, bool fertiliser)
    {
        var tool = World.Make("Tool", root, typeof(BoxCollider), typeof(ModelDrag), typeof(Kettle)).GetComponent<Kettle>();
        (tool.transform.position, tool.IsNPK, tool.Play) = (new Vector3(x, 3), fertiliser, false);
        World.Make("Spout", tool.transform);
        // "Pouring" is child 1 and starts hidden; `Pour` checks that it shows while the tool is
        // held over the soil.
        World.Make("Pouring", tool.transform).SetActive(false);
        return tool;
    }

    // Holds the tool's spout over the soil at x 0 for a moment, then puts it back.
    static void Pour(Kettle tool)
    {
        var home = tool.transform.position;
        Host.PressWorld(home);
        Host.MoveWorld(new Vector3(0, 0.5f));
        Host.Run(0.2f);
        Assert.True(tool.transform.GetChild(1).gameObject.activeSelf);
        Host.MoveWorld(home);
        Host.ReleaseWorld(home);
    }

    // Children: the wheels Che_4 and Che_3 (the bridges' tyre triggers), the seated driver, smoke, boost.
    static MoveCar Car(Transform root, Vector3 at)
    {
        var car = World.Make("Car", root, typeof(BoxCollider2D), typeof(AudioSource), typeof(DOTweenAnimation), typeof(MoveCar));
        (car.tag, car.transform.position) = ("Car", at);
        car.GetComponent<DOTweenAnimation>().animationType = DOTweenAnimationType.LocalRotate;
        foreach (var part in new[] { "Che_4", "Che_3", "Seat", "Smoke", "Boost" })
            World.Make(part, car.transform, part.StartsWith("Che") ? new[] { typeof(BoxCollider2D) } : new Type[0]).SetActive(part.StartsWith("Che"));
        var move = car.GetComponent<MoveCar>();
        (move.enabled, move.Speed) = (false, 0.2f);
        World.Set(move, "LeftWheel", car.transform.GetChild(0));
        World.Set(move, "RightWheel", car.transform.GetChild(1));
        return move;
    }

    static T Road<T>(Transform root, string name, float x, float width = 2) where T : Component
    {
        var piece = World.Make<T>(name, root);
        piece.transform.position = new Vector3(x, 0);
        var area = piece.gameObject.AddComponent<BoxCollider2D>();
        (area.size, area.isTrigger) = (new Vector2(width, 4), true);
        return piece;
    }

    static Transform Crossing(Transform root, string name, float x, Bridge.bridge kind, MoveCar car)
    {
        // A bridge is an 8 wide strip; its first child "Deck" is what the car rides on or what
        // turns.
        var bridge = Road<Bridge>(root, name, x, 8);
        (bridge._bridge, bridge.Car) = (kind, car.transform);
        bridge.gameObject.AddComponent<AudioSource>();
        World.Make("Deck", bridge.transform);
        return bridge.transform;
    }
}

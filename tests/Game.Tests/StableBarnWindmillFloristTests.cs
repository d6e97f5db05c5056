/*
 * Exercises the farm game's room scripts end to end. Each fact builds a small scene with World
 * helpers, drives input through Host (press, move, release, tap, a single frame, or a run of
 * seconds), then checks transforms, sprites, animation names and printed output. The helpers at
 * the top build draggable things, cups, and buttons whose click calls a given listener. Some facts
 * set static fields before building their scene (Incubator.Count, MewsOtherEvents.Comein,
 * BGContrl.SM_Count, SceneContrl.NowLuminance), so those values carry from one fact to the next
 * unless a fact resets them.
 */
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using DragonBones;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class StableBarnWindmillFloristTests
{
    // A thing the finger drags (World.Thing), then the given scripts.
    static GameObject Thing(string name, Transform parent, Vector3 at, ObjType type, params System.Type[] scripts)
        => World.Thing(name, parent, at, type, 1, 1, scripts).gameObject;

    static Transform Cup(string name, Transform parent, Vector3 at, float width)
    {
        var go = Thing(name, parent, at, ObjType.container, typeof(BoxCollider2D), typeof(Container));
        go.GetComponent<BoxCollider>().size = V(width, 1, 1);
        go.GetComponent<BoxCollider2D>().size = V(width, 1);
        return go.transform;
    }

    /// <summary>
    /// The listener goes on MyOnClick, and the object sits at `at` with a BoxCollider, so the facts
    /// reach it by calling Host.Tap at that same world point.
    /// </summary>
    static GameObject Button(string name, Transform parent, Vector3 at, UnityAction onClick)
    {
        var go = World.Make(name, parent, typeof(BoxCollider), typeof(ModelButton));
        go.transform.position = at;
        go.GetComponent<ModelButton>().MyOnClick.AddListener(onClick);
        return go;
    }

    static Vector3 V(float x, float y, float z = 0) => new Vector3(x, y, z);
    /// <summary>
    /// lastAnimationName is the most recently started animation, so it still reports an animation
    /// that has already finished.
    /// </summary>
    static string Playing(Component c) => c.GetComponent<UnityArmatureComponent>().animation.lastAnimationName;
    /// <summary>
    /// Turns Unity's 0..360 Euler angle into -180..180, so 340 reads as -20 and 359.9 reads as
    /// -0.1, close enough to 0 for the comparisons.
    /// </summary>
    static float Signed(float angle) => angle > 180 ? angle - 360 : angle;
    /// <summary>
    /// Matches whole output lines only: Heard(11) looks for the exact line "sound s11".
    /// </summary>
    static bool Heard(int sound) => Host.Output.Contains("sound s" + sound);

    [Fact]
    public void BottleOverThePourPointTipsPoursMilkIntoTheCupAndStandsUpWhenDropped()
    {
        // These locals are assigned inside the room-building lambda and read after it returns.
        Transform bottle = null, cup = null;
        SpriteRenderer stream = null;
        var milk = World.Sprite();
        World.Room(room =>
        {
            var assets = World.Make("assets");
            // Because the holder is inactive, the prefab templates parented to it stay out of play
            // and out of searches for active objects.
            assets.SetActive(false);
            var pour = World.Make("majiu_wu_16", room, typeof(SpriteRenderer), typeof(AudioSource), typeof(DOTweenAnimation), typeof(PourTheMilk));
            (stream = pour.GetComponent<SpriteRenderer>()).color = new Color(1, 1, 1, 0);
            var anim = pour.GetComponent<DOTweenAnimation>();
            anim.animationType = DOTweenAnimationType.Fade;
            anim.endValueFloat = 1;
            anim.autoPlay = false;
            World.Make("pos", pour.transform).transform.localPosition = V(0, 1);
            World.Set(pour.GetComponent<PourTheMilk>(), "Prefab", Thing("milk", assets.transform, V(0, 0), ObjType.other));
            World.Set(pour.GetComponent<PourTheMilk>(), "PrefabSpr", milk);
            bottle = Thing("niunai", room, V(3, -2), ObjType.other, typeof(Milk)).transform;
            World.Make<SpriteRenderer>("nai", World.Make("ping", bottle).transform).sprite = World.Sprite();
            cup = Cup("bei", room, V(3.5f, -3), 2);
        }, "Mews");
        // The press lands on the bottle at (3,-2), and the move carries it to (0,1.5), over the
        // pour point.
        Host.PressWorld(V(3, -2));
        Host.MoveWorld(V(0, 1.5f));
        Host.Run(0.4f);
        Assert.True(World.Printed("sound majiu_wu_16") && stream.color.a > 0);
        Assert.Equal(125, bottle.GetChild(0).eulerAngles.z, 1);
        // After 1.5 more seconds, milk has appeared as the cup's first child, showing the sprite
        // passed in as PrefabSpr.
        Host.Run(1.5f);
        Assert.Same(milk, cup.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        Host.ReleaseWorld(V(0, 1.5f));
        Host.Run(0.4f);
        // After the release, the bottle stands up again. Signed lets a result of 359.x pass as 0.
        Assert.Equal(0, Signed(bottle.GetChild(0).eulerAngles.z), 1);
    }

    [Fact]
    public void StableDoorsLotusAndBothBoxesFilledStartTheSecret()
    {
        // This fact uses Host.Load rather than World.Room, so it clears the world itself first.
        World.Fresh();
        MewsOtherEvents.Comein = false;
        BGContrl.SM_Count = 1; // night, when the light overlay shows the dimming
        SceneContrl.NowLuminance = 0.5f;
        MewsOtherEvents mews = null;
        SpriteRenderer dark = null;
        Host.Load(() =>
        {
            World.Camera();
            var room = (mews = World.Make<MewsOtherEvents>("Mews")).transform;
            mews.wg_box = World.Make("wg_box", room).transform;
            mews.qw_box = World.Make("qw_box", room).transform;
            mews.Light = World.Make<UnityArmatureComponent>("Light", room).transform;
            mews.UAC_hehua = World.Make<UnityArmatureComponent>("hehua", room);
            mews.Door_1 = World.Make("men1", room).transform;
            mews.Door_2 = World.Make("men2", room).transform;
            mews.dragonBones.Add(World.Make<UnityArmatureComponent>("ma", room));
            mews.dragonBones[0].armature.GetSlot("mojing").displayIndex = 1;
            (mews.BGContrl = World.Make<BGContrl>("BG")).enabled = false;
            World.Set(mews.BGContrl, "Light", dark = World.Make<SpriteRenderer>("dark"));
            mews.BGM1 = World.Make<AudioSource>("bgm1");
            mews.BGM2 = World.Make<AudioSource>("bgm2");
            Button("men", room, V(-3, 0), mews.OpenTheDoor);
            Button("hehua_anniu", room, V(3, 0), mews.OpenHe);
        });
        mews.BGM1.Play();
        Host.Tap(V(-3, 0));
        Host.Tap(V(3, 0));
        // After 1.1 seconds, the door tap has slid both doors to their open x values and the lotus
        // tap has moved on to "dj_hd".
        Host.Run(1.1f);
        Assert.Equal(-24.1f, mews.Door_1.localPosition.x, 3);
        Assert.Equal(-15f, mews.Door_2.localPosition.x, 3);
        Assert.Equal("dj_hd", Playing(mews.UAC_hehua)); // after "dj_kai" has opened it

        // A child in each box counts as filled. A single frame after adding the children is enough
        // for the secret to start.
        World.Make("ma", mews.wg_box);
        World.Make("yang", mews.qw_box);
        Host.Frame();
        Assert.True(mews.BGM2.isPlaying && !mews.BGM1.isPlaying);
        Assert.Equal(0, mews.dragonBones[0].armature.GetSlot("mojing").displayIndex);
        Assert.Equal("dj_kai", Playing(mews.UAC_hehua));
        Host.Run(1.6f);
        Assert.Equal(2.1f, mews.Light.localPosition.y, 3);
        Assert.Equal("hd", Playing(mews.Light));
        Assert.Equal(0.7f, dark.color.a, 3);
        // Restores the static night counter so later facts start from 0.
        BGContrl.SM_Count = 0;
    }

    [Fact]
    public void SheepIsTappedShornThriceToBaldAndTwoWoolsDroppedTogetherMakeClothing()
    {
        Sheep sheep = null;
        Sprite[] clothes = { World.Sprite(), World.Sprite() };
        World.Room(room =>
        {
            var assets = World.Make("assets");
            assets.SetActive(false);
            var wool = Thing("yangmao", assets.transform, V(0, 0), ObjType.other, typeof(Wool));
            wool.GetComponent<Wool>().sprites = clothes;
            var go = World.Make("yang", room, typeof(SpriteRenderer), typeof(BoxCollider), typeof(UnityArmatureComponent));
            go.GetComponent<UnityArmatureComponent>().animation.animations["dj"] = new AnimationData { playTimes = 1 };
            go.AddComponent<OrderContrl>()._type = ObjType.animals;
            (sheep = go.AddComponent<Sheep>()).Prefab = wool;
            go.AddComponent<ModelButton>().MyOnClick.AddListener(sheep.OnClick);
            go.transform.position = V(0, -2.5f);
            // The shearer only acts on sheep listed in Sheeps, so the sheep is added to that list
            // here.
            Thing("tuimaoji", room, V(-4, 0), ObjType.other, typeof(tuimaoji)).GetComponent<tuimaoji>().Sheeps = new[] { sheep };
        }, "Barton");
        Host.Tap(V(0, -2.5f));
        Assert.Equal("dj", Playing(sheep));
        Host.Run(1.1f);
        Assert.Equal("hd", Playing(sheep));

        // The shearer is dragged from (-4,0) onto the sheep at (0,-2.5) and held there for 2.5
        // seconds.
        Host.PressWorld(V(-4, 0));
        Host.MoveWorld(V(0, -2.5f));
        Host.Run(2.5f);
        Assert.True(Heard(11) && sheep.IsBald);
        // FindObjectsOfType skips inactive objects, so the template under "assets" is not counted
        // and all three wools are ones that were spawned.
        Assert.Equal(3, Object.FindObjectsOfType<Wool>().Length);
        Assert.Equal("timao_hd", Playing(sheep));
        // The shearer is moved away and released before the wools are handled.
        Host.MoveWorld(V(4, 0));
        Host.ReleaseWorld(V(4, 0));
        Host.Run(1);

        // The three wools lie on one spot: the one picked up and dropped there merges with one other.
        var first = Object.FindObjectsOfType<Wool>()[0].gameObject;
        // The tap is the pick-up-and-drop on the wools' spot, and one frame lets the merge finish.
        Host.Tap(V(0, -3.8f));
        Host.Frame();
        Assert.Contains(first.name, new[] { "peishi_3", "yi2" });
        // A name of "yi2" means the second clothing sprite was used, and "peishi_3" means the
        // first.
        Assert.Same(clothes[first.name == "yi2" ? 1 : 0], first.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(ObjType.clothes, first.GetComponent<OrderContrl>()._type);
        // Only one Wool remains active after the merge, so the two that merged no longer count as
        // Wool.
        var other = Object.FindObjectsOfType<Wool>().Single();
        Assert.True(Heard(13) && World.Printed("effect eat"));
        // The last wool is placed at x 3 on the clothing's height, and the clothing is dropped
        // onto it. The wool stays active and s13 is heard only once, so clothing does not merge.
        other.transform.position = V(3, first.transform.position.y);
        World.Drop(first.transform, 3, first.transform.position.y, 1);
        Assert.True(other.gameObject.activeSelf && Host.Output.Count(l => l == "sound s13") == 1); // clothing no longer merges
    }

    [Fact]
    public void EggLeavesTheHenhouseHatchesInTheIncubatorUpToTwentyChicksGoldEggAndHouseDoors()
    {
        Incubator.Count = 19;
        Henhouse hens = null;
        GameObject egg = null, late = null, door = null, gold = null, hen = null, mill = null;
        Transform slotA = null, slotB = null;
        SpriteRenderer flash = null;
        Sprite[] prizes = { World.Sprite(), World.Sprite() };
        World.Room(room =>
        {
            (hens = World.Make<Henhouse>("jiwo", room)).haveEgg = true;
            // Both eggs are named "Egg", but only the first is linked to the henhouse.
            egg = Thing("Egg", room, V(-4, -2), ObjType.other, typeof(egg));
            late = Thing("Egg", room, V(-2, -2), ObjType.other, typeof(egg));
            egg.GetComponent<egg>().henhouse = hens;
            World.Make("ke", egg.transform);
            World.Make("xiaoji", egg.transform).SetActive(false);
            var inc = World.Make("fuhuaqi", room, typeof(BoxCollider), typeof(ModelButton), typeof(Incubator));
            inc.transform.position = V(3, 0);
            World.Make("a", inc.transform);
            door = World.Make("door", inc.transform);
            World.Make("b", inc.transform);
            // The open door sits at local z -1, in front of the incubator's own collider, so once
            // shown, the second tap at (3,0.2) reaches it.
            var open = World.Make("door_open", inc.transform, typeof(BoxCollider), typeof(ModelButton));
            open.transform.localPosition = V(0, 0, -1);
            open.SetActive(false);
            slotA = Cup("wo1", inc.transform, V(2.2f, -0.5f, 1), 1.5f);
            slotB = Cup("wo2", inc.transform, V(3.8f, -0.5f, 1), 1.5f);
            // SlotB already holds an egg before the drag.
            World.Make("Egg", slotB);
            (inc.GetComponent<Incubator>().Light = flash = World.Make<SpriteRenderer>("deng", inc.transform)).color = Color.clear;
            gold = Thing("GoldEgg", room, V(0, 2), ObjType.other, typeof(egg), typeof(ModelButton));
            gold.GetComponent<egg>().sprites = prizes;
            gold.GetComponent<ModelButton>().MyOnClick.AddListener(gold.GetComponent<egg>().SmashGoldEgg);
            // The lambda reads `hen` when it is clicked, after the assignment on this line has
            // finished.
            hen = Button("jiwo_men", room, V(-4, 3), () => hen.GetComponent<HouseClickEvents>().HenHouse());
            mill = Button("fengche", room, V(-1, 3), () => mill.GetComponent<HouseClickEvents>().Windmill());
            foreach (var house in new[] { hen, mill })
            {
                house.AddComponent<HouseClickEvents>();
                for (int i = 0; i < 3; i++) World.Make("part" + i, house.transform).SetActive(house == hen || i != 1);
            }
        }, "Barton");
        // Pressing the linked egg lifts it out of the henhouse. Releasing it above slotA at
        // (2.2,1) parents it to that slot.
        Host.PressWorld(V(-4, -2));
        Assert.False(hens.haveEgg);
        Host.MoveWorld(V(2.2f, 1));
        Host.ReleaseWorld(V(2.2f, 1));
        Assert.Same(slotA, egg.transform.parent);

        Host.Tap(V(3, 0.2f)); // opens the incubator
        Assert.False(door.activeSelf);
        Host.Tap(V(3, 0.2f)); // its open door shuts it: the egg hatches
        Assert.True(door.activeSelf && Heard(9));
        Assert.Equal("xiaoji", egg.name);
        Assert.True(egg.transform.GetChild(1).gameObject.activeSelf && !egg.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("Egg", slotB.GetChild(0).name); // twenty chicks at most
        Host.Run(0.5f);
        Assert.True(flash.color.a > 0);
        Host.Run(0.6f);
        Assert.True(flash.color == Color.clear && Heard(10));
        // The second egg is dropped on the shut incubator and ends up under "Ground".
        World.Drop(late.transform, 2.2f, 1);
        Assert.Equal("Ground", late.transform.parent.name); // the shut incubator takes no egg

        Host.Tap(V(0, 2));
        Assert.Contains(gold.GetComponent<SpriteRenderer>().sprite, prizes);
        // Smashing removes the egg script, so the second tap has nothing to call, and the collider
        // stays the same object.
        Assert.Null(gold.GetComponent<egg>());
        var box = gold.GetComponent<BoxCollider>();
        Host.Tap(V(0, 2));
        Assert.Same(box, gold.GetComponent<BoxCollider>()); // smashed once only

        Host.Tap(V(-4, 3));
        Host.Tap(V(-1, 3));
        // After 0.7 seconds, both door animations have reached their positions: the henhouse's
        // part 0 at x -3 and part 1 at x 2.95.
        Host.Run(0.7f);
        Assert.Equal(-3, hen.transform.GetChild(0).localPosition.x, 3);
        Assert.Equal(2.95f, hen.transform.GetChild(1).localPosition.x, 3);
        Assert.True(mill.transform.GetChild(1).gameObject.activeSelf && !mill.transform.GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void BarnComputerKeyFreesTheDinosaursFeetMoveTapFillsTheBucketMusicStops()
    {
        BartonOtherEvents barn = null;
        Transform key = null, feet = null;
        GameObject bucket = null;
        Sprite[] screens = { World.Sprite(), World.Sprite() };
        World.Room(room =>
        {
            barn = room.gameObject.AddComponent<BartonOtherEvents>();
            barn.Computer = Button("diannao", room, V(-7, 3), barn.ComputeClick).AddComponent<SpriteRenderer>();
            barn.ComputerSprs = screens;
            (barn.LockPoint = World.Make("suokou", room).transform).position = V(2, 2);
            barn.Key = key = Thing("yaoshi", room, V(-3, 0), ObjType.other).transform;
            key.GetComponent<ModelDrag>().DragEvent.AddListener(barn.UnLock);
            barn.UAC_kl_lock = World.Make<UnityArmatureComponent>("suo", room);
            barn.Dinosaurs = new[] { World.Make("konglong", room) };
            barn.dilao = World.Make("dilao", room);
            barn.Dinosaurs[0].SetActive(false);
            barn.dilao.SetActive(false);
            feet = Button("dijiao", room, V(5, 3), () => barn.dijiao(feet)).transform;
            // Children 0..2 sit at z 0 and children 3..4 at z 5. The tap brings child 4 to z 0 and
            // enables child 3's disabled 2D collider.
            for (int i = 0; i < 5; i++) World.Make("jiao" + i, feet).transform.localPosition = V(0, 0, i < 3 ? 0 : 5);
            feet.GetChild(3).gameObject.AddComponent<BoxCollider2D>().enabled = false;
            (barn.Water = World.Make("shui", room).transform).localScale = V(1, 0, 1);
            Button("longtou", room, V(7, 0), barn.Running_water);
            (barn.WaterPoint = World.Make("jieshui", room).transform).position = V(2, -1);
            bucket = Thing("tong", room, V(-3, -3), ObjType.other);
            bucket.GetComponent<ModelDrag>().DragEvent.AddListener(barn.BucketDrag);
            (barn.WaterInBucket = World.Make<SpriteRenderer>("tongshui", bucket.transform)).color = new Color(1, 1, 1, 0);
            Button("yinyue", room, V(7, -3), barn.StopMic);
        }, "Barton");
        AudionManager.GetInstance().PlaySound(24);
        Host.Tap(V(-7, 3));
        Assert.Same(screens[1], barn.Computer.sprite);

        World.Drop(key, 2, 2, 0);
        // Unity's overloaded `==` makes a destroyed key compare equal to null, so the key was used
        // up by the unlock.
        Assert.True(key == null && Heard(12) && World.Printed("effect eat"));
        Assert.Equal("开锁", Playing(barn.UAC_kl_lock));
        // After 1.1 seconds, the lock animation has ended and the lock is hidden.
        Host.Run(1.1f);
        Assert.True(!barn.UAC_kl_lock.gameObject.activeSelf && barn.Dinosaurs[0].activeSelf && barn.dilao.activeSelf);

        Host.Tap(V(5, 3));
        Assert.True(feet.GetChild(4).localPosition.z == 0 && feet.GetChild(3).GetComponent<BoxCollider2D>().enabled);

        Host.Tap(V(7, 0));
        // The faucet has been turned on, and the bucket is then dropped at the water point (2,-1).
        World.Drop(bucket.transform, 2, -1, 0.7f);
        Assert.Equal(1.2f, barn.Water.localScale.y, 3);
        Assert.Equal(1, barn.WaterInBucket.color.a, 3);

        Host.Tap(V(7, -3));
        Assert.False(AudionManager.GetInstance().IsPlaying(24));
    }

    [Fact]
    public void WindmillSecretBoxTiltLightsFaucetAndTheTissueWipesThePuddle()
    {
        WindmillOtherEvents mill = null;
        Transform box = null, tilt = null, faucet = null;
        DOTweenAnimation lamp = null;
        SpriteRenderer puddle = null;
        GameObject tissue = null;
        World.Room(room =>
        {
            (mill = room.gameObject.AddComponent<WindmillOtherEvents>()).particlesystem = World.Make<ParticleSystem>("lizi", room);
            // Tapping moves the box from x 0.6167244 to -4 within 1.1 seconds.
            box = Button("mimi_xiang", room, V(0.6167244f, 3), () => mill.SecretBoxClick(box)).transform;
            tilt = Button("qingxie", room, V(-6, 0), () => mill.Rotation(tilt)).transform;
            var lamps = World.Make("dengs", room).transform;
            lamp = World.Make<DOTweenAnimation>("deng", lamps);
            lamp.animationType = DOTweenAnimationType.Scale;
            lamp.endValueV3 = V(2, 2, 2);
            lamp.autoPlay = false;
            Button("kaiguan", room, V(-6, 3), () => mill.Light(lamps));
            faucet = Button("water_faucet", room, V(3, 1), () => mill.Water_Faucet1(faucet)).transform;
            faucet.gameObject.AddComponent<AudioSource>();
            World.Make("shui", faucet).transform.localScale = Vector3.zero;
            puddle = World.Make<SpriteRenderer>("feng_wu_40", faucet);
            World.Make("shuihua", faucet).transform.localScale = Vector3.zero;
            // A second puddle under "water_faucet2" sits at (-6,-3), away from the tissue's drop
            // point.
            var other = World.Make<SpriteRenderer>("feng_wu_40 (1)", World.Make("water_faucet2", room).transform);
            foreach (var p in new[] { puddle, other })
            {
                p.sprite = World.Sprite(2, 0.5f);
                p.color = new Color(1, 1, 1, 0);
            }
            puddle.transform.localPosition = V(0, -3);
            other.transform.position = V(-6, -3);
            tissue = Thing("zhijin", room, V(-3, -1), ObjType.other, typeof(Tissue));
        }, "Windmill");
        Host.Tap(V(0.6167244f, 3));
        Host.Tap(V(-6, 0));
        Host.Tap(V(-6, 3));
        Host.Run(1.1f);
        Assert.Equal(-4, box.position.x, 3);
        Assert.Equal(-20, Signed(tilt.eulerAngles.z), 2);
        Assert.Equal(2, lamp.transform.localScale.x, 3);

        Host.Tap(V(3, 1));
        Host.Run(0.6f);
        Assert.True(World.Printed("sound water_faucet"));
        Assert.True(faucet.GetChild(0).localScale == Vector3.one && faucet.GetChild(2).localScale == Vector3.one);
        // Turning on the faucet has faded the puddle in fully. The tissue dropped on it fades it
        // back to 0.
        Assert.Equal(1, puddle.color.a, 3);
        World.Drop(tissue.transform, 3, -2, 1.1f);
        Assert.Equal(0, puddle.color.a, 3);
    }

    [Fact]
    public void FlowerDroppedOnAnotherKindMakesItsBouquetAndPropsToggle()
    {
        CompoundContrl rose = null;
        GameObject lily = null, prop = null;
        Sprite[] bouquets = { World.Sprite(), World.Sprite(), World.Sprite() };
        World.Room(room =>
        {
            var florist = room.gameObject.AddComponent<FloristOtherEvents>();
            florist.sprites = bouquets;
            // The rose keeps the default compound type, while the lily is set to flower_2, so the
            // two are different kinds.
            rose = Thing("hua1", room, V(-3, -3.5f), ObjType.other, typeof(CompoundContrl)).GetComponent<CompoundContrl>();
            lily = Thing("hua2", room, V(2, -3.5f), ObjType.other, typeof(CompoundContrl));
            lily.GetComponent<CompoundContrl>()._CompoundType = CompoundType.flower_2;
            prop = World.Make("baishe", room);
            Button("kaiguan", room, V(0, 3), () => florist.GameObjectSetActive(prop));
        }, "Florist");
        // The rose is dropped at (2,-3.4), onto the lily at (2,-3.5). It becomes bouquet_1 with
        // the first sprite and takes the hidden lily as its child.
        World.Drop(rose, 2, -3.4f, 0);
        Assert.Equal(CompoundType.bouquet_1, rose._CompoundType);
        Assert.Same(bouquets[0], rose.GetComponent<SpriteRenderer>().sprite);
        Assert.True(!lily.activeSelf && lily.transform.parent == rose.transform);
        Assert.True(Heard(1) && World.Printed("effect eat"));
        // The switch toggles the prop, which starts active, so a single tap hides it.
        Host.Tap(V(0, 3));
        Assert.False(prop.activeSelf);
    }
}

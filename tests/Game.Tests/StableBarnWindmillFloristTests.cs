using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using DG.Tweening.Core;
using DragonBones;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class StableBarnWindmillFloristTests
{
    // Inside Host.Load: what movable things look up (cameras, SceneContrl, Cloth, "eat", sounds clip0..29),
    // and the room with its ground line at y -4.
    static Transform Room(string name)
    {
        var cam = World.Camera();
        var move = cam.gameObject.AddComponent<MoveCamera>();
        move.enabled = false;
        move.Left = -30;
        move.Right = 30;
        World.Make<Camera>("UICamera");
        var scene = World.Make<SceneContrl>("SceneContrl");
        scene.enabled = false;
        scene.MainCamera = cam.gameObject;
        scene.LoadedScene = new UnityEvent();
        World.Make<Cloth>("Cloth").enabled = false;
        World.Make<ParticleSystem>("eat");
        for (int i = 0; i < 30; i++) AudionManager.GetInstance().AddSound(new AudioClip { name = "clip" + i });
        var room = World.Make(name).transform;
        var ground = World.Make<LinearEquation>("Ground", room);
        ground.tag = "Ground";
        World.Make("a", ground.transform).transform.position = V(-30, -4);
        World.Make("b", ground.transform).transform.position = V(30, -4);
        return room;
    }

    // A thing the finger drags: sprite, box, ModelDrag, OrderContrl, then the given scripts.
    static GameObject Thing(string name, Transform parent, Vector3 at, ObjType type, params System.Type[] scripts)
    {
        var go = World.Make(name, parent, typeof(SpriteRenderer), typeof(BoxCollider), typeof(ModelDrag));
        Order(go, type);
        foreach (var t in scripts) go.AddComponent(t);
        go.transform.position = at;
        go.GetComponent<SpriteRenderer>().sprite = World.Sprite();
        return go;
    }

    static void Order(GameObject go, ObjType type)
    {
        var order = go.AddComponent<OrderContrl>();
        order._type = type;
        order.StartData = new List<StartParentData>();
        order.sprites = new Sprite[0];
    }

    static Transform Cup(string name, Transform parent, Vector3 at, float width)
    {
        var go = Thing(name, parent, at, ObjType.container, typeof(BoxCollider2D), typeof(Container));
        go.GetComponent<BoxCollider>().size = V(width, 1, 1);
        go.GetComponent<BoxCollider2D>().size = V(width, 1);
        return go.transform;
    }

    static GameObject Button(string name, Transform parent, Vector3 at, UnityAction onClick)
    {
        var go = World.Make(name, parent, typeof(BoxCollider), typeof(ModelButton));
        go.transform.position = at;
        go.GetComponent<ModelButton>().MyOnClick.AddListener(onClick);
        return go;
    }

    static void Set(object target, string field, object value)
        => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static Vector3 V(float x, float y, float z = 0) => new Vector3(x, y, z);
    static string Playing(Component c) => c.GetComponent<UnityArmatureComponent>().animation.lastAnimationName;
    static float Signed(float angle) => angle > 180 ? angle - 360 : angle;
    static bool Heard(int sound) => Host.Output.Contains("sound clip" + sound);
    static void Drag(Vector3 from, Vector3 to) { Host.PressWorld(from); Host.MoveWorld(to); }

    [Fact]
    public void BottleOverThePourPointTipsPoursMilkIntoTheCupAndStandsUpWhenDropped()
    {
        World.Fresh();
        Transform bottle = null, cup = null;
        SpriteRenderer stream = null;
        var milk = World.Sprite();
        Host.Load(() =>
        {
            var room = Room("Mews");
            var assets = World.Make("assets");
            assets.SetActive(false);
            var pour = World.Make("majiu_wu_16", room, typeof(SpriteRenderer), typeof(AudioSource), typeof(DOTweenAnimation), typeof(PourTheMilk));
            (stream = pour.GetComponent<SpriteRenderer>()).color = new Color(1, 1, 1, 0);
            var anim = pour.GetComponent<DOTweenAnimation>();
            anim.animationType = DOTweenAnimationType.Fade;
            anim.endValueFloat = 1;
            anim.autoPlay = false;
            World.Make("pos", pour.transform).transform.localPosition = V(0, 1);
            Set(pour.GetComponent<PourTheMilk>(), "Prefab", Thing("milk", assets.transform, V(0, 0), ObjType.other));
            Set(pour.GetComponent<PourTheMilk>(), "PrefabSpr", milk);
            bottle = Thing("niunai", room, V(3, -2), ObjType.other, typeof(Milk)).transform;
            World.Make<SpriteRenderer>("nai", World.Make("ping", bottle).transform).sprite = World.Sprite();
            cup = Cup("bei", room, V(3.5f, -3), 2);
        });
        Host.Frame();
        Drag(V(3, -2), V(0, 1.5f));
        Host.Run(0.4f);
        Assert.True(World.Printed("sound majiu_wu_16") && stream.color.a > 0);
        Assert.Equal(125, bottle.GetChild(0).eulerAngles.z, 1);
        Host.Run(1.5f);
        Assert.Same(milk, cup.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        Host.ReleaseWorld(V(0, 1.5f));
        Host.Run(0.4f);
        Assert.Equal(0, Signed(bottle.GetChild(0).eulerAngles.z), 1);
    }

    [Fact]
    public void StableDoorsLotusAndBothBoxesFilledStartTheSecret()
    {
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
            Set(mews.BGContrl, "Light", dark = World.Make<SpriteRenderer>("dark"));
            mews.BGM1 = World.Make<AudioSource>("bgm1");
            mews.BGM2 = World.Make<AudioSource>("bgm2");
            Button("men", room, V(-3, 0), mews.OpenTheDoor);
            Button("hehua_anniu", room, V(3, 0), mews.OpenHe);
        });
        mews.BGM1.Play();
        Host.Tap(V(-3, 0));
        Host.Tap(V(3, 0));
        Host.Run(1.1f);
        Assert.Equal(-24.1f, mews.Door_1.localPosition.x, 3);
        Assert.Equal(-15f, mews.Door_2.localPosition.x, 3);
        Assert.Equal("dj_hd", Playing(mews.UAC_hehua)); // after "dj_kai" has opened it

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
        BGContrl.SM_Count = 0;
    }

    [Fact]
    public void SheepIsTappedShornThriceToBaldAndTwoWoolsDroppedTogetherMakeClothing()
    {
        World.Fresh();
        Sheep sheep = null;
        Sprite[] clothes = { World.Sprite(), World.Sprite() };
        Host.Load(() =>
        {
            var room = Room("Barton");
            var assets = World.Make("assets");
            assets.SetActive(false);
            var wool = Thing("yangmao", assets.transform, V(0, 0), ObjType.other, typeof(Wool));
            wool.GetComponent<Wool>().sprites = clothes;
            var go = World.Make("yang", room, typeof(SpriteRenderer), typeof(BoxCollider), typeof(UnityArmatureComponent));
            go.GetComponent<UnityArmatureComponent>().animation.animations["dj"] = new AnimationData { playTimes = 1 };
            Order(go, ObjType.animals);
            (sheep = go.AddComponent<Sheep>()).Prefab = wool;
            go.AddComponent<ModelButton>().MyOnClick.AddListener(sheep.OnClick);
            go.transform.position = V(0, -2.5f);
            Thing("tuimaoji", room, V(-4, 0), ObjType.other, typeof(tuimaoji)).GetComponent<tuimaoji>().Sheeps = new[] { sheep };
        });
        Host.Tap(V(0, -2.5f));
        Assert.Equal("dj", Playing(sheep));
        Host.Run(1.1f);
        Assert.Equal("hd", Playing(sheep));

        Drag(V(-4, 0), V(0, -2.5f));
        Host.Run(2.5f);
        Assert.True(Heard(11) && sheep.IsBald);
        Assert.Equal(3, Object.FindObjectsOfType<Wool>().Length);
        Assert.Equal("timao_hd", Playing(sheep));
        Host.MoveWorld(V(4, 0));
        Host.ReleaseWorld(V(4, 0));
        Host.Run(1);

        // The three wools lie on one spot: the one picked up and dropped there merges with one other.
        var first = Object.FindObjectsOfType<Wool>()[0].gameObject;
        Host.Tap(V(0, -3.8f));
        Host.Frame();
        Assert.Contains(first.name, new[] { "peishi_3", "yi2" });
        Assert.Same(clothes[first.name == "yi2" ? 1 : 0], first.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(ObjType.clothes, first.GetComponent<OrderContrl>()._type);
        Assert.Single(Object.FindObjectsOfType<Wool>());
        Assert.True(Heard(13) && World.Printed("effect eat"));
    }

    [Fact]
    public void EggLeavesTheHenhouseHatchesInTheIncubatorUpToTwentyChicksGoldEggAndHouseDoors()
    {
        World.Fresh();
        Incubator.Count = 19;
        Henhouse hens = null;
        GameObject egg = null, door = null, gold = null, hen = null, mill = null;
        Transform slotA = null, slotB = null;
        SpriteRenderer flash = null;
        Sprite[] prizes = { World.Sprite(), World.Sprite() };
        Host.Load(() =>
        {
            var room = Room("Barton");
            (hens = World.Make<Henhouse>("jiwo", room)).haveEgg = true;
            egg = Thing("Egg", room, V(-4, -2), ObjType.other, typeof(egg));
            egg.GetComponent<egg>().henhouse = hens;
            World.Make("ke", egg.transform);
            World.Make("xiaoji", egg.transform).SetActive(false);
            var inc = World.Make("fuhuaqi", room, typeof(BoxCollider), typeof(ModelButton), typeof(Incubator));
            inc.transform.position = V(3, 0);
            World.Make("a", inc.transform);
            door = World.Make("door", inc.transform);
            World.Make("b", inc.transform);
            var open = World.Make("door_open", inc.transform, typeof(BoxCollider), typeof(ModelButton));
            open.transform.localPosition = V(0, 0, -1);
            open.SetActive(false);
            slotA = Cup("wo1", inc.transform, V(2.2f, -0.5f, 1), 1.5f);
            slotB = Cup("wo2", inc.transform, V(3.8f, -0.5f, 1), 1.5f);
            World.Make("Egg", slotB);
            (inc.GetComponent<Incubator>().Light = flash = World.Make<SpriteRenderer>("deng", inc.transform)).color = Color.clear;
            gold = Thing("GoldEgg", room, V(0, 2), ObjType.other, typeof(egg), typeof(ModelButton));
            gold.GetComponent<egg>().sprites = prizes;
            gold.GetComponent<ModelButton>().MyOnClick.AddListener(gold.GetComponent<egg>().SmashGoldEgg);
            hen = Button("jiwo_men", room, V(-4, 3), () => hen.GetComponent<HouseClickEvents>().HenHouse());
            mill = Button("fengche", room, V(-1, 3), () => mill.GetComponent<HouseClickEvents>().Windmill());
            foreach (var house in new[] { hen, mill })
            {
                house.AddComponent<HouseClickEvents>();
                for (int i = 0; i < 3; i++) World.Make("part" + i, house.transform).SetActive(house == hen || i != 1);
            }
        });
        Host.Frame();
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

        Host.Tap(V(0, 2));
        Assert.Contains(gold.GetComponent<SpriteRenderer>().sprite, prizes);
        Assert.Null(gold.GetComponent<egg>());

        Host.Tap(V(-4, 3));
        Host.Tap(V(-1, 3));
        Host.Run(0.7f);
        Assert.Equal(-3, hen.transform.GetChild(0).localPosition.x, 3);
        Assert.Equal(2.95f, hen.transform.GetChild(1).localPosition.x, 3);
        Assert.True(mill.transform.GetChild(1).gameObject.activeSelf && !mill.transform.GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void BarnComputerKeyFreesTheDinosaursFeetMoveTapFillsTheBucketMusicStops()
    {
        World.Fresh();
        BartonOtherEvents barn = null;
        Transform key = null, feet = null;
        Sprite[] screens = { World.Sprite(), World.Sprite() };
        Host.Load(() =>
        {
            var room = Room("Barton");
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
            for (int i = 0; i < 5; i++) World.Make("jiao" + i, feet).transform.localPosition = V(0, 0, i < 3 ? 0 : 5);
            feet.GetChild(3).gameObject.AddComponent<BoxCollider2D>().enabled = false;
            (barn.Water = World.Make("shui", room).transform).localScale = V(1, 0, 1);
            Button("longtou", room, V(7, 0), barn.Running_water);
            (barn.WaterPoint = World.Make("jieshui", room).transform).position = V(2, -1);
            var bucket = Thing("tong", room, V(-3, -3), ObjType.other);
            bucket.GetComponent<ModelDrag>().DragEvent.AddListener(barn.BucketDrag);
            (barn.WaterInBucket = World.Make<SpriteRenderer>("tongshui", bucket.transform)).color = new Color(1, 1, 1, 0);
            Button("yinyue", room, V(7, -3), barn.StopMic);
        });
        AudionManager.GetInstance().PlaySound(24);
        Host.Tap(V(-7, 3));
        Assert.Same(screens[1], barn.Computer.sprite);

        Drag(V(-3, 0), V(2, 2));
        Host.ReleaseWorld(V(2, 2));
        Assert.True(key == null && Heard(12) && World.Printed("effect eat"));
        Assert.Equal("开锁", Playing(barn.UAC_kl_lock));
        Host.Run(1.1f);
        Assert.True(!barn.UAC_kl_lock.gameObject.activeSelf && barn.Dinosaurs[0].activeSelf && barn.dilao.activeSelf);

        Host.Tap(V(5, 3));
        Assert.True(feet.GetChild(4).localPosition.z == 0 && feet.GetChild(3).GetComponent<BoxCollider2D>().enabled);

        Host.Tap(V(7, 0));
        Drag(V(-3, -3), V(2, -1));
        Host.ReleaseWorld(V(2, -1));
        Host.Run(0.7f);
        Assert.Equal(1.2f, barn.Water.localScale.y, 3);
        Assert.Equal(1, barn.WaterInBucket.color.a, 3);

        Host.Tap(V(7, -3));
        Assert.False(AudionManager.GetInstance().IsPlaying(24));
    }

    [Fact]
    public void WindmillSecretBoxTiltLightsFaucetAndTheTissueWipesThePuddle()
    {
        World.Fresh();
        WindmillOtherEvents mill = null;
        Transform box = null, tilt = null, faucet = null;
        DOTweenAnimation lamp = null;
        SpriteRenderer puddle = null;
        Host.Load(() =>
        {
            var room = Room("Windmill");
            (mill = room.gameObject.AddComponent<WindmillOtherEvents>()).particlesystem = World.Make<ParticleSystem>("lizi", room);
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
            var other = World.Make<SpriteRenderer>("feng_wu_40 (1)", World.Make("water_faucet2", room).transform);
            foreach (var p in new[] { puddle, other })
            {
                p.sprite = World.Sprite(2, 0.5f);
                p.color = new Color(1, 1, 1, 0);
            }
            puddle.transform.localPosition = V(0, -3);
            other.transform.position = V(-6, -3);
            Thing("zhijin", room, V(-3, -1), ObjType.other, typeof(Tissue));
        });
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
        Assert.Equal(1, puddle.color.a, 3);
        Drag(V(-3, -1), V(3, -2));
        Host.ReleaseWorld(V(3, -2));
        Host.Run(1.1f);
        Assert.Equal(0, puddle.color.a, 3);
    }

    [Fact]
    public void FlowerDroppedOnAnotherKindMakesItsBouquetAndPropsToggle()
    {
        World.Fresh();
        CompoundContrl rose = null;
        GameObject lily = null, prop = null;
        Sprite[] bouquets = { World.Sprite(), World.Sprite(), World.Sprite() };
        Host.Load(() =>
        {
            var room = Room("Florist");
            var florist = room.gameObject.AddComponent<FloristOtherEvents>();
            florist.sprites = bouquets;
            rose = Thing("hua1", room, V(-3, -3.5f), ObjType.other, typeof(CompoundContrl)).GetComponent<CompoundContrl>();
            lily = Thing("hua2", room, V(2, -3.5f), ObjType.other, typeof(CompoundContrl));
            lily.GetComponent<CompoundContrl>()._CompoundType = CompoundType.flower_2;
            prop = World.Make("baishe", room);
            Button("kaiguan", room, V(0, 3), () => florist.GameObjectSetActive(prop));
        });
        Host.Frame();
        Drag(V(-3, -3.5f), V(2, -3.4f));
        Host.ReleaseWorld(V(2, -3.4f));
        Assert.Equal(CompoundType.bouquet_1, rose._CompoundType);
        Assert.Same(bouquets[0], rose.GetComponent<SpriteRenderer>().sprite);
        Assert.True(!lily.activeSelf && lily.transform.parent == rose.transform);
        Assert.True(Heard(1) && World.Printed("effect eat"));
        Host.Tap(V(0, 3));
        Assert.False(prop.activeSelf);
    }
}

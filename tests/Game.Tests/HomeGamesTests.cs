/*
 * Drives the home room's mini-games and helpers through the test host: dressing an animal, the
 * hanger, the chair, the card game, the germs, armature playback and UI tweens. Each fact builds
 * its scene with World helpers inside Host.Load or World.Room. It then advances time with Host.Run
 * or Host.Frame and gives input with Press, Move, Tap and Drop. It checks positions, active flags
 * and the lines the host prints for sounds, effects and errors. Facts that call World.Fresh start
 * from an empty world, and the helpers Near, Face, Thing and Germs keep the setup short.
 */
using System.Collections.Generic;
using System.Linq;
using DragonBones;
using Obj;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Util;
using Xunit;

public class HomeGamesTests
{
    /// <summary>
    /// Compares only x and y, because the Vector3 converts to a Vector2 and drops depth, and allows
    /// a tolerance of 0.01.
    /// </summary>
    static void Near(Vector2 expected, Vector3 actual) => Assert.True(Vector2.Distance(expected, actual) < 0.01f);

    /// <summary>
    /// The sprite of the first SpriteRenderer under c, which is how card faces are told apart.
    /// </summary>
    static Sprite Face(Component c) => c.GetComponentInChildren<SpriteRenderer>().sprite;

    // A thing standing at x above the ground (World.Thing), then the given scripts.
    static OrderContrl Thing(string name, Transform parent, float x, ObjType type, params System.Type[] more)
        => World.Thing(name, parent, new Vector3(x, 0), type, 1, 1, more);

    [Fact]
    public void ClothesDroppedOnAnAnimalChangeItsSlotAndTheAnimalDropsDung()
    {
        AnimalCloth cow = null;
        OrderContrl hatA = null, hatB = null;
        World.Room(room =>
        {
            var prefabs = World.Make("Prefabs");
            prefabs.SetActive(false);
            var animal = Thing("cow", room, 0, ObjType.animals, typeof(UnityArmatureComponent), typeof(AnimalCloth));
            World.Make("pos", animal.transform).transform.localPosition = new Vector3(0, -0.5f);
            cow = animal.GetComponent<AnimalCloth>();
            cow.MyOrder = animal;
            // The dung template sits under the inactive Prefabs root, so FindObjectsOfType skips
            // it and only clones named dung(Clone) are counted later.
            cow.Prefab = Thing("dung", prefabs.transform, 0, ObjType.other).gameObject;
            cow.sprite = World.Sprite();
            // skinDics is private and set by reflection: hatA maps to display index 1 and hatB to
            // index 2.
            World.Set(cow, "skinDics", new List<AnimalCloth.SkinDic> { new AnimalCloth.SkinDic("hatA", 1), new AnimalCloth.SkinDic("hatB", 2) });
            hatA = Thing("hatA", room, -4, ObjType.other, typeof(AnimationSkin));
            hatB = Thing("hatB", room, 4, ObjType.other, typeof(AnimationSkin));
            // Both hats target the same slot, so the second drop replaces the first.
            hatA.GetComponent<AnimationSkin>().SlotName = hatB.GetComponent<AnimationSkin>().SlotName = "hat";
        }, "Home", -3);
        var slot = cow.GetComponent<UnityArmatureComponent>().armature.GetSlot("hat");
        foreach (var hat in new[] { hatA, hatB })
        {
            // A hat dropped on the cow hides at once and becomes the cow's child.
            World.Drop(hat, 0.3f, 0.2f, 0);
            Assert.False(hat.gameObject.activeSelf);
            Assert.Same(cow.transform, hat.transform.parent);
        }
        // After a second the slot shows hatB's index 2, and the displaced hatA is active again
        // under Ground, with no error printed.
        Host.Run(1);
        Assert.Equal(2, slot.displayIndex);
        Assert.True(hatA.gameObject.activeSelf);
        Assert.Equal("Ground", hatA.transform.parent.name);
        Assert.False(World.Printed("error"));

        // Twenty calls must leave at least one dung and fewer than twenty, so a call does not
        // always drop dung; every clone shows cow.sprite.
        for (int i = 0; i < 20; i++) cow.DoShit();
        var dung = Object.FindObjectsOfType<OrderContrl>().Where(o => o.name == "dung(Clone)").ToList();
        Assert.InRange(dung.Count, 1, 19);
        Assert.All(dung, d => Assert.Same(cow.sprite, d.Sr.sprite));
    }

    [Fact]
    public void TouchingTheHangerPullsAGarmentIntoADrag()
    {
        GameObject coat = null;
        var room = World.Room(r =>
        {
            var hanger = World.Make("hanger", r, typeof(SpriteRenderer), typeof(BoxCollider), typeof(HangerOrModel));
            var cloth = World.Thing("yifu", hanger.transform, Vector3.zero);
            cloth.sprites = new[] { World.Sprite() }; // a single sprite: it keeps it
            coat = cloth.gameObject;
            coat.SetActive(false);
        }, "Home");
        // Pressing the hanger takes the inactive coat out from under it and puts it in the room,
        // and the following move carries it to (3, 1).
        Host.PressWorld(Vector3.zero);
        Assert.Same(room, coat.transform.parent);
        Host.MoveWorld(new Vector3(3, 1));
        Near(new Vector2(3, 1), coat.transform.position);
    }

    [Fact]
    public void AFingerOnTheChairSlidesItSidewaysWithinItsLimits()
    {
        World.Fresh();
        Transform chair = null;
        Host.Load(() =>
        {
            World.Camera();
            chair = World.Make("chair", null, typeof(BoxCollider), typeof(ChairMove)).transform;
            chair.position = new Vector3(5, 1);
            chair.GetComponent<ChairMove>().Source = World.Make<AudioSource>("creak");
            World.Make<BoxCollider>("table").transform.position = new Vector3(-5, 0);
        });
        Host.Frame();
        Host.PressWorld(new Vector3(-5, 0)); // on another thing: the chair stays and is silent
        Host.MoveWorld(new Vector3(-3, 0));
        Host.ReleaseWorld(new Vector3(-3, 0));
        Near(new Vector2(5, 1), chair.position);
        // Pressing the chair itself grabs it, and a move to (6.5, 3) changes only x, so y stays at
        // 1.
        Host.PressWorld(new Vector3(5, 1));
        Host.MoveWorld(new Vector3(6.5f, 3));
        Near(new Vector2(6.5f, 1), chair.position);
        // A move far to the right, to x 20, stops the chair at x 8.
        Host.MoveWorld(new Vector3(20, 3));
        Near(new Vector2(8, 1), chair.position);
        Assert.Single(Host.Output, "sound creak"); // it creaks when it takes the finger
    }

    [Fact]
    public void TheCardGameDealsFourPairsAndClosesAfterTheLast()
    {
        World.Fresh();
        // Registers 28 clips named s0 to s27, so ids 24 to 27, which the card game plays, exist
        // and print as "sound sN".
        for (int i = 0; i < 28; i++) AudionManager.GetInstance().AddSound(new AudioClip { name = "s" + i });
        CardGameMagr game = null;
        var cards = new Card[8];
        Host.Load(() =>
        {
            World.Camera();
            game = World.Make<CardGameMagr>("cards");
            game.Allsprites = Enumerable.Range(0, 6).Select(i => World.Sprite()).ToArray();
            for (int i = 0; i < 8; i++)
            {
                var c = cards[i] = World.Make("card" + i, game.transform, typeof(BoxCollider), typeof(Card)).GetComponent<Card>();
                // Lays the cards out in a 4 by 2 grid: i % 4 * 2 - 3 gives x values -3, -1, 1 and
                // 3, and i / 4 * 3 - 1.5 gives y -1.5 for cards 0 to 3 and 1.5 for cards 4 to 7.
                c.transform.localPosition = new Vector3(i % 4 * 2 - 3, i / 4 * 3 - 1.5f);
                World.Make<SpriteRenderer>("face", c.transform);
            }
            World.Make<ParticleSystem>("win", game.transform);
        });
        // After six seconds the deal is over: s24 has played and every card rests at its endPos.
        Host.Run(6);
        Assert.True(World.Printed("sound s24"));
        Assert.All(cards, c => Near(c.endPos, c.transform.localPosition));
        // Grouping by TypeID must give four pairs, each pair sharing one face, and the four faces
        // must all differ.
        var pairs = cards.GroupBy(c => c.TypeID).Select(g => g.ToArray()).ToArray();
        Assert.All(pairs, p => Assert.Same(Face(p[0]), Face(p[1])));
        Assert.Equal(4, pairs.Select(p => Face(p[0])).Distinct().Count());

        // Two cards from different pairs: after 1.2 s the mismatch sound s27 has played, and both
        // cards have turned back so that transform.right points along +x.
        Host.Tap(pairs[0][0].transform.position);
        Host.Tap(pairs[1][0].transform.position);
        Host.Run(1.2f);
        Assert.True(World.Printed("sound s27"));
        Assert.All(new[] { pairs[0][0], pairs[1][0] }, c => Near(Vector2.right, c.transform.right));

        // Both cards of a pair hide within 0.6 s. After the last pair, s26, s25 and the win effect
        // have printed, and 2.5 s later the whole game is inactive.
        foreach (var p in pairs)
        {
            Host.Tap(p[0].transform.position);
            Host.Tap(p[1].transform.position);
            Host.Run(0.6f);
            Assert.False(p[0].gameObject.activeSelf || p[1].gameObject.activeSelf);
        }
        Assert.True(World.Printed("sound s26") && World.Printed("sound s25") && World.Printed("effect win"));
        Host.Run(2.5f);
        Assert.False(game.gameObject.activeSelf);
    }

    // Red and blue germs under Home/Germs/group; the camera holds MoveCamera and its own Canvas.
    static Bacteria[] Germs(int count)
    {
        var germs = new Bacteria[count];
        Host.Load(() =>
        {
            var cam = World.Camera();
            cam.gameObject.AddComponent<MoveCamera>();
            World.Make("Canvas", cam.transform);
            World.Make<ParticleSystem>("eat");
            var room = World.Make("Home").transform;
            World.Make("Canvas", room);
            var group = World.Make("group", World.Make("Germs", room).transform, typeof(AudioSource)).transform;
            var finish = World.Make<ParticleSystem>("finish", room);
            for (int i = 0; i < count; i++)
            {
                // Each germ is a tappable ModelButton with two sprites to blink between, and all
                // of them share the finish effect.
                var g = germs[i] = World.Make("germ" + i, group, typeof(SpriteRenderer), typeof(BoxCollider), typeof(ModelButton), typeof(Bacteria)).GetComponent<Bacteria>();
                // Germs stand two units apart, so six of them run x -5, -3, -1, 1, 3 and 5.
                g.transform.position = new Vector3(i * 2 - 5, 0);
                g.sprites = new[] { World.Sprite(), World.Sprite() };
                // i % 2 alternates the enum value, 0 for even and 1 for odd, so germs[0] is the
                // red germ the later facts rely on.
                g._bacteria = (Bacteria.bacteria)(i % 2);
                g.Finish = finish;
            }
        });
        return germs;
    }

    [Fact]
    public void TappingSixGermsPlaysTheFinishAndBringsTheRoomBack()
    {
        World.Fresh();
        var germs = Germs(6);
        var cam = Camera.main.transform;
        var room = GameObject.Find("Home").transform;
        Host.Frame();
        // On the first frame the game hides the camera's Canvas and disables MoveCamera.
        Assert.False(cam.Find("Canvas").gameObject.activeSelf || cam.GetComponent<MoveCamera>().enabled);
        // Tapping all six prints the eat effect, the finish effect and the group's sound, and
        // moves the finish effect to (0, 5.4).
        foreach (var g in germs) Host.Tap(g.transform.position);
        Assert.True(World.Printed("effect eat") && World.Printed("effect finish") && World.Printed("sound group"));
        Near(new Vector2(0, 5.4f), germs[0].Finish.transform.position);
        // Five seconds later every germ is fully transparent, both Canvases and MoveCamera are
        // back, and Germs is inactive.
        Host.Run(5);
        Assert.All(germs, g => Assert.Equal(0f, g.GetComponent<SpriteRenderer>().color.a));
        Assert.True(cam.Find("Canvas").gameObject.activeSelf && room.Find("Canvas").gameObject.activeSelf && cam.GetComponent<MoveCamera>().enabled);
        Assert.False(room.Find("Germs").gameObject.activeSelf);
        // The sprite is cleared first, so the later NotNull proves that blinking restarted after
        // reactivation.
        germs[0].GetComponent<SpriteRenderer>().sprite = null;
        room.Find("Germs").gameObject.SetActive(true); // played again: the red germ blinks again
        Host.Run(1.6f);
        Assert.NotNull(germs[0].GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void DisablingAGermStopsItsBlinking()
    {
        World.Fresh();
        var red = Germs(1)[0];
        Host.Run(0.5f);
        // The germ is disabled half a second in, and 1.5 s later its sprite must still be null, so
        // nothing set it again.
        red.enabled = false;
        Host.Run(1.5f);
        Assert.Null(red.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void ArmatureHelpersPlayAClipOnceAndReturnToIdle()
    {
        World.Fresh();
        PlayerDragonRese pig = null;
        PlayDragon button = null;
        Host.Load(() =>
        {
            pig = World.Make("pig", null, typeof(UnityArmatureComponent), typeof(PlayerDragonRese)).GetComponent<PlayerDragonRese>();
            // DefaulStateName is private and set by reflection; it names the clip the pig returns
            // to.
            World.Set(pig, "DefaulStateName", "idle");
            button = World.Make<PlayDragon>("button");
            button.UAC = World.Make<UnityArmatureComponent>("duck");
            button.playtimes = 2;
        });
        int played = 0, over = 0, completes = 0;
        pig.PlayEvent.AddListener(() => played++);
        pig.OverEvent.AddListener(() => over++);
        var clips = pig.GetComponent<UnityArmatureComponent>().animation;
        // Play raises PlayEvent at once. After 1.1 s OverEvent has fired once and the last clip is
        // idle.
        pig.Play("jump");
        Assert.Equal((1, 0, "jump"), (played, over, clips.lastAnimationName));
        Host.Run(1.1f);
        Assert.Equal((1, 1, "idle"), (played, over, clips.lastAnimationName));

        button.UAC.AddDBEventListener(EventObject.COMPLETE, (type, e) => completes++);
        // With playtimes 2, no COMPLETE event has fired by 1.5 s, and exactly one has fired by 2.1
        // s.
        button.Play("wave");
        Host.Run(1.5f);
        Assert.Equal((0, "wave"), (completes, button.UAC.animation.lastAnimationName));
        Host.Run(0.6f);
        Assert.Equal(1, completes);
    }

    [Fact]
    public void UiHelpersMoveAndFadeThingsAndTheCarouselFollowsItsCurves()
    {
        World.Fresh();
        var arrow = World.Make("arrow").transform;
        // Move is called once per frame; after 60 frames at speed 3 the arrow is at x 1.
        for (int i = 0; i < 60; i++) { Host.Frame(); UI_Util.Move(arrow, 3, Direction.right); }
        Near(new Vector2(1, 0), arrow.position);
        // MoveToPiont, also called once per frame, brings the arrow to (1, 2) within 30 frames.
        for (int i = 0; i < 30; i++) { Host.Frame(); UI_Util.MoveToPiont(arrow, new Vector3(1, 2), 0.1f); }
        Near(new Vector2(1, 2), arrow.position);

        var image = World.Make<Image>("picture");
        // ImageChange starts the image fully transparent; it is about halfway after 0.3 s and
        // opaque by 0.6 s.
        UI_Util.ImageChange(image, 2);
        Assert.Equal(0f, image.color.a);
        Host.Run(0.3f);
        Assert.InRange(image.color.a, 0.4f, 0.7f);
        Host.Run(0.3f);
        Assert.True(image.color.a >= 1);

        UI_Control_ScrollFlow flow = null;
        UI_Control_ScrollFlow_Item item = null;
        Host.Load(() =>
        {
            flow = new GameObject("carousel", typeof(RectTransform), typeof(UI_Control_ScrollFlow)).GetComponent<UI_Control_ScrollFlow>();
            ((RectTransform)flow.transform).sizeDelta = new Vector2(1200, 400);
            // PositionCurve maps v from 0 to 1 linearly onto -600 to 600. The alpha and scale
            // curves share the keys 0.5, 1 and 0.5 at v 0, 0.5 and 1.
            flow.PositionCurve = AnimationCurve.Linear(0, -600, 1, 600);
            flow.ApaCurve = flow.ScaleCurve = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(0.5f, 1), new Keyframe(1, 0.5f));
            var go = new GameObject("item", typeof(RectTransform), typeof(Image), typeof(UI_Control_ScrollFlow_Item));
            go.transform.SetParent(flow.transform, false);
            item = go.GetComponent<UI_Control_ScrollFlow_Item>();
            // v 0.25 gives x = -600 + 0.25 * 1200 = -300, and gives 0.75 for alpha and scale,
            // halfway between the flat-tangent keys 0.5 and 1.
            item.v = 0.25f;
        });
        Host.Frame();
        Assert.Equal((-300f, 0.75f, 0.75f), (item.rect.localPosition.x, item.img.color.a, item.rect.localScale.x));
        ((IDragHandler)flow).OnDrag(new PointerEventData { delta = new Vector2(300, 0) }); // a quarter of its width
        // The 300-pixel drag moves v by 300 / 1200 = 0.25, to 0.5, so the item ends centred,
        // opaque and full size.
        Assert.Equal((0f, 1f, 1f), (item.rect.localPosition.x, item.img.color.a, item.rect.localScale.x));
    }
}

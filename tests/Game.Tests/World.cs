using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the few objects a test needs, as a scene would hold them, and drives them through the host.</summary>
static class World
{
    /// <summary>Clears the host and the saved values, with a landscape phone screen and an English system.</summary>
    public static void Fresh(string screen = "1920x1080", string language = "English")
    {
        Environment.SetEnvironmentVariable("GAME_QUIET", "1");
        Environment.SetEnvironmentVariable("GAME_PREFS", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".prefs"));
        Environment.SetEnvironmentVariable("GAME_SCREEN", screen);
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", language);
        Host.Reset();
        PlayerPrefs.DeleteAll();
        TouchFrame.CantClick = false;
    }

    /// <summary>A new object, under a parent if given, with components added in order.</summary>
    public static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    public static T Make<T>(string name, Transform parent = null) where T : Component
        => Make(name, parent, typeof(T)).GetComponent<T>();

    /// <summary>The main camera, orthographic, at z -10.</summary>
    public static Camera Camera(float size = 5)
    {
        var cam = Make<Camera>("Main Camera");
        cam.tag = "MainCamera";
        cam.orthographicSize = size;
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    /// <summary>A blank sprite of the given size in world units.</summary>
    public static Sprite Sprite(float width = 1, float height = 1)
        => UnityEngine.Sprite.Create(new Texture2D((int)(width * 100), (int)(height * 100)), new Rect(0, 0, width * 100, height * 100), new Vector2(0.5f, 0.5f));

    /// <summary>Whether the game or the host printed a line containing the text.</summary>
    public static bool Printed(string text) => Host.Output.Any(l => l != null && l.Contains(text));

    /// <summary>
    /// What a dragged thing (OrderContrl) looks up in the scene, and a room root with a flat ground at y -4 holding
    /// what build makes. Returns the room after one frame.
    /// </summary>
    public static Transform Room(Action<Transform> build)
    {
        Fresh();
        ColliderController.AreaList.Clear();
        ColliderController.cliffArea.Clear();
        Transform room = null;
        Host.Load(() =>
        {
            var cam = Camera();
            var move = cam.gameObject.AddComponent<MoveCamera>();
            move.enabled = false; move.Left = -30; move.Right = 30; // limits only
            Make<UnityEngine.Camera>("UICamera");
            var sc = Make<SceneContrl>("SceneContrl");
            sc.enabled = false; sc.MainCamera = cam.gameObject; sc.LoadedScene = new UnityEngine.Events.UnityEvent();
            Make<Cloth>("Cloth").enabled = false;
            Make<ParticleSystem>("eat");
            for (int i = 0; i < 20; i++) AudionManager.GetInstance().AddSound(new AudioClip { name = "clip" + i });
            room = Make("Room").transform;
            var ground = Make<LinearEquation>("Ground", room);
            ground.tag = "Ground";
            foreach (var x in new[] { -20, 20 }) Make("p", ground.transform).transform.position = new Vector3(x, -4);
            build(room);
        });
        Host.Frame();
        return room;
    }

    /// <summary>A draggable thing of the kind, w wide and 1 high, resting on the ground at x.</summary>
    public static OrderContrl Thing(string name, Transform parent, float x, ObjType type = ObjType.other, float w = 1)
    {
        var go = Make(name, parent, typeof(SpriteRenderer), typeof(BoxCollider), typeof(ModelDrag), typeof(OrderContrl));
        go.transform.position = new Vector3(x, -3.5f);
        go.GetComponent<SpriteRenderer>().sprite = Sprite(w);
        go.GetComponent<BoxCollider>().size = new Vector3(w, 1, 0.2f);
        var o = go.GetComponent<OrderContrl>();
        o._type = type;
        o.StartData = new System.Collections.Generic.List<StartParentData>();
        return o;
    }

    /// <summary>A finger takes the thing, carries it to the point and lets go; then it settles.</summary>
    public static void Drop(Component thing, float x, float y = 0, float settle = 1.5f)
    {
        Host.PressWorld(thing.transform.position);
        Host.MoveWorld(new Vector3(x, y));
        Host.ReleaseWorld(new Vector3(x, y));
        Host.Run(settle);
    }
}

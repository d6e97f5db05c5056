using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
        ModelDrag.haveClick = false;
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

    /// <summary>An Inspector field of the object or a base class, private ones too.</summary>
    static FieldInfo Field(object o, string name)
    {
        for (var t = o.GetType(); ; t = t.BaseType)
            if (t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) is FieldInfo f) return f;
    }

    public static void Set(object o, string field, object value) => Field(o, field).SetValue(o, value);

    public static object Get(object o, string field) => Field(o, field).GetValue(o);

    /// <summary>
    /// What a dragged thing (OrderContrl) looks up in the scene (cameras, a SceneContrl, the clothes table, the "eat"
    /// effect, also as a prefab, and 30 sounds "s0".."s29"), and a room root with a flat ground at y holding what
    /// build makes, loaded as a scene of the room's name if asked. Returns the room after one frame.
    /// </summary>
    public static Transform Room(Action<Transform> build = null, string name = "Room", float ground = -4, bool asScene = false)
    {
        Fresh();
        ColliderController.AreaList.Clear();
        ColliderController.cliffArea.Clear();
        Transform room = null;
        Action load = () =>
        {
            var cam = Camera();
            var move = cam.gameObject.AddComponent<MoveCamera>();
            move.enabled = false; move.Left = -30; move.Right = 30; // limits only
            Make<UnityEngine.Camera>("UICamera");
            var sc = Make<SceneContrl>("SceneContrl");
            sc.enabled = false; sc.MainCamera = cam.gameObject;
            Make<Cloth>("Cloth");
            Host.AddPrefab("eat", Make<ParticleSystem>("eat").gameObject);
            for (int i = 0; i < 30; i++) AudionManager.GetInstance().AddSound(new AudioClip { name = "s" + i });
            room = Make(name).transform;
            var line = Make<LinearEquation>("Ground", room);
            line.tag = "Ground";
            foreach (var x in new[] { -99, 99 }) Make("p", line.transform).transform.position = new Vector3(x, ground);
            build?.Invoke(room);
        };
        if (!asScene) Host.Load(load);
        else { Host.AddScene(name, load); UnityEngine.SceneManagement.SceneManager.LoadScene(name); Host.Frame(); }
        Host.Frame();
        return room;
    }

    /// <summary>A draggable thing of the kind, w by h, at the point, with more scripts after its OrderContrl.</summary>
    public static OrderContrl Thing(string name, Transform parent, Vector3 at, ObjType type = ObjType.other, float w = 1, float h = 1, params Type[] more)
    {
        var go = Make(name, parent, new[] { typeof(SpriteRenderer), typeof(BoxCollider), typeof(ModelDrag), typeof(OrderContrl) }.Concat(more).ToArray());
        go.transform.position = at;
        go.GetComponent<SpriteRenderer>().sprite = Sprite(w, h);
        go.GetComponent<BoxCollider>().size = new Vector3(w, h, 1);
        var o = go.GetComponent<OrderContrl>();
        o._type = type;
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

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
}

// Stand-in for Unity's Time, Input, Screen and Camera: host-fed touches (touch 0 mirrored as the mouse,
// with OnMouseDown/OnMouseUpAsButton on the collider under it) and an orthographic main camera.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        internal static int frameCount;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly List<Touch> fingers = new List<Touch>();
        internal static GameObject mouseOver;

        public static int touchCount => fingers.Count;
        public static Touch GetTouch(int index) => fingers[index];
        public static Vector3 mousePosition => fingers.Count > 0 ? (Vector3)fingers[0].position : Vector3.zero;
        /// <summary>
        /// Only button 0, driven by finger 0, ever reads as pressed in this stub; Unity also
        /// reports buttons 1 and 2 from a mouse.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && fingers.Any(t => t.fingerId == 0);
        public static bool GetMouseButtonDown(int button) => Phase(button) == TouchPhase.Began;
        public static bool GetMouseButtonUp(int button) => Phase(button) == TouchPhase.Ended;
        static TouchPhase? Phase(int button) => button == 0 && fingers.Any(t => t.fingerId == 0) ? fingers.First(t => t.fingerId == 0).phase : (TouchPhase?)null;

        internal static void Set(int finger, Vector2 screen, TouchPhase phase)
        {
            int i = fingers.FindIndex(t => t.fingerId == finger);
            var touch = new Touch { fingerId = finger, position = screen, phase = phase };
            if (i < 0) fingers.Add(touch); else fingers[i] = touch;
            Host.Frame();
        }

        internal static void EndFrame()
        {
            fingers.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < fingers.Count; i++) { var t = fingers[i]; t.phase = TouchPhase.Stationary; fingers[i] = t; }
        }

        /// <summary>
        /// This stub sends only OnMouseDown, OnMouseDrag, OnMouseUp and OnMouseUpAsButton, and only
        /// for BoxCollider or Collider2D hits; Unity also sends OnMouseEnter, OnMouseOver and
        /// OnMouseExit.
        /// </summary>
        internal static void MouseMessages()
        {
            var phase = Phase(0);
            if (phase == null || Camera.main == null) return;
            var ray = Camera.main.ScreenPointToRay(mousePosition);
            GameObject under = Physics.Raycast(ray, out var hit) ? hit.collider.gameObject
                : Physics2D.Raycast(Camera.main.ScreenToWorldPoint(mousePosition), Vector2.zero).collider?.gameObject;
            if (phase == TouchPhase.Began)
            {
                mouseOver = under;
                if (under != null) Host.SendToObject(under, "OnMouseDown");
            }
            else if (phase == TouchPhase.Ended && mouseOver != null)
            {
                var down = mouseOver;
                mouseOver = null;
                Host.SendToObject(down, "OnMouseUp");
                if (under == down) Host.SendToObject(down, "OnMouseUpAsButton");
            }
            else if (mouseOver != null) Host.SendToObject(mouseOver, "OnMouseDrag");
        }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Screen
    {
        /// <summary>The screen size in pixels comes from the "screen" setting, as WIDTHxHEIGHT.</summary>
        public static int width => Size(0);
        public static int height => Size(1);
        static int Size(int i) => int.Parse(Host.Setting("screen", "1920x1080").Split('x')[i]);
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// This stub's camera always projects orthographically, whatever orthographic holds; Unity
        /// uses a perspective projection when it is false.
        /// </summary>
        public bool orthographic = true;
        public float orthographicSize = 5;

        public static Camera main
            => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        float aspect => (float)Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
            => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        public Vector3 ViewportToWorldPoint(Vector3 v)
            => transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2 * orthographicSize * aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z);
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            return new Vector3((local.x / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                (local.y / (2 * orthographicSize) + 0.5f) * Screen.height, local.z);
        }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
    }
}

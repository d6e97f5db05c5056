// Stand-in for Unity's renderers, sprites, textures, particles and audio: what the game reads and sets
// on them. Nothing is drawn or heard; a sound that plays is reported to the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // Size from the PNG header; like Unity, anything else gives an 8x8 texture.
        internal static Texture2D FromPng(byte[] bytes)
        {
            bool png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
            return png ? new Texture2D(BigEndian(bytes, 16), BigEndian(bytes, 20)) : new Texture2D(8, 8);
        }

        static int BigEndian(byte[] bytes, int at) => bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        Vector2 pivot;
        float pixelsPerUnit;

        /// <summary>pivot is a fraction of the rect, as in Unity.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
            => new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture?.name };

        public Bounds bounds
        {
            get
            {
                var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
                return new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0), size);
            }
        }
    }

    public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public SpriteMaskInteraction maskInteraction;
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                var b = sprite.bounds;
                return Corners.Aabb(transform, b.center, b.size);
            }
        }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Host.Log("effect " + name); }
        public void Stop() => isPlaying = false;
    }

    /// <summary>A clip lasts one second unless given another length.</summary>
    public class AudioClip : Object
    {
        public float length { get; set; } = 1;
    }

    /// <summary>A source plays until stopped, or, unless it loops, until its clip has played its length.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        bool playing;
        float endsAt;
        public bool isPlaying => playing && (loop || Time.time < endsAt);
        public void Play()
        {
            playing = true;
            endsAt = Time.time + (clip != null ? clip.length : 1);
            Host.Log("sound " + (clip != null ? clip.name : name) + (mute ? " (muted)" : ""));
        }
        public void Pause() => playing = false;
        public void Stop() => playing = false;
    }
}

namespace UnityEngine.Rendering
{
    public sealed class SortingGroup : Behaviour
    {
        public int sortingOrder;
    }
}

namespace UnityEngine.Audio
{
    // Only makes the namespace exist: a script names it and uses none of its types.
    public static class AudioNamespace { }
}

namespace UnityEngine.Networking
{
    // Only makes the namespace exist: a script names it and uses none of its types.
    public static class NetworkingNamespace { }
}

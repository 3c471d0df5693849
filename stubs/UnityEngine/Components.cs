// The engine's stand-in (not Unity): assets and the built-in components the scripts use. Nothing is
// drawn or heard: each records what it would show or play, for the player to print.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Sprite : Object { }

    public class Font : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>What was started on any source, in order: the source, the clip, and whether it was muted.</summary>
        public static readonly List<(AudioSource source, AudioClip clip, bool muted)> History = new List<(AudioSource, AudioClip, bool)>();

        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        /// <summary>
        /// isPlaying stays true after a clip would have ended and only goes false through Stop,
        /// unlike Unity, where it turns false once a non-looping clip finishes.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            History.Add((this, clip, mute));
        }

        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) => History.Add((this, oneShot, mute));
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class LensFlare : Behaviour
    {
        public float brightness { get; set; } = 1f;
    }

    public class Animator : Behaviour
    {
        public List<string> Triggers { get; } = new List<string>();
        public void SetTrigger(string name) => Triggers.Add(name);
    }

    public class Canvas : Behaviour
    {
        public int targetDisplay { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public float referencePixelsPerUnit { get; set; } = 100f;
    }

    /// <summary>An orthographic camera: orthographicSize is half the view's height in world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        /// <summary>
        /// Returns the first active, enabled camera of any tag, unlike Unity, which looks for an
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.Objects)
                {
                    var camera = go.GetComponent<Camera>();
                    if (camera != null && camera.isActiveAndEnabled) return camera;
                }
                return null;
            }
        }

        /// <summary>
        /// Maps as an unrotated orthographic camera whatever its rotation, unlike Unity, which uses
        /// the camera's full transform and projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var halfHeight = orthographicSize;
            var halfWidth = halfHeight * Screen.width / Screen.height;
            var origin = transform.position;
            return new Vector3(
                origin.x + (position.x / Screen.width * 2 - 1) * halfWidth,
                origin.y + (position.y / Screen.height * 2 - 1) * halfHeight,
                origin.z + position.z);
        }
    }
}

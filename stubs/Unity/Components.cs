// Stand-in for the Unity engine (not the real engine): audio sources, camera, canvas, sprites,
// animators, 2D colliders with a point raycast, and input set by the host.
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] float m_Volume = 1;
        [SerializeField] AudioClip m_Clip;
        public bool loop;
        public bool playOnAwake = true;
        public bool mute;
        bool playing, paused;

        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        /// <summary>A source left without a clip stops.</summary>
        public AudioClip clip { get => m_Clip; set { m_Clip = value; if (value == null) Stop(); } }
        public float time { get; set; }
        public bool isPlaying => playing && !paused;

        public void Play() { playing = clip != null; paused = false; time = 0; }
        public void Pause() => paused = true;
        public void UnPause() => paused = false;
        public void Stop() { playing = paused = false; time = 0; }

        /// <summary>Moves the play position on by game time: at the clip's end it wraps when looping, else it stops.</summary>
        internal void Advance(float seconds)
        {
            if (!isPlaying) return;
            time += seconds;
            if (time < clip.length) return;
            if (loop && clip.length > 0) time %= clip.length;
            else Stop();
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9f;

        public static Camera main => Object.FindObjectOfType<Camera>();

        /// <summary>The stand-in's screen is the world: a screen point is the world point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
    }

    /// <summary>Remembers the state it was told to play and its bools; it animates nothing.</summary>
    public class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();

        public string state { get; private set; }

        public void Play(string stateName) => state = stateName;
        public void CrossFade(string stateName, float transitionDuration) => state = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public abstract class Collider2D : Behaviour
    {
        internal abstract bool Contains(Vector2 point);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool Contains(Vector2 point) => Vector2.Distance(point, transform.position) <= radius;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>With a zero direction: the topmost (nearest the camera, then newest) enabled collider holding the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Collider2D hit = Engine.Live<Collider2D>().Where(c => c.enabled && c.gameObject.activeInHierarchy && c.Contains(origin))
                .Reverse().OrderBy(c => c.transform.position.z).FirstOrDefault();
            return new RaycastHit2D { collider = hit };
        }
    }

    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>The host sets the touches for the next frame; they hold for that one frame. As on a device, the
    /// first touch also drives the mouse.</summary>
    public static class Input
    {
        static Touch[] nextTouches = new Touch[0];
        static bool button, previousButton;

        public static Touch[] touches { get; private set; } = new Touch[0];
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int index) => index == 0 && button;
        public static bool GetMouseButtonDown(int index) => index == 0 && button && !previousButton;

        public static void SetTouches(params Touch[] next) => nextTouches = next;

        internal static void Advance()
        {
            touches = nextTouches;
            nextTouches = new Touch[0];
            previousButton = button;
            button = touches.Length > 0;
            if (button) mousePosition = touches[0].position;
        }

        internal static void Reset()
        {
            nextTouches = touches = new Touch[0];
            button = previousButton = false;
            mousePosition = Vector3.zero;
        }
    }
}

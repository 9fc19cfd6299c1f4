// Stand-in for the Unity engine's media components: renderers, animations, sounds, cameras, colliders and textures.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public bool HasProperty(string propertyName)
        {
            return colors.ContainsKey(propertyName);
        }

        public Color GetColor(string propertyName)
        {
            Color c;
            colors.TryGetValue(propertyName, out c);
            return c;
        }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }
    }

    public class Renderer : Component
    {
        Material shared;

        public Material material
        {
            // Gives one blank material made on first use, unlike Unity, which gives a copy of the
            // renderer's shared material with its colours.
            get { return shared ?? (shared = new Material()); }
        }
    }

    public class AnimationClip : Object
    {
        /// <summary>
        /// Seconds; set by the host or the resource loader.
        /// </summary>
        public float length { get; set; }

        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt)
        {
            events.Add(evt);
        }
    }

    public class AnimationEvent
    {
        public string functionName { get; set; }

        public float time { get; set; }
    }

    /// <summary>
    /// A clip plays for its length in scaled time, and sends each event's function name to its object when it
    /// passes the event's time. The default clip plays when the object becomes active.
    /// </summary>
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        AnimationClip playing;
        string playingName;
        float startTime, sentUpTo;
        bool shown;

        public AnimationClip clip;

        public void AddClip(AnimationClip clip, string newName)
        {
            clips[newName] = clip;
        }

        public AnimationClip GetClip(string name)
        {
            AnimationClip c;
            clips.TryGetValue(name, out c);
            return c;
        }

        public bool Play()
        {
            AnimationClip c = clip ?? clips.Values.FirstOrDefault();
            return c != null && Start(c, clips.FirstOrDefault(p => p.Value == c).Key ?? c.name);
        }

        public bool Play(string animation)
        {
            AnimationClip c = GetClip(animation);
            return c != null && Start(c, animation);
        }

        bool Start(AnimationClip c, string clipName)
        {
            playing = c;
            playingName = clipName;
            startTime = Time.time;
            sentUpTo = -1f;
            return true;
        }

        internal void Sync()
        {
            bool on = gameObject.activeInHierarchy;
            if (on && !shown && clip != null)
            {
                Play();
            }
            shown = on;
        }

        internal void SendEvents()
        {
            if (playing == null)
            {
                return;
            }
            float at = System.Math.Min(Time.time - startTime, playing.length);
            foreach (AnimationEvent e in playing.events.Where(e => e.time > sentUpTo && e.time <= at).ToArray())
            {
                gameObject.SendMessage(e.functionName);
            }
            sentUpTo = at;
        }

        public void Stop()
        {
            playing = null;
        }

        public bool isPlaying
        {
            get { return playing != null && Time.time - startTime < playing.length; }
        }

        public bool IsPlaying(string name)
        {
            return isPlaying && playingName == name;
        }
    }

    public class Animator : Behaviour
    {
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Seconds; read from the sound file by the resource loader.
        /// </summary>
        public float length { get; set; }
    }

    /// <summary>
    /// A clip plays for its length, or until stopped when it loops; a disabled source stops and does not play.
    /// </summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        float startTime;

        public AudioClip clip;

        public bool loop;

        public float volume = 1f;

        /// <summary>
        /// Only logs a line when it plays, unlike Unity, which sends the clip's sound to the audio
        /// output.
        /// </summary>
        public void Play()
        {
            playing = clip != null && enabled && gameObject.activeInHierarchy;
            startTime = Time.realtimeSinceStartup;
            if (playing)
            {
                Debug.Log("AudioSource " + name + " plays " + clip.name + " at volume " + volume);
            }
        }

        public bool isPlaying
        {
            get { return playing && enabled && (loop || Time.realtimeSinceStartup - startTime < clip.length); }
        }

        internal override void OnEnabledChanged()
        {
            playing = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;

        public static bool pause;
    }

    public class Camera : Behaviour
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Texture : Object
    {
        public int width { get; protected set; }

        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Font : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
    }
}

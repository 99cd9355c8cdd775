// Stand-in for the game engine's value types, assets and built-in components (vectors, Mathf, Random,
// the inspector attributes, Sprite, AudioClip, TextAsset, AudioSource, Animator, SpriteRenderer,
// BoxCollider2D, CanvasGroup) and its UI components. Art and sound are names only; AudioSource prints
// the clip it starts.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color white { get { return new Color { r = 1, g = 1, b = 1, a = 1 }; } }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }

        public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }

        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) { random = new System.Random(seed); }

        /// <summary>
        /// The max is never returned here, while Unity's float Range can return it.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }

        // The max is left out.
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }

    public class RequireComponent : Attribute
    {
        public readonly Type requiredType;

        public RequireComponent(Type requiredType) { this.requiredType = requiredType; }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class WWW { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    /// <summary>A device stand-in: starting a clip prints one line naming it.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, even for a clip that does not loop, while Unity
            // clears it when the clip ends.
            isPlaying = true;
            Console.WriteLine("audio: " + clip.name + (loop ? " (loop)" : ""));
        }

        public void PlayOneShot(AudioClip oneShot) { Console.WriteLine("audio: " + oneShot.name); }

        public void Stop() { isPlaying = false; }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float normalizedTime;

        public bool IsName(string name) { return stateName == name; }
    }

    /// <summary>Plays clip data that the scene gives: each state has a length and may end in an event.</summary>
    public class Animator : Behaviour
    {
        [Serializable]
        public class State
        {
            public string name;
            public float length = 1;
            public string endEvent;
        }

        public State[] states;
        State current;
        float time;
        bool eventSent;
        int lastFrame = -1;

        public void Play(string stateName)
        {
            // A state already playing goes on; a finished or another one starts from its beginning.
            if (current == null || current.name != stateName || time >= current.length)
            {
                current = states.First(s => s.name == stateName);
                time = 0;
                eventSent = false;
            }
            lastFrame = Engine.frameCount;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            // The layer argument is ignored.
            return new AnimatorStateInfo { stateName = current?.name, normalizedTime = current == null ? 0 : time / current.length };
        }

        // The first state plays whenever the object becomes active.
        internal void Advance(float deltaTime)
        {
            if (lastFrame < Engine.frameCount - 1)
            {
                current = null;
                Play(states[0].name);
            }
            lastFrame = Engine.frameCount;
            time += deltaTime;
            if (!eventSent && current.endEvent != null && time >= current.length)
            {
                eventSent = true;
                foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    Engine.Send(b, current.endEvent);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public Color color = Color.white;

        // Kept between 0 and 1, as in the engine.
        public float fillAmount { get { return fill; } set { fill = Math.Max(0, Math.Min(1, value)); } }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Toggle : Behaviour
    {
        public bool isOn = true;
    }
}

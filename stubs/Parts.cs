// A plain stand-in for the Unity engine, not Unity itself: rendering, sound, animation, input,
// 2D physics, UI and the Android bridge, each doing simply what the game's scripts rely on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class HideInInspector : Attribute { }

    public class Material {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component {
        [NonSerialized] Material ownMaterial;
        /// <summary>Each renderer has its own material, made on first use.</summary>
        public Material material => ownMaterial ??= new Material();
    }

    public class SpriteRenderer : Renderer { }
    public class MeshRenderer : Renderer { }

    /// <summary>Draws nothing: there is no editor here.</summary>
    public static class Gizmos {
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component {
        public bool mute;
        public void PlayOneShot(AudioClip clip, float volumeScale) {
            if (!mute) Console.WriteLine("sound: " + clip.name);
        }
    }

    /// <summary>Keeps parameters; `events` names, for a parameter, the method that its clip's animation event calls.</summary>
    public class Animator : Component {
        public Dictionary<string, string> events = new Dictionary<string, string>();
        [NonSerialized] HashSet<string> on = new HashSet<string>();

        public void SetBool(string name, bool value) {
            if (!value) on.Remove(name);
            else if (on.Add(name)) SetTrigger(name);
        }

        public void SetTrigger(string name) {
            if (events.TryGetValue(name, out var method)) Engine.SendAll(gameObject, method);
        }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input {
        public static bool pointerDown;
        public static Vector3 mousePosition { get; set; }
        internal static KeyCode? keyDown;

        /// <summary>The key is down for the next frame.</summary>
        public static void Press(KeyCode key) => keyDown = key;
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
        public static bool GetMouseButton(int button) => button == 0 && pointerDown;
    }

    /// <summary>One fixed orthographic camera: a Width x Height pixel screen, PixelsPerUnit, centred on the world's origin.</summary>
    public class Camera {
        public const float Width = 960, Height = 540, PixelsPerUnit = 60;
        public static Camera main { get; } = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - Width / 2) / PixelsPerUnit, (p.y - Height / 2) / PixelsPerUnit, 0);
    }

    /// <summary>A box of size around its object's position, on the object's layer.</summary>
    public class Collider2D : Component {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D o) {
            var d = transform.position - o.transform.position;
            return MathF.Abs(d.x) * 2 < size.x + o.size.x && MathF.Abs(d.y) * 2 < size.y + o.size.y;
        }
    }

    public struct RaycastHit2D {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public void AddForce(Vector2 force) => velocity = (Vector3)velocity + force;
    }

    public static class Physics2D {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() => Engine.Live().SelectMany(g => g.components.OfType<Collider2D>()).ToList();

        /// <summary>The nearest collider on the mask's layers along the ray; nothing for a zero direction.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
            var hit = new RaycastHit2D();
            Vector3 d = ((Vector3)direction).normalized;
            if (d.magnitude == 0) return hit;
            foreach (var c in Colliders().Where(c => (layerMask >> c.gameObject.layer & 1) != 0)) {
                Vector3 p = c.transform.position;
                float[] o = { origin.x, origin.y }, v = { d.x, d.y }, centre = { p.x, p.y }, half = { c.size.x / 2, c.size.y / 2 };
                float near = 0, far = distance;
                for (int i = 0; i < 2; i++) {
                    float lo = centre[i] - half[i] - o[i], hi = centre[i] + half[i] - o[i];
                    if (MathF.Abs(v[i]) < 1e-6f) {
                        if (lo > 0 || hi < 0) far = -1;
                    }
                    else {
                        near = MathF.Max(near, MathF.Min(lo / v[i], hi / v[i]));
                        far = MathF.Min(far, MathF.Max(lo / v[i], hi / v[i]));
                    }
                }
                if (near <= far) {
                    distance = near;
                    hit.collider = c;
                }
            }
            return hit;
        }

        /// <summary>Moves bodies by their velocity, then sends OnTriggerEnter2D to both sides of each pair that began to overlap.</summary>
        internal static void Step() {
            foreach (var b in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody2D>()))
                b.transform.position += (Vector3)b.velocity * Time.deltaTime;
            var all = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++) {
                    if (!all[i].Overlaps(all[j])) continue;
                    now.Add((all[i], all[j]));
                    if (touching.Contains((all[i], all[j]))) continue;
                    Engine.SendAll(all[i].gameObject, "OnTriggerEnter2D", all[j]);
                    Engine.SendAll(all[j].gameObject, "OnTriggerEnter2D", all[i]);
                }
            touching = now;
        }
    }

    /// <summary>Stands for the Android activity, which is not here: it records and prints each call, and answers default (false).</summary>
    public class AndroidJavaObject {
        public static readonly List<string> calls = new List<string>();
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName) {
            Record(fieldName);
            return (T)(object)new AndroidJavaObject(fieldName);
        }

        public void CallStatic(string methodName, params object[] args) => Record(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args) {
            Record(methodName, args);
            return default;
        }

        void Record(string member, params object[] args) {
            var call = $"{className}.{member}({string.Join(", ", args)})";
            calls.Add(call);
            Console.WriteLine("android: " + call);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text;
    }

    public class Image : Component {
        public float fillAmount = 1;
    }

    public class Button : Component {
        /// <summary>The handler a click calls.</summary>
        public Action onClick;
    }
}

namespace UnityEngine.EventSystems {
    public class EventSystem {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>The active UI objects whose rectangle holds the point.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) {
            foreach (var g in Engine.Live())
                if (g.transform is RectTransform r && MathF.Abs(eventData.position.x - r.position.x) * 2 <= r.sizeDelta.x
                    && MathF.Abs(eventData.position.y - r.position.y) * 2 <= r.sizeDelta.y)
                    raycastResults.Add(new RaycastResult { gameObject = g });
        }
    }

    public class PointerEventData {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult {
        public GameObject gameObject;
    }
}

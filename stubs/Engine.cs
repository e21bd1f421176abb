// Stand-in for the Unity engine's player loop and services (the host, not rebuilt): the frame,
// time, keys, ray casts, triggers, the immediate-mode GUI recorded as text, and scene loading.
// The host program calls Engine.Frame once per frame and builds the scenes through sceneBuilder;
// nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        /// <summary>Builds the named scene's objects; set by the host.</summary>
        public static Action<string> sceneBuilder;
        public static string scene { get; private set; }
        public static IReadOnlyList<GameObject> objects => GameObject.all;
        /// <summary>The labels and buttons that the last frame's OnGUI drew.</summary>
        public static readonly List<Drawn> drawn = new List<Drawn>();
        /// <summary>The caption of the button that the host clicks in the next frame.</summary>
        public static string click;
        internal static string pendingScene;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The current scene's objects go, and the host builds the named one.</summary>
        public static void LoadScene(string name) {
            foreach (GameObject o in GameObject.all) o.destroyed = true;
            GameObject.all.Clear();
            coroutines.Clear();
            touching.Clear();
            scene = name;
            sceneBuilder(name);
        }

        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            // One list a frame: what this frame adds starts in the next, as in the engine.
            List<MonoBehaviour> behaviours = GameObject.all.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            bool runs(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;
            IEnumerable<MonoBehaviour> running = behaviours.Where(runs);
            foreach (MonoBehaviour b in behaviours) {
                if (runs(b) && !b.wasActive) send(b, "OnEnable");
                b.wasActive = runs(b);
            }
            foreach (MonoBehaviour b in running) {
                if (!b.startSent) {
                    b.startSent = true;
                    send(b, "Start");
                }
            }
            triggers();
            foreach (MonoBehaviour b in running) send(b, "Update");
            foreach (Coroutine c in coroutines.ToList()) {
                if (!c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (Time.frameCount > c.frame && Time.time >= c.resumeAt) c.step();
            }
            foreach (MonoBehaviour b in running) send(b, "LateUpdate");
            drawn.Clear();
            foreach (MonoBehaviour b in running) {
                GUIUtility.rotation = 0;
                send(b, "OnGUI");
            }
            GameObject.all.RemoveAll(gone);
            Input.endFrame();
            click = null;
            if (pendingScene != null) {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        static bool gone(GameObject o) => o.destroyed || o.transform.parent != null && gone(o.transform.parent.gameObject);

        /// <summary>OnTriggerEnter when a collider first overlaps a trigger collider.</summary>
        static void triggers() {
            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            foreach (Collider trigger in colliders.Where(c => c.isTrigger)) {
                foreach (Collider other in colliders.Where(c => c != trigger)) {
                    bool overlap = (trigger.transform.position - other.transform.position).magnitude < trigger.radius + other.radius;
                    if (!overlap) touching.Remove((trigger, other));
                    else if (touching.Add((trigger, other))) {
                        foreach (MonoBehaviour b in trigger.gameObject.GetComponents<MonoBehaviour>()) send(b, "OnTriggerEnter", other);
                    }
                }
            }
        }

        /// <summary>Message methods are found by name, private ones too, as the engine finds them.</summary>
        internal static MethodInfo method(Type type, string name) {
            if (!methods.TryGetValue((type, name), out MethodInfo found)) {
                found = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, name)] = found;
            }
            return found;
        }

        static void send(MonoBehaviour b, string message, params object[] args) {
            try {
                method(b.GetType(), message)?.Invoke(b, args);
            } catch (TargetInvocationException e) {
                // The engine logs a script's exception and goes on with the frame.
                Debug.Log(e.InnerException);
            }
        }
    }

    public static class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    /// <summary>Keys that the host presses and releases between frames.</summary>
    public static class Input {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();

        public static bool anyKeyDown => down.Count > 0;
        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetKeyUp(string name) => up.Contains(name);

        public static void Press(string key) {
            if (held.Add(key)) down.Add(key);
        }

        public static void Release(string key) {
            if (held.Remove(key)) up.Add(key);
        }

        internal static void endFrame() {
            down.Clear();
            up.Clear();
        }
    }

    public struct Ray {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit {
        public Collider collider;
        public float distance;
    }

    public static class Physics {
        /// <summary>The nearest collider the ray enters within maxDistance; one it starts inside is not hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
            hitInfo = default;
            foreach (Collider c in Object.FindObjectsOfType<Collider>()) {
                Vector3 toCenter = c.transform.position - ray.origin;
                float along = Vector3.Dot(toCenter, ray.direction);
                float radius2 = c.radius * c.radius;
                float aside2 = toCenter.sqrMagnitude - along * along;
                if (toCenter.sqrMagnitude <= radius2 || along < 0 || aside2 > radius2) continue;
                float distance = along - Mathf.Sqrt(radius2 - aside2);
                if (distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance)) {
                    hitInfo = new RaycastHit { collider = c, distance = distance };
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>A label or button that OnGUI drew, where, and tilted by how much.</summary>
    public record Drawn(string text, bool button, Rect area, float angle) {
        public override string ToString() =>
            (button ? "[" + text + "]" : text) + $" at {area.x:0},{area.y:0}" + (angle != 0 ? $", tilted {angle:0} degrees" : "");
    }

    public static class GUILayout {
        static Rect area;
        public static void BeginArea(Rect screenRect) => area = screenRect;
        public static void EndArea() { }
        public static void Label(string text) => Engine.drawn.Add(new Drawn(text, false, area, GUIUtility.rotation));

        /// <summary>True in the frame in which the host clicks this caption.</summary>
        public static bool Button(string text) {
            Engine.drawn.Add(new Drawn(text, true, area, GUIUtility.rotation));
            return text == Engine.click;
        }
    }

    public static class GUIUtility {
        internal static float rotation;
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => rotation += angle;
    }

    public static class Screen {
        public static int width => 800;
        public static int height => 600;
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    /// <summary>Editor drawing: draws nothing, as no renderer is rebuilt.</summary>
    public static class Gizmos {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}

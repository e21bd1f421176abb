// Stand-in for the Unity engine (the host, not rebuilt): its object model, game objects with a
// parent hierarchy, their components and coroutines, only as far as the game's scripts use it.
// Engine.cs runs the frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        /// <summary>A game object goes at the end of the frame, with its children.</summary>
        public static void Destroy(Object obj) {
            // A component leaves at once here; Unity removes it only after the current frame's
            // updates.
            if (obj is GameObject gameObject) gameObject.destroyed = true;
            else if (obj is Component component) component.gameObject.components.Remove(component);
        }

        /// <summary>The components of type T on active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        /// <summary>An object is active only while its parents are.</summary>
        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() {
            // Unity runs Awake, and OnEnable on an active object, inside AddComponent; here
            // nothing runs until Engine.Frame sends OnEnable and Start, and Awake never.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Inactive objects are searched here too; Unity's default skips them.
        /// </summary>
        public T GetComponentInChildren<T>() {
            T own = GetComponent<T>();
            if (own != null) return own;
            return all.Where(o => o.transform.parent == transform)
                .Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        /// <summary>What an inspector would show: the type and its public plain fields.</summary>
        public override string ToString() => GetType().Name + " " + string.Join(", ", GetType()
            .GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Where(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string))
            .Select(f => f.Name + "=" + f.GetValue(this)));
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool startSent, wasActive;

        public Coroutine StartCoroutine(IEnumerator routine) {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.step();
            return coroutine;
        }

        /// <summary>Starts the IEnumerator method of that name, private ones too.</summary>
        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.method(GetType(), methodName).Invoke(this, null));
    }

    public class Coroutine {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;

        /// <summary>Runs to the next yield: a WaitForSeconds waits that long, anything else a frame.</summary>
        internal void step() {
            if (!routine.MoveNext()) {
                Engine.coroutines.Remove(this);
                return;
            }
            frame = Time.frameCount;
            resumeAt = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component {
        /// <summary>
        /// Assigning parent here keeps localPosition, so the world position moves; Unity's parent
        /// setter keeps the world position.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position {
            // localScale is not applied here; Unity's position also scales by the parents' scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>
        /// Turns by the shortest rotation from forward, which may roll the object; Unity's LookAt
        /// keeps its up toward world up.
        /// </summary>
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.FromToRotation(Vector3.forward, worldPosition - position);

        public override string ToString() => "position " + position + ", facing " + forward + ", scale " + localScale;
    }

    /// <summary>A sphere round its object, of the given radius.</summary>
    public class Collider : Component {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Camera : Behaviour {
        public static Camera main =>
            GameObject.all.FirstOrDefault(o => o.activeInHierarchy && o.tag == "MainCamera")?.GetComponent<Camera>();
    }

    public class Light : Behaviour {
        public override string ToString() => "Light " + (enabled ? "on" : "off");
    }

    public class ParticleSystem : Component {
        public bool enableEmission;
    }

    public class Animator : Behaviour {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void SetTrigger(string name) => triggers.Add(name);

        public override string ToString() => "Animator " + string.Join(", ", bools.Select(b => b.Key + "=" + b.Value)
            .Concat(triggers.Select(t => t + " triggered")));
    }

    public class ExecuteInEditMode : System.Attribute { }
}

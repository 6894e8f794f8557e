// Stand-in for the Unity engine (Unity 4 API): only the types and members that the game's scripts
// call, and only as much engine as lets them run: scenes, frames, Invoke and coroutines, input, a
// plain ground-plane collision test, PlayerPrefs and Resources. Engine is the host's side: the
// program that hosts the game registers its scenes there, runs the frames and sends taps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static int pending = -1;
        internal static float time;
        internal static int frame;

        public static List<GameObject> Objects => objects.ToList();
        internal static IEnumerable<GameObject> Active => objects.Where(g => g.activeInHierarchy);
        static List<MonoBehaviour> Scripts => objects.SelectMany(g => g.scripts).ToList();

        /// <summary>Registers a scene under its name, in build order; build creates its objects.</summary>
        public static void AddScene(string name, Action build) => scenes.Add(new KeyValuePair<string, Action>(name, build));

        internal static void Add(GameObject gameObject) => objects.Add(gameObject);
        internal static void Load(int index) => pending = index;
        internal static int IndexOf(string name) => scenes.FindIndex(s => s.Key == name);

        /// <summary>Runs one frame of the given length; a scene asked for is swapped in at its end.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            frame++;
            Input.BeginFrame();
            Awake();
            Start();
            foreach (MonoBehaviour script in Scripts)
            {
                if (script.started && script.enabled && script.gameObject.activeInHierarchy)
                    script.Send("Update");
            }
            foreach (MonoBehaviour script in Scripts)
                script.RunDue();
            Input.EndFrame();
            if (pending < 0)
                return;
            int index = pending;
            pending = -1;
            objects.Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].Key;
            Console.WriteLine("loads scene " + scenes[index].Key);
            scenes[index].Value();
            Awake();
        }

        /// <summary>Awake for the scripts of active objects that are not yet awake.</summary>
        static void Awake()
        {
            foreach (MonoBehaviour script in Scripts)
            {
                if (!script.awoken && script.gameObject.activeInHierarchy)
                {
                    script.awoken = true;
                    script.Send("Awake");
                }
            }
        }

        /// <summary>Start, before their first Update, for the awake scripts that are enabled.</summary>
        static void Start()
        {
            foreach (MonoBehaviour script in Scripts)
            {
                if (script.awoken && !script.started && script.enabled && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    script.Send("Start");
                }
            }
        }

        /// <summary>Sends a mouse message (OnMouseDown, OnMouseUp) to an active object with an enabled collider.</summary>
        public static void Click(GameObject target, string message)
        {
            Collider collider = target.GetComponent<Collider>();
            if (target.activeInHierarchy && collider != null && collider.enabled)
            {
                foreach (MonoBehaviour script in target.scripts.ToList())
                    script.Send(message);
            }
        }
    }

    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        bool active = true;
        /// <summary>
        /// Any string is accepted as a tag, and FindWithTag with an unknown tag gives null, unlike
        /// Unity, which throws for a tag that is not defined.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Add(this);
        }

        internal IEnumerable<MonoBehaviour> scripts => components.OfType<MonoBehaviour>();
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Animation animation => GetComponent<Animation>();

        /// <summary>
        /// No Awake is sent here; Engine sends it at the next frame or after a scene build, unlike
        /// Unity, which runs Awake inside AddComponent on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Only flips the flag, with no OnEnable or OnDisable. A first activation gets Awake at the
        /// next frame, unlike Unity, which sends these during SetActive.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public static GameObject Find(string name) => Engine.Active.FirstOrDefault(g => g.name == name);
        public static GameObject FindWithTag(string tag) => Engine.Active.FirstOrDefault(g => g.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Animation animation => GetComponent<Animation>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it sends no OnEnable or OnDisable, unlike Unity's property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        readonly List<KeyValuePair<float, string>> invokes = new List<KeyValuePair<float, string>>();
        readonly List<(float due, int frame, IEnumerator routine)> routines = new List<(float, int, IEnumerator)>();

        public void Invoke(string methodName, float time) => invokes.Add(new KeyValuePair<float, string>(Engine.time + time, methodName));

        /// <summary>Runs the routine to its first yield now; RunDue resumes it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((Engine.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), Engine.frame, routine));
        }

        internal void RunDue()
        {
            foreach (KeyValuePair<float, string> call in invokes.Where(c => c.Key <= Engine.time).ToList())
            {
                invokes.Remove(call);
                Send(call.Value);
            }
            foreach (var waiting in routines.Where(r => r.frame < Engine.frame && r.due <= Engine.time).ToList())
            {
                routines.Remove(waiting);
                StartCoroutine(waiting.routine);
            }
        }

        internal void Send(string message, params object[] args)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static Vector3 ClampMagnitude(Vector3 v, float max) => v.magnitude > max ? v * (max / v.magnitude) : v;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        /// <summary>
        /// Prints two decimals where Unity 4 prints one.
        /// </summary>
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * MathF.PI / 360;
            Vector3 v = axis * (MathF.Sin(half) / axis.magnitude);
            return new Quaternion { x = v.x, y = v.y, z = v.z, w = MathF.Cos(half) };
        }

        /// <summary>Unity's order: z about forward, then x about right, then y about up.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion
        {
            x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            y = a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            z = a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z,
        };

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2 * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
    }

    /// <summary>Position and rotation are world values; a parent only groups its children.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Transform GetChild(int index) => children[index];
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position;
        public int fingerId;
        public TouchPhase phase;
    }

    /// <summary>The host sets, for each frame, the held finger (null once lifted), the left mouse
    /// button and a pressed key; touch phases and button edges follow from the frame before.</summary>
    public static class Input
    {
        public static Vector2? finger;
        public static bool mouseHeld;
        public static Vector3 mousePosition;
        public static KeyCode? key;
        static Vector2? lastFinger;
        static bool lastMouseHeld;
        static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode code) => key == code;
        /// <summary>
        /// The button number is ignored and every button reads as one, unlike Unity, which tracks
        /// buttons 0, 1 and 2 apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => mouseHeld && !lastMouseHeld;
        public static bool GetMouseButtonUp(int button) => !mouseHeld && lastMouseHeld;

        internal static void BeginFrame()
        {
            Vector2? at = finger ?? lastFinger;
            // A held finger reports Moved on every frame, even when it has not moved, where Unity
            // reports Stationary.
            TouchPhase phase = finger == null ? TouchPhase.Ended : lastFinger == null ? TouchPhase.Began : TouchPhase.Moved;
            touches = at == null ? new Touch[0] : new[] { new Touch { position = at.Value, phase = phase } };
        }

        internal static void EndFrame()
        {
            lastFinger = finger;
            lastMouseHeld = mouseHeld;
            key = null;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 800 by 480, unlike Unity, which reports the real screen.
        /// </summary>
        public static int width = 800;
        public static int height = 480;
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int loadedLevel;
        public static string loadedLevelName;
        public static void LoadLevel(string name) => Engine.Load(Engine.IndexOf(name));
        public static void LoadLevel(int index) => Engine.Load(index);
        /// <summary>
        /// Only prints the address; no browser opens.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("opens " + url);
    }

    /// <summary>Kept in PlayerPrefs.txt in the working directory, read at the first use.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> values = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void Save() => File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>An asset of the given type for a file of that name in Resources/ beside the program.</summary>
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!Directory.EnumerateFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").Any())
                return null;
            Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = path;
            return asset;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        Sprite shown;
        public Sprite sprite
        {
            get => shown;
            set
            {
                shown = value;
                Console.WriteLine(gameObject.name + " shows " + value?.name);
            }
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public void Play() => Console.WriteLine("plays " + clip.name + (loop ? " on loop" : ""));
        public void Stop() => Console.WriteLine("stops " + clip?.name);
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("plays " + clip.name);
    }

    public class Animation : Behaviour
    {
        public string playing;
        /// <summary>
        /// Only records the name, with nothing played and no check that the clip exists, unlike
        /// Unity, which plays nothing and returns false for an unknown name.
        /// </summary>
        public void Play(string animation) => playing = animation;
    }

    /// <summary>A square of halfSize viewport units around its transform's position.</summary>
    public class GUITexture : Behaviour
    {
        public float halfSize = 0.1f;

        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 at = transform.position;
            return Math.Abs(screenPosition.x / Screen.width - at.x) <= halfSize
                && Math.Abs(screenPosition.y / Screen.height - at.y) <= halfSize;
        }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        readonly List<BoxCollider> touching = new List<BoxCollider>();

        /// <summary>Moves, then sends OnCollisionEnter to each collider it comes to touch on the ground plane.</summary>
        public void Move(Vector3 motion)
        {
            // The full motion is applied through any collider, and contact is tested only on x and
            // z. Unity's Move stops at colliders, returns CollisionFlags and reports hits through
            // OnControllerColliderHit.
            transform.position += motion;
            foreach (BoxCollider box in Engine.Active.Select(g => g.GetComponent<BoxCollider>()).Where(b => b != null && b.enabled).ToList())
            {
                Vector3 gap = box.transform.position - transform.position;
                bool touches = Math.Abs(gap.x) <= box.size.x / 2 + radius && Math.Abs(gap.z) <= box.size.z / 2 + radius;
                if (!touches)
                    touching.Remove(box);
                else if (!touching.Contains(box))
                {
                    touching.Add(box);
                    foreach (MonoBehaviour script in box.gameObject.scripts.ToList())
                        script.Send("OnCollisionEnter", new Collision { gameObject = gameObject });
                }
            }
        }
    }
}

// Stand-in for the Unity engine's scene and frame loop (UnityEngine): GameObjects with their
// components, scenes registered by whoever lays them out, and the calls that the engine makes on
// the scripts. No rendering and no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Unlike Unity, the copy keeps the original's name without "(Clone)" and no Awake is
        /// called on it; a Component passed in is cloned memberwise on its own, not with its whole
        /// GameObject.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)original.Copy(null);

        internal virtual Object Copy(Transform parent) => (Object)MemberwiseClone();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// The frame loop never reads enabled, so Start and Update reach disabled scripts too,
        /// unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        private readonly List<Component> components = new List<Component>();

        /// <summary>Like the engine's, a new object goes into the current scene.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
            Engine.objects.Add(this);
        }

        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));

        private Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Calls the named method, public or private, on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method name that no script has is skipped silently here, while Unity's SendMessage
            // by default logs that the message has no receiver.
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                Engine.Call(script, methodName, value);
            }
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);

        internal override Object Copy(Transform parent)
        {
            GameObject copy = new GameObject(name, transform.GetType()) { tag = tag };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Where(c => c != transform))
            {
                copy.Attach((Component)component.Copy(null));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    /// <summary>Position is the parent's plus this object's own offset; no rotation or scale.</summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Setting the parent keeps the world position, as the engine does.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// Only a direct child with that exact name is found; Unity's Transform.Find also accepts a
        /// path such as a/b.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

        public void Translate(Vector3 translation) => position = position + translation;

        internal IEnumerable<Transform> SelfAndDescendants() => children.SelectMany(c => c.SelfAndDescendants()).Prepend(this);
    }

    public class RectTransform : Transform
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    /// <summary>
    /// The frame loop. A scene load takes effect at the end of the frame: OnDestroy on the old
    /// scene's scripts, then the new scene is laid out and Awake is called on its scripts; Start
    /// comes at the beginning of the next frame, before the first Update.
    /// </summary>
    public static class Engine
    {
        public const float step = 0.02f;
        public static List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        public static int sceneIndex = -1;
        internal static readonly Dictionary<int, (string name, Action layout)> scenes = new Dictionary<int, (string, Action)>();
        internal static int? pendingScene;
        private static double time;
        private static int frame;
        private static readonly List<Routine> routines = new List<Routine>();

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public double until;
            public int frame;
        }

        private static List<MonoBehaviour> Scripts() => objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        /// <summary>Calls a script's method by name, as the engine does; an exception is logged and the loop goes on.</summary>
        internal static void Call(MonoBehaviour script, string methodName, object value = null)
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Exception in " + script.GetType().Name + "." + methodName + ": " + e.InnerException);
            }
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in Scripts())
            {
                Call(script, "Update");
            }
            Resume(r => !(r.wait is WaitForEndOfFrame));
            Resume(r => r.wait is WaitForEndOfFrame);
            Input.keysDown.Clear();
            Input.touches = new Touch[0];
            if (pendingScene != null)
            {
                Load(pendingScene.Value);
            }
        }

        private static void Load(int index)
        {
            pendingScene = null;
            foreach (MonoBehaviour script in Scripts())
            {
                // Unity also calls OnDisable before OnDestroy and OnEnable after Awake; neither is
                // called in this stub.
                Call(script, "OnDestroy");
            }
            routines.Clear();
            objects = new List<GameObject>();
            sceneIndex = index;
            scenes[index].layout();
            foreach (MonoBehaviour script in Scripts())
            {
                Call(script, "Awake");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        private static void Resume(Func<Routine, bool> phase)
        {
            foreach (Routine routine in routines.ToList())
            {
                bool ready = routine.wait is WaitForSeconds ? time >= routine.until - 1e-6
                    : routine.wait is WaitForEndOfFrame || routine.frame < frame;
                if (routines.Contains(routine) && phase(routine) && ready)
                {
                    Step(routine);
                }
            }
        }

        private static void Step(Routine routine)
        {
            try
            {
                if (routine.body.MoveNext())
                {
                    routine.wait = routine.body.Current;
                    routine.frame = frame;
                    if (routine.wait is WaitForSeconds wait)
                    {
                        routine.until = time + wait.seconds;
                    }
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in a coroutine of " + routine.owner.GetType().Name + ": " + e);
            }
            routines.Remove(routine);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Registers a scene under its name and build index; layout creates its objects.</summary>
        public static void AddScene(int buildIndex, string name, Action layout) => Engine.scenes[buildIndex] = (name, layout);

        public static void LoadScene(int buildIndex) => Engine.pendingScene = buildIndex;

        /// <summary>
        /// A name that was never registered throws InvalidOperationException here, where Unity logs
        /// an error.
        /// </summary>
        public static void LoadScene(string name) => LoadScene(Engine.scenes.First(s => s.Value.name == name).Key);
    }
}

// Stand-in for the Unity engine: the host's side of it. Scene builders are registered by index,
// and each call of Frame runs one frame of the engine's loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameLength = 0.02f;

        // Set by Application.Quit; the host ends its run when it sees it.
        public static bool quit;

        internal static int frameCount;
        internal static readonly List<GameObject> objects = new List<GameObject>();

        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<(GameObject target, float due)> destroys = new List<(GameObject, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wake;
        }

        public static void Register(int sceneBuildIndex, Action build) => scenes[sceneBuildIndex] = build;

        /// <summary>
        /// Unlike Unity, each frame runs exactly one FixedUpdate with a fixed step. The only
        /// messages sent are Start, FixedUpdate, Update, OnTriggerEnter2D and OnCollisionEnter2D;
        /// Awake, OnEnable, OnDestroy and the Stay and Exit contacts never come.
        /// </summary>
        public static void Frame()
        {
            // What is made during this frame joins the world in the next one.
            List<Component> world = objects.SelectMany(o => o.components).ToList();
            List<MonoBehaviour> scripts = world.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started && Live(s)))
            {
                script.started = true;
                Send(script, "Start");
            }
            if (Time.timeScale > 0f)
            {
                Broadcast(scripts, "FixedUpdate");
                foreach (Rigidbody2D body in world.OfType<Rigidbody2D>().Where(Live))
                {
                    // Bodies only move by their velocity here, with no gravity and no push-back on
                    // contact, while in Unity a dynamic Rigidbody2D falls and is stopped by other
                    // colliders.
                    body.transform.position += (Vector3)body.velocity * Time.deltaTime;
                }
                Contacts(world.OfType<Collider2D>().Where(Live).ToList());
            }
            Broadcast(scripts, "Update");
            foreach (Routine routine in routines.ToList())
            {
                if (!Live(routine.owner) || Time.time >= routine.wake && !Step(routine))
                {
                    routines.Remove(routine);
                }
            }
            foreach ((GameObject target, float due) in destroys.ToList())
            {
                if (due <= Time.time + Time.deltaTime)
                {
                    destroys.Remove((target, due));
                    Remove(target);
                }
            }
            Time.time += Time.deltaTime;
            frameCount++;
        }

        internal static void Load(int sceneBuildIndex)
        {
            foreach (GameObject o in objects.ToList())
            {
                Remove(o);
            }
            destroys.Clear();
            routines.Clear();
            touching.Clear();
            // The scene is replaced at once, within the call; Unity completes a LoadScene in the
            // next frame.
            scenes[sceneBuildIndex]();
        }

        internal static void Destroy(GameObject target, float delay) => destroys.Add((target, Time.time + delay));

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Step(routine))
            {
                routines.Add(routine);
            }
        }

        // Copies the whole tree; references inside it are pointed at the copy's counterparts.
        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = Copy(source, null, copies);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (MonoBehaviour script in copies.Values.OfType<MonoBehaviour>())
            {
                for (Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(script);
                        if (value is Object reference && copies.TryGetValue(reference, out Object counterpart))
                        {
                            field.SetValue(script, counterpart);
                        }
                        else if (value is Object[] array)
                        {
                            Object[] remapped = (Object[])array.Clone();
                            for (int i = 0; i < remapped.Length; i++)
                            {
                                if (remapped[i] is not null && copies.TryGetValue(remapped[i], out Object element))
                                {
                                    remapped[i] = element;
                                }
                            }
                            field.SetValue(script, remapped);
                        }
                    }
                }
            }
            return (T)copies[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            copy.components.Clear();
            copies[source] = copy;
            foreach (Component component in source.components)
            {
                // MemberwiseClone copies every field, runtime state too, and shares non-Object
                // references such as lists; Unity's Instantiate copies serialized fields only.
                Component clone = component.Clone();
                clone.gameObject = copy;
                copies[component] = clone;
                copy.components.Add(clone);
                if (clone is MonoBehaviour script)
                {
                    script.started = false;
                }
                if (clone is Transform transform)
                {
                    copy.transform = transform;
                    transform.children = new List<Transform>();
                    transform.parentTransform = parent;
                    parent?.children.Add(transform);
                }
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        static void Remove(GameObject target)
        {
            if (target.destroyed)
            {
                return;
            }
            target.destroyed = true;
            target.components.ForEach(c => c.destroyed = true);
            objects.Remove(target);
            target.transform.children.ForEach(child => Remove(child.gameObject));
        }

        static bool Live(Component component) => component.gameObject.activeInHierarchy;

        static bool Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return false;
            }
            routine.wake = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
            return true;
        }

        // Each pair of colliders whose circles begin to overlap in this step meets once.
        static void Contacts(List<Collider2D> colliders)
        {
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entering = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    (Collider2D a, Collider2D b) pair = (colliders[i], colliders[j]);
                    Vector3 gap = pair.a.transform.position - pair.b.transform.position;
                    float reach = pair.a.radius + pair.b.radius;
                    // Any two colliders can meet here; Unity sends these messages only when at
                    // least one of the pair has a Rigidbody2D.
                    if (gap.x * gap.x + gap.y * gap.y < reach * reach && now.Add(pair) && !touching.Contains(pair))
                    {
                        entering.Add(pair);
                    }
                }
            }
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entering)
            {
                List<MonoBehaviour> onA = a.gameObject.components.OfType<MonoBehaviour>().ToList();
                List<MonoBehaviour> onB = b.gameObject.components.OfType<MonoBehaviour>().ToList();
                if (a.isTrigger || b.isTrigger)
                {
                    Broadcast(onA, "OnTriggerEnter2D", b);
                    Broadcast(onB, "OnTriggerEnter2D", a);
                }
                else
                {
                    Broadcast(onA, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                    Broadcast(onB, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                }
            }
        }

        static void Broadcast(List<MonoBehaviour> scripts, string message, params object[] arguments)
        {
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started && Live(script))
                {
                    Send(script, message, arguments);
                }
            }
        }

        // Messages are called by name, private ones too.
        static void Send(MonoBehaviour script, string message, params object[] arguments)
        {
            Type type = script.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            // A message declared without a parameter throws here when sent with one, where Unity
            // calls it without the argument.
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}

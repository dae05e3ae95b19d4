// Stand-in for the Unity player loop (HOST): plays one frame at a time as the engine would, runs
// coroutines, sends messages and trigger contacts, and empties the scene between runs. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float wakeAt;
            public bool dead;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        /// <summary>Empties the scene and puts time, input, screen and application state back.</summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            contacts.Clear();
            frame = 0;
            Time.time = Time.deltaTime = 0;
            Input.Reset();
            Screen.width = 1024;
            Screen.height = 768;
            Application.Reset();
            GUI.click = null;
        }

        /// <summary>One frame: Start, Update, coroutines, LateUpdate, trigger contacts, OnGUI.</summary>
        public static void Step(float seconds = 0.02f)
        {
            frame++;
            // Every frame advances by the given seconds, 0.02 by default, whereas Unity takes
            // deltaTime from the real frame time.
            Time.deltaTime = seconds;
            Time.time += seconds;
            Input.NextFrame();
            Application.NextFrame();
            var live = Behaviours();
            foreach (var b in live)
                if (b.enabledState && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            Each(live, "Update");
            foreach (var r in routines.ToList())
                if (!r.dead && r.frame < frame && Time.time >= r.wakeAt && !Advance(r))
                    routines.Remove(r);
            Each(Behaviours(), "LateUpdate");
            // Trigger contacts are found here once per frame, after LateUpdate, by box overlap;
            // Unity reports them from its physics step, which runs before Update.
            Triggers();
            Each(Behaviours(), "OnGUI");
            GUI.click = null;
        }

        internal static IEnumerable<GameObject> Active() => objects.Where(o => o.activeInHierarchy).ToList();

        static List<MonoBehaviour> Behaviours() => Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Each(List<MonoBehaviour> live, string method)
        {
            foreach (var b in live)
                if (b.enabledState && b.started) Call(b, method);
        }

        internal static void Refresh(GameObject root)
        {
            foreach (var o in root.transform.Subtree().ToList())
                foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
                    b.Sync();
        }

        /// <summary>Calls the named method, private ones too, with the argument if it takes one; an IEnumerator result runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            if (m == null) return;
            var args = m.GetParameters().Length == 1 ? new[] { arg } : null;
            if (m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine)
                b.StartCoroutine(routine);
        }

        internal static void Send(GameObject target, string name, object arg)
        {
            if (!target.activeInHierarchy) return;
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
                Call(b, name, arg);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Advance(r)) routines.Add(r);
        }

        internal static void Stop(MonoBehaviour owner)
        {
            foreach (var r in routines.Where(r => r.owner == owner)) r.dead = true;
            routines.RemoveAll(r => r.owner == owner);
        }

        static bool Advance(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.frame = frame;
            r.wakeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        /// <summary>Two active colliders, one a trigger and one of their objects with a Rigidbody, whose boxes start to overlap each get OnTriggerEnter(the other).</summary>
        static void Triggers()
        {
            var all = Active().SelectMany(o => o.components.OfType<Collider>()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && (all[i].rigidbody || all[j].rigidbody) && all[i].Overlaps(all[j]))
                        now.Add((all[i], all[j]));
            // Only OnTriggerEnter is sent; pairs that stay in contact or part get no OnTriggerStay
            // or OnTriggerExit, both of which Unity sends.
            foreach (var (a, b) in now.Where(p => !contacts.Contains(p)).ToList())
            {
                a.gameObject.SendMessage("OnTriggerEnter", b);
                b.gameObject.SendMessage("OnTriggerEnter", a);
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }
    }
}

// Stand-in for the Unity player loop, for the host (example/Player) and the tests: a scene list,
// a simulated clock moved only by Step, messages found by name, coroutines, delayed destroys and
// scene loads. Not an engine: nothing is rendered and no physics is simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int pendingScene = -1;

        /// <summary>Builds the objects of a scene's build index; the host sets it.</summary>
        public static Action<int> SceneBuilder;

        public static IEnumerable<GameObject> Roots
        {
            get { return roots.ToArray(); }
        }

        /// <summary>Forgets every object, prefab, save, tween and callback; the clock starts at 0.</summary>
        public static void Reset()
        {
            roots.Clear();
            routines.Clear();
            destroys.Clear();
            pendingScene = -1;
            SceneBuilder = null;
            SceneManager.Reset();
            Resources.prefabs.Clear();
            PlayerPrefs.Open(null);
            DG.Tweening.DOTween.tweens.Clear();
            Time.Reset();
            Input.pressed.Clear();
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.isQuitting = false;
        }

        /// <summary>One frame: clocks, Start, FixedUpdate, Update, coroutines, tweens, then destroys and a scene load.</summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            MonoBehaviour[] live = Behaviours();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                if (Alive(b))
                {
                    b.started = true;
                    if (Call(b, "Start", null) is IEnumerator e)
                        StartRoutine(b, e);
                }
            }
            // FixedUpdate runs exactly once per Step, with the same deltaTime as Update, unlike
            // Unity, which runs it on a fixed timestep zero or more times a frame.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour b in live)
                    if (Alive(b))
                        Call(b, message, null);
            foreach (Routine r in routines.ToArray())
                if (!r.handle.done)
                    r.Resume();
            routines.RemoveAll(r => r.handle.done);
            DG.Tweening.DOTween.Step();
            foreach (var d in destroys.Where(d => d.Key <= Time.time + 1e-4f).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.Value);
            }
            Input.pressed.Clear();
            if (pendingScene >= 0)
                LoadNow();
        }

        private static void LoadNow()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject g in roots.Where(g => !g.keep).ToArray())
                DestroyNow(g);
            SceneManager.active = index;
            SceneBuilder?.Invoke(index);
            SceneManager.Loaded(index);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return roots.SelectMany(Tree).ToArray();
        }

        private static IEnumerable<GameObject> Tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));
        }

        private static MonoBehaviour[] Behaviours()
        {
            return SceneObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(Alive).ToArray();
        }

        private static bool Alive(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>Awake for each component under g, active in the scene, that has not woken yet.</summary>
        internal static void Wake(GameObject g)
        {
            foreach (GameObject o in Tree(g).ToArray())
            {
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!b.awoken && o.activeInHierarchy)
                    {
                        b.awoken = true;
                        Call(b, "Awake", null);
                    }
                }
            }
        }

        /// <summary>Invokes a method by name, private or on a base class too, with no argument or one.</summary>
        internal static object Call(object target, string name, object arg)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null)
                return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
        }

        private static void DestroyNow(Object obj)
        {
            // No OnDisable or OnDestroy message is sent for destroyed objects here, unlike Unity,
            // which calls both.
            if (obj is GameObject g)
            {
                if (g.transform.parent != null)
                    g.transform.parent.children.Remove(g.transform);
                roots.Remove(g);
                foreach (GameObject o in Tree(g).ToArray())
                {
                    o.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                }
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            StopRoutines();
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
        {
            Routine r = new Routine { owner = owner };
            r.stack.Push(e);
            routines.Add(r);
            r.Run();
            return r.handle;
        }

        /// <summary>Coroutines end with their object, when it is destroyed or deactivated.</summary>
        internal static void StopRoutines()
        {
            foreach (Routine r in routines)
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
                    r.handle.done = true;
        }

        internal static Object Clone(Object original)
        {
            if (!original)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, pair.Value, map);
            Wake(copy);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, activeFlag = source.activeFlag };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            foreach (Component c in source.components.Skip(1))
            {
                Component k = (Component)Activator.CreateInstance(c.GetType(), true);
                k.gameObject = copy;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        /// <summary>Copies the fields; one that points inside the original points to the copy's part.</summary>
        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                // Every instance field is copied, private and unserialized ones too, while Unity's
                // Instantiate copies only serialized fields.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(MonoBehaviour))
                        continue;
                    object v = f.GetValue(from);
                    // A UnityEvent becomes a new empty one, so its listeners are lost, unlike
                    // Unity's Instantiate, which keeps the persistent listeners.
                    if (v is Events.UnityEvent)
                        v = Activator.CreateInstance(v.GetType());
                    else if (v is Array a)
                    {
                        Array b = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                        for (int i = 0; i < a.Length; i++)
                            b.SetValue(Map(a.GetValue(i), map), i);
                        v = b;
                    }
                    else if (v is IList l && v.GetType().IsGenericType)
                    {
                        IList m = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object o in l)
                            m.Add(Map(o, map));
                        v = m;
                    }
                    else
                        v = Map(v, map);
                    f.SetValue(to, v);
                }
            }
        }

        private static object Map(object v, Dictionary<Object, Object> map)
        {
            return v is Object o && map.TryGetValue(o, out Object m) ? m : v;
        }

        private class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public readonly Coroutine handle = new Coroutine();
            private object wait;
            private float until;

            public void Resume()
            {
                // A yielded WaitForEndOfFrame counts like null and resumes on the next Step,
                // unlike Unity, which resumes it at the end of the same frame.
                if (owner.destroyed || !owner.gameObject.activeInHierarchy)
                    handle.done = true;
                else if (wait is WaitForSeconds ? Time.time + 1e-4f >= until
                    : wait is WaitForSecondsRealtime ? Time.realtimeSinceStartup + 1e-4f >= until
                    : !(wait is Coroutine c) || c.done)
                    Run();
            }

            public void Run()
            {
                while (stack.Count > 0)
                {
                    IEnumerator top = stack.Peek();
                    if (!top.MoveNext())
                    {
                        stack.Pop();
                        continue;
                    }
                    wait = top.Current;
                    if (wait is IEnumerator nested)
                    {
                        stack.Push(nested);
                        continue;
                    }
                    if (wait is WaitForSeconds w)
                        until = Time.time + w.seconds;
                    if (wait is WaitForSecondsRealtime rt)
                        until = Time.realtimeSinceStartup + rt.seconds;
                    return;
                }
                handle.done = true;
            }
        }
    }
}

// Stand-in for Unity's player loop: runs the frames, the lifecycle messages, coroutines, deferred
// destruction, Instantiate and scene loading for the game's scripts. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Func<bool>> tickers = new List<Func<bool>>();
        static List<Action> posted = new List<Action>();
        static readonly List<GameObject> destroyQueue = new List<GameObject>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int building;
        static int pendingScene = -1;

        internal static Touch[] touches = new Touch[0];
        internal static int frameCount;
        internal static double time;

        internal static float DeltaTime
        {
            // Each frame advances by a fixed step of one over targetFrameRate (30 when that is
            // zero or less), whereas Unity measures the real time since the last frame.
            get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); }
        }

        #region host entry points
        public static void RegisterScene(int index, Action builder)
        {
            scenes[index] = builder;
        }

        // The touches that Input reports during the next frame.
        public static void SetTouches(params Touch[] frameTouches)
        {
            touches = frameTouches;
        }

        // Forgets every object, as a fresh start of the program.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            behaviours.Clear();
            bodies.Clear();
            coroutines.Clear();
            tickers.Clear();
            posted.Clear();
            destroyQueue.Clear();
            pendingScene = -1;
            touches = new Touch[0];
            frameCount = 0;
            time = 0;
        }

        public static void Frame()
        {
            frameCount++;
            time += DeltaTime;
            List<Action> messages = posted;
            posted = new List<Action>();
            foreach (Action message in messages)
            {
                message();
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.live && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            // FixedUpdate runs exactly once a frame with the frame's delta, while Unity runs it
            // zero or more times per frame at its own fixed timestep.
            CallAll("FixedUpdate");
            foreach (Rigidbody rb in bodies.ToArray())
            {
                rb.Step(DeltaTime);
            }
            CallAll("Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && frameCount >= co.resumeFrame && time >= co.resumeTime - 1e-6)
                {
                    Advance(co);
                }
            }
            coroutines.RemoveAll(co => co.done);
            foreach (Func<bool> ticker in tickers.ToArray())
            {
                if (!ticker())
                {
                    tickers.Remove(ticker);
                }
            }
            CallAll("LateUpdate");
            foreach (GameObject go in destroyQueue.ToArray())
            {
                DestroyNow(go);
            }
            destroyQueue.Clear();
            touches = new Touch[0];
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadNow(index);
            }
        }

        // Messages that arrive from outside the game, such as the phone's answers, are handled at
        // the start of the next frame.
        public static void Post(Action message)
        {
            posted.Add(message);
        }

        // The player meets (enter) or leaves another object: its trigger or collision messages.
        public static void Contact(GameObject self, GameObject other, bool enter)
        {
            // Only the other object's collider decides between trigger and collision messages, and
            // only self receives them; in Unity a trigger on either side gives trigger messages,
            // and both objects receive them.
            Collider col = other.GetComponent<Collider>();
            if (col != null && col.isTrigger)
            {
                Send(self, enter ? "OnTriggerEnter" : "OnTriggerExit", col);
            }
            else
            {
                Send(self, enter ? "OnCollisionEnter" : "OnCollisionExit", new Collision(other));
            }
        }

        // Depth first from the roots, in creation order.
        public static List<GameObject> AllObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Collect(go.transform, all);
                }
            }
            return all;
        }
        #endregion

        static void Collect(Transform trans, List<GameObject> all)
        {
            all.Add(trans.gameObject);
            foreach (Transform child in trans.children)
            {
                Collect(child, all);
            }
        }

        #region lifecycle
        internal static void RefreshTree(GameObject go)
        {
            if (building > 0 || go.destroyed)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Refresh(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                RefreshTree(child.gameObject);
            }
        }

        // Brings a behaviour's Awake, OnEnable and OnDisable in line with its object and flag.
        internal static void Refresh(MonoBehaviour mb)
        {
            if (building > 0 || mb.destroyed)
            {
                return;
            }
            if (mb.gameObject.activeInHierarchy && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            bool active = mb.gameObject.activeInHierarchy;
            if (active && mb.enabledSelf && !mb.live && mb.awoken)
            {
                mb.live = true;
                Call(mb, "OnEnable");
            }
            else if (!(active && mb.enabledSelf) && mb.live)
            {
                mb.live = false;
                Call(mb, "OnDisable");
            }
            if (!active)
            {
                StopCoroutines(mb, null);
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.live && mb.started && !mb.destroyed)
                {
                    Call(mb, message);
                }
            }
        }

        static MethodInfo Find(Type type, string name, int args)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name, args), out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == args)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            methods[(type, name, args)] = found;
            return found;
        }

        static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            if (m != null)
            {
                Invoke(m, mb, null);
            }
        }

        static void Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void Send(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    MethodInfo m = Find(mb.GetType(), name, 1);
                    if (m != null)
                    {
                        Invoke(m, mb, new object[] { value });
                    }
                    else if (value == null && (m = Find(mb.GetType(), name, 0)) != null)
                    {
                        Invoke(m, mb, null);
                    }
                }
            }
        }
        #endregion

        #region coroutines and tweens
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            if (co.owner.destroyed || !co.routine.MoveNext())
            {
                co.done = true;
                return;
            }
            co.resumeFrame = frameCount + 1;
            // Any yielded value other than WaitForSeconds, including a nested IEnumerator or
            // another coroutine, waits one frame only; Unity would first run a nested routine to
            // its end.
            WaitForSeconds wait = co.routine.Current as WaitForSeconds;
            co.resumeTime = wait == null ? 0 : time + wait.seconds;
        }

        // A null routine stops all of the owner's coroutines.
        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == owner && (routine == null || co.routine == routine))
                {
                    co.done = true;
                }
            }
        }

        // Runs once a frame until it returns false.
        internal static void AddTicker(Func<bool> ticker)
        {
            tickers.Add(ticker);
        }
        #endregion

        #region objects and scenes
        internal static void DestroyLater(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null && !destroyQueue.Contains(go))
            {
                destroyQueue.Add(go);
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.live)
                    {
                        mb.live = false;
                        Call(mb, "OnDisable");
                    }
                    StopCoroutines(mb, null);
                    if (mb.awoken)
                    {
                        Call(mb, "OnDestroy");
                    }
                    behaviours.Remove(mb);
                }
                else if (c is Rigidbody rb)
                {
                    bodies.Remove(rb);
                }
                c.destroyed = true;
            }
            go.transform.Detach();
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static void LoadScene(int index)
        {
            pendingScene = index;
        }

        static void LoadNow(int index)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keep)
                {
                    DestroyNow(go);
                }
            }
            int first = objects.Count;
            building++;
            try
            {
                // An index with no registered builder throws KeyNotFoundException here, at the end
                // of the frame; Unity logs an error instead.
                scenes[index]();
            }
            finally
            {
                building--;
            }
            foreach (GameObject go in objects.GetRange(first, objects.Count - first))
            {
                RefreshTree(go);
            }
        }

        // Nothing in the copy wakes until the whole of it stands.
        internal static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> pairs = new List<Component>();
            GameObject copy;
            building++;
            try
            {
                copy = CloneTree(original, map, pairs);
                copy.name = original.name + "(Clone)";
                copy.transform.position = original.transform.position;
                copy.transform.rotation = original.transform.rotation;
                for (int i = 0; i < pairs.Count; i += 2)
                {
                    CopyFields(pairs[i], pairs[i + 1], map);
                }
            }
            finally
            {
                building--;
            }
            RefreshTree(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<Component> pairs)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.active = source.active;
            Transform from = source.transform;
            Transform to = copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            map[source] = copy;
            map[from] = to;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b)
                {
                    ((Behaviour)clone).enabledSelf = b.enabledSelf;
                }
                copy.Attach(clone);
                map[c] = clone;
                pairs.Add(c);
                pairs.Add(clone);
            }
            foreach (Transform child in from.children)
            {
                CloneTree(child.gameObject, map, pairs).transform.AttachTo(to);
            }
            return copy;
        }

        // Field values are copied; references into the copied hierarchy, also inside lists and
        // arrays, point at the copy.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field is copied, private and unserialized ones included, and
            // reference values other than arrays and generic lists, such as dictionaries, end up
            // shared with the original; Unity's Instantiate copies only serialized fields and
            // gives the clone its own copies of them.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }
        #endregion
    }
}

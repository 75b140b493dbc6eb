// Stand-in for Unity's player loop and scene (internal): the live objects, the messages sent to scripts, Instantiate and the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// The engine's scene: every live GameObject and script, the message dispatch, the copies made by
    /// Instantiate and the frame order (Start, physics step, Update, LateUpdate, destroys).
    /// </summary>
    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Object> doomed = new List<Object>();

        // ---- messages ----

        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        /// <summary>The most derived declaration of a message, public or private, or null.</summary>
        static MethodInfo Method(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (byName.TryGetValue(name, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (c.Name == name && c.GetParameters().Length <= 1 && !c.IsGenericMethodDefinition) { m = c; break; }
            byName[name] = m;
            return m;
        }

        /// <summary>Calls a message on one script; an exception is printed and the frame goes on, as in Unity.</summary>
        internal static void Send(Component c, string name, object arg = null)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg }); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
            catch (ArgumentException e) { Console.WriteLine(e); }
        }

        /// <summary>
        /// Sends a message (e.g. OnCollisionEnter2D with its Collision2D) to every script on an
        /// active object, enabled or not, as Unity does for collision messages.
        /// </summary>
        internal static void SendMessageToAll(GameObject go, string name, object arg)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (Component c in go.comps.ToArray())
                if (c is MonoBehaviour && !c.dead) Send(c, name, arg);
        }

        // ---- creation and activation ----

        static readonly Dictionary<Type, FieldInfo[]> listFields = new Dictionary<Type, FieldInfo[]>();

        internal static Component Add(GameObject go, Type type)
        {
            if (go == null) throw new NullReferenceException("AddComponent on a destroyed GameObject");
            if (type == typeof(Transform)) return go.transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.comps.Add(c);
            // The serializer's defaults: null public List<T> fields get empty lists.
            FieldInfo[] fs;
            if (!listFields.TryGetValue(type, out fs))
                listFields[type] = fs = Array.FindAll(type.GetFields(BindingFlags.Instance | BindingFlags.Public),
                    f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>));
            foreach (FieldInfo f in fs) if (f.GetValue(c) == null) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            Register(c);
            Collider2D col = c as Collider2D;
            if (col != null) col.FitToRenderer();
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && go.activeInHierarchy) Wake(b);
            return c;
        }

        static void Register(Component c)
        {
            if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
            else if (c is Collider2D) Collider2D.All.Add((Collider2D)c);
            else if (c is Rigidbody2D) Rigidbody2D.All.Add((Rigidbody2D)c);
            else if (c is Camera) Camera.All.Add((Camera)c);
        }

        /// <summary>Awake once, then OnEnable if the script is enabled and its object active.</summary>
        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (!b.dead && b.enabled && !b.enabledSent && b.go.activeInHierarchy) { b.enabledSent = true; Send(b, "OnEnable"); }
        }

        static void Sleep(MonoBehaviour b)
        {
            if (!b.enabledSent) return;
            b.enabledSent = false;
            Send(b, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.dead || !b.go.activeInHierarchy) return;
            if (b.enabled) Wake(b); else Sleep(b);
        }

        /// <summary>The scripts of a tree, parents first; with activeOnly, inactive branches are skipped.</summary>
        static void Tree(GameObject go, List<MonoBehaviour> into, bool activeOnly)
        {
            if (activeOnly && !go.self) return;
            foreach (Component c in go.comps) if (c is MonoBehaviour) into.Add((MonoBehaviour)c);
            foreach (Transform k in go.transform.kids) Tree(k.go, into, activeOnly);
        }

        /// <summary>
        /// Called after an object's active state in the hierarchy may have changed. The tree is
        /// already marked active when the first message goes out.
        /// </summary>
        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now == was) return;
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            Tree(go, list, now);
            foreach (MonoBehaviour b in list)
            {
                if (b.dead) continue;
                if (now) { if (!b.enabledSent && b.go.activeInHierarchy) Wake(b); }
                else Sleep(b);
            }
        }

        internal static T[] Collect<T>(GameObject go, bool children, bool includeInactive, Type type = null)
        {
            List<T> found = new List<T>();
            Collect(go, type ?? typeof(T), children, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, Type type, bool children, bool includeInactive, List<T> found)
        {
            if (children && !includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.comps) if (type.IsInstanceOfType(c)) found.Add((T)(object)c);
            if (children) foreach (Transform k in go.transform.kids) Collect(k.go, type, true, includeInactive, found);
        }

        // ---- destruction ----

        internal static void DestroyNow(Object o)
        {
            if (o.dead) return;
            GameObject g = o as GameObject;
            if (g != null)
            {
                if (g.activeInHierarchy) { g.self = false; ActiveChanged(g, true); }
                List<MonoBehaviour> list = new List<MonoBehaviour>();
                Tree(g, list, false);
                foreach (MonoBehaviour b in list) if (b.awoken && !b.dead) Send(b, "OnDestroy");
                Kill(g);
                if (g.transform.p != null) g.transform.p.kids.Remove(g.transform);
                return;
            }
            Component c = o as Component;
            if (c is Transform) { Debug.LogError("Destroying the Transform component is not permitted."); return; }
            if (c != null)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null) { Sleep(b); if (b.awoken) Send(b, "OnDestroy"); }
                c.dead = true;
                c.go.comps.Remove(c);
                return;
            }
            o.dead = true;
        }

        static void Kill(GameObject g)
        {
            g.dead = true;
            foreach (Component c in g.comps) c.dead = true;
            foreach (Transform k in g.transform.kids) Kill(k.go);
        }

        /// <summary>Runs the destroys asked for during the frame (and those they ask for).</summary>
        internal static void FlushDestroys()
        {
            for (int round = 0; doomed.Count > 0 && round < 100; round++)
            {
                Object[] list = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            Compact();
        }

        /// <summary>Drops destroyed objects from the registries.</summary>
        internal static void Compact()
        {
            objects.RemoveAll(x => x.dead);
            scripts.RemoveAll(x => x.dead);
            Collider2D.All.RemoveAll(x => x.dead);
            Rigidbody2D.All.RemoveAll(x => x.dead);
            Camera.All.RemoveAll(x => x.dead);
        }

        // ---- Instantiate ----

        static readonly Dictionary<Type, List<FieldInfo>> copyFields = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>Every instance field below Component, except delegates (events), which Unity does not copy either.</summary>
        static List<FieldInfo> CopyFields(Type type)
        {
            List<FieldInfo> fs;
            if (copyFields.TryGetValue(type, out fs)) return fs;
            fs = new List<FieldInfo>();
            for (Type t = type; t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) fs.Add(f);
            return copyFields[type] = fs;
        }

        internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if (src == null && original is Component) src = ((Component)original).go;
            if (src == null) { Object o = original.ShallowCopy(); o.doomed = false; return o; }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> made = new List<Component>();
            GameObject copy = CopyTree(src, null, map, made);
            copy.name = src.name + "(Clone)";
            copy.transform.lp = placed ? position : src.transform.position;
            copy.transform.lr = placed ? rotation : src.transform.rotation;
            copy.transform.ls = src.transform.ls;

            foreach (KeyValuePair<object, object> kv in map)
            {
                Component from = kv.Key as Component;
                if (from == null || from is Transform) continue;
                foreach (FieldInfo f in CopyFields(from.GetType())) f.SetValue(kv.Value, Remap(f.GetValue(from), map));
            }
            foreach (Component c in made) Register(c);
            if (copy.self) ActiveChanged(copy, false);
            return original is Component ? (Object)map[original] : copy;
        }

        static GameObject CopyTree(GameObject g, Transform parent, Dictionary<object, object> map, List<Component> made)
        {
            GameObject n = new GameObject(g.name);
            n.self = g.self;
            n.layer = g.layer;
            n.tag = g.tag;
            map[g] = n;
            map[g.transform] = n.transform;
            if (parent != null)
            {
                n.transform.p = parent;
                parent.kids.Add(n.transform);
                n.transform.lp = g.transform.lp;
                n.transform.lr = g.transform.lr;
                n.transform.ls = g.transform.ls;
            }
            foreach (Component c in g.comps)
            {
                if (c is Transform) continue;
                // No constructor runs for a copy (some scripts' constructors have side effects).
                Component k = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                k.go = n;
                n.comps.Add(k);
                map[c] = k;
                made.Add(k);
            }
            foreach (Transform t in g.transform.kids) CopyTree(t.go, n.transform, map, made);
            return n;
        }

        /// <summary>
        /// References into the copied tree become the copies; lists and arrays are new ones (holding
        /// the remapped elements), as the serializer makes them; other values are shared.
        /// </summary>
        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object m;
            if (map.TryGetValue(v, out m)) return m;
            Array a = v as Array;
            if (a != null)
            {
                Array n = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            Type t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(Remap(e, map));
                return n;
            }
            return v;
        }

        // ---- the frame ----

        /// <summary>Start (once, before the first Update), the physics step, Update, LateUpdate, then the destroys.</summary>
        internal static void Frame(float step)
        {
            Time.Advance(step);
            Input.Advance();
            foreach (MonoBehaviour b in scripts.ToArray())
                if (Runs(b) && !b.started) { b.started = true; Send(b, "Start"); }
            Physics2D.Step(Time.deltaTime);
            foreach (MonoBehaviour b in scripts.ToArray())
            {
                if (!Runs(b)) continue;
                if (!b.started) { b.started = true; Send(b, "Start"); if (!Runs(b)) continue; }
                Send(b, "Update");
            }
            foreach (MonoBehaviour b in scripts.ToArray())
                if (Runs(b) && b.started) Send(b, "LateUpdate");
            FlushDestroys();
        }

        /// <summary>Alive, enabled and active in the hierarchy (OnEnable sent and no OnDisable since).</summary>
        static bool Runs(MonoBehaviour b) { return !b.dead && b.enabledSent; }

        /// <summary>Destroys every object at once (newest roots first) and resets the clock, the finger and the layer matrix.</summary>
        internal static void Reset()
        {
            FlushDestroys();
            for (int round = 0; objects.Count > 0 && round < 100; round++)
            {
                GameObject[] all = objects.ToArray();
                for (int i = all.Length - 1; i >= 0; i--)
                    if (!all[i].dead && all[i].transform.p == null) DestroyNow(all[i]);
                FlushDestroys();
            }
            doomed.Clear();
            Time.Reset();
            Input.Reset();
            Physics2D.ResetLayers();
            GUI.Reset();
            Host.Labels.Clear();
        }
    }
}

// Stand-in for the Unity engine's player loop, as the host (example/) drives it: scene and
// resource registration, prefab assets, the object life cycle (Awake, OnEnable, Start, Update,
// OnDisable, OnDestroy), messages, Invoke, coroutines, cloning, end-of-frame destruction and
// scene loads. Not the engine: a plain loop that lets the game's scripts run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending { public MonoBehaviour owner; public string method; public float time; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static int assetDepth, buildDepth, frame, pendingLoad = -1;
        internal static string guiClick;
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static List<Object> destroyQueue = new List<Object>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

        /// <summary>Registers a scene by build index (the order of registration) and name.</summary>
        public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>Makes something Resources.Load(path) returns.</summary>
        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        /// <summary>Builds a prefab asset: its objects are not in any scene and get no messages.</summary>
        public static T Asset<T>(Func<T> build)
        {
            assetDepth++;
            try { return build(); }
            finally { assetDepth--; }
        }

        /// <summary>Loads a scene now: everything not kept is destroyed, then the scene is built.</summary>
        public static void LoadScene(int index)
        {
            pendingLoad = -1;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].Key;
            Build(scenes[index].Value);
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            frame++;
            // deltaTime is the host's dt times timeScale with no upper cap, unlike Unity, which
            // clamps it to Time.maximumDeltaTime.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Live(mb) && !mb.started) { mb.started = true; Call(mb, "Start", null); }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Live(mb) && mb.started) Call(mb, "Update", null);
            foreach (Pending p in invokes.Where(p => p.time <= Time.time).OrderBy(p => p.time).ToArray())
                if (invokes.Remove(p) && !p.owner.destroyed) Call(p.owner, p.method, null);
            foreach (Coroutine co in routines.ToArray())
                if (co.frame != frame && routines.Contains(co)) Resume(co);
            foreach (Component c in ActiveOf<Component>())
            {
                if (c is Animation anim) anim.Advance(Time.deltaTime);
                if (c is AudioSource source) source.Advance(Time.deltaTime);
            }
            Triggers();
            Visibility();
            // OnGUI runs once per frame here, and the ClickGui text lasts for that one pass,
            // unlike Unity, which calls OnGUI for each GUI event, at least a layout and a repaint
            // each frame.
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Live(mb)) Call(mb, "OnGUI", null);
            guiClick = null;
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            AsyncOperation op = Application.operations.FirstOrDefault(o => o.allowSceneActivation);
            if (op != null)
            {
                Application.operations.Clear();
                pendingLoad = op.sceneIndex;
            }
            if (pendingLoad >= 0) LoadScene(pendingLoad);
            Input.EndFrame();
        }

        /// <summary>Clears every object, registration and stored setting, for a fresh run.</summary>
        public static void Reset()
        {
            objects.Clear(); behaviours.Clear(); invokes.Clear(); routines.Clear(); overlaps.Clear();
            pendingAwake.Clear(); destroyQueue.Clear(); scenes.Clear(); resources.Clear();
            assetDepth = buildDepth = frame = 0; pendingLoad = -1; guiClick = null;
            Time.time = Time.deltaTime = 0; Time.timeScale = 1;
            Random.seed = 0;
            PlayerPrefs.DeleteAll();
            Input.EndFrame();
            Application.Reset();
            Social.localUser = new LocalUser();
            Social.shownLeaderboard = 0;
            Social.reported.Clear();
            AudioListener.volume = 1; AudioListener.pause = false;
            NGUITools.soundVolume = 1;
            PathologicalGames.PoolManager.globalSpawPool = new PathologicalGames.SpawnPool();
            GoogleMobileAds.Api.BannerView.current = null;
            GoogleMobileAds.Api.InterstitialAd.current = null;
        }

        /// <summary>Clicks the OnGUI button with this text in the next frame.</summary>
        public static void ClickGui(string text) { guiClick = text; }

        internal static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy; }

        internal static IEnumerable<T> ActiveOf<T>() where T : Component
        {
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is T t && !c.destroyed) yield return t;
        }

        static void Build(Action build)
        {
            buildDepth++;
            try { build(); }
            finally { buildDepth--; }
            if (buildDepth > 0) return;
            MonoBehaviour[] woken = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (MonoBehaviour mb in woken)
                if (!mb.destroyed && !mb.awoken && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            behaviours.Add(mb);
            Call(mb, "Awake", null);
            if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable", null);
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.gameObject.asset) return;
            if (buildDepth > 0) pendingAwake.Add(mb);
            else if (c.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static List<MonoBehaviour> ActiveComponents(GameObject go)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            if (!go.activeInHierarchy) return list;
            foreach (Component c in go.components)
                if (c is MonoBehaviour mb) list.Add(mb);
            foreach (Transform child in go.transform.children)
                list.AddRange(ActiveComponents(child.gameObject));
            return list;
        }

        // Deactivation stops a script's coroutines; its pending Invokes still run, as in the engine.
        internal static void ActivationChanged(List<MonoBehaviour> before, List<MonoBehaviour> after)
        {
            if (buildDepth > 0) return;
            foreach (MonoBehaviour mb in before.Except(after))
                if (mb.awoken && mb.enabled) { Call(mb, "OnDisable", null); mb.StopAllCoroutines(); }
            foreach (MonoBehaviour mb in after.Except(before))
            {
                if (!mb.awoken) Wake(mb);
                else if (mb.enabled) Call(mb, "OnEnable", null);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (buildDepth > 0 || !(b is MonoBehaviour mb) || !mb.awoken || !b.gameObject.activeInHierarchy) return;
            Call(mb, b.enabled ? "OnEnable" : "OnDisable", null);
        }

        static void Halt(MonoBehaviour mb)
        {
            routines.RemoveAll(r => r.owner == mb);
            invokes.RemoveAll(p => p.owner == mb);
        }

        internal static void Destroy(Object obj)
        {
            if (obj && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is MonoBehaviour mb) Finish(mb, c.gameObject.activeInHierarchy);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            bool active = go.activeInHierarchy;
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) Finish(mb, active);
                c.destroyed = true;
            }
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Finish(MonoBehaviour mb, bool active)
        {
            if (mb.awoken)
            {
                if (active && mb.enabled) Call(mb, "OnDisable", null);
                Call(mb, "OnDestroy", null);
            }
            Halt(mb);
            behaviours.Remove(mb);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine, frame = frame };
            routines.Add(co);
            Resume(co);
            return co;
        }

        static void Resume(Coroutine co)
        {
            bool more;
            try { more = !co.owner.destroyed && co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) routines.Remove(co);
        }

        internal static void Send(GameObject go, string method, object[] args)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, method, args);
        }

        /// <summary>Calls a script's method by name, whatever its access; nothing when it has none.</summary>
        internal static object Call(object target, string name, object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args == null ? 0 : args.Length);
            if (m == null && args != null) { m = Find(target.GetType(), name, 0); args = null; }
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        static MethodInfo Find(Type type, string name, int count)
        {
            if (methods.TryGetValue((type, name, count), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
            return methods[(type, name, count)] = found;
        }

        static void Triggers()
        {
            Collider[] all = ActiveOf<Collider>().ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                    if (all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j].transform.position, all[j].radius))
                        now.Add((all[i], all[j]));
            // Only OnTriggerEnter is sent, once for each pair of colliders that starts to overlap
            // this frame, unlike Unity, which also sends OnTriggerStay and OnTriggerExit.
            foreach ((Collider a, Collider b) in now)
            {
                if (overlaps.Contains((a, b))) continue;
                a.gameObject.SendMessage("OnTriggerEnter", b);
                b.gameObject.SendMessage("OnTriggerEnter", a);
            }
            overlaps = now;
        }

        static void Visibility()
        {
            Camera cam = Camera.main;
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is Renderer r) || c.destroyed) continue;
                    // Visibility is tested against Camera.main only, so a renderer that only
                    // another camera sees stays invisible, unlike Unity, where any camera counts,
                    // the scene view's included.
                    bool seen = go.activeInHierarchy && cam != null && cam.Sees(go.transform.position, r.extents);
                    if (seen == r.isVisible) continue;
                    r.isVisible = seen;
                    if (go.activeInHierarchy) go.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible");
                }
        }

        // Instantiate: copies the hierarchy and the serialised fields of every component, pointing
        // references inside the copied hierarchy at the copies, as the engine's serialiser does.
        internal static Object Clone(Object original, bool active)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = null;
            int depth = assetDepth;
            assetDepth = 0;
            try
            {
                Build(() =>
                {
                    List<(Component source, Component copy)> added = new List<(Component, Component)>();
                    copy = CopyTree(src, map, added);
                    copy.name = src.name + "(Clone)";
                    copy.SetActiveRaw(active && src.activeSelf);
                    foreach ((Component source, Component c) in added) CopyFields(source, c, map);
                    foreach ((Component source, Component c) in added) Added(c);
                });
            }
            finally { assetDepth = depth; }
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> added)
        {
            GameObject go = new GameObject(src.name);
            go.SetActiveRaw(src.activeSelf);
            map[src] = go;
            map[src.transform] = go.transform;
            added.Add((src.transform, go.transform));
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
                added.Add((c, n));
            }
            foreach (Transform child in src.transform.children)
            {
                Transform t = CopyTree(child.gameObject, map, added).transform;
                t.SetParentRaw(go.transform);
            }
            return go;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList list)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) n.Add(CopyValue(item, map));
                return n;
            }
            // Any other class is copied field by field, whether or not it is marked Serializable,
            // unlike Unity, which serialises only marked classes and leaves other fields as the
            // constructor set them.
            object copy = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, copy, map);
            return copy;
        }

        // A new component's empty serialised fields read as the engine's serialiser leaves them.
        internal static void FillSerializedDefaults(object target, int depth = 0)
        {
            if (depth > 6) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (typeof(IList).IsAssignableFrom(t) && !t.IsAbstract) f.SetValue(target, Activator.CreateInstance(t));
                else if (t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t))
                {
                    object value = Activator.CreateInstance(t, true);
                    FillSerializedDefaults(value, depth + 1);
                    f.SetValue(target, value);
                }
            }
        }
    }
}

// Stand-in for the part of the Unity player that no script holds: the frame loop with its
// messages (Awake, Start, Update, LateUpdate, OnGUI, OnDestroy, OnApplicationPause,
// OnApplicationQuit), coroutines, delayed Destroy, level loads and the assets Resources.Load finds.
// The start example and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives the frame loop. Each Frame starts new behaviours, sends Update, resumes coroutines,
    /// sends LateUpdate and OnGUI, and resumes end-of-frame coroutines. It then clears input and
    /// runs pending destroys, a level change and a quit. Objects, assets, keys, the clicked button
    /// text, the pending level and the quit flag sit in shared static fields, and Reset clears them
    /// so that each run starts fresh.
    /// </summary>
    public static class Host
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public float until;
            public int frame;
        }

        internal static readonly List<GameObject> sObjects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> sAssets = new Dictionary<string, Object>();
        internal static readonly HashSet<KeyCode> sKeys = new HashSet<KeyCode>();
        internal static string sClick, sLevel;
        internal static bool sQuitting;
        private static readonly List<GameObject> sDestroyQueue = new List<GameObject>();
        private static readonly List<Routine> sRoutines = new List<Routine>();
        private static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
        private static int sFrame;

        /// <summary>Every line the game wrote through Debug.Log.</summary>
        public static readonly List<string> logged = new List<string>();

        /// <summary>Called with each line the game logs.</summary>
        public static Action<string> onLog;

        /// <summary>True once Application.Quit has taken effect; no frame runs after it.</summary>
        public static bool HasQuit { get; private set; }

        /// <summary>Runs count frames of deltaTime seconds each.</summary>
        public static void Frame(float deltaTime, int count = 1)
        {
            for (int n = 0; n < count && !HasQuit; n++)
            {
                sFrame++;
                Time.deltaTime = deltaTime;
                Time.time += deltaTime;
                foreach (MonoBehaviour b in Behaviours())
                {
                    if (!b.mStarted && Runs(b))
                    {
                        b.mStarted = true;
                        // OnEnable and OnDisable are never sent in this stub, unlike Unity, which
                        // sends OnEnable before Start and on each activation.
                        Call(b, "Start");
                    }
                }
                Send("Update");
                Resume(false);
                Send("LateUpdate");
                Send("OnGUI");
                Resume(true);
                sKeys.Clear();
                sClick = null;
                EndFrame();
            }
        }

        /// <summary>The key reads as pressed during the next frame.</summary>
        public static void PressKey(KeyCode key) { sKeys.Add(key); }

        /// <summary>The OnGUI button with this text reads as clicked during the next frame.</summary>
        public static void ClickButton(string text) { sClick = text; }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in Behaviours())
                Call(b, "OnApplicationPause", paused);
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>
        /// Makes an empty prefab that Resources.Load finds under path. It stays out of the scene:
        /// build it with children and components, then the game instantiates it.
        /// </summary>
        public static GameObject Prefab(string path)
        {
            GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            go.mAsset = go.mKept = true;
            sAssets[path] = go;
            return go;
        }

        /// <summary>Forgets every object, asset, preference and pending input, for a new run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in sObjects)
            {
                go.mDestroyed = true;
                foreach (Component c in go.mComponents) c.mDestroyed = true;
            }
            sObjects.Clear();
            sAssets.Clear();
            sKeys.Clear();
            sDestroyQueue.Clear();
            sRoutines.Clear();
            logged.Clear();
            PlayerPrefs.sValues.Clear();
            sClick = sLevel = null;
            sQuitting = HasQuit = false;
            Time.time = 0;
            Application.loadedLevelName = null;
        }

        internal static void Log(string message)
        {
            logged.Add(message);
            if (onLog != null) onLog(message);
        }

        internal static void Destroy(Object obj)
        {
            // Only a GameObject is queued; destroying a component does nothing here, unlike Unity,
            // which removes the component.
            if (obj is GameObject go) sDestroyQueue.Add(go);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (sMethods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
            }
            sMethods[key] = found;
            return found;
        }

        internal static void Call(Component target, string name, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m != null)
                m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        /// <summary>Sends Awake to each behaviour below go that is active and not awake yet.</summary>
        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.mComponents.ToArray())
            {
                if (c is MonoBehaviour b && !b.mAwake)
                {
                    b.mAwake = true;
                    Call(b, "Awake");
                }
            }
            for (int i = 0; i < go.transform.childCount; i++)
                Awaken(go.transform.GetChild(i).gameObject);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { owner = owner, body = body });
        }

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform)) Remap(c, map);
            Awaken(copy);
            return copy;
        }

        private static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.mActive = src.mActive;
            go.transform.parent = parent;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.localRotation = src.transform.localRotation;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.mComponents)
            {
                if (c is Transform) continue;
                Component cc = (Component)c.CloneFields();
                cc.gameObject = go;
                cc.mAwake = cc.mStarted = false;
                go.mComponents.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in src.transform.mChildren.ToArray())
                Copy(child.gameObject, go.transform, map);
            return go;
        }

        private static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    Object mapped;
                    if (value is Object o && map.TryGetValue(o, out mapped))
                    {
                        f.SetValue(c, mapped);
                    }
                    else if (value is Object[] items)
                    {
                        Object[] copy = (Object[])items.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] is Object item && map.TryGetValue(item, out mapped)) copy[i] = mapped;
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in sObjects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.mComponents)
                        if (c is MonoBehaviour b && b.mAwake) list.Add(b);
            return list;
        }

        private static bool Runs(MonoBehaviour b)
        {
            return b.enabled && !b.mDestroyed && b.gameObject.activeInHierarchy;
        }

        private static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.mStarted && Runs(b)) Call(b, message);
        }

        private static void Step(Routine r)
        {
            if (!r.body.MoveNext()) return;
            // Any yielded value other than WaitForSeconds or WaitForEndOfFrame waits one frame
            // here, even a nested coroutine, unlike Unity, which waits for a nested coroutine to
            // finish.
            r.wait = r.body.Current;
            r.frame = sFrame;
            WaitForSeconds seconds = r.wait as WaitForSeconds;
            r.until = seconds != null ? Time.time + seconds.mSeconds : 0f;
            sRoutines.Add(r);
        }

        /// <summary>A coroutine stops with its behaviour's object, as in Unity.</summary>
        private static void Resume(bool endOfFrame)
        {
            foreach (Routine r in sRoutines.ToArray())
            {
                bool atEnd = r.wait is WaitForEndOfFrame;
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy)
                {
                    sRoutines.Remove(r);
                }
                else if (endOfFrame ? atEnd : !atEnd && r.frame < sFrame && Time.time >= r.until)
                {
                    sRoutines.Remove(r);
                    Step(r);
                }
            }
        }

        private static void EndFrame()
        {
            while (sDestroyQueue.Count > 0)
            {
                GameObject go = sDestroyQueue[0];
                sDestroyQueue.RemoveAt(0);
                Kill(go);
            }
            if (sLevel != null)
            {
                foreach (GameObject go in sObjects.ToArray())
                    if (go.transform.parent == null && !go.mKept) Kill(go);
                Application.loadedLevelName = sLevel;
                sLevel = null;
            }
            if (sQuitting)
            {
                // Only OnApplicationQuit is sent here; unlike Unity, the objects are not then
                // destroyed, so OnDestroy does not follow.
                foreach (MonoBehaviour b in Behaviours())
                    Call(b, "OnApplicationQuit");
                HasQuit = true;
            }
        }

        private static void Kill(GameObject go)
        {
            if (go.mDestroyed) return;
            for (int i = go.transform.childCount - 1; i >= 0; i--)
                Kill(go.transform.GetChild(i).gameObject);
            foreach (Component c in go.mComponents)
                if (c is MonoBehaviour b && b.mAwake) Call(b, "OnDestroy");
            go.mDestroyed = true;
            foreach (Component c in go.mComponents) c.mDestroyed = true;
            go.transform.parent = null;
            sObjects.Remove(go);
        }
    }
}

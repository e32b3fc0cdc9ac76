// Stand-in for the Unity engine (not rebuilt): the host's part. It holds the scenes and prefabs that the host
// registers by name, runs the frame loop and the messages the way Unity does, and reads the commands
// wait, click, tap, key and show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        // The folder that keeps PlayerPrefs.
        public static string DataFolder = Path.GetTempPath();
        public const float Step = 0.02f;

        static readonly Dictionary<string, Action> s_dictScenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> s_dictPrefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> s_dictPrefabs = new Dictionary<string, GameObject>();
        internal static List<GameObject> s_listObjects = new List<GameObject>();
        internal static List<Object> s_listPendingDestroy = new List<Object>();
        internal static List<string> s_listLabels = new List<string>();
        internal static HashSet<KeyCode> s_setKeys = new HashSet<KeyCode>();
        static List<(MonoBehaviour owner, IEnumerator routine, double at, int frame)> s_listRoutines = new List<(MonoBehaviour, IEnumerator, double, int)>();
        static List<AsyncOperation> s_listLoads = new List<AsyncOperation>();
        static string s_sPendingScene;
        static int s_nAssetDepth, s_nFrame;
        internal static bool s_bBuilding;
        public static string SceneName { get; private set; }
        static double Now => s_nFrame * (double)Step;

        public static void RegisterScene(string name, Action build) => s_dictScenes[name] = build;

        public static void RegisterPrefab(string path, Func<GameObject> build) => s_dictPrefabBuilders[path] = build;

        // Builds an asset such as a prefab: its objects stay out of the scene and get no messages.
        public static T Asset<T>(Func<T> build)
        {
            s_nAssetDepth++;
            try { return build(); }
            finally { s_nAssetDepth--; }
        }

        internal static GameObject LoadPrefab(string path)
        {
            if (!s_dictPrefabs.ContainsKey(path) && s_dictPrefabBuilders.TryGetValue(path, out var build))
                s_dictPrefabs[path] = Asset(build);
            return s_dictPrefabs.GetValueOrDefault(path);
        }

        internal static void Created(GameObject go)
        {
            if (s_nAssetDepth > 0)
                go.m_bAsset = true;
            else
                s_listObjects.Add(go);
        }

        // Ends every object, kept ones too, as a new run of the program would start.
        public static void Reset()
        {
            foreach (var go in s_listObjects.Where(o => o.transform.parent == null).ToList())
                DestroyNow(go);
            s_listPendingDestroy.Clear();
            s_listRoutines.Clear();
            s_listLoads.Clear();
            s_setKeys.Clear();
            s_listLabels.Clear();
            s_sPendingScene = null;
            s_nFrame = 0;
            SolreRen.UnityRewardVideoManager.Instance.OnWatchVideoSuccess = new Events.UnityEvent();
        }

        // An unknown scene name is an error, as in Unity.
        static string InBuild(string name) =>
            s_dictScenes.ContainsKey(name) ? name : throw new ArgumentException("Scene '" + name + "' is not in the build");

        public static void Open(string name)
        {
            InBuild(name);
            foreach (var go in s_listObjects.Where(o => o.transform.parent == null && !o.m_bKept).ToList())
                DestroyNow(go);
            int nFirst = s_listObjects.Count;
            SceneName = name;
            s_bBuilding = true;
            try { s_dictScenes[name](); }
            finally { s_bBuilding = false; }
            foreach (var go in s_listObjects.Skip(nFirst).Where(o => o.transform.parent == null).ToList())
                Activate(go);
            DestroyPending();
            // The scene's behaviours start before any input reaches them.
            StartNew();
        }

        internal static void LoadScene(string name) => s_sPendingScene = InBuild(name);

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation { m_sScene = InBuild(name) };
            s_listLoads.Add(op);
            return op;
        }

        static void Send(MonoBehaviour b, string message)
        {
            // Looks the message up by name, with no parameters, on the behaviour's type and its
            // bases down to MonoBehaviour, and drops the return value. An IEnumerator Start
            // therefore never runs its body here, unlike Unity, which starts it as a coroutine.
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m != null)
                {
                    Try(() => m.Invoke(b, null));
                    return;
                }
            }
        }

        // An exception in a script is printed and the loop goes on, as in Unity.
        static void Try(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Out.WriteLine("Exception: " + ((e as TargetInvocationException)?.InnerException ?? e));
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.m_bAwoken)
            {
                b.m_bAwoken = true;
                Send(b, "Awake");
            }
            Send(b, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (s_bBuilding || go.m_bAsset || !go.activeInHierarchy)
                return;
            foreach (var o in go.Tree(true).ToList())
                foreach (var b in o.m_listComponents.OfType<MonoBehaviour>().ToList())
                    if (o.activeInHierarchy && !b.destroyed)
                        Wake(b);
        }

        internal static void Deactivate(GameObject go)
        {
            if (go.m_bAsset)
                return;
            var listObjects = go.Tree(true).ToList();
            s_listRoutines.RemoveAll(r => listObjects.Contains(r.owner.gameObject));
            foreach (var b in listObjects.SelectMany(o => o.m_listComponents.OfType<MonoBehaviour>()).Where(b => b.m_bAwoken).ToList())
                Send(b, "OnDisable");
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed || obj is Transform)
                return;
            var go = obj as GameObject;
            if ((go ?? ((Component)obj).gameObject).activeInHierarchy)
            {
                if (go != null)
                    Deactivate(go);
                else if (obj is MonoBehaviour b && b.m_bAwoken)
                    Send(b, "OnDisable");
            }
            var listObjects = go?.Tree().ToList() ?? new List<GameObject>();
            var listComponents = go != null ? listObjects.SelectMany(o => o.m_listComponents).ToList() : new List<Component> { (Component)obj };
            foreach (var b in listComponents.OfType<MonoBehaviour>().Where(b => b.m_bAwoken))
                Send(b, "OnDestroy");
            foreach (var c in listComponents)
            {
                c.destroyed = true;
                c.gameObject.m_listComponents.Remove(c);
            }
            foreach (var o in listObjects)
            {
                o.destroyed = true;
                s_listObjects.Remove(o);
            }
            go?.transform.SetParent(null, false);
        }

        static void DestroyPending()
        {
            while (s_listPendingDestroy.Count > 0)
            {
                var list = s_listPendingDestroy.ToList();
                s_listPendingDestroy.Clear();
                list.ForEach(DestroyNow);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = (owner, routine, 0.0, 0);
            if (Resume(ref r))
                s_listRoutines.Add(r);
            return new Coroutine();
        }

        // Runs a coroutine to its next yield; false once it has ended.
        static bool Resume(ref (MonoBehaviour owner, IEnumerator routine, double at, int frame) r)
        {
            bool bMore = false;
            var routine = r.routine;
            Try(() => bMore = routine.MoveNext());
            // Time here is s_nFrame × 0.02 s, so WaitForSeconds(1) resumes after 50 frames,
            // whereas Unity counts scaled game time.
            r.at = Now + (routine.Current is WaitForSeconds w ? w.m_fSeconds : 0);
            r.frame = s_nFrame;
            return bMore;
        }

        static List<MonoBehaviour> Behaviours() => s_listObjects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.m_listComponents.OfType<MonoBehaviour>()).Where(b => b.m_bAwoken).ToList();

        static void SendAll(string message)
        {
            foreach (var b in Behaviours())
                if (!b.destroyed && b.gameObject.activeInHierarchy && b.m_bStarted)
                    Send(b, message);
        }

        static void StartNew()
        {
            foreach (var b in Behaviours().Where(b => !b.m_bStarted))
                if (!b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.m_bStarted = true;
                    Send(b, "Start");
                }
        }

        // One frame: Start of new behaviours, FixedUpdate, Update, coroutines, OnGUI, then the destroys and a
        // pending scene load.
        public static void Frame()
        {
            s_nFrame++;
            StartNew();
            // FixedUpdate runs exactly once per frame and LateUpdate is never sent. Unity, by
            // contrast, runs FixedUpdate as often as its fixed timestep requires and sends
            // LateUpdate after the coroutines.
            SendAll("FixedUpdate");
            SendAll("Update");
            foreach (var r in s_listRoutines.ToList())
            {
                if (r.frame >= s_nFrame || Now < r.at - 1e-9 || !s_listRoutines.Remove(r))
                    continue;
                var resumed = r;
                if (Resume(ref resumed))
                    s_listRoutines.Add(resumed);
            }
            s_listLabels.Clear();
            SendAll("OnGUI");
            s_setKeys.Clear();
            DestroyPending();
            foreach (var op in s_listLoads.ToList())
            {
                // Progress climbs by 0.1 a frame up to 0.9 whatever the scene, where Unity's
                // progress follows the real load. As in Unity, it then holds at 0.9 until
                // allowSceneActivation is set.
                if (op.progress < 0.9f)
                    op.progress = Math.Min(0.9f, op.progress + 0.1f);
                else if (op.allowSceneActivation)
                {
                    s_listLoads.Remove(op);
                    op.progress = 1;
                    s_sPendingScene = op.m_sScene;
                }
            }
            if (s_sPendingScene != null)
            {
                string name = s_sPendingScene;
                s_sPendingScene = null;
                Open(name);
            }
        }

        // An active object by name, or by a path of names such as "MenuPause/BtnHome".
        internal static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            var go = s_listObjects.FirstOrDefault(o => o.name == names[0] && o.activeInHierarchy);
            foreach (string n in names.Skip(1))
                go = go?.transform.Find(n)?.gameObject;
            return go != null && go.activeInHierarchy ? go : null;
        }

        public static void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null)
                Command(line);
        }

        public static void Command(string line)
        {
            string[] parts = line.Trim().Split(' ', 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            GameObject go = null;
            if (parts[0] == "click" || parts[0] == "tap")
            {
                // Input reaches the scripts in a frame, after the Start of what has just been enabled.
                StartNew();
                go = Find(arg);
            }
            switch (parts[0])
            {
                case "wait":
                    int nFrames = (int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) / Step);
                    for (int i = 0; i < nFrames; i++)
                        Frame();
                    return;
                case "click":
                    var button = go?.GetComponent<Button>();
                    if (button == null || !button.interactable)
                        Out.WriteLine("No active, interactable button " + arg);
                    else
                        Try(button.onClick.Invoke);
                    break;
                case "tap":
                    if (go == null)
                        Out.WriteLine("No active object " + arg);
                    // Sends OnMouseDown then OnMouseUp to every behaviour on the object with no
                    // collider or raycast, unlike Unity, which sends them only for a collider
                    // under the pointer.
                    foreach (string message in go == null ? new string[0] : new[] { "OnMouseDown", "OnMouseUp" })
                        foreach (var b in go.m_listComponents.OfType<MonoBehaviour>().ToList())
                            Send(b, message);
                    break;
                case "key":
                    if (!Enum.TryParse(arg, out KeyCode key))
                        Out.WriteLine("Unknown key " + arg);
                    s_setKeys.Add(key);
                    break;
                case "show":
                    Out.WriteLine("Scene: " + SceneName);
                    foreach (var root in s_listObjects.Where(o => o.transform.parent == null && o.m_bActiveSelf).ToList())
                        Show(root, 1);
                    foreach (string label in s_listLabels)
                        Out.WriteLine("Label: " + label);
                    return;
                case "":
                    return;
                default:
                    Out.WriteLine("Unknown command: " + line);
                    return;
            }
            Frame();
        }

        static void Show(GameObject go, int nDepth)
        {
            var text = go.GetComponent<Text>();
            var button = go.GetComponent<Button>();
            Out.WriteLine(new string(' ', 2 * nDepth) + go.name + (text != null ? " \"" + text.text + "\"" : "")
                + (button != null && !button.interactable ? " (off)" : ""));
            foreach (var child in go.transform.m_listChildren.Where(c => c.gameObject.m_bActiveSelf).ToList())
                Show(child.gameObject, nDepth + 1);
        }

        // A copy of an object with its children and components. Public field values are copied, and references
        // into the original point at the copy.
        internal static GameObject Copy(GameObject original)
        {
            var dictCopies = new Dictionary<Object, Object>();
            bool bBuilding = s_bBuilding;
            s_bBuilding = true;
            GameObject copy;
            try { copy = CopyTree(original, dictCopies); }
            finally { s_bBuilding = bBuilding; }
            copy.name = original.name + "(Clone)";
            // Only public instance fields are copied. Private fields marked SerializeField keep
            // the values a new component starts with, unlike Unity's Instantiate, which copies
            // them.
            foreach (var pair in dictCopies.Where(p => p.Key is Component))
                foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(pair.Value, Map(f.GetValue(pair.Key), dictCopies));
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> dictCopies)
        {
            var copy = new GameObject(original.name) { tag = original.tag, m_bActiveSelf = original.m_bActiveSelf };
            dictCopies[original] = copy;
            foreach (var c in original.m_listComponents)
                dictCopies[c] = c is Transform && !(c is RectTransform) ? copy.transform : copy.Add((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in original.transform.m_listChildren)
                CopyTree(child.gameObject, dictCopies).transform.SetParent(copy.transform, false);
            return copy;
        }

        static object Map(object value, Dictionary<Object, Object> dictCopies)
        {
            if (value is Object o)
                return dictCopies.GetValueOrDefault(o, o);
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Map(copy.GetValue(i), dictCopies), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                    copy.Add(Map(item, dictCopies));
                return copy;
            }
            return value;
        }
    }
}

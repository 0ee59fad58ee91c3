// Stand-in for the Unity engine (UnityEngine): objects, components, Unity's Awake/Start/Update
// order, coroutines, Invoke, SendMessage, Instantiate, Time, Random, PlayerPrefs, Debug,
// Application, Resources, Input and the plain components that the game's scripts call.
// Written from the scripts' calls, not Unity's code; Engine is the frame loop that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string objectName = "";
        [NonSerialized] internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && !obj.destroyed && !(obj is Component c && c.gameObject.destroyed);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject go)
                return Engine.Clone(go) as T;
            // A component passed here is copied field by field and joins no object, unlike Unity,
            // which clones its whole GameObject and returns the matching component.
            T copy = (T)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            Transform root = target is GameObject go ? go.transform : ((Component)target).transform;
            while (root.parent)
                root = root.parent;
            // A child passed here marks its root as kept, while Unity keeps only root objects and
            // warns for a child.
            root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // GameObject is not a component here, so FindObjectsOfType<GameObject> finds nothing,
            // unlike Unity.
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool keep;
        [NonSerialized] bool active = true;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object gets a RectTransform, where Unity gives a plain Transform to objects
            // outside UI.
            AddComponent<RectTransform>();
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent anywhere in this stub, unlike Unity; turning an
            // object on only wakes behaviours that have not had Awake.
            active = value;
            if (value)
                Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
                Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            if (!activeInHierarchy)
                return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; t; t = t.parent)
                if (t.GetComponent<T>())
                    return t.GetComponent<T>();
            return null;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
                    received |= Engine.Call(mb, methodName, value == null ? new object[0] : new[] { value });
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public static GameObject Find(string name)
        {
            // Only a plain name matches, where Unity also takes a path such as 'Parent/Child'.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>() where T : Component
        {
            return gameObject.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            gameObject.SendMessage(methodName, null, options);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.MoveNext();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null)
                coroutine.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, time = Time.time + time, frame = Time.frameCount });
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value)
                    value.children.Add(this);
            }
        }

        public Vector3 lossyScale
        {
            get { return parent ? Vector3.Scale(parent.lossyScale, localScale) : localScale; }
        }

        public Vector3 position
        {
            // This Transform has no rotation, so position is the parent's position plus the scaled
            // offset, where Unity also applies the parents' rotations.
            get { return parent ? parent.position + Vector3.Scale(parent.lossyScale, localPosition) : localPosition; }
            set
            {
                if (!parent)
                {
                    localPosition = value;
                    return;
                }
                Vector3 offset = value - parent.position, scale = parent.lossyScale;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, scale.z == 0 ? 0 : offset.z / scale.z);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // anchoredPosition is just localPosition here, where Unity measures it from the
            // RectTransform's anchors and pivot.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        object wait;
        float resumeTime;
        int frame;

        internal bool Ready
        {
            get
            {
                if (Time.frameCount <= frame)
                    return false;
                if (wait is WaitForSeconds)
                    return Time.time >= resumeTime;
                if (wait is WWW www)
                    return www.isDone;
                // Any other yielded value, a nested Coroutine included, resumes on the next frame,
                // where Unity waits for a yielded coroutine to finish.
                return true;
            }
        }

        internal void MoveNext()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Engine.Report(e);
                done = true;
                return;
            }
            wait = routine.Current;
            frame = Time.frameCount;
            if (wait is WaitForSeconds w)
                resumeTime = Time.time + w.seconds;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // The frame loop: the host registers scene builders, loads a scene and runs frames.
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float time;
            public int frame;
        }

        public static float frameTime = 1f / 30f;
        public static string sceneName;
        public static bool quit;
        public static List<Exception> errors = new List<Exception>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        static List<Action> nextFrame = new List<Action>();
        static List<Object> toDestroy = new List<Object>();
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string pendingScene;
        static bool loading;

        // Starts anew: no objects, time at zero, player prefs kept under dataPath.
        public static void Reset(string dataPath)
        {
            foreach (GameObject go in objects.ToArray())
                go.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            nextFrame.Clear();
            toDestroy.Clear();
            builders.Clear();
            errors.Clear();
            pendingScene = sceneName = null;
            quit = false;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Application.persistentDataPath = dataPath;
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis("Horizontal", 0);
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis("Vertical", 0);
        }

        public static void RegisterScene(string name, Action build)
        {
            builders[name] = build;
        }

        public static IEnumerable<GameObject> Roots
        {
            get { return objects.Where(o => !o.transform.parent); }
        }

        // Ends the scene (all but the objects kept with DontDestroyOnLoad) and builds the named one.
        public static void LoadScene(string name)
        {
            if (!builders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' has no builder");
                return;
            }
            DestroyAll(objects.Where(o => !Root(o).keep).ToList());
            sceneName = name;
            loading = true;
            int first = objects.Count;
            try
            {
                builders[name]();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.Skip(first).ToList())
                if (!go.transform.parent)
                    Wake(go);
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - frameTime / 2 && !quit; t += frameTime)
                Step();
        }

        public static void Step()
        {
            // Every frame lasts frameTime (1/30 s) times timeScale in simulated time, not the real
            // time Unity measures.
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.awoken)
                {
                    mb.started = true;
                    MethodInfo start = Method(mb.GetType(), "Start", 0);
                    if (start != null && start.ReturnType == typeof(IEnumerator))
                        mb.StartCoroutine((IEnumerator)Invoke(mb, start, new object[0]));
                    else if (start != null)
                        Invoke(mb, start, new object[0]);
                }
            // Physics moves once a frame by that frame's deltaTime, and no FixedUpdate or
            // LateUpdate is called, unlike Unity's fixed-step physics and late-update pass.
            Physics2D.Simulate(Time.deltaTime);
            foreach (MonoBehaviour mb in Behaviours())
                if (mb && mb.started && mb.gameObject.activeInHierarchy)
                    Call(mb, "Update");
            foreach (Invocation invocation in invokes.Where(i => Time.time >= i.time && Time.frameCount > i.frame).ToList())
            {
                invokes.Remove(invocation);
                if (invocation.target)
                    Call(invocation.target, invocation.method);
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy)
                    coroutine.done = true;
                else if (!coroutine.done && coroutine.Ready)
                    coroutine.MoveNext();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Action action in nextFrame.ToList())
            {
                nextFrame.Remove(action);
                action();
            }
            Input.EndFrame();
            while (toDestroy.Count > 0)
            {
                Object obj = toDestroy[0];
                toDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        // Sends OnApplicationFocus to every active behaviour, as when the player leaves or comes back.
        public static void Focus(bool focus)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.gameObject.activeInHierarchy)
                    Call(mb, "OnApplicationFocus", focus);
        }

        internal static void RequestScene(string name)
        {
            pendingScene = name;
        }

        internal static void NextFrame(Action action)
        {
            nextFrame.Add(action);
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            errors.Add(e);
            Console.WriteLine("Exception: " + e);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>()
                .Where(mb => mb.enabled).ToList();
        }

        static GameObject Root(GameObject go)
        {
            Transform t = go.transform;
            while (t.parent)
                t = t.parent;
            return t.gameObject;
        }

        // Awake for every behaviour of an active object and its children that has not woken yet.
        internal static void Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy)
                return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
            foreach (Transform child in go.transform.children.ToList())
                Wake(child.gameObject);
        }

        internal static MethodInfo Method(Type type, string name, int argCount)
        {
            if (!methods.TryGetValue((type, name, argCount), out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
                methods[(type, name, argCount)] = found;
            }
            return found;
        }

        // Calls a method of that name, public or not; false when the behaviour has none.
        internal static bool Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo method = Method(mb.GetType(), name, args.Length) ?? Method(mb.GetType(), name, 0);
            if (method == null)
                return false;
            Invoke(mb, method, method.GetParameters().Length == 0 ? new object[0] : args);
            return true;
        }

        static object Invoke(MonoBehaviour mb, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(mb, args);
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject || obj is Component)
                toDestroy.Add(obj);
            else if ((object)obj != null)
                obj.destroyed = true;
        }

        static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                if (component is MonoBehaviour mb && mb.awoken)
                    Call(mb, "OnDestroy");
                return;
            }
            GameObject go = (GameObject)obj;
            DestroyAll(Hierarchy(go));
            go.transform.parent = null;
        }

        // All go at once, then each awake behaviour gets OnDestroy.
        static void DestroyAll(List<GameObject> gone)
        {
            foreach (GameObject go in gone)
                go.destroyed = true;
            objects.RemoveAll(o => o.destroyed);
            foreach (GameObject go in gone)
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>())
                    if (mb.awoken)
                        Call(mb, "OnDestroy");
        }

        static List<GameObject> Hierarchy(GameObject go)
        {
            List<GameObject> all = new List<GameObject> { go };
            foreach (Transform child in go.transform.children)
                all.AddRange(Hierarchy(child.gameObject));
            return all;
        }

        // Clones the hierarchy with every component's fields; references to objects inside the
        // original point to the clone's own ones.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy = CloneTree(original, null, map);
            loading = wasLoading;
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component))
                for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.IsDefined(typeof(NonSerializedAttribute)))
                            field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
            Wake(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
                map[component] = copy.AddComponent(component.GetType());
            foreach (Transform child in original.transform.children)
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj && map.TryGetValue(obj, out Object mapped))
                return mapped;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // A List of objects is passed on as the same instance, shared with the original and
            // not remapped, where Unity gives the clone its own list pointing into the clone.
            return value;
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
        public static int frameCount;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            if (min == max)
                return min;
            return min < max ? min + random.Next(max - min) : min - random.Next(min - max);
        }

        public static float Range(float min, float max)
        {
            // max is never returned, where Unity's float Range includes both ends.
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;

        public static float Abs(float value)
        {
            return Math.Abs(value);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 one = new Vector3(1, 1, 1);

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return a + (b - a) * t;
        }

        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    // Kept in a text file under Application.persistentDataPath: one "key<TAB>i|s<TAB>value" a line.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string loadedFrom;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (loadedFrom != Application.persistentDataPath)
                {
                    loadedFrom = Application.persistentDataPath;
                    values.Clear();
                    if (File.Exists(FilePath))
                        foreach (string[] parts in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                            values[parts[0]] = parts[1] == "i" ? int.Parse(parts[2]) : parts[2];
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // Every set rewrites the whole file, where Unity writes on PlayerPrefs.Save or on
            // quit.
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FidgetSpinner");
        public static string identifier = "com.example.spinnerapp";
        public static string productName = "Fidget Spinner";
        public static string companyName = "Example Studio";

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }

        // Ends the host's run, not the process.
        public static void Quit()
        {
            Console.WriteLine("Application quit");
            Engine.quit = true;
        }
    }

    // The sounds and prefabs loaded here are art: a blank object of that name.
    public static class Resources
    {
        public static Object Load(string path)
        {
            // Any path gives an object, where Unity returns null for a missing asset.
            return new Object { name = path };
        }
    }

    public enum KeyCode { Escape }

    // The host presses keys and the mouse button; a press or release lasts one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        static KeyCode? keyDown;
        static bool mouseHeld, mouseDown, mouseUp;

        public static bool GetKeyDown(KeyCode key)
        {
            return keyDown == key;
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 can be pressed here; Unity also reports the other mouse buttons.
            return button == 0 && mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        public static void PressKey(KeyCode key)
        {
            keyDown = key;
        }

        public static void SetMouseButton(bool held)
        {
            mouseDown = held && !mouseHeld;
            mouseUp = !held && mouseHeld;
            mouseHeld = held;
        }

        internal static void EndFrame()
        {
            keyDown = null;
            mouseDown = mouseUp = false;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        [NonSerialized] Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            return integers.TryGetValue(name, out int value) ? value : 0;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // Only the texture's name is kept; rect and pivot are ignored.
            return new Sprite { name = texture.name };
        }
    }

    public class TextAsset : Object
    {
        public string text;

        public TextAsset(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }

    // file:// reads a file at once; http(s) is a real GET, done when the answer is in.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly System.Threading.Tasks.Task<HttpResponseMessage> request;
        readonly string url;
        string body;
        string failure;

        public WWW(string url)
        {
            this.url = url;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
                failure = "Malformed URL";
            else if (uri.IsFile)
            {
                try
                {
                    body = File.ReadAllText(uri.LocalPath);
                }
                catch (Exception e)
                {
                    failure = e.Message;
                }
            }
            else
                request = client.GetAsync(uri);
        }

        public bool isDone
        {
            get { return request == null || request.IsCompleted; }
        }

        public string error
        {
            get
            {
                if (request == null || !request.IsCompleted)
                    return failure;
                if (request.IsFaulted)
                    return request.Exception.GetBaseException().Message;
                return request.Result.IsSuccessStatusCode ? null : (int)request.Result.StatusCode + " " + request.Result.ReasonPhrase;
            }
        }

        public string text
        {
            get
            {
                if (body == null && request != null && request.IsCompletedSuccessfully)
                    body = request.Result.Content.ReadAsStringAsync().Result;
                return body ?? "";
            }
        }

        public Texture2D texture
        {
            // Each read gives a new 1x1 texture named after the URL's file, not the downloaded
            // image Unity decodes.
            get { return new Texture2D(1, 1) { name = Path.GetFileName(url) }; }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Ends the frame's scene at the frame's end and builds the one the host registered under that name.
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.sceneName };
        }
    }
}

namespace UnityEngine.Networking
{
    // The scripts name this namespace only.
    internal static class NetworkingNamespace
    {
    }
}

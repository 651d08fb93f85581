// Stand-in for the Unity engine (UnityEngine): only what the scripts of src/ call, plus the frame step
// that a host needs to drive them. Unity can't run here; this is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// This is only a null test; Unity's operator also gives false for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object o) => (object)o != null;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) { this.name = name; }

        /// <summary>
        /// This only sets the flag; Unity also calls OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            // The behaviour is registered but gets no Awake; Unity calls Awake during AddComponent
            // on an active object, so here the host must send it.
            if (component is MonoBehaviour behaviour) MonoBehaviour.loaded.Add(behaviour);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Component
    {
        // The host's side: the behaviours of the loaded scene and the routines waiting for a later frame.
        public static readonly List<MonoBehaviour> loaded = new List<MonoBehaviour>();
        static readonly List<IEnumerator> waiting = new List<IEnumerator>();

        // Runs the routine up to its first yield; the rest runs on later frames.
        public void StartCoroutine(IEnumerator routine)
        {
            if (Step(routine)) waiting.Add(routine);
        }

        static bool Step(IEnumerator routine)
        {
            try { return routine.MoveNext(); }
            catch (Exception e) { Debug.Log(e); return false; }
        }

        // Calls a message such as Awake, Start or Update by name, as Unity does.
        public void SendMessage(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        // One frame: Update on active behaviours, then the waiting routines; true while any still waits.
        public static bool Frame()
        {
            foreach (var behaviour in loaded.ToArray())
                if (behaviour.gameObject.activeSelf) behaviour.SendMessage("Update");
            Input.key = KeyCode.None;
            var resumed = waiting.ToArray();
            waiting.Clear();
            foreach (var routine in resumed)
                if (Step(routine)) waiting.Add(routine);
            return waiting.Count > 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static NetworkReachability? reachability;

        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath = ".";

        public static NetworkReachability internetReachability
        {
            get => reachability ?? (NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            // This setter exists only here: in Unity internetReachability is read-only; a value
            // set here overrides the live check until it is set again.
            set => reachability = value;
        }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static KeyCode key; // the key pressed in this frame, set by the host

        public static bool anyKeyDown => key != KeyCode.None;

        public static bool GetKeyDown(KeyCode code) => key == code;
    }

    public class WWWForm
    {
        static readonly HttpClient http = new HttpClient();
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));

        // A real HTTP POST of the form; the body, or "" on a failure.
        internal string Post(string url)
        {
            try
            {
                var response = http.PostAsync(url, new FormUrlEncodedContent(fields)).Result;
                return response.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result;
            }
            catch (Exception) { return string.Empty; }
        }
    }

    public class WWW
    {
        public string text;

        public WWW(string url, WWWForm form) { text = form.Post(url); }
    }

    public delegate void AndroidJavaRunnable();

    // The phone's Java side: each call is printed; an object result is a new AndroidJavaObject.
    public class AndroidJavaObject
    {
        string className;

        AndroidJavaObject() { }

        /// <summary>
        /// Prints the call instead of reaching Java; Unity creates the Java object through JNI.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Print("new " + className, args);
        }

        public override string ToString() => className;

        static void Print(string call, object[] args) =>
            Console.WriteLine("[java] " + call + "(" + string.Join(", ", args.Select(a => a ?? "null")) + ")");

        protected T Result<T>(string member, object[] args)
        {
            Print(className + "." + member, args);
            if (member == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject { className = className + "." + member } : default;
        }

        public void Call(string methodName, params object[] args) => Result<object>(methodName, args);

        public T Call<T>(string methodName, params object[] args) => Result<T>(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args) => Result<T>(methodName, args);

        public T GetStatic<T>(string fieldName) => Result<T>(fieldName, new object[0]);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class InputField : Component
    {
        public enum ContentType { Standard, Password }

        public string text = "";
        public ContentType contentType;

        /// <summary>
        /// Empty here; Unity's ForceLabelUpdate redraws the field's label.
        /// </summary>
        public void ForceLabelUpdate() { }
    }

    public class Button : Component { }

    public class Toggle : Component
    {
        public bool isOn;
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text;
    }

    public class UnityWebRequest : IDisposable
    {
        string url;
        WWWForm form;

        public DownloadHandler downloadHandler = new DownloadHandler();

        public static UnityWebRequest Post(string uri, WWWForm form) => new UnityWebRequest { url = uri, form = form };

        public object SendWebRequest()
        {
            // The POST blocks here, so the text is ready at once; Unity's SendWebRequest returns
            // an operation, and the request completes later.
            downloadHandler.text = form.Post(url);
            return null;
        }

        public void Dispose() { }
    }
}

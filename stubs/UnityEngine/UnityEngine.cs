// Stand-in of the Unity engine, not the engine: only the members that src/, the example and the
// tests call, so the SDK's scripts build and run outside Unity. There is no Java here either:
// AndroidJavaClass hands every call to JavaSide, which the host's part sets to play the Android side.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's log; every line goes to standard output.
    /// </summary>
    public class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// There is no web page or renderer here, so the calls print what they were asked.
    /// </summary>
    public class Application
    {
        public static bool isWebPlayer { get { return false; } }

        public static void ExternalCall(string functionName, params object[] args)
        {
            Console.WriteLine("ExternalCall " + functionName + "(" + string.Join(", ", args) + ")");
        }

        public static void CaptureScreenshot(string filename)
        {
            Console.WriteLine("CaptureScreenshot " + filename);
        }
    }

    /// <summary>
    /// Base of the engine's objects.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Gives the first component of the type on a live object, else null.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject gameObject in GameObject.all)
            {
                foreach (MonoBehaviour component in gameObject.components)
                {
                    if (type.IsInstanceOfType(component))
                    {
                        return component;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// There are no scenes here, so every object survives already.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    /// <summary>
    /// A named object that holds components.
    /// </summary>
    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
        }

        public static GameObject Find(string name)
        {
            return all.Find(gameObject => gameObject.name == name);
        }

        /// <summary>
        /// Creates the component on this object and runs its Awake, as the engine does.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Run(component, "Awake", null);
            return component;
        }

        /// <summary>
        /// Runs the method of that name, public or not, on each component of this object, passing
        /// the value when the method takes one.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour component in components.ToArray())
            {
                Run(component, methodName, value);
            }
        }

        private static void Run(MonoBehaviour component, string methodName, object value)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
        }
    }

    /// <summary>
    /// Base of the scripts put on an object.
    /// </summary>
    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>
    /// A Java class on the Android side. Each call goes to JavaSide(className, methodName, args);
    /// with none set a call does nothing and CallStatic&lt;T&gt; gives default(T).
    /// </summary>
    public class AndroidJavaClass : IDisposable
    {
        public static Func<string, string, object[], object> JavaSide;

        private readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            CallStatic<object>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            object answer = JavaSide == null ? null : JavaSide(className, methodName, args);
            return answer == null ? default(T) : (T)answer;
        }

        public void Dispose()
        {
        }
    }
}

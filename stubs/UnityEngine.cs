// Stand-in for the Unity engine, the host these scripts run in: it is not Unity.
// Only the members the scripts call, and a few the host needs (marked "host").
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
namespace UnityEngine;

public class Object
{
    static readonly List<GameObject> destroyed = new List<GameObject>();
    /// <summary>
    /// Unity copies the original's field values and child objects; here the clone gets new
    /// components with default fields and no children.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var clone = new GameObject();
        foreach(var component in original.components)
        {
            if(!(component is Transform))
            {
                clone.AddComponent(component.GetType());
            }
        }
        clone.transform.parent = parent;
        clone.SendMessage("Awake");
        return clone;
    }
    public static void Destroy(GameObject obj)
    {
        destroyed.Add(obj);
    }
    // host: ends the frame, when destroyed objects leave their parent
    public static void EndFrame()
    {
        foreach(var obj in destroyed)
        {
            obj.transform.parent = null;
        }
        destroyed.Clear();
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;
    public GameObject()
    {
        transform = AddComponent<Transform>();
    }
    public T GetComponent<T>() where T : Component
    {
        return components.OfType<T>().FirstOrDefault();
    }
    // host: adds a component, without waking it
    public T AddComponent<T>() where T : Component
    {
        return (T)AddComponent(typeof(T));
    }
    internal Component AddComponent(System.Type type)
    {
        var component = (Component)System.Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        return component;
    }
    public void SetActive(bool value)
    {
        activeSelf = value;
    }
    // host: calls the named method, public or private, on each script of the object
    public void SendMessage(string methodName)
    {
        foreach(var script in components.OfType<MonoBehaviour>().ToArray())
        {
            script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component
    {
        return gameObject.GetComponent<T>();
    }
}

public class Transform : Component
{
    readonly List<Transform> children = new List<Transform>();
    Transform m_parent;
    public Transform parent
    {
        get { return m_parent; }
        set
        {
            m_parent?.children.Remove(this);
            m_parent = value;
            m_parent?.children.Add(this);
        }
    }
    public int childCount => children.Count;
    public Transform GetChild(int index)
    {
        return children[index];
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    /// <summary>
    /// Unity steps a coroutine once a frame and returns at the first yield; here the whole routine
    /// runs before this returns, sleeping the thread for each WaitForSeconds.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
        while(routine.MoveNext())
        {
            if(routine.Current is WaitForSeconds wait)
            {
                Thread.Sleep((int)(wait.seconds * 1000));
            }
        }
    }
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

// No sound device here: it records that it played.
public class AudioSource : Behaviour
{
    public bool isPlaying { get; private set; }
    public void Play()
    {
        isPlaying = true;
    }
}

// A trigger takes the animator to that state at once.
public class Animator : Behaviour
{
    // host: the state the last trigger took it to, null before any
    public string state { get; private set; }
    public void SetTrigger(string name)
    {
        state = name;
    }
    /// <summary>
    /// The body is empty. Unity clears a trigger that has been set but not yet consumed, while here
    /// SetTrigger has already changed the state.
    /// </summary>
    public void ResetTrigger(string name)
    {
    }
}

public struct Color
{
    public float r, g, b, a;
    public static Color white => new Color(1, 1, 1);
    public Color(float r, float g, float b)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        a = 1;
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
}

public static class Random
{
    static readonly System.Random random = new System.Random();
    public static int Range(int min, int max)
    {
        return random.Next(min, max);
    }
}

public static class Debug
{
    public static void Log(string message)
    {
        System.Console.Error.WriteLine(message);
    }
}

// Kept in a plain file in the working folder, one "key=value" a line.
public static class PlayerPrefs
{
    const string path = "PlayerPrefs.txt";
    static Dictionary<string, int> Load()
    {
        var prefs = new Dictionary<string, int>();
        foreach(var line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
        {
            var pair = line.Split('=');
            prefs[pair[0]] = int.Parse(pair[1]);
        }
        return prefs;
    }
    public static int GetInt(string key, int defaultValue)
    {
        return Load().TryGetValue(key, out var value) ? value : defaultValue;
    }
    public static void SetInt(string key, int value)
    {
        var prefs = Load();
        prefs[key] = value;
        File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
    }
}

// A plain stand-in for the Unity engine: the members that src/ calls, and a player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public Vector2 normalized => ((Vector3)this).normalized;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public Vector3 normalized => MathF.Sqrt(x * x + y * y + z * z) is float l && l > 0f ? new Vector3(x / l, y / l, z / l) : this;
}

public struct Quaternion
{
    public Vector3 eulerAngles;
    public static Quaternion identity => new Quaternion();
    /// <summary>
    /// Here Euler only stores the angles, so eulerAngles reads back exactly what was set, such as
    /// -90. Unity converts them to a rotation and reads back angles from 0 to 360, giving 270.
    /// </summary>
    public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
}

public static class Mathf
{
    public const float Rad2Deg = 180f / MathF.PI;
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
}

public static class Random
{
    /// <summary>
    /// The fixed seed gives the same sequence on every run. Unity seeds Random differently at each
    /// start unless InitState is called.
    /// </summary>
    static readonly System.Random generator = new(0);
    public static int Range(int min, int max) => generator.Next(min, max);
}

public enum KeyCode { Space }

public static class Time
{
    public static float timeScale = 1f;
    internal static float frameTime;
    public static float deltaTime => frameTime * timeScale;
}

// Set by the driver; a press lasts one frame.
public static class Input
{
    public static Vector3 mousePosition;
    public static readonly Dictionary<string, float> axes = new();
    public static readonly HashSet<KeyCode> keysDown = new();
    public static readonly HashSet<int> mouseButtonsDown = new();
    /// <summary>
    /// An axis that was never set reads 0 here, and a set value applies at once. Unity throws for
    /// an axis not set up and smooths keyboard axes.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    public static bool GetMouseButtonDown(int button) => mouseButtonsDown.Contains(button);
}

public class Camera
{
    public static Camera main = new();

    /// <summary>
    /// Returns its argument unchanged. Unity maps screen pixels through the camera's projection.
    /// </summary>
    public Vector3 ScreenToWorldPoint(Vector3 position) => position;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class AudioClip : Object { }

public class AudioSource
{
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("(ses: " + clip.name + ")");
}

public class WaitForSeconds(float seconds)
{
    public readonly float seconds = seconds;
}

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The copy keeps the prefab's name, which lets objects be counted by it. Unity adds
        // "(Clone)" to the name.
        GameObject copy = new GameObject(original.name) { tag = original.tag };
        foreach (Component component in original.components.Skip(1))
        {
            Component clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        (copy.transform.position, copy.transform.rotation) = (position, rotation);
        return copy;
    }

    public static void Destroy(GameObject obj, float t = 0f) => PlayerLoop.destroys.TryAdd(obj, PlayerLoop.time + t);
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        PlayerLoop.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string tag) => this.tag == tag;
    public void SetActive(bool value) => activeSelf = value;
    /// <summary>
    /// A tag no active object has, including one never defined, gives null here. Unity throws for
    /// an undefined tag.
    /// </summary>
    public static GameObject FindWithTag(string tag) => PlayerLoop.objects.FirstOrDefault(o => o.activeSelf && o.CompareTag(tag));
    public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;

    public Vector2 position { get => transform.position; set => transform.position = value; }
    public void MovePosition(Vector2 position) => this.position = position;
}

public class Collision2D
{
    public GameObject gameObject;
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(this, routine);
    public void CancelInvoke(string methodName) => PlayerLoop.timers.RemoveAll(t => t.owner == this && t.method == methodName);

    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        PlayerLoop.timers.Add(new PlayerLoop.Timer(this, methodName, null, repeatRate) { time = PlayerLoop.time + time });
}

public static class PlayerLoop
{
    internal record Timer(MonoBehaviour owner, string method, IEnumerator routine, float rate)
    {
        public float time;
    }

    public static readonly List<GameObject> objects = new();
    internal static readonly List<Timer> timers = new();
    internal static readonly Dictionary<GameObject, float> destroys = new();
    static readonly HashSet<object> started = new(), contacts = new();
    internal static float time;

    public static void Frame(float frameTime)
    {
        Time.frameTime = frameTime;
        time += Time.deltaTime;
        GameObject[] active = objects.Where(o => o.activeSelf).ToArray();
        MonoBehaviour[] behaviours = active.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        foreach (MonoBehaviour behaviour in behaviours.Where(started.Add))
        {
            Call(behaviour, "Start");
        }
        // Only velocity moves a body here, and nothing moves while timeScale is 0. Unity's
        // Rigidbody2D also falls under gravity by default.
        Rigidbody2D[] bodies = active.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null && Time.timeScale > 0f).ToArray();
        foreach (Rigidbody2D body in bodies)
        {
            body.position += body.velocity * Time.deltaTime;
        }
        foreach ((Rigidbody2D a, Rigidbody2D b) in bodies.SelectMany((a, i) => bodies.Skip(i + 1).Select(b => (a, b))))
        {
            Vector3 d = a.transform.position - b.transform.position;
            // Any two bodies less than 1 unit apart touch once per approach, with no colliders and
            // no bounce. Unity needs Collider2D components and resolves contacts physically.
            if (d.x * d.x + d.y * d.y >= 1f)
            {
                contacts.Remove((a, b));
            }
            else if (contacts.Add((a, b)))
            {
                Touch(a.gameObject, b.gameObject);
                Touch(b.gameObject, a.gameObject);
            }
        }
        foreach (MonoBehaviour behaviour in behaviours)
        {
            Call(behaviour, "Update");
        }
        // Invokes, then coroutines, while their object is in the scene.
        timers.RemoveAll(t => !objects.Contains(t.owner.gameObject));
        foreach (Timer timer in timers.Where(t => t.time <= time).OrderBy(t => t.routine != null).ToArray())
        {
            if (timer.routine == null)
            {
                timer.time += timer.rate;
                Call(timer.owner, timer.method);
            }
            else
            {
                timers.Remove(timer);
                Resume(timer.owner, timer.routine);
            }
        }
        objects.RemoveAll(o => destroys.TryGetValue(o, out float due) && due <= time);
        Input.keysDown.Clear();
        Input.mouseButtonsDown.Clear();
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            timers.Add(new Timer(owner, null, routine, 0f) { time = time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f) });
        }
    }

    static void Touch(GameObject self, GameObject other)
    {
        foreach (MonoBehaviour behaviour in self.components.OfType<MonoBehaviour>())
        {
            Call(behaviour, "OnCollisionEnter2D", new Collision2D { gameObject = other });
        }
    }

    // Found by name, private or not, as the engine does.
    static void Call(MonoBehaviour behaviour, string method, params object[] args)
    {
        behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
    }
}

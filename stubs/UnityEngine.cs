// Stand-in for the Unity engine: members that src/ and the host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class SerializeField : Attribute { }

public class GameObject
{
    internal readonly List<Component> components = new();
    public readonly Transform transform = new();
    /// <summary>
    /// A tag that is never set stays null here, where Unity reports "Untagged".
    /// </summary>
    public string tag;
    public bool activeSelf = true;

    public GameObject() => Engine.objects.Add(this);

    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class MonoBehaviour : Component
{
    internal bool started;
    public bool enabled = true;
    readonly List<(IEnumerator body, int frame)> routines = new();

    // Runs at once up to the first yield, then each frame or once its wait is over.
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            routines.Add((routine, Engine.frame + (wait == null ? 1 : (int)Math.Round(wait.seconds / Time.deltaTime))));
        }
    }

    public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));

    internal object Call(string name) => GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

    /// <summary>
    /// Called only for active objects, so a deactivated object's routines pause and go on later,
    /// where Unity stops them.
    /// </summary>
    internal void Resume()
    {
        foreach (var routine in routines.Where(r => r.frame <= Engine.frame).ToArray())
        {
            routines.Remove(routine);
            StartCoroutine(routine.body);
        }
    }
}

public class Transform
{
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 forward => rotation * Vector3.forward;

    public void Translate(Vector3 translation) => position += rotation * translation;
}

// A box around its object.
public class Collider : Component
{
    /// <summary>
    /// Treated as an axis-aligned box centred on its object, ignoring rotation.
    /// </summary>
    public Vector3 size;
}

public class Animator : Component
{
    readonly Dictionary<string, object> parameters = new();

    public void SetBool(string name, bool value) => parameters[name] = value;
    public void SetFloat(string name, float value) => parameters[name] = value;
    /// <summary>
    /// A name that was never set throws here, where Unity warns and gives false.
    /// </summary>
    public bool GetBool(string name) => (bool)parameters[name];
    public float GetFloat(string name) => (float)parameters[name];
}

public class Material
{
    readonly Dictionary<string, Color> colors = new();

    public Color GetColor(string name) => colors[name];
    public void SetColor(string name, Color value) => colors[name] = value;
}

public static class RenderSettings
{
    public static Material skybox;
}

public class WaitForSeconds(float seconds)
{
    internal readonly float seconds = seconds;
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 for Update too; in Unity, Update sees the real, varying frame time.
    /// </summary>
    public const float deltaTime = 0.02f;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static bool hasQuit;

    public static void Quit() => hasQuit = true;
}

public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow }

public static class Input
{
    // Set by the host: keys held, and those pressed this frame.
    public static readonly HashSet<KeyCode> held = new(), pressed = new();

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    /// <summary>
    /// Ignores axisName and gives a raw -1, 0 or 1 from W/S or the up/down arrows, unlike Unity's
    /// smoothed named axes.
    /// </summary>
    public static float GetAxis(string axisName) => (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1f : 0f);
}

public class AsyncOperation
{
    internal int sceneBuildIndex, frames;
    public float progress;
    public bool isDone;

    // Rises to 0.9 in four frames and stays there one; then the scene switches.
    internal void Advance()
    {
        if (++frames <= 5)
        {
            progress = Math.Min(0.9f, 0.225f * frames);
            return;
        }
        Engine.loads.Remove(this);
        SceneManager.LoadScene(sceneBuildIndex);
        (progress, isDone) = (1f, true);
    }
}

public static class Engine
{
    public static readonly List<GameObject> objects = new();
    internal static readonly List<AsyncOperation> loads = new();
    internal static int frame;

    /// <summary>
    /// Gives each active, enabled behaviour exactly one FixedUpdate and then one Update per frame;
    /// Unity runs FixedUpdate on its own timestep, zero or more times a frame.
    /// </summary>
    public static void Frame()
    {
        foreach (MonoBehaviour behaviour in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray().Where(b => b.gameObject.activeSelf))
        {
            if (behaviour.enabled)
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                behaviour.Call("FixedUpdate");
                behaviour.Call("Update");
            }
            behaviour.Resume();
        }
        foreach (AsyncOperation load in loads.ToArray())
        {
            load.Advance();
        }
        frame++;
        Input.pressed.Clear();
    }
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public static Vector3 forward => new(0f, 0f, 1f);
    /// <summary>
    /// Any index other than 0 or 1 gives z, where Unity throws.
    /// </summary>
    public float this[int index] => index == 0 ? x : index == 1 ? y : z;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

// Only a turn about the up axis, in degrees.
public struct Quaternion
{
    float angle;

    public Vector3 eulerAngles => new(0f, angle, 0f);

    public static Quaternion Euler(float x, float y, float z) => new() { angle = (y % 360f + 360f) % 360f };

    public static Quaternion operator *(Quaternion a, Quaternion b) => Euler(0f, a.angle + b.angle, 0f);

    public static Vector3 operator *(Quaternion rotation, Vector3 point)
    {
        double radians = rotation.angle * Math.PI / 180, cos = Math.Cos(radians), sin = Math.Sin(radians);
        return new((float)(point.x * cos + point.z * sin), point.y, (float)(point.z * cos - point.x * sin));
    }

    public static bool operator ==(Quaternion a, Quaternion b) => a.angle == b.angle;
    public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

    // Turns the shorter way.
    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => Euler(0f, a.angle + ((b.angle - a.angle + 540f) % 360f - 180f) * Mathf.Clamp01(t), 0f);
}

public struct Color(float r, float g, float b, float a = 1f)
{
    public float r = r, g = g, b = b, a = a;

    public static Color Lerp(Color a, Color b, float t)
    {
        t = Mathf.Clamp01(t);
        return new(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }

    public static bool operator ==(Color x, Color y) => (x.r, x.g, x.b, x.a) == (y.r, y.g, y.b, y.a);
    public static bool operator !=(Color x, Color y) => !(x == y);
}

public static class Mathf
{
    public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    public static float Floor(float f) => MathF.Floor(f);
}

public static class Random
{
    /// <summary>
    /// max itself is never returned, unlike Unity's inclusive float Range.
    /// </summary>
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public struct Ray(Vector3 origin, Vector3 direction)
{
    public Vector3 origin = origin, direction = direction;
}

public struct RaycastHit
{
    public Collider collider;
}

public static class Physics
{
    // The nearest box that the ray enters within maxDistance from outside.
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = new();
        foreach (Collider box in Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider>()).Where(c => c != null))
        {
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float from = box.transform.position[i] - ray.origin[i], half = box.size[i] / 2f;
                float near = (from - half) / ray.direction[i], far = (from + half) / ray.direction[i];
                enter = Math.Max(enter, Math.Min(near, far));
                exit = Math.Min(exit, Math.Max(near, far));
            }
            if (enter >= 0f && enter <= exit && enter <= maxDistance)
            {
                maxDistance = enter;
                hitInfo.collider = box;
            }
        }
        return hitInfo.collider != null;
    }
}

// Stand-in for the Unity engine: the members this project calls, and a frame loop, ground and input that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public static Vector2 operator *(Vector2 v, float d) => new(v.x * d, v.y * d);
    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
        var v = Vector3.MoveTowards(new(current.x, current.y, 0), new(target.x, target.y, 0), maxDistanceDelta);
        return new(v.x, v.y);
    }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
    internal N.Vector3 Num => new(x, y, z);
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 down => new(0, -1, 0);
    /// <summary>
    /// Normalizing a zero vector gives NaN components here, unlike Unity, which returns the zero
    /// vector.
    /// </summary>
    public Vector3 normalized => new(N.Vector3.Normalize(Num));
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.Num + b.Num);
    public static Vector3 operator -(Vector3 v) => new(-v.Num);
    public static Vector3 operator *(Vector3 v, float d) => new(v.Num * d);
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        var d = target.Num - current.Num;
        var length = d.Length();
        return length <= maxDistanceDelta ? target : new(current.Num + d / length * maxDistanceDelta);
    }
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    internal N.Quaternion q;
    const float Rad = MathF.PI / 180;
    // Unity's order, z then x then y, is roll, pitch, yaw.
    public static Quaternion Euler(float x, float y, float z) => new() { q = N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad) };
    public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
    {
        var axis = N.Vector3.Cross(fromDirection.Num, toDirection.Num);
        var angle = MathF.Atan2(axis.Length(), N.Vector3.Dot(fromDirection.Num, toDirection.Num));
        // Parallel or opposite directions give no axis: no rotation.
        return new() { q = axis == N.Vector3.Zero ? N.Quaternion.Identity : N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle) };
    }
    public static Vector3 operator *(Quaternion rotation, Vector3 point) => new(N.Vector3.Transform(point.Num, rotation.q));
}

public static class Mathf
{
    public static float Abs(float f) => MathF.Abs(f);
    public static float Sin(float f) => MathF.Sin(f);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;
    public static float MoveTowards(float current, float target, float maxDelta) =>
        MathF.Abs(target - current) <= maxDelta ? target : current + MathF.Sign(target - current) * maxDelta;
    public static bool Approximately(float a, float b) => MathF.Abs(a - b) < 1e-5f;
}

public static class Time
{
    /// <summary>
    /// A fixed, writable 0.1 seconds here, unlike Unity, where deltaTime is the read-only measured
    /// frame time.
    /// </summary>
    public static float deltaTime = 0.1f;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void DrawRay(Vector3 start, Vector3 dir) { }
}

public static class Animator
{
    /// <summary>
    /// string.GetHashCode is randomized per process in .NET, unlike Unity's hash, which is the same
    /// on every run.
    /// </summary>
    public static int StringToHash(string name) => name.GetHashCode();
}

public class CreateAssetMenuAttribute : Attribute
{
    public string fileName, menuName;
}

public class SerializeField : Attribute { }

public class HideInInspector : Attribute { }

public class ScriptableObject { }

public class GameObject
{
    internal readonly List<Component> components = new();
    public readonly Transform transform;
    public GameObject() => transform = AddComponent<Transform>();
    /// <summary>
    /// No Awake, OnEnable or Start runs here, unlike Unity, which calls Awake at once; callers must
    /// invoke it themselves.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        Host.components.Add(component);
        return component;
    }
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion localRotation = new() { q = N.Quaternion.Identity };
    // No parenting: local values are the world values.
    public Vector3 localPosition { get => position; set => position = value; }
    public Vector3 forward => localRotation * Vector3.forward;
    public Vector3 up => localRotation * Vector3.up;
}

public class MonoBehaviour : Component
{
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var coroutine = new Coroutine { routine = routine };
        if (routine.MoveNext()) Host.coroutines.Add(coroutine);
        return coroutine;
    }
    public void StopCoroutine(Coroutine routine) => Host.coroutines.Remove(routine);
}

public class Coroutine
{
    internal IEnumerator routine;
    internal void Step()
    {
        // Any yielded value but WaitUntil resumes on the next frame, unlike Unity, where a yielded
        // IEnumerator, for example, runs as a nested coroutine.
        if (routine.Current is WaitUntil wait && !wait.predicate()) return;
        if (!routine.MoveNext()) Host.coroutines.Remove(this);
    }
}

public class WaitUntil
{
    internal readonly Func<bool> predicate;
    public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
}

// What the host drives: a new scene, the frames, and the inspector's private fields.
public static class Host
{
    internal static readonly List<Component> components = new();
    internal static readonly List<Coroutine> coroutines = new();
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static void NewScene()
    {
        components.Clear();
        coroutines.Clear();
        Physics.groundNormal = Vector3.up;
        Input.Set(new float[4]);
    }

    // Every MonoBehaviour's Update, then every running coroutine one step.
    public static void Frame()
    {
        foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            behaviour.GetType().GetMethod("Update", Members)?.Invoke(behaviour, null);
        foreach (var coroutine in coroutines.ToList())
            if (coroutines.Contains(coroutine)) coroutine.Step();
    }

    public static void SetField(object target, string name, object value) =>
        target.GetType().GetField(name, Members).SetValue(target, value);
}

public enum QueryTriggerInteraction { Ignore }

public struct Ray
{
    public Vector3 origin, direction;
    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

public struct RaycastHit
{
    public Vector3 normal;
}

public class Collider : Component { }

public static class Physics
{
    public const int AllLayers = -1;
    // The ground is one plane through the origin with this normal.
    public static Vector3 groundNormal = Vector3.up;

    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
    {
        var n = groundNormal.normalized.Num;
        // The layer mask and trigger option are ignored, and only the one ground plane can be hit.
        var distance = -N.Vector3.Dot(n, ray.origin.Num) / N.Vector3.Dot(n, ray.direction.Num);
        hitInfo = new() { normal = new(n) };
        return distance >= 0 && distance <= maxDistance;
    }

    public static Collider[] OverlapCapsule(Vector3 point0, Vector3 point1, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction) =>
        Host.components.OfType<CharacterController>().Where(c => c.Overlaps(point0, point1.y, radius)).ToArray();
}

public class CharacterController : Collider
{
    public float height = 2, radius = 0.5f;
    public Vector3 center;
    public bool isGrounded;

    // Stands the capsule's bottom on the ground where the move reaches it.
    public void Move(Vector3 motion)
    {
        var p = transform.position + motion;
        var n = Physics.groundNormal;
        var standing = -(n.x * p.x + n.z * p.z) / n.y - center.y + height / 2;
        isGrounded = p.y <= standing + 1e-4f;
        if (isGrounded) p.y = standing;
        transform.position = p;
    }

    // Both capsules are upright: the gap between their segments against the sum of the radii.
    internal bool Overlaps(Vector3 low, float highY, float r)
    {
        var p = transform.position;
        var half = MathF.Max(0, height / 2 - radius);
        var gap = MathF.Max(0, MathF.Max(p.y + center.y - half - highY, low.y - p.y - center.y - half));
        float dx = p.x - low.x, dz = p.z - low.z;
        return dx * dx + dz * dz + gap * gap < (r + radius) * (r + radius);
    }
}

public enum KeyCode { Space, LeftShift, LeftControl }

public static class Input
{
    static readonly string[] Axes = { "Horizontal", "Vertical", "Mouse X", "Mouse Y" };
    static float[] _axes;
    static HashSet<KeyCode> _held = new(), _was = new();

    // The host sets what the devices read this frame: the four axes in the order above, and the keys held.
    public static void Set(float[] axes, params KeyCode[] keys)
    {
        _axes = axes;
        _was = _held;
        _held = new(keys);
    }
    public static float GetAxisRaw(string axisName) => _axes[Array.IndexOf(Axes, axisName)];
    public static bool GetKeyDown(KeyCode key) => _held.Contains(key) && !_was.Contains(key);
    public static bool GetKeyUp(KeyCode key) => _was.Contains(key) && !_held.Contains(key);
}

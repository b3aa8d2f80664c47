// A plain stand-in of the Unity engine, written for this project so that its scripts build and run
// without Unity. It does no rendering and no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    static int nextId;
    internal int id = ++nextId;
    internal bool destroyed;
    string objectName;

    public string name
    {
        get
        {
            Component c = this as Component;
            return c != null && !ReferenceEquals(c.go, null) ? c.go.name : objectName;
        }
        set
        {
            Component c = this as Component;
            if (c != null && !ReferenceEquals(c.go, null)) c.go.name = value;
            else objectName = value;
        }
    }

    static bool IsNull(Object o)
    {
        return ReferenceEquals(o, null) || o.destroyed;
    }

    public static bool operator ==(Object a, Object b)
    {
        bool an = IsNull(a), bn = IsNull(b);
        if (an || bn) return an && bn;
        return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b)
    {
        return !(a == b);
    }

    public static implicit operator bool(Object o)
    {
        return !IsNull(o);
    }

    public override bool Equals(object other)
    {
        return ReferenceEquals(this, other);
    }

    public override int GetHashCode()
    {
        return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
    }

    internal Object CloneRaw()
    {
        Object o = (Object)MemberwiseClone();
        o.id = ++nextId;
        o.destroyed = false;
        return o;
    }

    public static void Destroy(Object obj)
    {
        Destroy(obj, 0f);
    }

    public static void Destroy(Object obj, float delay)
    {
        if (obj == null) return;
        EngineHost.ScheduleDestroy(obj, delay);
    }

    public static Object Instantiate(Object original)
    {
        return EngineHost.Clone(original, false, Vector3.zero, Quaternion.identity);
    }

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        return EngineHost.Clone(original, true, position, rotation);
    }

    public static T FindObjectOfType<T>() where T : Object
    {
        T[] all = FindObjectsOfType<T>();
        return all.Length > 0 ? all[0] : null;
    }

    public static T[] FindObjectsOfType<T>() where T : Object
    {
        return (T[])FindObjectsOfType(typeof(T));
    }

    public static Object[] FindObjectsOfType(Type type)
    {
        List<Object> found = new List<Object>();
        if (typeof(Component).IsAssignableFrom(type))
        {
            foreach (Component c in EngineHost.components)
            {
                if (type.IsInstanceOfType(c) && EngineHost.IsLive(c.go)) found.Add(c);
            }
        }
        else if (type.IsAssignableFrom(typeof(GameObject)))
        {
            foreach (GameObject g in EngineHost.objects)
            {
                if (EngineHost.IsLive(g)) found.Add(g);
            }
        }
        Array result = Array.CreateInstance(type, found.Count);
        for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
        return (Object[])result;
    }
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool isAsset;
    bool active = true;
    Transform tr;

    public GameObject() : this("New Game Object")
    {
    }

    public GameObject(string name)
    {
        this.name = name;
        EngineHost.objects.Add(this);
        tr = new Transform();
        Attach(tr);
    }

    internal void Attach(Component c)
    {
        c.go = this;
        components.Add(c);
        EngineHost.components.Add(c);
    }

    public string tag { get; set; } = "Untagged";

    public Transform transform { get { return tr; } }

    public GameObject gameObject { get { return this; } }

    public bool activeSelf { get { return active; } }

    public bool activeInHierarchy
    {
        get
        {
            for (Transform t = tr; t != null; t = t.parentT)
            {
                if (!t.go.active) return false;
            }
            return true;
        }
    }

    public void SetActive(bool value)
    {
        if (active == value) return;
        bool was = activeInHierarchy;
        active = value;
        EngineHost.ActiveChanged(this, was);
    }

    public T AddComponent<T>() where T : Component
    {
        if (typeof(T) == typeof(Transform)) return (T)(Component)tr;
        T c = (T)Activator.CreateInstance(typeof(T));
        Attach(c);
        if (!isAsset && !EngineHost.building && activeInHierarchy) EngineHost.Awaken(c);
        return c;
    }

    public T GetComponent<T>()
    {
        foreach (Component c in components)
        {
            if (c is T) return (T)(object)c;
        }
        return default(T);
    }

    /// <summary>
    /// An undefined tag just gives false in this stub, while Unity reports a tag that is not in its
    /// tag list as an error.
    /// </summary>
    public bool CompareTag(string tag)
    {
        return this.tag == tag;
    }

    public void SendMessage(string methodName)
    {
        EngineHost.Send(this, methodName, null, false);
    }

    public void SendMessage(string methodName, object value)
    {
        EngineHost.Send(this, methodName, value, true);
    }

    /// <summary>
    /// Matches the whole name only, so a path such as "Parent/Child" finds nothing in this stub,
    /// while Unity's Find walks such a path through the hierarchy.
    /// </summary>
    public static GameObject Find(string name)
    {
        foreach (GameObject g in EngineHost.objects)
        {
            if (g.name == name && EngineHost.IsLive(g)) return g;
        }
        return null;
    }

    /// <summary>
    /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindWithTag(string tag)
    {
        foreach (GameObject g in EngineHost.objects)
        {
            if (g.tag == tag && EngineHost.IsLive(g)) return g;
        }
        return null;
    }

    public static GameObject FindGameObjectWithTag(string tag)
    {
        return FindWithTag(tag);
    }

    /// <summary>
    /// An undefined tag gives an empty array in this stub, where Unity throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        return EngineHost.objects.Where(g => g.tag == tag && EngineHost.IsLive(g)).ToArray();
    }
}

public class Component : Object
{
    internal GameObject go;
    internal bool awoken;

    public GameObject gameObject { get { return go; } }

    public Transform transform { get { return go.transform; } }

    public string tag
    {
        get { return go.tag; }
        set { go.tag = value; }
    }

    public bool CompareTag(string tag)
    {
        return go.CompareTag(tag);
    }

    public T GetComponent<T>()
    {
        return go.GetComponent<T>();
    }

    public T[] GetComponents<T>()
    {
        return go.components.OfType<T>().ToArray();
    }

    public T GetComponentInChildren<T>()
    {
        return FindInChildren<T>(go.transform);
    }

    static T FindInChildren<T>(Transform t)
    {
        T found = t.go.GetComponent<T>();
        if (found != null) return found;
        foreach (Transform child in t.children)
        {
            if (!child.go.activeSelf) continue;
            found = FindInChildren<T>(child);
            if (found != null) return found;
        }
        return default(T);
    }

    public T GetComponentInParent<T>()
    {
        for (Transform t = go.transform; t != null; t = t.parentT)
        {
            T found = t.go.GetComponent<T>();
            if (found != null) return found;
        }
        return default(T);
    }

    internal virtual void OnCloned()
    {
    }
}

public class Behaviour : Component
{
    /// <summary>
    /// A plain field in this stub, so switching it calls no OnEnable or OnDisable, which Unity's
    /// enabled property does.
    /// </summary>
    public bool enabled = true;
}

public sealed class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal bool finished;
    internal bool stopped;
    internal int yieldStep;
    internal double wakeAt;
    internal Coroutine waitFor;

    internal Coroutine()
    {
    }
}

public sealed class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public sealed class WaitForFixedUpdate
{
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void Invoke(string methodName, float time)
    {
        EngineHost.AddInvoke(this, methodName, time, 0f, false);
    }

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        EngineHost.AddInvoke(this, methodName, time, repeatRate, true);
    }

    public void CancelInvoke()
    {
        EngineHost.CancelInvokes(this, null);
    }

    public void CancelInvoke(string methodName)
    {
        EngineHost.CancelInvokes(this, methodName);
    }

    public bool IsInvoking(string methodName)
    {
        return EngineHost.IsInvoking(this, methodName);
    }

    public void StopAllCoroutines()
    {
        foreach (Coroutine co in EngineHost.coroutines)
        {
            if (ReferenceEquals(co.owner, this)) co.stopped = true;
        }
    }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (routine == null) throw new NullReferenceException("routine is null");
        if (!go.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
            return null;
        }
        Coroutine co = new Coroutine();
        co.owner = this;
        co.routine = routine;
        EngineHost.coroutines.Add(co);
        EngineHost.Advance(co);
        return co;
    }
}

public sealed class Transform : Component
{
    internal Transform parentT;
    internal readonly List<Transform> children = new List<Transform>();

    internal Transform()
    {
    }

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;

    public Vector3 position
    {
        // This stub has no scale, so world positions follow only the parents' positions and
        // rotations, while Unity also applies each parent's localScale.
        get { return parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition; }
        set { localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
    }

    public Quaternion rotation
    {
        get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
        set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
    }

    public Vector3 eulerAngles
    {
        get { return rotation.eulerAngles; }
        set { rotation = Quaternion.Euler(value); }
    }

    public Vector3 localEulerAngles
    {
        get { return localRotation.eulerAngles; }
        set { localRotation = Quaternion.Euler(value); }
    }

    public Vector3 forward { get { return rotation * Vector3.forward; } }

    public Transform parent
    {
        get { return parentT; }
        set
        {
            Transform p = value == null ? null : value;
            if (ReferenceEquals(p, parentT)) return;
            for (Transform t = p; t != null; t = t.parentT)
            {
                if (ReferenceEquals(t, this)) throw new InvalidOperationException("A transform cannot be parented to itself or its children.");
            }
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool was = go.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null)
            {
                p.children.Add(this);
                if (p.go.isAsset) EngineHost.MarkAsset(go);
            }
            position = pos;
            rotation = rot;
            EngineHost.ActiveChanged(go, was);
        }
    }

    public int childCount { get { return children.Count; } }

    public Transform GetChild(int index)
    {
        if (index < 0 || index >= children.Count) throw new ArgumentOutOfRangeException("index", "Transform child out of bounds");
        return children[index];
    }

    public Transform FindChild(string name)
    {
        foreach (Transform t in children)
        {
            if (t.name == name) return t;
        }
        return null;
    }

    public void Rotate(float x, float y, float z)
    {
        localRotation = localRotation * Quaternion.Euler(x, y, z);
    }

    public void RotateAround(Vector3 point, Vector3 axis, float angle)
    {
        Quaternion q = Quaternion.AngleAxis(angle, axis);
        position = point + q * (position - point);
        rotation = q * rotation;
    }

    public void LookAt(Vector3 worldPosition)
    {
        Vector3 dir = worldPosition - position;
        if (dir.magnitude < 1e-6f) return;
        rotation = Quaternion.LookRotation(dir, Vector3.up);
    }

    public void LookAt(Transform target)
    {
        LookAt(target.position);
    }

    public void Translate(float x, float y, float z)
    {
        Translate(new Vector3(x, y, z));
    }

    public void Translate(Vector3 translation)
    {
        position += rotation * translation;
    }
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
    public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
    public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
    public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
    public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

    public static bool operator ==(Vector3 a, Vector3 b)
    {
        float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
        return dx * dx + dy * dy + dz * dz < 1e-10f;
    }

    public static bool operator !=(Vector3 a, Vector3 b)
    {
        return !(a == b);
    }

    public override bool Equals(object other)
    {
        return other is Vector3 && ((Vector3)other).x == x && ((Vector3)other).y == y && ((Vector3)other).z == z;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(x, y, z);
    }

    public float magnitude { get { return (float)Math.Sqrt((double)x * x + (double)y * y + (double)z * z); } }

    public Vector3 normalized
    {
        get
        {
            float m = magnitude;
            return m > 1e-5f ? this / m : zero;
        }
    }

    public void Set(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static float Distance(Vector3 a, Vector3 b)
    {
        return (a - b).magnitude;
    }

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        Vector3 d = target - current;
        float m = d.magnitude;
        if (m <= maxDistanceDelta || m == 0f) return target;
        return current + d / m * maxDistanceDelta;
    }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        t = Mathf.Clamp01(t);
        return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }

    public static float Angle(Vector3 from, Vector3 to)
    {
        double denom = Math.Sqrt(((double)from.x * from.x + from.y * from.y + from.z * from.z) * ((double)to.x * to.x + to.y * to.y + to.z * to.z));
        if (denom < 1e-15) return 0f;
        double cos = Math.Max(-1.0, Math.Min(1.0, Dot(from, to) / denom));
        return (float)(Math.Acos(cos) * 180.0 / Math.PI);
    }

    internal static double Dot(Vector3 a, Vector3 b)
    {
        return (double)a.x * b.x + (double)a.y * b.y + (double)a.z * b.z;
    }

    internal static Vector3 Cross(Vector3 a, Vector3 b)
    {
        return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }
}

public struct Quaternion
{
    public float x;
    public float y;
    public float z;
    public float w;

    internal Quaternion(double x, double y, double z, double w)
    {
        this.x = (float)x;
        this.y = (float)y;
        this.z = (float)z;
        this.w = (float)w;
    }

    public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

    public static Quaternion operator *(Quaternion a, Quaternion b)
    {
        return new Quaternion(
            (double)a.w * b.x + (double)a.x * b.w + (double)a.y * b.z - (double)a.z * b.y,
            (double)a.w * b.y - (double)a.x * b.z + (double)a.y * b.w + (double)a.z * b.x,
            (double)a.w * b.z + (double)a.x * b.y - (double)a.y * b.x + (double)a.z * b.w,
            (double)a.w * b.w - (double)a.x * b.x - (double)a.y * b.y - (double)a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        // v' = v + w*t + q x t, with t = 2 (q x v)
        double tx = 2.0 * ((double)q.y * v.z - (double)q.z * v.y);
        double ty = 2.0 * ((double)q.z * v.x - (double)q.x * v.z);
        double tz = 2.0 * ((double)q.x * v.y - (double)q.y * v.x);
        return new Vector3(
            (float)(v.x + q.w * tx + (q.y * tz - q.z * ty)),
            (float)(v.y + q.w * ty + (q.z * tx - q.x * tz)),
            (float)(v.z + q.w * tz + (q.x * ty - q.y * tx)));
    }

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        double m = axis.magnitude;
        if (m < 1e-9) return identity;
        double half = angle * Math.PI / 360.0;
        double s = Math.Sin(half) / m;
        return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Math.Cos(half));
    }

    public static Quaternion Euler(float x, float y, float z)
    {
        return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    }

    public static Quaternion Euler(Vector3 euler)
    {
        return Euler(euler.x, euler.y, euler.z);
    }

    public Vector3 eulerAngles
    {
        get
        {
            double qx = x, qy = y, qz = z, qw = w;
            double n = qx * qx + qy * qy + qz * qz + qw * qw;
            if (n < 1e-12) return Vector3.zero;
            double s = 2.0 / n;
            double m00 = 1 - s * (qy * qy + qz * qz), m02 = s * (qx * qz + qw * qy);
            double m10 = s * (qx * qy + qw * qz), m11 = 1 - s * (qx * qx + qz * qz), m12 = s * (qy * qz - qw * qx);
            double m20 = s * (qx * qz - qw * qy), m22 = 1 - s * (qx * qx + qy * qy);
            double ex, ey, ez;
            if (Math.Abs(m12) > 0.9999999)
            {
                ex = m12 < 0 ? Math.PI / 2 : -Math.PI / 2;
                ey = Math.Atan2(-m20, m00);
                ez = 0;
            }
            else
            {
                ex = Math.Asin(-m12);
                ey = Math.Atan2(m02, m22);
                ez = Math.Atan2(m10, m11);
            }
            return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
        }
    }

    static float Wrap(double radians)
    {
        double a = (radians * 180.0 / Math.PI) % 360.0;
        if (a < 0) a += 360.0;
        float f = (float)a;
        return f >= 360f ? 0f : f;
    }

    public static Quaternion LookRotation(Vector3 forward)
    {
        return LookRotation(forward, Vector3.up);
    }

    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
    {
        // A zero forward vector silently gives identity in this stub, while Unity also logs that
        // the look rotation viewing vector is zero.
        if (forward.magnitude < 1e-6f) return identity;
        Vector3 f = forward.normalized;
        Vector3 r = Vector3.Cross(upwards, f);
        if (r.magnitude < 1e-6f)
        {
            r = Vector3.right - f * (float)Vector3.Dot(Vector3.right, f);
            if (r.magnitude < 1e-6f) r = Vector3.forward - f * (float)Vector3.Dot(Vector3.forward, f);
        }
        r = r.normalized;
        Vector3 u = Vector3.Cross(f, r);
        double m00 = r.x, m10 = r.y, m20 = r.z, m01 = u.x, m11 = u.y, m21 = u.z, m02 = f.x, m12 = f.y, m22 = f.z;
        double trace = m00 + m11 + m22, s;
        if (trace > 0)
        {
            s = Math.Sqrt(trace + 1.0) * 2.0;
            return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25 * s);
        }
        if (m00 > m11 && m00 > m22)
        {
            s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
            return new Quaternion(0.25 * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
        }
        if (m11 > m22)
        {
            s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
            return new Quaternion((m01 + m10) / s, 0.25 * s, (m12 + m21) / s, (m02 - m20) / s);
        }
        s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
        return new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25 * s, (m10 - m01) / s);
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
        double tt = Mathf.Clamp01(t);
        double bx = b.x, by = b.y, bz = b.z, bw = b.w;
        double dot = (double)a.x * bx + (double)a.y * by + (double)a.z * bz + (double)a.w * bw;
        if (dot < 0)
        {
            bx = -bx; by = -by; bz = -bz; bw = -bw; dot = -dot;
        }
        double wa, wb;
        if (dot > 0.9995)
        {
            wa = 1 - tt;
            wb = tt;
        }
        else
        {
            double theta = Math.Acos(dot), sin = Math.Sin(theta);
            wa = Math.Sin((1 - tt) * theta) / sin;
            wb = Math.Sin(tt * theta) / sin;
        }
        double qx = a.x * wa + bx * wb, qy = a.y * wa + by * wb, qz = a.z * wa + bz * wb, qw = a.w * wa + bw * wb;
        double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
        return n < 1e-12 ? identity : new Quaternion(qx / n, qy / n, qz / n, qw / n);
    }

    public static Quaternion Inverse(Quaternion q)
    {
        double n = (double)q.x * q.x + (double)q.y * q.y + (double)q.z * q.z + (double)q.w * q.w;
        if (n < 1e-12) return identity;
        return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
    }
}

public static class Mathf
{
    public static float Lerp(float a, float b, float t)
    {
        return a + (b - a) * Clamp01(t);
    }

    public static float Sin(float f)
    {
        return (float)Math.Sin(f);
    }

    public static float Clamp01(float value)
    {
        return value < 0f ? 0f : value > 1f ? 1f : value;
    }

    public static int RoundToInt(float f)
    {
        return (int)Math.Round(f);
    }
}

public struct Color
{
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static bool operator ==(Color x, Color y)
    {
        return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
    }

    public static bool operator !=(Color x, Color y)
    {
        return !(x == y);
    }

    public override bool Equals(object other)
    {
        return other is Color && (Color)other == this;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(r, g, b, a);
    }
}

public static class Random
{
    static readonly System.Random rng = new System.Random();

    public static int Range(int min, int max)
    {
        return max > min ? rng.Next(min, max) : min;
    }

    public static float Range(float min, float max)
    {
        // Never returns max exactly, since NextDouble stays below 1, while Unity's float Range
        // includes max.
        return min + (float)rng.NextDouble() * (max - min);
    }
}

public static class Time
{
    public static float time { get { return (float)EngineHost.now; } }

    /// <summary>
    /// Each Step sets this to FixedStep times timeScale, so every frame has the same length, not
    /// the measured frame time that Unity reports.
    /// </summary>
    public static float deltaTime { get; internal set; }

    public static float timeScale { get; set; } = 1f;
}

public struct AnimatorStateInfo
{
}

/// <summary>
/// Nothing in this stub calls these, while Unity calls them as animator states are entered and
/// left, so flags that the game's states would clear stay set here.
/// </summary>
public abstract class StateMachineBehaviour
{
    public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}

public class Animator : Behaviour
{
    Dictionary<string, bool> bools = new Dictionary<string, bool>();
    Dictionary<string, float> floats = new Dictionary<string, float>();
    HashSet<string> triggers = new HashSet<string>();

    internal override void OnCloned()
    {
        bools = new Dictionary<string, bool>(bools);
        floats = new Dictionary<string, float>(floats);
        triggers = new HashSet<string>(triggers);
    }

    public void SetBool(string name, bool value) { bools[name] = value; }
    /// <summary>
    /// A name given to SetTrigger reads as true here and stays so, because this stub has no state
    /// machine to consume triggers as Unity's transitions do.
    /// </summary>
    public bool GetBool(string name) { bool v; return triggers.Contains(name) || (bools.TryGetValue(name, out v) && v); }
    public void SetFloat(string name, float value) { floats[name] = value; }
    public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
    public void SetTrigger(string name) { triggers.Add(name); }
    /// <summary>
    /// Only "Base Layer" is known in this stub, giving 0 and otherwise -1, and HasState is always
    /// false, whatever a Unity controller would hold.
    /// </summary>
    public int GetLayerIndex(string layerName) { return layerName == "Base Layer" ? 0 : -1; }
    public bool HasState(int layerIndex, int stateID) { return false; }

    public static int StringToHash(string name)
    {
        uint h = 2166136261;
        foreach (char c in name)
        {
            h = (h ^ c) * 16777619;
        }
        return (int)h;
    }
}

public class Rigidbody : Component
{
    public bool isKinematic;
    public bool useGravity = true;

    public Vector3 position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }

    public Quaternion rotation
    {
        get { return transform.rotation; }
        set { transform.rotation = value; }
    }

    /// <summary>
    /// Moves the transform at once, while Unity's MovePosition and MoveRotation take effect in the
    /// next physics step. This stub has no gravity, forces or collisions, whatever useGravity and
    /// isKinematic say.
    /// </summary>
    public void MovePosition(Vector3 position) { transform.position = position; }
    public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
}

public class Collider : Component
{
    public bool enabled = true;
    /// <summary>
    /// Stored only: nothing in this stub raises OnTriggerEnter or OnTriggerExit, which Unity sends
    /// when trigger colliders overlap.
    /// </summary>
    public bool isTrigger;
}

public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = Vector3.one;
}

public class Collision
{
    readonly GameObject other;

    public Collision(GameObject other)
    {
        this.other = other;
    }

    public GameObject gameObject { get { return other; } }
}

public class ParticleSystem : Component
{
    public bool playOnAwake = true;
    public bool loop = true;
    public float duration = 1f;
    public float startLifetime = 1f;
    bool played, stopped;
    double playStart, stopAt;

    internal override void OnCloned()
    {
        played = stopped = false;
    }

    public void Play()
    {
        if (isPlaying) return;
        played = true;
        stopped = false;
        playStart = EngineHost.now;
    }

    public void Stop()
    {
        if (!isPlaying) return;
        stopped = true;
        stopAt = EngineHost.now;
    }

    public bool isPlaying { get { return played && !stopped && (loop || EngineHost.now - playStart < duration - 1e-6); } }

    public bool isStopped { get { return !isPlaying; } }

    public bool IsAlive()
    {
        if (!played) return false;
        if (isPlaying) return true;
        double end = stopped ? stopAt : playStart + duration;
        return EngineHost.now - end < startLifetime - 1e-6;
    }
}

public class Renderer : Component
{
    public bool enabled = true;
}

public class MeshRenderer : Renderer
{
}

public class SkinnedMeshRenderer : Renderer
{
}

public class Camera : Behaviour
{
    public Color backgroundColor;

    public static Camera main
    {
        get
        {
            foreach (Component c in EngineHost.components)
            {
                Camera cam = c as Camera;
                if (cam != null && cam.enabled && cam.go.CompareTag("MainCamera") && EngineHost.IsLive(cam.go)) return cam;
            }
            return null;
        }
    }
}

public class AudioClip : Object
{
    int samples, frequency;

    AudioClip()
    {
    }

    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
    {
        AudioClip clip = new AudioClip();
        clip.name = name;
        clip.samples = lengthSamples;
        clip.frequency = frequency;
        return clip;
    }

    public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool loop;
    public bool mute;
    bool playing;
    double playStart;

    internal override void OnCloned()
    {
        playing = false;
    }

    public void Play()
    {
        playing = true;
        playStart = EngineHost.now;
    }

    public void Stop()
    {
        playing = false;
    }

    public bool isPlaying { get { return playing && clip != null && (loop || EngineHost.now - playStart < clip.length - 1e-6); } }
}

public static class RenderSettings
{
    public static bool fog;
    public static Color fogColor;
    public static float fogDensity;
    public static Material skybox;
}

public class Material : Object
{
}

public class Sprite : Object
{
}

public class Texture2D : Object
{
    public Texture2D(int width, int height)
    {
    }
}

public static class Debug
{
    public static void LogError(object message)
    {
        string text = message == null ? "Null" : message.ToString();
        Console.Error.WriteLine("Error: " + text);
        EngineHost.Errors.Add(text);
    }
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute
{
}

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public sealed class HideInInspector : Attribute
{
}

public static class Resources
{
    public static Object Load(string path)
    {
        Object o;
        return EngineHost.resources.TryGetValue(path, out o) && o != null ? o : null;
    }
}

public static class Physics
{
    public static Collider[] OverlapSphere(Vector3 position, float radius)
    {
        List<Collider> hits = new List<Collider>();
        foreach (Component c in EngineHost.components)
        {
            Collider col = c as Collider;
            // Tests only the distance from each collider's transform position and ignores its
            // shape and size, where Unity tests the sphere against the collider itself.
            if (col != null && col.enabled && EngineHost.IsLive(col.go) && Vector3.Distance(col.transform.position, position) <= radius) hits.Add(col);
        }
        return hits.ToArray();
    }
}

public static class Application
{
    public static int loadedLevel { get; internal set; }

    public static void LoadLevel(string name)
    {
        int index = EngineHost.levels.FindIndex(l => l.Key == name);
        if (index < 0) throw new ArgumentException("Level '" + name + "' is not registered and cannot be loaded.");
        if (EngineHost.inStep) EngineHost.pendingLevel = index;
        else EngineHost.LoadLevelNow(index);
    }
}

public static class SystemInfo
{
    static int memory = -1;

    public static int systemMemorySize
    {
        get
        {
            if (memory < 0) memory = ReadMemory();
            return memory;
        }
    }

    /// <summary>
    /// Fixed values in this stub, unlike Unity, which reports the device's graphics memory and
    /// shadow support.
    /// </summary>
    public static int graphicsMemorySize { get { return 0; } }
    public static bool supportsShadows { get { return false; } }

    static int ReadMemory()
    {
        try
        {
            foreach (string line in File.ReadLines("/proc/meminfo"))
            {
                if (!line.StartsWith("MemTotal:")) continue;
                string kb = line.Substring(9).Trim().Split(' ')[0];
                return (int)(long.Parse(kb, CultureInfo.InvariantCulture) / 1024);
            }
        }
        catch (Exception)
        {
        }
        return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
    }
}

public static class QualitySettings
{
    internal static int level;

    /// <summary>
    /// Only records the index, while Unity also applies that level's quality settings.
    /// </summary>
    public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    public static int GetQualityLevel() { return level; }
}

public static class Handheld
{
    /// <summary>
    /// Only counts the calls in EngineHost.Vibrations; nothing vibrates.
    /// </summary>
    public static void Vibrate() { EngineHost.Vibrations++; }
}

public static class Input
{
    public static float GetAxis(string axisName)
    {
        float v;
        // Gives the value set by EngineHost.SetAxis at once, with none of Unity's smoothing toward
        // it. An axis that was never set gives 0 here, while Unity throws for an axis that is not
        // set up.
        return EngineHost.axes.TryGetValue(axisName, out v) ? v : 0f;
    }
}

public static class PlayerPrefs
{
    static Dictionary<string, int> values;
    static string loadedFrom;

    internal static void Drop()
    {
        values = null;
    }

    static Dictionary<string, int> Values
    {
        get
        {
            string file = EngineHost.PlayerPrefsFile;
            if (values != null && loadedFrom == file) return values;
            values = new Dictionary<string, int>();
            loadedFrom = file;
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int eq = line.LastIndexOf('=');
                    int v;
                    if (eq > 0 && int.TryParse(line.Substring(eq + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) values[line.Substring(0, eq)] = v;
                }
            }
            return values;
        }
    }

    public static int GetInt(string key, int defaultValue)
    {
        int v;
        return Values.TryGetValue(key, out v) ? v : defaultValue;
    }

    public static int GetInt(string key) { return GetInt(key, 0); }
    /// <summary>
    /// Values stay in memory until Save writes the file; unlike Unity, nothing in this stub writes
    /// them when the application quits.
    /// </summary>
    public static void SetInt(string key, int value) { Values[key] = value; }

    public static void Save()
    {
        Dictionary<string, int> v = Values;
        string dir = Path.GetDirectoryName(Path.GetFullPath(loadedFrom));
        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        File.WriteAllLines(loadedFrom, v.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
    }
}

// The host program's side of the engine (not a Unity API).
public static class EngineHost
{
    sealed class InvokeEntry
    {
        public MonoBehaviour owner;
        public string method;
        public double due;
        public float rate;
        public bool repeat;
        public long seq;
        public bool cancelled;
    }

    sealed class PendingDestroy
    {
        public Object target;
        public double due;
    }

    const double Epsilon = 1e-4;
    const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static float FixedStep = 0.02f;
    public static readonly List<Exception> Exceptions = new List<Exception>();
    public static readonly List<string> Errors = new List<string>();
    public static int Vibrations;
    public static string PlayerPrefsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityStandIn", "PlayerPrefs.txt");

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Component> components = new List<Component>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
    internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
    internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
    static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
    static readonly Dictionary<(Type, string, int, bool), MethodInfo> methodCache = new Dictionary<(Type, string, int, bool), MethodInfo>();
    static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
    internal static double now;
    internal static bool inStep;
    internal static bool building;
    internal static int pendingLevel = -1;
    static int stepIndex;
    static long invokeSeq;

    public static void Step()
    {
        if (inStep) throw new InvalidOperationException("EngineHost.Step is already running.");
        inStep = true;
        try
        {
            stepIndex++;
            Time.deltaTime = FixedStep * Time.timeScale;
            now += Time.deltaTime;
            MonoBehaviour[] behaviours = StartPending();
            // Each step runs only Start, Update and LateUpdate, with Awake on activation. This
            // stub never calls FixedUpdate, OnEnable, OnDisable or OnDestroy, and a yielded
            // WaitForFixedUpdate just waits one step.
            RunUpdates(behaviours, "Update");
            RunInvokes();
            RunCoroutines();
            RunUpdates(behaviours, "LateUpdate");
            RunDestroys();
        }
        finally
        {
            inStep = false;
        }
        if (pendingLevel >= 0)
        {
            int level = pendingLevel;
            pendingLevel = -1;
            LoadLevelNow(level);
        }
    }

    /// <summary>
    /// Runs Start on every active component that has not started yet, as the engine does before
    /// a frame's input reaches a loaded level; returns the behaviours it looked at, which the
    /// frame then updates.
    /// </summary>
    public static MonoBehaviour[] StartPending()
    {
        MonoBehaviour[] behaviours = components.OfType<MonoBehaviour>().ToArray();
        foreach (MonoBehaviour b in behaviours)
        {
            if (b.destroyed || !b.awoken || b.started || !b.enabled || b.go.isAsset || !b.go.activeInHierarchy) continue;
            b.started = true;
            object result = CallMessage(b, "Start");
            IEnumerator routine = result as IEnumerator;
            if (routine != null && !b.destroyed && b.go.activeInHierarchy) b.StartCoroutine(routine);
        }
        return behaviours;
    }

    public static void Run(float seconds)
    {
        int steps = (int)Math.Round(seconds / FixedStep);
        for (int i = 0; i < steps; i++) Step();
    }

    public static void RegisterLevel(string name, Action build)
    {
        levels.Add(new KeyValuePair<string, Action>(name, build));
    }

    public static void RegisterResource(string path, Object asset)
    {
        resources[path] = asset;
    }

    public static GameObject CreateAsset(string name)
    {
        GameObject g = new GameObject(name);
        g.isAsset = true;
        return g;
    }

    public static void SetAxis(string name, float value)
    {
        axes[name] = value;
    }

    public static void Reset()
    {
        foreach (GameObject g in objects.ToArray()) DestroyNow(g);
        objects.Clear();
        components.Clear();
        foreach (Coroutine co in coroutines) co.stopped = true;
        coroutines.Clear();
        invokes.Clear();
        destroys.Clear();
        levels.Clear();
        resources.Clear();
        axes.Clear();
        now = 0;
        Time.deltaTime = 0f;
        Time.timeScale = 1f;
        inStep = false;
        building = false;
        pendingLevel = -1;
        Exceptions.Clear();
        Errors.Clear();
        Vibrations = 0;
        QualitySettings.level = 0;
        Application.loadedLevel = 0;
        PlayerPrefs.Drop();
    }

    internal static bool IsLive(GameObject g)
    {
        return g != null && !g.isAsset && g.activeInHierarchy;
    }

    static void RunUpdates(MonoBehaviour[] behaviours, string message)
    {
        foreach (MonoBehaviour b in behaviours)
        {
            if (b.destroyed || !b.started || !b.enabled || !b.go.activeInHierarchy) continue;
            CallMessage(b, message);
        }
    }

    static object CallMessage(MonoBehaviour b, string message)
    {
        MethodInfo m = FindMethod(b.GetType(), message, 0, false);
        return m == null ? null : Call(b, m, null);
    }

    internal static MethodInfo FindMethod(Type type, string name, int preferParams, bool allowOther)
    {
        var key = (type, name, preferParams, allowOther);
        MethodInfo found;
        if (methodCache.TryGetValue(key, out found)) return found;
        for (Type t = type; t != null && found == null; t = t.BaseType)
        {
            MethodInfo other = null;
            foreach (MethodInfo m in t.GetMethods(AnyInstance))
            {
                if (m.Name != name || m.IsGenericMethodDefinition) continue;
                int n = m.GetParameters().Length;
                if (n == preferParams)
                {
                    found = m;
                    break;
                }
                if (allowOther && n <= 1 && other == null) other = m;
            }
            if (found == null) found = other;
        }
        methodCache[key] = found;
        return found;
    }

    static object Call(object target, MethodInfo m, object[] args)
    {
        try
        {
            return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
        catch (Exception e)
        {
            Report(e, target, m.Name);
            return null;
        }
    }

    static void Report(Exception e, object target, string method)
    {
        while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
        Console.Error.WriteLine("Exception: " + e.Message + " (" + e.GetType().Name + " in " + target.GetType().Name + "." + method + ")");
        Exceptions.Add(e);
    }

    internal static void Send(GameObject g, string methodName, object value, bool hasValue)
    {
        if (!g.activeInHierarchy) return;
        bool received = false;
        foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
        {
            if (b.destroyed) continue;
            MethodInfo m = FindMethod(b.GetType(), methodName, hasValue ? 1 : 0, true);
            if (m == null) continue;
            received = true;
            object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
            IEnumerator routine = Call(b, m, args) as IEnumerator;
            if (routine != null) b.StartCoroutine(routine);
        }
        if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }

    internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate, bool repeat)
    {
        InvokeEntry e = new InvokeEntry();
        e.owner = owner;
        e.method = method;
        e.due = now + time;
        e.rate = rate;
        e.repeat = repeat && rate > 0f;
        e.seq = ++invokeSeq;
        invokes.Add(e);
    }

    internal static void CancelInvokes(MonoBehaviour owner, string method)
    {
        foreach (InvokeEntry e in invokes)
        {
            if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method)) e.cancelled = true;
        }
        invokes.RemoveAll(e => e.cancelled);
    }

    internal static bool IsInvoking(MonoBehaviour owner, string method)
    {
        return invokes.Any(e => ReferenceEquals(e.owner, owner) && e.method == method && !e.cancelled);
    }

    static void RunInvokes()
    {
        List<InvokeEntry> due = invokes.Where(e => e.due <= now + Epsilon).OrderBy(e => e.due).ThenBy(e => e.seq).ToList();
        foreach (InvokeEntry e in due)
        {
            if (e.cancelled) continue;
            if (e.owner.destroyed)
            {
                e.cancelled = true;
                continue;
            }
            if (e.repeat) e.due += e.rate;
            else e.cancelled = true;
            MethodInfo m = FindMethod(e.owner.GetType(), e.method, 0, false);
            if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
            else Call(e.owner, m, null);
        }
        invokes.RemoveAll(e => e.cancelled || e.owner.destroyed);
    }

    internal static void Advance(Coroutine co)
    {
        bool more;
        try
        {
            more = co.routine.MoveNext();
        }
        catch (Exception e)
        {
            co.stopped = true;
            string n = co.routine.GetType().Name;
            int close = n.IndexOf('>');
            Report(e, co.owner, n.StartsWith("<") && close > 1 ? n.Substring(1, close - 1) : n);
            return;
        }
        if (!more)
        {
            co.finished = true;
            foreach (Coroutine waiter in coroutines.ToArray())
            {
                if (waiter.waitFor == co && !waiter.finished && !waiter.stopped && !waiter.owner.destroyed && waiter.owner.go.activeInHierarchy) Advance(waiter);
            }
            return;
        }
        co.yieldStep = stepIndex;
        co.waitFor = co.routine.Current as Coroutine;
        WaitForSeconds wait = co.routine.Current as WaitForSeconds;
        co.wakeAt = wait != null ? now + wait.seconds : 0;
    }

    static void RunCoroutines()
    {
        foreach (Coroutine co in coroutines.ToArray())
        {
            if (co.finished || co.stopped) continue;
            if (co.owner.destroyed || !co.owner.go.activeInHierarchy)
            {
                co.stopped = true;
                continue;
            }
            if (co.yieldStep >= stepIndex) continue;
            if (co.waitFor != null ? !co.waitFor.finished : now + Epsilon < co.wakeAt) continue;
            Advance(co);
        }
        coroutines.RemoveAll(c => c.finished || c.stopped);
    }

    internal static void ScheduleDestroy(Object obj, float delay)
    {
        PendingDestroy d = new PendingDestroy();
        d.target = obj;
        d.due = now + delay;
        destroys.Add(d);
    }

    static void RunDestroys()
    {
        List<PendingDestroy> due = destroys.Where(d => d.due <= now + Epsilon).OrderBy(d => d.due).ToList();
        foreach (PendingDestroy d in due)
        {
            destroys.Remove(d);
            if (d.target.destroyed) continue;
            if (d.target is Transform) Debug.LogError("Destroying the transform component of GameObject is not allowed.");
            else DestroyNow(d.target);
        }
    }

    static void DestroyNow(Object o)
    {
        if (o.destroyed) return;
        GameObject g = o as GameObject;
        Component c = o as Component;
        if (g != null)
        {
            foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.go);
            Transform parent = g.transform.parentT;
            if (parent != null) parent.children.Remove(g.transform);
            foreach (Component gc in g.components.ToArray()) DestroyNow(gc);
            objects.Remove(g);
        }
        else if (c != null)
        {
            c.go.components.Remove(c);
            components.Remove(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                CancelInvokes(b, null);
                b.StopAllCoroutines();
            }
        }
        o.destroyed = true;
    }

    internal static void ActiveChanged(GameObject g, bool wasActive)
    {
        bool active = g.activeInHierarchy;
        if (wasActive && !active)
        {
            foreach (Coroutine co in coroutines)
            {
                if (!co.owner.go.activeInHierarchy) co.stopped = true;
            }
        }
        else if (!wasActive && active && !g.isAsset && !building)
        {
            List<Component> list = new List<Component>();
            Collect(g, list);
            AwakenAll(list);
        }
    }

    static void Collect(GameObject g, List<Component> list)
    {
        list.AddRange(g.components);
        foreach (Transform child in g.transform.children) Collect(child.go, list);
    }

    internal static void MarkAsset(GameObject g)
    {
        g.isAsset = true;
        foreach (Transform child in g.transform.children) MarkAsset(child.go);
    }

    internal static void Awaken(Component c)
    {
        if (c.awoken || c.destroyed || c.go.isAsset || !c.go.activeInHierarchy) return;
        c.awoken = true;
        MonoBehaviour b = c as MonoBehaviour;
        ParticleSystem ps = c as ParticleSystem;
        if (b != null) CallMessage(b, "Awake");
        else if (ps != null && ps.playOnAwake) ps.Play();
    }

    static void AwakenAll(List<Component> list)
    {
        foreach (Component c in list.OrderBy(x => x.id).ToArray()) Awaken(c);
    }

    internal static void LoadLevelNow(int index)
    {
        foreach (GameObject g in objects.ToArray())
        {
            if (!g.isAsset) DestroyNow(g);
        }
        foreach (Coroutine co in coroutines) co.stopped = true;
        coroutines.Clear();
        invokes.Clear();
        destroys.RemoveAll(d => d.target.destroyed);
        Application.loadedLevel = index;
        building = true;
        try
        {
            levels[index].Value();
        }
        finally
        {
            building = false;
        }
        AwakenAll(components.Where(c => !c.go.isAsset).ToList());
    }

    internal static Object Clone(Object original, bool posed, Vector3 position, Quaternion rotation)
    {
        if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject source = original as GameObject;
        Component sourceComponent = original as Component;
        if (sourceComponent != null) source = sourceComponent.go;
        if (source == null)
        {
            Object copy = original.CloneRaw();
            copy.name = original.name + "(Clone)";
            return copy;
        }
        Dictionary<Object, Object> map = new Dictionary<Object, Object>();
        List<Component> created = new List<Component>();
        GameObject root = CloneTree(source, null, map, created);
        root.name = source.name + "(Clone)";
        root.transform.localPosition = posed ? position : source.transform.position;
        root.transform.localRotation = posed ? rotation : source.transform.rotation;
        foreach (Component c in created) Remap(c, map);
        if (!building) AwakenAll(created);
        return sourceComponent != null ? map[sourceComponent] : root;
    }

    static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> created)
    {
        GameObject g = new GameObject(source.name);
        map[source] = g;
        map[source.transform] = g.transform;
        g.tag = source.tag;
        if (!source.activeSelf) g.SetActive(false);
        g.transform.localPosition = source.transform.localPosition;
        g.transform.localRotation = source.transform.localRotation;
        if (parent != null)
        {
            g.transform.parentT = parent;
            parent.children.Add(g.transform);
        }
        created.Add(g.transform);
        foreach (Component c in source.components)
        {
            if (c is Transform) continue;
            // MemberwiseClone copies every field, private and unserialized ones too, where Unity's
            // Instantiate copies only serialized fields.
            Component copy = (Component)c.CloneRaw();
            copy.awoken = false;
            MonoBehaviour b = copy as MonoBehaviour;
            if (b != null) b.started = false;
            copy.OnCloned();
            g.Attach(copy);
            map[c] = copy;
            created.Add(copy);
        }
        foreach (Transform child in source.transform.children) CloneTree(child.go, g.transform, map, created);
        return g;
    }

    static void Remap(Component c, Dictionary<Object, Object> map)
    {
        FieldInfo[] fields;
        Type type = c.GetType();
        if (!fieldCache.TryGetValue(type, out fields))
        {
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                list.AddRange(t.GetFields(AnyInstance).Where(f => !f.FieldType.IsValueType));
            }
            fields = list.ToArray();
            fieldCache[type] = fields;
        }
        foreach (FieldInfo f in fields)
        {
            Object value = f.GetValue(c) as Object;
            Object target;
            // Only fields that hold an Object directly are pointed at the clone's counterparts.
            // References inside arrays or lists keep pointing at the original tree, while Unity
            // remaps serialized arrays and lists too.
            if (!ReferenceEquals(value, null) && map.TryGetValue(value, out target)) f.SetValue(c, target);
        }
    }
}

// Stand-in for the Unity engine (not the engine): vectors, rotations, colours and Random, as the
// game's scripts use them. Left-handed: x right, y up, z forward; angles in degrees.
using System;

namespace UnityEngine {

public struct Vector2 {
    public float x, y;
    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public Vector3(float x, float y) : this(x, y, 0) {}

    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    public static Vector3 up { get { return new Vector3(0, 1, 0); } }
    public static Vector3 down { get { return new Vector3(0, -1, 0); } }
    public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
    public static Vector3 back { get { return new Vector3(0, 0, -1); } }

    public float sqrMagnitude { get { return x * x + y * y + z * z; } }
    public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
    public Vector3 normalized { get { float m = magnitude; return m > 1e-6f ? this / m : zero; } }
    public float this[int i] {
        get { return i == 0 ? x : i == 1 ? y : z; }
        set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
    }

    public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
    internal static Vector3 Cross(Vector3 a, Vector3 b) {
        return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }
    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
    public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
    public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
    public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
    public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

public struct Quaternion {
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

    internal static Quaternion AngleAxis(float angle, Vector3 axis) {
        double h = angle * Math.PI / 360;
        Vector3 a = axis.normalized * (float)Math.Sin(h);
        return new Quaternion(a.x, a.y, a.z, (float)Math.Cos(h));
    }

    // Unity's order: z first, then x, then y.
    public static Quaternion Euler(float x, float y, float z) {
        return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
    }

    public Vector3 eulerAngles {
        get {
            float m12 = 2 * (y * z - x * w), m02 = 2 * (x * z + y * w), m22 = 1 - 2 * (x * x + y * y);
            float m10 = 2 * (x * y + z * w), m11 = 1 - 2 * (x * x + z * z);
            float m20 = 2 * (x * z - y * w), m00 = 1 - 2 * (y * y + z * z);
            double ex = Math.Asin(Math.Clamp(-m12, -1, 1)), ey, ez;
            if (Math.Abs(m12) < 0.9999f) { ey = Math.Atan2(m02, m22); ez = Math.Atan2(m10, m11); }
            else { ey = Math.Atan2(-m20, m00); ez = 0; }
            return new Vector3(deg(ex), deg(ey), deg(ez));
        }
    }

    static float deg(double r) {
        float d = (float)(r * 180 / Math.PI) % 360;
        d = d < 0 ? d + 360 : d;
        return d > 359.9995f ? 0 : d;
    }

    internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

    internal static Quaternion LookRotation(Vector3 forward) {
        Vector3 f = forward.normalized;
        Vector3 r = Vector3.Cross(Vector3.up, f);
        r = r.sqrMagnitude < 1e-8f ? new Vector3(1, 0, 0) : r.normalized;
        Vector3 u = Vector3.Cross(f, r);
        float t = r.x + u.y + f.z;
        Quaternion q;
        if (t > 0) {
            float s = (float)Math.Sqrt(t + 1) * 2;
            q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
        } else if (r.x > u.y && r.x > f.z) {
            float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
            q = new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
        } else if (u.y > f.z) {
            float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
            q = new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
        } else {
            float s = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
            q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
        }
        return q;
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) {
        return new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v) {
        Vector3 u = new Vector3(q.x, q.y, q.z);
        Vector3 t = Vector3.Cross(u, v) * 2;
        return v + t * q.w + Vector3.Cross(u, t);
    }
}

public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color red { get { return new Color(1, 0, 0, 1); } }
    public static Color white { get { return new Color(1, 1, 1, 1); } }
    /// <summary>
    /// Compares the components exactly. Unity compares colours approximately, as four-vectors, so
    /// two colours that differ only by rounding are equal there but not here.
    /// </summary>
    public static bool operator ==(Color p, Color q) { return p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a; }
    public static bool operator !=(Color p, Color q) { return !(p == q); }
    public override bool Equals(object o) { return o is Color && this == (Color)o; }
    public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode(); }
}

public static class Random {
    /// <summary>
    /// Draws come from System.Random, so a seed given to InitState gives a different sequence than
    /// the same seed gives in Unity.
    /// </summary>
    static System.Random rng = new System.Random();
    // For a host or a test that wants the same draws every run.
    public static void InitState(int seed) { rng = new System.Random(seed); }
    public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    /// <summary>
    /// The result can reach min but never max; Unity's float Range can also return max.
    /// </summary>
    public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
}
}

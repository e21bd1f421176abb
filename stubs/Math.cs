// Stand-in for the Unity engine's math types (the host, not rebuilt): vectors, rotations, curves
// and random numbers, only the members the game's scripts and the stand-in itself use.
namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => Mathf.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : new Vector3(0, 0, 0);

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Vector2 {
        public float x, y;
        public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
    }

    public struct Quaternion {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v) {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2 * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }

        /// <summary>The shortest rotation that turns one direction into the other.</summary>
        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) {
            Vector3 from = fromDirection.normalized;
            Vector3 axis = Vector3.Cross(from, toDirection.normalized);
            float w = 1 + Vector3.Dot(from, toDirection.normalized);
            if (w < 1e-6f) {
                // Opposite directions: half a turn round any axis at right angles to them.
                axis = Vector3.Cross(from, System.Math.Abs(from.x) < 0.9f ? Vector3.right : Vector3.up).normalized;
                w = 0;
            }
            float length = Mathf.Sqrt(axis.sqrMagnitude + w * w);
            return new Quaternion(axis.x / length, axis.y / length, axis.z / length, w / length);
        }
    }

    public static class Mathf {
        public static float Sqrt(float f) => (float)System.Math.Sqrt(f);
        public static float Max(float a, float b) => a > b ? a : b;
    }

    public struct Rect {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
    }

    public struct Keyframe {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

        /// <summary>Straight lines between the keys, held flat before the first and after the last.</summary>
        public float Evaluate(float time) {
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++) {
                if (time <= keys[i].time) {
                    Keyframe a = keys[i - 1], b = keys[i];
                    // Unity interpolates by Hermite tangents, which Keyframe(time, value) sets
                    // flat, easing between keys; this straight line gives 7.5 at 0.25 on keys (0,
                    // 5) and (1, 15), where Unity gives about 6.56.
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public static class Random {
        static readonly System.Random random = new System.Random();
        /// <summary>The upper bound is left out.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        /// <summary>
        /// NextDouble stays below 1, so max is never returned here, nor 1 by value; Unity's float
        /// Range and value include their upper ends.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static float value => (float)random.NextDouble();
    }
}

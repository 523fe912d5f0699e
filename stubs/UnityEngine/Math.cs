// A plain stand-in for Unity: vectors, rotations, colours and random numbers; System.Numerics does the math.
using System.Globalization;
using Numerics = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// Vector, rotation, colour and random types shaped like Unity's, doing their arithmetic by
    /// converting to System.Numerics values through To and From.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        /// <summary>
        /// Only an exact zero length gives zero here; Unity also returns zero for any vector
        /// shorter than 1e-5, so tiny vectors normalize here but not there.
        /// </summary>
        public Vector3 normalized => Length() > 0 ? From(Numerics.Vector3.Normalize(To())) : zero;

        public void Normalize() => this = normalized;

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => From(Numerics.Vector3.Lerp(a.To(), b.To(), System.Math.Clamp(t, 0f, 1f)));

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var delta = target - current;
            var distance = delta.Length();
            return distance <= maxDistanceDelta || distance == 0 ? target : current + delta / distance * maxDistanceDelta;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);

        internal float Length() => To().Length();
        internal Numerics.Vector3 To() => new Numerics.Vector3(x, y, z);
        internal static Vector3 From(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    public struct Quaternion
    {
        internal Numerics.Quaternion value;

        public static Quaternion identity => new Quaternion { value = Numerics.Quaternion.Identity };

        /// <summary>The rotation that turns +z to forward, keeping +y up; a zero forward gives identity.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward.Length() == 0) return identity;
            var z = Numerics.Vector3.Normalize(forward.To());
            var x = Numerics.Vector3.Normalize(Numerics.Vector3.Cross(Numerics.Vector3.UnitY, z));
            var y = Numerics.Vector3.Cross(z, x);
            var basis = new Numerics.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1);
            return new Quaternion { value = Numerics.Quaternion.CreateFromRotationMatrix(basis) };
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion { value = Numerics.Quaternion.Slerp(a.value, b.value, System.Math.Clamp(t, 0f, 1f)) };

        public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.From(Numerics.Vector3.Transform(point.To(), rotation.value));
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static float Abs(float f) => System.Math.Abs(f);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color green => new Color(0, 1, 0);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F1}, {1:F1}, {2:F1}, {3:F1})", r, g, b, a);
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        /// <summary>
        /// Seeds a System.Random, so the same seed gives other numbers than Unity's own generator
        /// would.
        /// </summary>
        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>An int from min up to, but not including, max.</summary>
        public static int Range(int min, int max) => generator.Next(min, max);
    }
}

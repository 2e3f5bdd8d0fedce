// Stands in for the Unity engine: vectors, rotations, colours, rectangles, rays and the maths
// that the scripts call.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// A point or direction in world units.
    /// </summary>
    [Serializable]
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

        public static Vector3 forward => new Vector3(0f, 0f, 1f);

        public static Vector3 left => new Vector3(-1f, 0f, 0f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        /// <summary>
        /// Unlike Unity, which returns a zero vector when the length is too small to normalize,
        /// this stub always divides by the length, so a zero vector gives non-finite components,
        /// and a Ray built with a zero direction gets them too.
        /// </summary>
        internal Vector3 normalized => this * (1f / (float)Math.Sqrt(Dot(this, this)));

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", this.x, this.y, this.z);
    }

    /// <summary>
    /// A rotation; Euler angles are in degrees, applied z, then x, then y.
    /// </summary>
    [Serializable]
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        public Vector3 eulerAngles
        {
            get
            {
                double pitch = Math.Asin(Math.Clamp(2.0 * (this.w * this.x - this.y * this.z), -1.0, 1.0));
                double yaw = Math.Atan2(2.0 * (this.x * this.z + this.w * this.y), 1.0 - 2.0 * (this.x * this.x + this.y * this.y));
                double roll = Math.Atan2(2.0 * (this.x * this.y + this.w * this.z), 1.0 - 2.0 * (this.x * this.x + this.z * this.z));
                return new Vector3(Angle(pitch), Angle(yaw), Angle(roll));
            }
            set
            {
                Quaternion yaw = Axis(new Vector3(0f, 1f, 0f), value.y);
                Quaternion pitch = Axis(new Vector3(1f, 0f, 0f), value.x);
                Quaternion roll = Axis(new Vector3(0f, 0f, 1f), value.z);
                this = Multiply(Multiply(yaw, pitch), roll);
            }
        }

        internal static Quaternion Multiply(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        /// <summary>
        /// Scales to unit length; a zero quaternion becomes the identity.
        /// </summary>
        internal static Quaternion Normalize(Quaternion q)
        {
            float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return length < 1e-6f ? identity : new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }

        internal static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            Vector3 axis = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(axis, v) * 2f;
            return v + t * q.w + Vector3.Cross(axis, t);
        }

        private static Quaternion Axis(Vector3 axis, float degrees)
        {
            double half = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        private static float Angle(double radians)
        {
            return (float)((Mathf.Degrees(radians) % 360.0 + 360.0) % 360.0);
        }
    }

    /// <summary>
    /// A colour with red, green, blue and alpha from 0 to 1.
    /// </summary>
    [Serializable]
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

        public static Color white => new Color(1f, 1f, 1f, 1f);

        public static Color green => new Color(0f, 1f, 0f, 1f);

        public static Color red => new Color(1f, 0f, 0f, 1f);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2}, {3:F2})", this.r, this.g, this.b, this.a);
    }

    /// <summary>
    /// A screen rectangle in GUI pixels, from the top left.
    /// </summary>
    [Serializable]
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        internal bool Contains(float px, float py) => px >= this.x && px < this.x + this.width && py >= this.y && py < this.y + this.height;

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2}, {3:F2})", this.x, this.y, this.width, this.height);
    }

    /// <summary>
    /// A half-line from an origin along a unit direction.
    /// </summary>
    [Serializable]
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    /// <summary>
    /// What a ray met.
    /// </summary>
    [Serializable]
    public struct RaycastHit
    {
        /// <summary>
        /// Only transform is kept here; Unity's RaycastHit also reports the point, normal, distance
        /// and collider that were hit.
        /// </summary>
        public Transform transform;
    }

    /// <summary>
    /// How a texture fills its rectangle.
    /// </summary>
    [Serializable]
    public enum ScaleMode
    {
        StretchToFill,
        ScaleToFit
    }

    /// <summary>
    /// The maths functions that the scripts call.
    /// </summary>
    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);

        public static int FloorToInt(float f) => (int)Math.Floor(f);

        internal static float Degrees(double radians) => (float)(radians * 180.0 / Math.PI);
    }

    /// <summary>
    /// Random numbers for the scripts.
    /// </summary>
    public static class Random
    {
        private static readonly System.Random source = new System.Random();

        /// <summary>
        /// NextDouble stays below 1, so max itself never comes out of this stub, whereas Unity's
        /// float Range includes both min and max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }
}

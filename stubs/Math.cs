// Stand-in for the Unity engine (UnityEngine): its vector, rotation, matrix and rectangle types and
// Mathf, with real arithmetic for the members that src/ and its host call.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;

        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;

        public float y;

        public float z;

        public static readonly Vector3 zero = new Vector3(0, 0, 0);

        public static readonly Vector3 back = new Vector3(0, 0, -1);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x;

        public float y;

        public float z;

        public float w;

        public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>
        /// The rotation that looks along forward with no roll against world up: the heading about y,
        /// then the pitch about x.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            // A zero forward gives a zero magnitude and NaN components here, unlike Unity, which
            // returns the identity rotation for a zero forward.
            double yaw = Math.Atan2(forward.x, forward.z) / 2;
            double pitch = Math.Asin(-forward.y / forward.magnitude) / 2;
            return new Quaternion((float)(Math.Cos(yaw) * Math.Sin(pitch)),
                                  (float)(Math.Sin(yaw) * Math.Cos(pitch)),
                                  (float)(-Math.Sin(yaw) * Math.Sin(pitch)),
                                  (float)(Math.Cos(yaw) * Math.Cos(pitch)));
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float tx = 2 * (q.y * v.z - q.z * v.y);
            float ty = 2 * (q.z * v.x - q.x * v.z);
            float tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty,
                               v.y + q.w * ty + q.z * tx - q.x * tz,
                               v.z + q.w * tz + q.x * ty - q.y * tx);
        }
    }

    /// <summary>
    /// Holds only translation, rotation and scale, so it can represent TRS matrices alone, unlike
    /// Unity's Matrix4x4, which stores all sixteen elements.
    /// </summary>
    public struct Matrix4x4
    {
        Vector3 translation;

        Quaternion rotation;

        Vector3 scale;

        public static readonly Matrix4x4 identity = TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            return new Matrix4x4 { translation = pos, rotation = q, scale = s };
        }

        public Vector3 MultiplyPoint(Vector3 point)
        {
            Vector3 turned = rotation * new Vector3(point.x * scale.x, point.y * scale.y, point.z * scale.z);
            return new Vector3(turned.x + translation.x, turned.y + translation.y, turned.z + translation.z);
        }
    }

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

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", x, y, width, height);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }
    }
}

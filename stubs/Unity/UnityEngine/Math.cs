// Stand-in for the Unity engine (UnityEngine): vectors, colours, Mathf and Random, written from the game's calls, not Unity's source.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override bool Equals(object other) => other is Vector3 v && x == v.x && y == v.y && z == v.z;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
    }

    // Keeps the Euler angles it was made from (no quaternion math).
    public struct Quaternion
    {
        readonly Vector3 euler;
        Quaternion(Vector3 euler) { this.euler = euler; }
        /// <summary>
        /// eulerAngles returns the angles exactly as they were given to Euler, without wrapping
        /// them. Unity derives them from the quaternion and puts each in the range 0 to 360, so
        /// Euler(-90, 0, 0) reads back as 270 in Unity but as -90 here.
        /// </summary>
        public Vector3 eulerAngles => euler;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(new Vector3(x, y, z));
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1) { }

        public static Color white => new Color(1, 1, 1);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        static byte ToByte(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255f);
        public static implicit operator Color32(Color c) => new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Mathf
    {
        public static float Min(float a, float b) => a < b ? a : b;
        public static float Min(params float[] values) => values.Length == 0 ? 0 : values.Min();
        public static float Max(float a, float b) => a > b ? a : b;
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => Clamp(value, 0, 1);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
    }
}

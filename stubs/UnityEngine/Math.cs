// Stand-in for the Unity engine (host code, not the product): the vector, colour and curve maths
// the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public float magnitude => MathF.Sqrt(Dot(this, this));

        /// <summary>
        /// A zero vector becomes NaN here, whereas Unity's Normalize sets a vector that is too
        /// small to zero.
        /// </summary>
        public void Normalize() => this = this / magnitude;

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        // A zero normal leaves the vector as it is.
        public static Vector3 ProjectOnPlane(Vector3 vector, Vector3 planeNormal)
        {
            float n = Dot(planeNormal, planeNormal);
            return n < float.Epsilon ? vector : vector - planeNormal * (Dot(vector, planeNormal) / n);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
    }

    public static class Mathf
    {
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Abs(float f) => MathF.Abs(f);
        public static float Clamp01(float f) => Math.Clamp(f, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    /// <summary>Keys of time and value; Evaluate interpolates linearly and holds the end values outside them.</summary>
    public class AnimationCurve
    {
        private readonly SortedList<float, float> keys = new SortedList<float, float>();

        public void AddKey(float time, float value) => keys[time] = value;

        public float Evaluate(float time)
        {
            if (keys.Count == 0) return 0;
            int i = 0;
            while (i < keys.Count && keys.Keys[i] < time) i++;
            if (i == 0) return keys.Values[0];
            if (i == keys.Count) return keys.Values[i - 1];
            float t0 = keys.Keys[i - 1], t1 = keys.Keys[i];
            // Straight-line interpolation between neighbouring keys. Unity instead follows the
            // keys' tangents, which AddKey makes smooth, so values between keys differ.
            return Mathf.Lerp(keys.Values[i - 1], keys.Values[i], (time - t0) / (t1 - t0));
        }
    }
}

// Stand-in for Unity's engine: vectors, rotations, maths, random numbers, time and the keyboard.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };

        // Turns about the y axis alone, the only turn that the game makes.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double a = q.eulerAngles.y * System.Math.PI / 180, cos = System.Math.Cos(a), sin = System.Math.Sin(a);
            return new Vector3((float)(v.x * cos + v.z * sin), v.y, (float)(v.z * cos - v.x * sin));
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        public static float value => (float)generator.NextDouble();
    }

    public static class Time
    {
        public static float time;
        public static float timeScale = 1;
    }

    public enum KeyCode { A, D, E, H, K, P, S, W, Escape }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();

        // The keys held this frame; a key held now and not the frame before is down.
        public static void SetHeldKeys(IEnumerable<KeyCode> keys)
        {
            previous = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
    }
}

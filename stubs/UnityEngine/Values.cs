// Stand-in for the Unity engine's value types and math (the engine is not rebuilt).
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }
    }

    /// <summary>Only the euler angles are kept: the scripts copy rotations and set angles.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity { get { return new Quaternion(); } }

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { eulerAngles = euler };
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }

        public static Color Lerp(Color x, Color y, float t)
        {
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
    }

    /// <summary>Simulated time: 30 frames a game second, never the wall clock.</summary>
    public static class Time
    {
        public static float time { get { return Engine.Now; } }
        public static float deltaTime { get { return 1f / Engine.FPS; } }
        public static int frameCount { get { return Engine.frame; } }
        public static float timeSinceLevelLoad { get { return Engine.Now - Engine.levelStart; } }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        /// <summary>Fixes the sequence, as tests do.</summary>
        public static int seed { set { random = new System.Random(value); } }

        /// <summary>Max exclusive; reversed bounds are taken the right way round.</summary>
        public static int Range(int min, int max)
        {
            if (min > max)
                return random.Next(max, min);
            return min == max ? min : random.Next(min, max);
        }

        /// <summary>
        /// The result never reaches max here, since NextDouble stays below 1, whereas Unity's float
        /// Range can return max.
        /// </summary>
        public static float Range(float min, float max)
        {
            return (float)(min + random.NextDouble() * (max - min));
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is a fixed 540 by 960, whereas Unity reports the real display size.
        /// </summary>
        public static int width { get { return 540; } }
        public static int height { get { return 960; } }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "stand-in device"; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
    }

    public static class Application
    {
        /// <summary>
        /// This only prints the URL, whereas Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("open url: " + url);
        }

        /// <summary>Asks the host for that scene at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
        public static void LogException(Exception e) { Console.Error.WriteLine("exception: " + e); }
    }

    public static class Resources
    {
        /// <summary>What the host registered under that name.</summary>
        public static Object Load(string path, Type type)
        {
            Object found;
            Engine.resources.TryGetValue(path, out found);
            return type.IsInstanceOfType(found) ? found : null;
        }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string name)
        {
            int layer;
            return Engine.layers.TryGetValue(name, out layer) ? layer : -1;
        }
    }
}

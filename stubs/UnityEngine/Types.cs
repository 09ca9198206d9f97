// Stand-in for the Unity engine's value types and services (Vector2, Vector3, Color, Color32,
// Mathf, LayerMask, SerializeField, Time, Screen, Camera, Application, Input, Debug), with only the
// members the game calls.
using System;
using System.Collections.Generic;

namespace UnityEngine {

    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            return a + (b - a) * t;
        }

        /// <summary>
        /// Trailing zeros are dropped, so the result reads like "(1, 0.5, 0)". Unity prints a fixed
        /// count of decimals.
        /// </summary>
        public override string ToString() {
            return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")";
        }
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }

        public static Color Lerp(Color x, Color y, float t) {
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
    }

    public struct Color32 {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf {
        public static float Clamp(float value, float min, float max) {
            return value < min ? min : value > max ? max : value;
        }

        public static int Clamp(int value, int min, int max) {
            return value < min ? min : value > max ? max : value;
        }

        public static int Max(int a, int b) {
            return a > b ? a : b;
        }
    }

    /// <summary>
    /// The layers of the project's settings, by index.
    /// </summary>
    public struct LayerMask {
        private static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "UiMain" };
        public int value;

        public static int NameToLayer(string layerName) {
            return Array.IndexOf(layers, layerName);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute {
    }

    public static class Time {
        /// <summary>
        /// The player runs frames of 1/30 s.
        /// </summary>
        public static float deltaTime = 1f / 30f;
    }

    public static class Screen {
        /// <summary>
        /// Fixed sizes, while Unity reports the real screen or window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    /// <summary>
    /// The main camera: orthographic, size 5, at the origin.
    /// </summary>
    public class Camera : Behaviour {
        private static Camera mainCamera;
        public float orthographicSize = 5;

        /// <summary>
        /// Made on first use and attached to no GameObject. Unity's Camera.main finds the enabled
        /// camera tagged MainCamera and gives null when there is none.
        /// </summary>
        public static Camera main {
            get { return mainCamera ?? (mainCamera = new Camera()); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            return new Vector3((p.x / Screen.width * 2 - 1) * halfWidth, (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);
        }
    }

    public static class Application {
        /// <summary>
        /// OnApplicationQuit goes to every object, then the player exits.
        /// </summary>
        public static void Quit() {
            Engine.quit();
        }
    }

    public enum KeyCode {
        Escape
    }

    public static class Input {
        /// <summary>
        /// Keys pressed in this frame; the player sets them before the frame runs.
        /// </summary>
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) {
            return keysDown.Contains(key);
        }
    }

    public static class Debug {
        /// <summary>
        /// True in a development build: where the environment has DEVELOPMENT_BUILD=1.
        /// </summary>
        public static bool isDebugBuild {
            get { return Environment.GetEnvironmentVariable("DEVELOPMENT_BUILD") == "1"; }
        }

        public static void Log(object message) {
            Console.Error.WriteLine(message);
        }
    }
}

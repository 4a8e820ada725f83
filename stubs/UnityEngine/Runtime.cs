// Stand-ins for Unity's Time, Input, Screen, Camera, Debug, Application, Resources, PlayerPrefs
// (a JSON file that the setting PLAYERPREFS_FILE names) and JsonUtility (System.Text.Json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    public static class Input
    {
        private static bool mDown, mUp;
        public static Vector3 mousePosition { get; private set; }
        internal static void Set(bool down, bool up, Vector3 pos) { mDown = down; mUp = up; mousePosition = pos; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mUp; }
        /// <summary>
        /// Any index gives the mouse position, unlike Unity, which throws for an index with no
        /// touch.
        /// </summary>
        public static Touch GetTouch(int index) { return new Touch { fingerId = index, position = mousePosition }; }
    }

    public static class Screen
    {
        // Host-settable: the stand-in's screen is 900 x 1600 unless a caller says otherwise.
        public static int width { get; set; } = 900;
        public static int height { get; set; } = 1600;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            // A disabled Camera component can still be returned here, unlike Unity, which only
            // returns an enabled camera.
            get { return Host.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // The camera's rect and rotation are ignored; Unity maps the point through the
            // viewport rect.
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * w, c.y + (p.y / Screen.height * 2 - 1) * h, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / w + 1) / 2 * Screen.width, ((p.y - c.y) / h + 1) / 2 * Screen.height, p.z - c.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message?.ToString()); }
        public static void LogError(object message) { Host.Print("Error: " + message); }
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer,
    }

    public static class Application
    {
        public static int targetFrameRate;
        // Host-settable: Android unless a caller says otherwise.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static void OpenURL(string url) { Host.Print("OpenURL: " + url); }
    }

    public static class Resources
    {
        // Prefabs are those the host registered; a sound or sprite nobody registered is a blank placeholder.
        public static T Load<T>(string path) where T : Object
        {
            if (Host.resources.TryGetValue(path, out Object found)) return found as T;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (typeof(T) == typeof(AudioClip)) return new AudioClip(name, 1f) as T;
            if (typeof(T) == typeof(Sprite)) return Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100) as T;
            return null;
        }
    }

    public static class PlayerPrefs
    {
        private static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json"; } }

        private static Dictionary<string, string> Read()
        {
            return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Read().TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> all = Read();
            all[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are written too, unlike Unity's JsonUtility, which skips properties,
        /// and private fields marked for serialization are left out.
        /// </summary>
        private static readonly JsonSerializerOptions mOptions = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), mOptions); }
        public static T FromJson<T>(string json) { return string.IsNullOrEmpty(json) ? default(T) : JsonSerializer.Deserialize<T>(json, mOptions); }
    }
}

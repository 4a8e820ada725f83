// Stand-ins for Unity's audio, animation, sprite and asset types. Sounds are not played: a played
// clip is printed. An asset bundle is a text file of "name=text" lines (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public void Play() { Host.Print("Sound: " + clip.name); }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        // The stand-in's own: the state last played.
        public string state { get; private set; }
        public void Play(string stateName) { state = stateName; }
        // Parameters only drive the animations, which the stand-in does not play.
        public void SetFloat(string name, float value) { }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string name, string text)
        {
            this.name = name;
            this.text = text;
        }
    }

    public struct Hash128
    {
        private string mValue;
        public static Hash128 Parse(string value) { return new Hash128 { mValue = value }; }
        public override string ToString() { return mValue; }
    }

    // Its "AssetBundleManifest" asset lists "bundle:hash" pairs separated by ';'.
    public class AssetBundleManifest : Object
    {
        private readonly Dictionary<string, Hash128> mHashes;
        internal AssetBundleManifest(string list)
        {
            mHashes = list.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(':'))
                .ToDictionary(p => p[0].Trim(), p => Hash128.Parse(p.Length > 1 ? p[1].Trim() : ""));
        }
        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            return mHashes.TryGetValue(assetBundleName, out Hash128 hash) ? hash : default(Hash128);
        }
    }

    public class AssetBundle : Object
    {
        private readonly Dictionary<string, string> mAssets = new Dictionary<string, string>();
        internal AssetBundle(string text)
        {
            foreach (string line in text.Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) mAssets[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }
        public Object LoadAsset(string name)
        {
            return mAssets.TryGetValue(name, out string text) ? new TextAsset(name, text) : null;
        }
        public T LoadAsset<T>(string name) where T : Object
        {
            if (typeof(T) == typeof(AssetBundleManifest))
                return mAssets.TryGetValue(name, out string list) ? new AssetBundleManifest(list) as T : null;
            return LoadAsset(name) as T;
        }
        public void Unload(bool unloadAllLoadedObjects) { mAssets.Clear(); }
    }
}

// Stand-in for Unity's WWW download: the setting WWW_FOLDER names a folder, and a URL names the
// file after its last '/' or '='. A download takes four frames; Dispose drops what it read. Also
// WaitForSeconds, AsyncOperation and SceneManager.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        private readonly int mStartFrame;
        private readonly string mFile;
        public string url { get; }
        public byte[] bytes { get; private set; }
        public string error { get; }

        public WWW(string url)
        {
            this.url = url;
            mStartFrame = Host.frameCount;
            mFile = url.Substring(url.LastIndexOfAny(new[] { '/', '=' }) + 1);
            string path = Path.Combine(Environment.GetEnvironmentVariable("WWW_FOLDER") ?? "www", mFile);
            if (mFile.Length > 0 && File.Exists(path)) bytes = File.ReadAllBytes(path);
            else
            {
                error = "404 Not Found";
                Host.Print("WWW: no file for " + url);
            }
        }

        public void Dispose() { bytes = null; }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return new WWW(url); }

        public float progress { get { return Math.Min(1f, (Host.frameCount - mStartFrame) / 4f); } }
        public bool isDone { get { return progress >= 1; } }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
        public AssetBundle assetBundle { get { return bytes == null ? null : new AssetBundle(text); } }

        // Width and height come from the PNG header; anything else gives an 8 x 8 blank.
        public Texture2D texture
        {
            get
            {
                if (bytes == null || bytes.Length < 24 || bytes[1] != 'P') return new Texture2D(8, 8) { name = mFile };
                int Read(int at) { return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]; }
                return new Texture2D(Read(16), Read(20)) { name = mFile };
            }
        }
    }

    public sealed class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    // A scene is what the host registered under that name; it loads at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Host.LoadScene(sceneName); }
    }
}

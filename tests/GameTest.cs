using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean engine, its own PlayerPrefs file and cloud folder, and the
// example's download folder; it builds the scenes as the example does.
public abstract class GameTest : IDisposable
{
    protected readonly string dir = Directory.CreateTempSubdirectory("game").FullName;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(dir, "prefs.json"));
        Environment.SetEnvironmentVariable("CLOUD_SAVE_FOLDER", Path.Combine(dir, "cloud"));
        UseWww(Path.Combine(AppContext.BaseDirectory, "www"));
        Restart();
    }

    // A new launch: the engine and the game's static data start over; saved files stay.
    protected static void Restart()
    {
        Host.Reset();
        K_ClientData.instance = new K_ClientData();
        K_PlayerData.instance = new K_PlayerData();
        K_AssetBundleCtrl.isDownloadEnd = false;
        K_AssetBundleCtrl.assetBundleDic.Clear();
        typeof(K_AdmobCtrl).GetField("mIsBuyNoAdmob", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        UnityEngine.Random.InitState(1);
    }

    protected static void UseWww(string folder) { Environment.SetEnvironmentVariable("WWW_FOLDER", folder); }

    // A copy of the example's download folder with one file replaced (null content deletes it).
    protected string WwwWith(string file, string content)
    {
        string folder = Path.Combine(dir, "www");
        Directory.CreateDirectory(folder);
        foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "www")))
            File.Copy(f, Path.Combine(folder, Path.GetFileName(f)), true);
        if (content == null) File.Delete(Path.Combine(folder, file));
        else File.WriteAllText(Path.Combine(folder, file), content);
        return folder;
    }

    protected static void Load(string scene, bool sponsor = false, bool version = false, bool enterGame = false)
    {
        Scenes.Register(sponsor, version, enterGame);
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    // Battle with the tutorial already seen.
    protected static GameController Battle()
    {
        K_ClientData.instance.SetTeach(true);
        Load("Battle");
        return GameController.instance;
    }

    protected static GameObject Find(string name) { return Host.Find(name); }
    protected static bool Active(string name) { return Find(name) != null; }
    protected static string Text(string name)
    {
        GameObject go = Find(name);
        return go.GetComponent<TMP_Text>()?.text ?? go.GetComponent<UnityEngine.UI.Text>().text;
    }
    protected static bool Logged(string line) { return Host.log.Any(l => l.Contains(line)); }
    protected static int Count(string line) { return Host.log.Count(l => l == line); }

    // Frames until the condition holds, at most the given seconds.
    protected static bool WaitFor(Func<bool> condition, float seconds = 10)
    {
        for (int i = 0; i < seconds * 60; i++)
        {
            if (condition()) return true;
            Host.Frame();
        }
        return condition();
    }

    // An exception that the engine logged fails the test, unless the test cleared the log.
    public void Dispose()
    {
        string[] faults = Host.log.Where(l => l.StartsWith("Error: ") && l.Contains("Exception")).ToArray();
        Host.Reset();
        Directory.Delete(dir, true);
        Assert.Empty(faults);
    }
}

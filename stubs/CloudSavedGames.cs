// Stand-in for the cloud saved games of the game services: named blobs in the folder that the
// setting CLOUD_SAVE_FOLDER names (default "cloud").
using System;
using System.IO;

public static class CloudSavedGames
{
    private static string Folder { get { return Environment.GetEnvironmentVariable("CLOUD_SAVE_FOLDER") ?? "cloud"; } }

    public static void Write(string name, string data)
    {
        Directory.CreateDirectory(Folder);
        File.WriteAllText(Path.Combine(Folder, name), data);
    }

    /// <summary>null when nothing was saved under that name.</summary>
    public static string Read(string name)
    {
        string path = Path.Combine(Folder, name);
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }
}

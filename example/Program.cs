// The example: does the engine's part. It builds the scenes, runs frames and reads commands from
// standard input: wait S, tap X, click OBJECT METHOD [ARG], show. The end of input quits.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        if (Environment.GetEnvironmentVariable("WWW_FOLDER") == null)
            Environment.SetEnvironmentVariable("WWW_FOLDER", Path.Combine(AppContext.BaseDirectory, "www"));
        Scenes.Register(args.Contains("--sponsor"), args.Contains("--version"), args.Contains("--enter-game"));
        SceneManager.LoadScene(args.Contains("Battle") ? "Battle" : "Boot");
        Host.Frame();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0) continue;
            Console.WriteLine("> " + line);
            switch (word[0])
            {
                case "wait": Host.Wait(float.Parse(word[1], CultureInfo.InvariantCulture)); break;
                case "tap": Host.Tap(float.Parse(word[1], CultureInfo.InvariantCulture)); break;
                case "click": Click(word[1], word[2], word.Length > 3 ? word[3] : null); break;
                case "show": Console.Write(Host.Show()); break;
                default: Console.WriteLine("commands: wait S, tap X, click OBJECT METHOD [ARG], show"); break;
            }
        }
        Host.Quit();
    }

    // A UI button: the public method of that name on the active object of that name.
    private static void Click(string objectName, string methodName, string arg)
    {
        GameObject go = Host.Find(objectName);
        foreach (Component c in go == null ? new Component[0] : go.GetComponents<Component>())
        {
            MethodInfo method = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance);
            if (method == null) continue;
            object[] values = method.GetParameters().Select((p, i) => i == 0 && arg != null
                ? (p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, arg) : Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture))
                : p.DefaultValue).ToArray();
            try { method.Invoke(c, values); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return;
        }
        Console.WriteLine("no active " + objectName + " with " + methodName);
    }
}

// Stand-in for Unity's UnityEngine services: saved settings in a file, and the log and application as console lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> prefs;
        static string path;

        // Loaded on first use from the file that PLAYERPREFS names, else playerprefs.txt; key=value lines.
        static Dictionary<string, int> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                path = Environment.GetEnvironmentVariable("PLAYERPREFS");
                if (string.IsNullOrEmpty(path)) path = "playerprefs.txt";
                prefs = new Dictionary<string, int>();
                if (File.Exists(path))
                    foreach (var line in File.ReadAllLines(path))
                    {
                        int i = line.LastIndexOf('=');
                        if (i > 0 && int.TryParse(line.Substring(i + 1), out int v)) prefs[line.Substring(0, i)] = v;
                    }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out int v) ? v : defaultValue;

        // Written through at each change, so values survive a restart without a Save.
        public static void SetInt(string key, int value)
        {
            if (Prefs.TryGetValue(key, out int v) && v == value) return;
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void OpenURL(string url) => Console.WriteLine("open " + url);

        public static void Quit()
        {
            Console.WriteLine("quit");
            quitting?.Invoke();
        }

        internal static void Reset() => quitting = null;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

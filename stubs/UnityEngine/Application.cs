// Stand-in for the Unity engine: the application, the machine it runs on, saved prefs, scenes and analytics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        Turkish,
        Unknown
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        IPhonePlayer,
        Android,
        LinuxPlayer
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "tr": return SystemLanguage.Turkish;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsIOS()) return RuntimePlatform.IPhonePlayer;
                if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
                if (OperatingSystem.IsAndroid()) return RuntimePlatform.Android;
                if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("The game quits.");
            Host.running = false;
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return Environment.MachineName + " (" + RuntimeInformation.OSArchitecture + ")"; } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
    }

    public static class WWW
    {
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // Saved as key=value lines in a file of the working directory, so they last from one run to the next.
    public static class PlayerPrefs
    {
        const string file = "playerprefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, int>();
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string[] pair = line.Split('=');
                        if (pair.Length == 2)
                        {
                            values[pair[0].Trim()] = int.Parse(pair[1], CultureInfo.InvariantCulture);
                        }
                    }
                }
            }
            return values;
        }

        public static int GetInt(string key)
        {
            int value;
            Values().TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(file, lines);
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, int>();
            File.Delete(file);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The other scenes are not part of this project: loading one ends the home scene.
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("Load scene: " + sceneName);
            Host.running = false;
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName)
        {
            Console.WriteLine("Analytics event: " + customEventName);
        }
    }
}

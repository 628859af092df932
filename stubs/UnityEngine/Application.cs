// Stand-in for the Unity engine: the application, the machine it runs on, saved prefs, scenes and analytics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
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
        LinuxPlayer
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Taken from the current UI culture, with only three values; Unity reads the device's
        /// language from a much longer list.
        /// </summary>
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
                return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        /// <summary>
        /// Only prints the address; Unity's OpenURL opens it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }

        /// <summary>
        /// Prints and ends the host's loop; Unity's Quit closes the player and is ignored in the
        /// editor.
        /// </summary>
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
                values = !File.Exists(file) ? new Dictionary<string, int>() : File.ReadAllLines(file).Select(line => line.Split('='))
                    .Where(pair => pair.Length == 2).ToDictionary(pair => pair[0].Trim(), pair => int.Parse(pair[1], CultureInfo.InvariantCulture));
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
            File.WriteAllLines(file, values.Select(pair => FormattableString.Invariant($"{pair.Key}={pair.Value}")));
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

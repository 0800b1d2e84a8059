// Stands in for the Unity engine: Application, PlayerPrefs, Debug and HideInInspector. Quit and OpenURL
// print what they do; PlayerPrefs keeps its values in PlayerPrefs.txt in the working folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// False once Quit is called; the example stops then.
        /// </summary>
        public static bool isPlaying { get; internal set; } = true;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            isPlaying = false;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
        }
    }

    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Load().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = Load();
            values[key] = value;
            File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
        }

        private static Dictionary<string, int> Load()
        {
            if (!File.Exists(FileName))
            {
                return new Dictionary<string, int>();
            }
            return File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class HideInInspector : Attribute
    {
    }
}

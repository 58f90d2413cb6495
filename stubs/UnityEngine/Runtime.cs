// Stand-in for Unity's Time, Debug, PlayerPrefs, Application and SceneManagement.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        static HashSet<string> logged = new HashSet<string>();

        // Collapsed, as the Console's Collapse shows it: each distinct message once.
        public static void Log(object message)
        {
            if (logged.Add(message + ""))
            {
                Engine.Print("log " + message);
            }
        }
    }

    // Kept in the file that PLAYERPREFS names, or PlayerPrefs.txt in the working folder.
    public static class PlayerPrefs
    {
        static string File
        {
            get { return System.Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; }
        }

        static Dictionary<string, int> Read()
        {
            Dictionary<string, int> values = new Dictionary<string, int>();
            if (System.IO.File.Exists(File))
            {
                foreach (string line in System.IO.File.ReadAllLines(File))
                {
                    string[] pair = line.Split('=');
                    values[pair[0]] = int.Parse(pair[1]);
                }
            }
            return values;
        }

        public static int GetInt(string key)
        {
            int value;
            Read().TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = Read();
            values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            // Writes the file on every SetInt, whereas Unity keeps changes in memory until
            // PlayerPrefs.Save or the application quits.
            System.IO.File.WriteAllLines(File, lines);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            // This stub only sets a flag and prints, where Unity closes the running player.
            Engine.quit = true;
            Engine.Print("quit");
        }
    }

    public class AsyncOperation
    {
        internal string sceneName;
        /// <summary>
        /// Public writable fields here, whereas Unity exposes progress and isDone as read-only
        /// properties.
        /// </summary>
        public float progress;
        public bool isDone;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            if (!Engine.scenes.ContainsKey(sceneName))
            {
                Engine.Print("scene " + sceneName + " is not in the build");
                return;
            }
            Engine.sceneToLoad = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Engine.scenes.ContainsKey(sceneName))
            {
                Engine.Print("scene " + sceneName + " is not in the build");
                return null;
            }
            Engine.loading = new AsyncOperation { sceneName = sceneName };
            return Engine.loading;
        }
    }
}

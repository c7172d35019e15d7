// Stand-in for Xam.Plugins.Settings (Plugin.Settings, not served by NuGet): string settings kept
// in a file in the phone's app-data folder (LocalApplicationData), so they last between starts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        bool AddOrUpdateValue(string key, string value);
        T GetValueOrDefault<T>(string key, T defaultValue = default(T));
        bool Contains(string key);
        void Remove(string key);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();
    }

    class FileSettings : ISettings
    {
        static string FilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "settings.txt"); }
        }

        /// <summary>
        /// In this stub, each read reloads the whole file and the stored text is turned into T with
        /// Convert.ChangeType. The plugin instead keeps values in the platform's own preferences
        /// store, such as SharedPreferences on Android and NSUserDefaults on iOS.
        /// </summary>
        static Dictionary<string, string> Load()
        {
            if (!File.Exists(FilePath))
                return new Dictionary<string, string>();
            return File.ReadAllLines(FilePath).Select(line => line.Split('='))
                .ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1]));
        }

        static void Save(Dictionary<string, string> values)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, values.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? "")));
        }

        public bool AddOrUpdateValue(string key, string value)
        {
            lock (this)
            {
                var values = Load();
                values[key] = value;
                Save(values);
                return true;
            }
        }

        public T GetValueOrDefault<T>(string key, T defaultValue = default(T))
        {
            lock (this)
            {
                string value;
                if (!Load().TryGetValue(key, out value))
                    return defaultValue;
                return (T)Convert.ChangeType(value, typeof(T));
            }
        }

        public bool Contains(string key)
        {
            lock (this) return Load().ContainsKey(key);
        }

        public void Remove(string key)
        {
            lock (this)
            {
                var values = Load();
                if (values.Remove(key))
                    Save(values);
            }
        }
    }
}

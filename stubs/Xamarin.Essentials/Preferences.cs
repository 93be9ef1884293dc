// Stand-in for Xamarin.Essentials (not served here): preferences kept in a JSON file under the data folder, and the data folder itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private static readonly object _sync = new object();
        private static string _path;
        private static Dictionary<string, string> _values;

        public static string Get(string key, string defaultValue)
        {
            return Read(key) ?? defaultValue;
        }

        public static bool Get(string key, bool defaultValue)
        {
            return bool.TryParse(Read(key), out var value) ? value : defaultValue;
        }

        public static int Get(string key, int defaultValue)
        {
            return int.TryParse(Read(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
        }

        public static long Get(string key, long defaultValue)
        {
            return long.TryParse(Read(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
        }

        public static double Get(string key, double defaultValue)
        {
            return double.TryParse(Read(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
        }

        public static void Set(string key, string value)
        {
            Write(key, value);
        }

        public static void Set(string key, bool value)
        {
            Write(key, value.ToString());
        }

        public static void Set(string key, int value)
        {
            Write(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void Set(string key, long value)
        {
            Write(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void Set(string key, double value)
        {
            Write(key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static void Remove(string key)
        {
            Write(key, null);
        }

        private static string Read(string key)
        {
            lock (_sync)
            {
                return Load().TryGetValue(key, out var value) ? value : null;
            }
        }

        private static void Write(string key, string value)
        {
            lock (_sync)
            {
                var values = Load();
                if (value == null)
                {
                    values.Remove(key);
                }
                else
                {
                    values[key] = value;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                // Each Set or Remove rewrites the whole preferences.json under the data folder,
                // and values are read from a copy loaded only when that folder changes.
                // Xamarin.Essentials keeps preferences in the platform's own store instead.
                File.WriteAllText(_path, JsonSerializer.Serialize(values));
            }
        }

        // Read again whenever the data folder changes (each test uses its own).
        private static Dictionary<string, string> Load()
        {
            var path = Path.Combine(DataFolder.Path, "preferences.json");
            if (path != _path)
            {
                _path = path;
                _values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
            }
            return _values;
        }
    }

    public static class FileSystem
    {
        public static string CacheDirectory => Directory.CreateDirectory(System.IO.Path.Combine(DataFolder.Path, "cache")).FullName;
    }

    internal static class DataFolder
    {
        public static string Path
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable("VALVADEX_DATA_DIR");
                return System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? ".valvadex-data" : folder);
            }
        }
    }
}

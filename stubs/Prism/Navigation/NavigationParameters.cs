// Stand-in for Prism.Navigation parameters (Prism.Forms 7.x, not served here): INavigationParameters, NavigationParameters, NavigationMode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Prism.Navigation
{
    /// <summary>
    /// Prism's enum also has Forward and Refresh; this stub knows only Back and New.
    /// </summary>
    public enum NavigationMode
    {
        Back,
        New
    }

    public interface INavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        int Count { get; }

        object this[string key] { get; }

        void Add(string key, object value);

        bool ContainsKey(string key);

        T GetValue<T>(string key);

        bool TryGetValue<T>(string key, out T value);
    }

    /// <summary>Navigation parameters: an ordered list of key/value pairs (duplicate keys allowed), readable from a query string.</summary>
    public class NavigationParameters : INavigationParameters
    {
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();
        private readonly Dictionary<string, object> _internalParameters = new Dictionary<string, object>();

        public NavigationParameters()
        {
        }

        public NavigationParameters(string query)
        {
            if (string.IsNullOrWhiteSpace(query))
            {
                return;
            }

            foreach (var pair in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var separator = pair.IndexOf('=');
                var key = separator < 0 ? pair : pair.Substring(0, separator);
                var value = separator < 0 ? string.Empty : pair.Substring(separator + 1);
                _entries.Add(new KeyValuePair<string, object>(Uri.UnescapeDataString(key), Uri.UnescapeDataString(value)));
            }
        }

        public int Count => _entries.Count;

        public object this[string key]
        {
            get
            {
                foreach (var entry in _entries)
                {
                    if (string.Equals(entry.Key, key, StringComparison.Ordinal))
                    {
                        return entry.Value;
                    }
                }

                return null;
            }
        }

        public void Add(string key, object value)
        {
            _entries.Add(new KeyValuePair<string, object>(key, value));
        }

        public bool ContainsKey(string key)
        {
            return _entries.Any(e => string.Equals(e.Key, key, StringComparison.Ordinal));
        }

        public T GetValue<T>(string key)
        {
            TryGetValue(key, out T value);
            return value;
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            foreach (var entry in _entries)
            {
                if (string.Equals(entry.Key, key, StringComparison.Ordinal))
                {
                    value = (T)Convert(entry.Value, typeof(T));
                    return true;
                }
            }

            value = default;
            return false;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return _entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return _entries.Count == 0
                ? string.Empty
                : "?" + string.Join("&", _entries.Select(e => Uri.EscapeDataString(e.Key) + "=" + Uri.EscapeDataString(e.Value?.ToString() ?? string.Empty)));
        }

        internal static NavigationParameters From(INavigationParameters parameters)
        {
            if (parameters == null || parameters is NavigationParameters)
            {
                return (NavigationParameters)parameters;
            }

            var copy = new NavigationParameters();
            foreach (var entry in parameters)
            {
                copy.Add(entry.Key, entry.Value);
            }

            return copy;
        }

        internal void AddInternal(string key, object value)
        {
            _internalParameters[key] = value;
        }

        internal object GetInternal(string key)
        {
            _internalParameters.TryGetValue(key, out var value);
            return value;
        }

        private static object Convert(object value, Type type)
        {
            if (value == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }

            if (type.IsInstanceOfType(value))
            {
                return value;
            }

            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum)
            {
                return value is string text ? Enum.Parse(target, text, true) : Enum.ToObject(target, value);
            }

            if (target == typeof(Guid) && value is string guid)
            {
                return Guid.Parse(guid);
            }

            return System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }

    public static class INavigationParametersExtensions
    {
        internal const string NavigationModeKey = "__NavigationMode";

        public static NavigationMode GetNavigationMode(this INavigationParameters parameters)
        {
            return (parameters as NavigationParameters)?.GetInternal(NavigationModeKey) is NavigationMode mode
                ? mode
                : throw new ArgumentNullException(nameof(parameters), "The parameters were not passed by navigation.");
        }
    }
}

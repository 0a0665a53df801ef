/*
 * Stand-in for Plugin.Settings (Xam.Plugins.Settings), which no registry here serves: a persistent
 * key/value store. Values are kept in an XML file in the app's personal folder (on Android
 * the app's files folder; here $HOME/Documents), written through on every change. Each value is stored as the base64 of its UTF-16 code units,
 * so that any string (even one holding lone surrogates, such as a salt) comes back as it was.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue = default(T));
        bool AddOrUpdateValue<T>(string key, T value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        static readonly SettingsImplementation Implementation = new SettingsImplementation();

        public static ISettings Current => Implementation;
    }

    class SettingsImplementation : ISettings
    {
        readonly object _lock = new object();

        static string FilePath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify), "settings.xml");

        Dictionary<string, string> Load()
        {
            if (!File.Exists(FilePath)) return new Dictionary<string, string>();
            return XDocument.Load(FilePath).Root.Elements("value")
                .ToDictionary(e => (string)e.Attribute("key"), e => Decode(e.Value));
        }

        static string Encode(string text)
        {
            var bytes = new byte[text.Length * 2];
            Buffer.BlockCopy(text.ToCharArray(), 0, bytes, 0, bytes.Length);
            return Convert.ToBase64String(bytes);
        }

        static string Decode(string stored)
        {
            var bytes = Convert.FromBase64String(stored);
            var chars = new char[bytes.Length / 2];
            Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
            return new string(chars);
        }

        public T GetValueOrDefault<T>(string key, T defaultValue = default(T))
        {
            lock (_lock)
            {
                if (!Load().TryGetValue(key, out var text)) return defaultValue;
                var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                return (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
        }

        public bool AddOrUpdateValue<T>(string key, T value)
        {
            lock (_lock)
            {
                var values = Load();
                if (value == null) values.Remove(key);
                else values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                new XDocument(new XElement("settings", values.Select(v =>
                    new XElement("value", new XAttribute("key", v.Key), Encode(v.Value))))).Save(FilePath);
                return true;
            }
        }
    }
}

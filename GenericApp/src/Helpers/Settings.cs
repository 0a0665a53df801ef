/*
 * Stores one string under a fixed key in the cross-platform settings store. Reads return an empty
 * string until a value has been saved.
 */
using System.Collections.Generic;
using Plugin.Settings.Abstractions;

namespace GenericApp.Helpers
{
    public static class Settings
    {
        private const string SettingsKey = "settings_key";
        static readonly string SettingsDefault = string.Empty;

        static ISettings AppSettings
        {
            get
            {
                // This is read on every access rather than cached in a field.
                return Plugin.Settings.CrossSettings.Current;
            }
        }
        public static string GeneralSettings
        {
            get { return AppSettings.GetValueOrDefault<string>(SettingsKey, SettingsDefault); }
            set { AppSettings.AddOrUpdateValue<string>(SettingsKey, value); }
        }
    }
}

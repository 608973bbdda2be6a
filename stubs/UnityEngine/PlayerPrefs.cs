// Stand-in for the Unity engine's PlayerPrefs (the engine is not rebuilt): kept in a JSON file
// named by the PREFS setting (default prefs.json in the current folder), read at start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> data;

        private static string File
        {
            get { return Environment.GetEnvironmentVariable("PREFS") ?? "prefs.json"; }
        }

        private static Dictionary<string, object> Data
        {
            get
            {
                if (data != null)
                    return data;
                data = new Dictionary<string, object>();
                if (System.IO.File.Exists(File))
                    foreach (JsonProperty p in JsonDocument.Parse(System.IO.File.ReadAllText(File)).RootElement.EnumerateObject())
                        data[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString();
                return data;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return Data.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return Data.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetInt(string key, int value) { Data[key] = value; }

        public static void SetString(string key, string value) { Data[key] = value; }

        /// <summary>
        /// Only Save writes the file; Unity also writes prefs to disk when the application quits.
        /// </summary>
        public static void Save()
        {
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Data));
        }
    }
}

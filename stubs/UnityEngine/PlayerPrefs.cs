// Stand-in for Unity's PlayerPrefs: one JSON file, prefs.json, under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> data;
        static string loadedFrom;

        static string FilePath
        {
            get
            {
                return Path.Combine(Application.persistentDataPath, "prefs.json");
            }
        }

        // Read again whenever persistentDataPath changes.
        static Dictionary<string, JsonElement> Data
        {
            get
            {
                if (data != null && loadedFrom == FilePath)
                {
                    return data;
                }
                loadedFrom = FilePath;
                data = new Dictionary<string, JsonElement>();
                if (File.Exists(loadedFrom))
                {
                    data = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(loadedFrom));
                }
                return data;
            }
        }

        public static void SetString(string key, string value)
        {
            Data[key] = JsonSerializer.SerializeToElement(value);
        }

        public static string GetString(string key)
        {
            return HasKey(key) && Data[key].ValueKind == JsonValueKind.String ? Data[key].GetString() : "";
        }

        public static bool HasKey(string key)
        {
            return Data.ContainsKey(key);
        }

        // Writes the changes to the file, as Unity's PlayerPrefs.Save does.
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.WriteIndented = true;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, options));
        }

        internal static void Forget()
        {
            data = null;
        }
    }
}

// Stand-in for Game Data Editor's runtime (GameDataEditor): reads the data file with System.Text.Json,
// knows each key's schema and hands back one shared object per key until the file is loaded again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameDataEditor
{
    public class GDEDataManager
    {
        static JsonElement data;
        static Dictionary<string, object> loaded;
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static GDEDataManager DataDictionary = new GDEDataManager();

        public static void Init(string dataFile)
        {
            data = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, dataFile + ".json"))).RootElement;
            loaded = new Dictionary<string, object>();
        }

        public static List<string> GetAllDataKeysBySchema(string schema)
        {
            return data.EnumerateObject().Where(p => p.Value.GetProperty("_gdeSchema").GetString() == schema).Select(p => p.Name).ToList();
        }

        public bool TryGetCustom<T>(string key, out T result)
        {
            if (!loaded.ContainsKey(key) && data.TryGetProperty(key, out var item))
            {
                loaded[key] = item.Deserialize<T>(options);
                typeof(T).GetField("Key")?.SetValue(loaded[key], key);
            }
            result = loaded.TryGetValue(key, out var found) ? (T)found : default;
            return found != null;
        }
    }
}

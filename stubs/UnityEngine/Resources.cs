// Stand-in for Unity's Resources, TextAsset and JsonUtility (UnityEngine is not available here).
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Bundled assets live in the Resources folder beside the program. Only text is held here.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// A TextAsset from Resources/PATH.json; null when there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (typeof(T) != typeof(TextAsset) || !File.Exists(file))
                return null;
            TextAsset asset = new TextAsset();
            asset.name = path;
            asset.text = File.ReadAllText(file);
            return asset as T;
        }

        /// <summary>Nothing is cached here, so there is nothing to unload.</summary>
        public static void UnloadUnusedAssets() { }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Reads public fields, as Unity's JsonUtility does.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}

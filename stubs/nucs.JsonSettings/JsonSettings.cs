/*
 * Stand-in for the nucs.JsonSettings package, which NuGet here does not serve: only what
 * Settings.cs, Service.cs and foInterface.cs call. A settings class keeps its public values in a
 * JSON file at FileName; the JSON work is handed on to Newtonsoft.Json.
 */
using System.IO;
using Newtonsoft.Json;

namespace nucs.JsonSettings
{
    public abstract class JsonSettings
    {
        /// <summary>
        /// Percorso del file Json; non fa parte dei valori salvati
        /// </summary>
        [JsonIgnore]
        public abstract string FileName { get; set; }

        public void Save()
        {
            Save(FileName);
        }

        public void Save(string filename)
        {
            File.WriteAllText(filename, JsonConvert.SerializeObject(this, Formatting.Indented));
        }

        public static T Load<T>(string filename) where T : JsonSettings, new()
        {
            T settings = JsonConvert.DeserializeObject<T>(File.ReadAllText(filename)) ?? new T();
            settings.FileName = filename;
            return settings;
        }
    }
}

/*
 * Loads the player's progress from config.json under persistentDataPath when the component wakes,
 * or starts fresh if there is no file, and writes it back on request. A static field points at the
 * last instance to wake.
 */
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace CRPC
{
    /// <summary>
    /// Keeps the player's progress and saves it to a file under persistentDataPath.
    /// </summary>
    public class ConfigSaver : MonoBehaviour
    {
        public static ConfigSaver CONFIG_SAVER;

        public ConfigParameters parameters;

        /// <summary>
        /// IncludeFields is needed because System.Text.Json skips public fields by default.
        /// </summary>
        private static readonly JsonSerializerOptions s_JsonOptions = new JsonSerializerOptions { IncludeFields = true };

        private string SavePath
        {
            get { return Path.Combine(Application.persistentDataPath, "config.json"); }
        }

        private void Awake()
        {
            CONFIG_SAVER = this;

            if (File.Exists(SavePath))
            {
                parameters = JsonSerializer.Deserialize<ConfigParameters>(File.ReadAllText(SavePath), s_JsonOptions);
            }
            else
            {
                parameters = new ConfigParameters();
            }
        }

        public void SaveConfig()
        {
            // Rewrites the whole file each time.
            File.WriteAllText(SavePath, JsonSerializer.Serialize(parameters, s_JsonOptions));
        }
    }
}

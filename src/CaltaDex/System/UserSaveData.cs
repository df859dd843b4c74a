using System.IO;
using System.Text.Json;
using UnityEngine;

namespace CaltaDex.System
{
    /// <summary>
    /// The player's settings, kept in config.json under the persistent data folder.
    /// </summary>
    public class UserSaveData
    {
        public class Config
        {
            public SystemConfig System { get; set; } = new SystemConfig();
        }

        public class SystemConfig
        {
            /// <summary>Ask before acting; when false the action runs at once.</summary>
            public bool isShowDialog { get; set; } = true;
            /// <summary>Show notices; when false their callbacks run at once.</summary>
            public bool isShowReportMsg { get; set; } = true;
        }

        private static Config config;

        public static string ConfigPath
        {
            get { return Path.Combine(Application.persistentDataPath, "config.json"); }
        }

        /// <summary>
        /// The settings, read from the config file on first use (defaults when there is none).
        /// </summary>
        public static Config UserConfig
        {
            get
            {
                if (config == null)
                {
                    config = File.Exists(ConfigPath) ? JsonSerializer.Deserialize<Config>(File.ReadAllText(ConfigPath)) : new Config();
                }
                return config;
            }
        }

        public static void Save()
        {
            File.WriteAllText(ConfigPath, JsonSerializer.Serialize(UserConfig));
        }
    }
}

/*
 * Keeps one WebServiceConnectionSettings as a JSON file in the local application data folder. Save
 * overwrites the whole file. Load reads it back, or gives empty settings when nothing was saved
 * yet.
 */
using System;
using System.IO;
using AlmeRio.Mobile.Web;
using Newtonsoft.Json;

namespace handyCubes
{
    /// <summary>
    /// The connection settings of the last login attempt, beside the database.
    /// </summary>
    public static class SharedPrefs
    {
        /// <summary>
        /// On Linux this folder follows XDG_DATA_HOME, which is what lets the tests give each run a
        /// fresh file.
        /// </summary>
        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "handyCubes.settings.json");

        public static void Save(WebServiceConnectionSettings settings)
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(settings));
        }

        public static WebServiceConnectionSettings Load()
        {
            if (!File.Exists(FilePath))
                return new WebServiceConnectionSettings();
            return JsonConvert.DeserializeObject<WebServiceConnectionSettings>(File.ReadAllText(FilePath));
        }
    }
}

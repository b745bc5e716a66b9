/*
 * Keeps a local JSON copy of the app's about information in data/About.json under the base
 * directory, and refreshes it from a web service. GetAboutFromLocal makes the choice: a copy that
 * is missing or older than three days is replaced through GetAboutFromAPIs, which fetches the
 * data, writes the file and returns the fetched object. Otherwise the cached file is deserialized
 * and returned.
 */
using MelroBex.APIs.Services;
using MelroBex.Core.Models;
using Newtonsoft.Json;
using System;
using System.IO;

namespace MelroBex.Services
{
    public class AboutApp
    {
        /// <summary>
        /// Returns null when the service gives no result or no about object, and in that case the
        /// existing cache file is left as it was.
        /// </summary>
        public static AppAbout GetAboutFromAPIs()
        {
            AppAboutServiceAPI SystemService = new("");
            // This blocks on the async call. The null checks run before the cache is written.
            var SystemResult = SystemService.GetJsonAppAboutAsync<AboutApp>().Result;
            if (SystemResult == null) return default!;
            if (SystemResult.AppAbout == null) return default!;
            string aboutJson = JsonConvert.SerializeObject(SystemResult.AppAbout);
            // This writes to the base directory, where the read below looks.
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"/data/About.json", aboutJson); ;
            return SystemResult.AppAbout;
        }

        public static AppAbout GetAboutFromLocal()
        {
            // The folder must exist before GetAboutFromAPIs writes into it, so it is created
            // before any refresh can happen.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"/data"))
            {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"/data");
            }
            // A missing file reports a write time of 1601-01-01 UTC, so it also takes this refresh
            // path. For example, a file written four days ago is older than now minus three days
            // and is fetched again.
            if (File.GetLastWriteTimeUtc(AppDomain.CurrentDomain.BaseDirectory + @"/data/About.json") < DateTime.UtcNow.AddDays(-3))
            {
                return GetAboutFromAPIs();
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"/data/About.json"))
            {

                // JSON members that are null or unknown are skipped instead of failing, and dates
                // are read as UTC in the given format.
                var result = JsonConvert.DeserializeObject<AppAbout>(File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + @"/data/About.json"),
                    new JsonSerializerSettings()
                    {
                        NullValueHandling = NullValueHandling.Ignore,
                        MissingMemberHandling = MissingMemberHandling.Ignore,
                        DateFormatString = "yyyy-MM-ddTHH:mm:ss.fffZ",
                        DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                        Culture = new System.Globalization.CultureInfo("en")
                    });

                if (result == null) return null;

                return result;
            }
            else return GetAboutFromAPIs();
           
        }

    }
}

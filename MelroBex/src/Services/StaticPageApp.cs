/*
 * Fetches a named static page from the remote service and caches it as JSON, one file per page.
 * Unlike the other caches, the paths here are relative, so the data folder resolves against the
 * process's current directory rather than the application's base directory.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;

using MelroBex.Core.Models;
using MelroBex.APIs.Services;
using MelroBex.APIs.Models;

using Newtonsoft.Json;

using MelroBex.Helpers;
using MelroBex.Properties;

using MelroBex.Models;
using MelroBex.Views;

namespace MelroBex.Services;

public class StaticPageApp
{
    public static AppStaticPage GetStaticPageFromAPIs(string page)
    {
        var result = new AppStaticPageServiceAPI("").GetJsonAppStaticPageAsync<StaticPageApp>(page).Result;

        if (result == null)
        {
            return null;
        }

        string jsonText = JsonConvert.SerializeObject(result.AppStaticPage);
        // The page name becomes the file name. Page about is stored as data/about.json, and
        // GetStaticPageFromLocal reads it back from the same path.
        File.WriteAllText("data/" + page + ".json", jsonText);

        if (result.AppStaticPage == null)
        {
            return null;
        }

        return result.AppStaticPage;
    }

    public static AppStaticPage? GetStaticPageFromLocal(string page)
    {
        if (!Directory.Exists("data"))
        {
            Directory.CreateDirectory("data");
        }

        // A missing file reports a 1601 write time and falls into this refresh. The cutoff is
        // three days back, so a page cached four days ago is fetched again.
        if (File.GetLastWriteTimeUtc("data/" + page + ".json") < System.DateTime.UtcNow.AddDays(-3))
        {
            return GetStaticPageFromAPIs(page);
        }

        if (File.Exists("data/" + page + ".json"))
        {
            var result = JsonConvert.DeserializeObject<AppStaticPage>(File.ReadAllText("data/" + page + ".json"), new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore,
                DateFormatString = "yyyy-MM-ddTHH:mm:ss.fffZ",
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                Culture = new CultureInfo("en")
            });
            if (result == null)
            {
                return null;
            }

            return result;
        }
        else
        {
            return GetStaticPageFromAPIs(page);
        }
    }
}

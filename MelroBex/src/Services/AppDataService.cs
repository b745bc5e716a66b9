/*
 * Fetches app content (news, FQS, help, privacy and terms) from remote service wrappers and caches
 * each payload as a JSON file in a data folder under the application's base directory. Each class
 * pairs two methods. The FromAPIs method blocks on the async request, writes the cache file and
 * returns the payload. The FromLocal method creates the data folder, uses the file's last write
 * time to decide whether to refetch, and otherwise deserializes the cached file with the same
 * settings each time. The FromLocal methods are the entry points, and they call the FromAPIs
 * methods when the cache file is missing or judged stale.
 */
using System;
using System.Collections.Generic;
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

public class NewsApp
{
    /// <summary>
    /// Reading Result blocks the calling thread until the service answers. A null response shows a
    /// warning box and returns null without touching the cache file. Otherwise the data list is
    /// written to AppNews.json before it is returned.
    /// </summary>
    public static List<AppNews> GetNewsFromAPIs()
    {
        var result = new AppNewsServiceAPI("").GetJsonAppNewsAsync<AppNews>().Result;
        if (result == null)
        {
            // The resource string chooses the layout. For a right-to-left culture the box gets
            // RtlReading and RightAlign so the text reads and aligns correctly, while the message
            // and caption are the same in both branches.
            if (Resources.FlowDirection == "RightToLeft")
            {
                MessageBox.Show(Resources.WrongInFileDownload, Resources.ErrorInContact, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
            }
            else
            {
                MessageBox.Show(Resources.WrongInFileDownload, Resources.ErrorInContact, MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            return null;
        }

        // The cache holds only the inner data list, not the response wrapper, which is why
        // GetAppNewsFromLocal deserializes straight into a List of AppNews. WriteAllText replaces
        // any earlier file.
        string jsonText = JsonConvert.SerializeObject(result.MainData.data);
        File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "/data/AppNews.json", jsonText);

        if (result == null)
        {
            return null;
        }

        if (result.MainData.data == null)
        {
            return null;
        }

        return result.MainData.data;
    }

    /// <summary>
    /// Returns the cached news list, or fetches it remotely when the cache is judged stale or is
    /// missing. The data folder is created first so that the write in GetNewsFromAPIs has a
    /// directory to land in.
    /// </summary>
    public static List<AppNews>? GetAppNewsFromLocal()
    {
        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/data"))
        {
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/data");
        }

        // GetLastWriteTimeUtc reports 1601-01-01 UTC for a file that does not exist. A missing
        // cache therefore takes this refresh branch before the Exists check below is reached.
        if (File.GetLastWriteTimeUtc(AppDomain.CurrentDomain.BaseDirectory + "/data/AppNews.json") < System.DateTime.UtcNow.AddDays(0))
        {
            return GetNewsFromAPIs();
        }

        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/data/AppNews.json"))
        {
            // Null and unknown JSON members are ignored. Dates use a fixed UTC pattern with
            // milliseconds, and the en culture keeps parsing independent of the user's locale.
            var result = JsonConvert.DeserializeObject<List<AppNews>>(File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "/data/AppNews.json"), new JsonSerializerSettings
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
            return GetNewsFromAPIs();
        }

        return null;
    }

}

/// <summary>
/// Follows the same fetch-and-cache flow as NewsApp, but the cached payload is the response's
/// AppFQSList and the file is AppFQS.json.
/// </summary>
public class FQSApp
{
    public static List<AppFQS> GetFQSFromAPIs()
    {
        var result = new AppFQsServiceAPI("").GetJsonAppFQSAsync<AppFQS>().Result;
        if (result == null)
        {
            if (Resources.FlowDirection == "RightToLeft")
            {
                MessageBox.Show(Resources.WrongInFileDownload, Resources.ErrorInContact, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
            }
            else
            {
                MessageBox.Show(Resources.WrongInFileDownload, Resources.ErrorInContact, MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            return null;
        }

        string jsonText = JsonConvert.SerializeObject(result.AppFQSList);
        File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "/data/AppFQS.json", jsonText);

        if (result == null)
        {
            return null;
        }

        if (result.AppFQSList == null)
        {
            return null;
        }

        return result.AppFQSList;
    }

    public static List<AppFQS>? GetAppFQSFromLocal()
    {
        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/data"))
        {
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/data");
        }

        if (File.GetLastWriteTimeUtc(AppDomain.CurrentDomain.BaseDirectory + "/data/AppFQS.json") < System.DateTime.UtcNow.AddDays(0))
        {
            return GetFQSFromAPIs();
        }

        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/data/AppFQS.json"))
        {
            var result = JsonConvert.DeserializeObject<List<AppFQS>>(File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "/data/AppFQS.json"), new JsonSerializerSettings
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
            return GetFQSFromAPIs();
        }

        return null;
    }
}
/// <summary>
/// Unlike the other classes here, the help flow keeps only one AppHelp: the first entry of the
/// response list.
/// </summary>
public class HelpApp
{
    /// <summary>
    /// Any exception from the request or the file write is caught and turned into null, and no
    /// message box is shown. A null response, a null list and an empty list all return null before
    /// the cache is written, so a failed refresh leaves the previous AppHelps.json in place.
    /// </summary>
    public static AppHelp GetHelpsFromAPIs()
    {
        try
        {
            var result = new AppHelpServiceAPI("").GetJsonAppHelpAsync<AppHelp>().Result;

            if (result == null)
            {
                return null;
            }

            if (result.AppHelpList == null)
            {
                return null;
            }

            if (result.AppHelpList.Count == 0)
            {
                return null;
            }

            // Only element 0 is serialized. For a response with three help entries, entries 1 and
            // 2 are dropped from both the cache and the return value.
            string jsonText = JsonConvert.SerializeObject(result.AppHelpList[0]);
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "/data/AppHelps.json", jsonText);

            return result.AppHelpList[0];
        }
        catch
        {
            return null;
        }
    }

    public static AppHelp? GetAppHelpsFromLocal()
    {
        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/data"))
        {
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/data");
        }

        // The cutoff is three days back. A file last written four days ago is refreshed, while one
        // written two days ago is read as it stands.
        if (File.GetLastWriteTimeUtc(AppDomain.CurrentDomain.BaseDirectory + "/data/AppHelps.json") < System.DateTime.UtcNow.AddDays(-3))
        {
            var resultReforesh = GetHelpsFromAPIs();
            // When the refresh yields null, control falls through to the existing file. An old
            // cache can then still serve content when the service cannot be reached.
            if (resultReforesh != null)
            {
                return resultReforesh;
            }
        }

        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/data/AppHelps.json"))
        {
            var result = JsonConvert.DeserializeObject<AppHelp>(File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "/data/AppHelps.json"), new JsonSerializerSettings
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
            return GetHelpsFromAPIs();
        }
    }
}

/// <summary>
/// Privacy and terms follow the news pattern for a single object: the response's data member is
/// cached in its own JSON file and returned.
/// </summary>
public class PrivacyApp
{
    public static AppPrivacy GetPrivacyFromAPIs()
    {
        var result = new AppPrivacyServiceAPI("").GetJsonAppPrivacyAsync<AppPrivacy>().Result;
        if (result == null)
        {
            if (Resources.FlowDirection == "RightToLeft")
            {
                MessageBox.Show(Resources.WrongInFileDownload, Resources.ErrorInContact, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
            }
            else
            {
                MessageBox.Show(Resources.WrongInFileDownload, Resources.ErrorInContact, MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            return null;
        }

        string jsonText = JsonConvert.SerializeObject(result.data);
        File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "/data/AppPrivacy.json", jsonText);

        if (result == null)
        {
            return null;
        }

        if (result.data == null)
        {
            return null;
        }

        return result.data;
    }

    public static AppPrivacy? GetAppPrivacyFormLocal()
    {
        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/data"))
        {
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/data");
        }

        // Unlike help, an old privacy file is not used as a fallback. Whatever GetPrivacyFromAPIs
        // returns is passed back, including null after its warning box.
        if (File.GetLastWriteTimeUtc(AppDomain.CurrentDomain.BaseDirectory + "/data/AppPrivacy.json") < System.DateTime.UtcNow.AddDays(-3))
        {
            return GetPrivacyFromAPIs();
        }

        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/data/AppPrivacy.json"))
        {
            var result = JsonConvert.DeserializeObject<AppPrivacy>(File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "/data/AppPrivacy.json"), new JsonSerializerSettings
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
            return GetPrivacyFromAPIs();
        }
    }
}

public class TermsApp
{
    public static AppTerms GetTermFromAPIs()
    {
        var result = new AppTermsServiceAPI("").GetJsonAppTermsAsync<AppTerms>().Result;
        if (result == null)
        {
            if (Resources.FlowDirection == "RightToLeft")
            {
                MessageBox.Show(Resources.WrongInFileDownload, Resources.ErrorInContact, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
            }
            else
            {
                MessageBox.Show(Resources.WrongInFileDownload, Resources.ErrorInContact, MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            return null;
        }

        string jsonText = JsonConvert.SerializeObject(result.data);
        File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "/data/AppTerms.json", jsonText);

        if (result == null)
        {
            return null;
        }

        if (result.data == null)
        {
            return null;
        }

        return result.data;
    }

    public static AppTerms? GetAppTermsFormLocal()
    {
        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/data"))
        {
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/data");
        }

        // As with privacy, past the three-day cutoff control goes entirely to GetTermFromAPIs, and
        // its result is returned even when it is null.
        if (File.GetLastWriteTimeUtc(AppDomain.CurrentDomain.BaseDirectory + "/data/AppTerms.json") < System.DateTime.UtcNow.AddDays(-3))
        {
            return GetTermFromAPIs();
        }

        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/data/AppTerms.json"))
        {
            var result = JsonConvert.DeserializeObject<AppTerms>(File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "/data/AppTerms.json"), new JsonSerializerSettings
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
            return GetTermFromAPIs();
        }
    }
}

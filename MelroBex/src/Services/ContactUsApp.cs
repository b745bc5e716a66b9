/*
 * Supplies the contact-us list. It reads a JSON cache file under "data" when that file is less
 * than three days old, and calls the remote contact service otherwise. A successful service call
 * overwrites the cache with the fetched list. GetAppContactUsFromLocal decides between the two
 * sources, and it creates the "data" folder first so that the cache write has a folder to go into.
 */
using System.IO;
using MelroBex.APIs.Models;
using MelroBex.APIs.Services;
using MelroBex.Core.Models;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace MelroBex.Services
{
    public class ContactUsApp
    {
        public static List<AppContactUs> GetContactUsFromAPIs()
        {
            // .Result blocks the calling thread until the request completes.
            var bookModel = new AppContactUsServiceAPI(string.Empty).
                GetJsonAppContactUsAsync<AppContactUs>().Result;

            // A null response returns null and leaves any existing cache file as it was.
            if (bookModel is null)
            {
                return null;
            }

            // Only the inner data list is written, which is the same shape that
            // GetAppContactUsFromLocal reads back.
            var jsonData = JsonConvert.SerializeObject(bookModel.MainData.data);
            // The relative path resolves against the process's current working directory, not the
            // executable's folder.
            System.IO.File.WriteAllText("data/AppContactUs.json", jsonData);

            return (bookModel is null ? null
                : (bookModel.MainData.data is null ? null
                : bookModel.MainData.data));
        }

        public static List<AppContactUs> GetAppContactUsFromLocal()
        {
            if (!Directory.Exists("data"))
            {
                // The folder must exist before a fresh fetch writes the cache file into it.
                Directory.CreateDirectory("data");
            }
          
            // Cached data is reused for up to three days. A missing file reports a 1601 time, which
            // is earlier, so it goes to the service too.
            if (File.GetLastWriteTimeUtc("data/AppContactUs.json") < System.DateTime.UtcNow.AddDays(-3))
            {
                return GetContactUsFromAPIs();
            }
            else
            {
                if (File.Exists("data/AppContactUs.json"))
                {
                    // The cache holds the list the service returned.
                    var appContactUs = JsonConvert.DeserializeObject<List<AppContactUs>>(File.ReadAllText("data/AppContactUs.json"), new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore,
                        MissingMemberHandling = MissingMemberHandling.Ignore,
                        DateFormatString = "yyyy-MM-ddTHH:mm:ss.fffZ",
                        DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                        Culture = new System.Globalization.CultureInfo("en"),
                    });

                    return appContactUs;
                }
                else
                {
                    return GetContactUsFromAPIs();
                }
               
            }
        }
    }
}

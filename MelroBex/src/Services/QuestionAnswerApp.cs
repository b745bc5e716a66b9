/*
 * Caches the question-and-answer list from the remote service in QuestionAnswers.json, in the data
 * folder under the base directory. GetQuestionAnswersFromLocal is the entry point: it creates the
 * folder, refetches through GetQuestionAnswersFromAPIs when the file is missing or older than
 * three days, and otherwise deserializes the cached list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using MelroBex.APIs.Services;
using MelroBex.Core.Models;

using Newtonsoft.Json;

using MelroBex.Helpers;
using MelroBex.Properties;

using MelroBex.Models;
using MelroBex.Views;

namespace MelroBex.Services;
public class QuestionAnswerApp
{
    /// <summary>
    /// Waits on the request through Result and, unlike the news flow, returns null on failure
    /// without showing any message. The list is written to the cache before its own null check.
    /// </summary>
    public static List<AppQuestionAnswer>? GetQuestionAnswersFromAPIs()
    {
        var result = new AppQuestionAnswerServiceAPI("").GetJsonAppQuestionAnswersAsync<AppQuestionAnswer>().Result;

        if (result == null)
        {
            return null;
        }

        string jsonText = JsonConvert.SerializeObject(result.AppQuestionAnswers);
        File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "/data/QuestionAnswers.json", jsonText);

        if (result.AppQuestionAnswers == null)
        {
            return null;
        }

        return result.AppQuestionAnswers;
    }

    public static List<AppQuestionAnswer>? GetQuestionAnswersFromLocal()
    {
        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/data"))
        {
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/data");
        }

        // A missing file reports a 1601 write time and is refetched here. A file written five days
        // ago is also refetched, while one written yesterday is read from disk.
        if (File.GetLastWriteTimeUtc(AppDomain.CurrentDomain.BaseDirectory + "/data/QuestionAnswers.json") < System.DateTime.UtcNow.AddDays(-3))
        {
            return GetQuestionAnswersFromAPIs();
        }

        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/data/QuestionAnswers.json"))
        {
            var result = JsonConvert.DeserializeObject<List<AppQuestionAnswer>>(File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "/data/QuestionAnswers.json"), new JsonSerializerSettings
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

            // An empty cached list counts as no data. It skips this return and reaches the null at
            // the end, with no refetch.
            if (result.Count > 0)
            {
                return result;
            }
        }
        else
        {
            return GetQuestionAnswersFromAPIs();
        }

        return null;
    }
}

/*
 * Static helpers that derive a file name from a download link, check whether a book's files exist
 * under pdf/<book id> in the application base directory, and parse JSON with fixed serializer
 * settings. The file name rule is the last "/" segment with any query string removed;
 * DownloadPartOperation uses it to name a downloaded file.
 */
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;


namespace MelroBex.Services
{
    public class DownloadService
    {
        /// <summary>
        /// A null link returns an empty string. For example, "a/b/c.pdf?v=2" gives "c.pdf", and a
        /// link with no "/" is used whole.
        /// </summary>
        public static string GetFileNameFromLink(string LinkDownload)
        {
            if(LinkDownload == null )
            {
                return "";
            }
            string FileName = LinkDownload.Substring(LinkDownload.LastIndexOf("/") + 1);
            if (FileName.Contains("?"))
            {
                // Everything from the last "?" onward is cut off.
                FileName = FileName.Remove(FileName.LastIndexOf("?"));
            }
            return FileName;
        }

        /// <summary>
        /// Returns true unless the link's last segment contains ".data.zip".
        /// </summary>
        public static bool CheckIsPDFFile(string LinkDownload)
        {
            string FileName = LinkDownload.Substring(LinkDownload.LastIndexOf("/") + 1);
            return !FileName.Contains(".data.zip");
        }

        /// <summary>
        /// Counts a book as downloaded when its folder exists and holds at least one file, whatever
        /// that file is named.
        /// </summary>
        public static bool IsPDFFileDownloaded(Books book)
        {
            bool isDownloads = false;
            if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/pdf/" + book.books_id))
            {
                if (Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + "/pdf/" + book.books_id).Length > 0)
                {
                    isDownloads = true;
                }
                else
                {
                    isDownloads = false;

                }
            }
            else
            {
                isDownloads = false;
            }
            return isDownloads;
        }

        /// <summary>
        /// Applies the same name rule as GetFileNameFromLink but does not accept null; a null link
        /// throws from Substring. Returns true only when that exact file exists in the book's
        /// folder.
        /// </summary>
        public static bool IsPdfFileDownloaded(long bookId,string LinkDownload)
        {
            bool isDownloads = false;
            string FileName = LinkDownload.Substring(LinkDownload.LastIndexOf("/") + 1);
            if (FileName.Contains("?"))
            {
                FileName = FileName.Remove(FileName.LastIndexOf("?"));
            }
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/pdf/" + bookId + "/" + FileName))
            {
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/pdf/" + bookId + "/" + FileName))
                {
                    isDownloads = true;
                }
                else
                {
                    isDownloads = false;

                }
            }
            else
            {
                isDownloads = false;
            }
            return isDownloads;
        }



        /// <summary>
        /// Nothing is awaited, so parsing runs synchronously and the task returned is already
        /// complete; a parse error is thrown when the task is awaited. Null values and unknown JSON
        /// members are ignored, and dates are read in UTC with the given format and the English
        /// culture.
        /// </summary>
        public static async Task<T> JsonToTextAsync<T>(string text)
        {
            return JsonConvert.DeserializeObject<T>(text
                                                  , new JsonSerializerSettings
                                                  {
                                                      NullValueHandling = NullValueHandling.Ignore
                                                  , MissingMemberHandling = MissingMemberHandling.Ignore
                                                  , DateFormatString = "yyyy-MM-ddTHH:mm:ss.fffZ"
                                                  , DateTimeZoneHandling = DateTimeZoneHandling.Utc
                                                  , Culture = new CultureInfo("en")
                                                  });
        }
        /// <summary>
        /// Uses the same settings as JsonToTextAsync, so both parse the same input the same way.
        /// </summary>
        public static async Task<T> JsonToPDFAsync<T>(string text)
        {
            return JsonConvert.DeserializeObject<T>(text
                                                  , new JsonSerializerSettings
                                                  {
                                                      NullValueHandling = NullValueHandling.Ignore
                                                  , MissingMemberHandling = MissingMemberHandling.Ignore
                                                  , DateFormatString = "yyyy-MM-ddTHH:mm:ss.fffZ"
                                                  , DateTimeZoneHandling = DateTimeZoneHandling.Utc
                                                  , Culture = new CultureInfo("en")
                                                  });
        }
    }
}

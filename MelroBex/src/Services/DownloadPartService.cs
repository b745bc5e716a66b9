/*
 * Static helpers that take the last path segment of a download link and check for a downloaded
 * file under pdf/<bookId> in the application base directory.
 */
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using System;
using System.IO;
using System.Linq;
using System.Web;

namespace MelroBex.Services
{
    public class DownloadPartService
    {
        public static string GetFileNameLink(string LinkDownload)
        {
            // With no "/", LastIndexOf returns -1, so the whole link is returned.
            return LinkDownload.Substring(LinkDownload.LastIndexOf("/") + 1);
        }

        public static bool CheckIsPDFFile(string LinkDownload)
        {
            string FileName = LinkDownload.Substring(LinkDownload.LastIndexOf("/") + 1);
            // Returns true when the file name does not contain ".pdf".
            return !FileName.Contains(".pdf");
        }

        /// <summary>
        /// True only when the exact file pdf/&lt;bookId&gt;/&lt;fileName&gt; exists under the base
        /// directory.
        /// </summary>
        public static bool IsPdfFileDownload(long bookId,string fileName)
        {
            bool isDownloads = false;
            if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "pdf/" + bookId + "/" + fileName))
            {
                isDownloads = true;
            }
            else
            {
                isDownloads = false;
            }
            return isDownloads;
        }
    }
}

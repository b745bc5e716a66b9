/*
 * Downloads a queue of mushaf editions on a BackgroundWorker thread, unpacks each one under
 * data/masahef and loads its highlight and marker rectangles into the user SQLite database.
 * DownloadContentAsyc starts the worker, and DoWork walks DownloadModelMoshaf in order. DoWork
 * first fetches a missing size with a HEAD request, then calls HttpGetForLargeFile for each item
 * whose status is cancled, failed or waiting. While reading, HttpGetForLargeFile raises
 * PercentageChanged, and its handler writes into the item at index CurrentPart, so CurrentPart
 * must be set before each download starts. The first failure or cancellation marks that item and
 * ends the whole batch, and IsReady goes back to true.
 */
using MelroBex.Models;
using MelroBex.Properties;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.UserEngine;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace MelroBex.Services
{
    public class DownloadMoshafOperation
    {
#pragma warning disable CS0067
        /// <summary>
        /// Raised through EventRaiser from the read loop in HttpGetForLargeFile;
        /// OnPercentageChanged, attached in the constructor, copies each value into
        /// DownloadPercentage.
        /// </summary>
        private event EventHandler<EventArgs<double>>? PercentageChanged;
#pragma warning restore CS0067
        private readonly BackgroundWorker _worker = new();
        private int _currentProgress;
        private int _currentPart;
        private double _downloadPercentage;
        private string _totalPercentage;
        private string _totalSize;
        private bool _isDownloadList;
        /// <summary>
        /// Items are processed in list order, and an item's index is what CurrentPart holds while
        /// that item downloads.
        /// </summary>
        public ObservableCollection<DownloadModelMoshaf> _downloadModelMoshaf = new();
        public ObservableCollection<DownloadModelMoshaf> DownloadModelMoshaf
        {
            set
            {
                if (_downloadModelMoshaf != value)
                {
                    _downloadModelMoshaf = value;
                }
            }
            get => _downloadModelMoshaf;
        }
        public int CurrentProgress
        {
            get
            {
                return _currentProgress;
            }

            set
            {
                if (_currentProgress != value)
                {
                    _currentProgress = value;
                }
            }
        }

        public int CurrentPart
        {
            get
            {
                return _currentPart;
            }

            set
            {
                if (_currentPart != value)
                {
                    _currentPart = value;
                }
            }
        }

        public double DownloadPercentage
        {
            get
            {
                return _downloadPercentage;
            }

            set
            {
                if (_downloadPercentage != value)
                {
                    _downloadPercentage = value;
                    // Forwards the percentage to the item being downloaded; CurrentPart must be a
                    // valid index into DownloadModelMoshaf, or this throws.
                    DownloadModelMoshaf[CurrentPart].DownloadPercentage = _downloadPercentage;
                }
            }
        }


        public string TotalPercentage
        {
            get
            {
                return _totalPercentage;
            }
            set
            {
                if (_totalPercentage != value)
                {
                    _totalPercentage = value;
                }
            }

        }

        public string TotalSize
        {
            get
            {
                return _totalSize;
            }
            set
            {
                if (_totalSize != value)
                {
                    _totalSize = value;
                }
            }

        }

        private bool _isReady = true;
        public bool IsReady
        {
            get { return _isReady; }
            set
            {
                if (_isReady != value)
                {
                    _isReady = value;
                }
            }
        }
        public bool IsDownloadList
        {
            get
            {
                return _isDownloadList;
            }
            set
            {
                if (_isDownloadList != value)
                {
                    _isDownloadList = value;
                }
            }
        }
        /// <summary>
        /// Its token is passed to every download, so cancelling it aborts the read in progress and
        /// stops the remaining batch.
        /// </summary>
        public CancellationTokenSource cts = new();

        public DownloadMoshafOperation()
        {
            PercentageChanged += OnPercentageChanged;
            // DoWork is async, so Wait blocks the worker thread until the whole batch finishes and
            // keeps the worker busy for that time.
            _worker.DoWork += (sender, e) => DoWork(sender, e).Wait();
            _worker.ProgressChanged += ProgressChanged;
            _worker.WorkerReportsProgress = true;
            _worker.WorkerSupportsCancellation = true;
            CurrentProgress = 0;
        }

        private void OnPercentageChanged(object sender, EventArgs<double> e)
        {
            DownloadPercentage = e.Value;
        }

        /// <summary>
        /// Contains no await and returns as soon as the worker starts; the status string becomes
        /// the worker argument, which DoWork does not read. RunWorkerAsync throws
        /// InvalidOperationException if the worker is still busy, which is one reason IsReady
        /// exists.
        /// </summary>
        public async Task DownloadContentAsyc(string status, bool? isDownloadList = false)
        {
            IsDownloadList = isDownloadList == true;
            // Start DoWork operation on background thread
            _worker.RunWorkerAsync(status);
        }


        /// <summary>
        /// Copies the worker's reported percentage into CurrentProgress.
        /// </summary>
        private void ProgressChanged(object? sender, ProgressChangedEventArgs e)
        {
            CurrentProgress = e.ProgressPercentage;
        }
        private async Task DoWork(object? sender, DoWorkEventArgs e)
        {
            IsReady = false;
            // A value of 100 or more left from an earlier finished batch is reset, so the new
            // batch starts counting from zero.
            if (CurrentProgress >= 100)
            {
                CurrentProgress = 0;
            }
            TotalPercentage = CurrentProgress.ToString();

            int total = DownloadModelMoshaf.Count;
            int count = 0;
            foreach (var downloadMoshaf in DownloadModelMoshaf)
            {
                downloadMoshaf.IsInProgress = false;
                downloadMoshaf.StatusDownloaded = Visibility.Visible;
                downloadMoshaf.StatusRead = Visibility.Collapsed;
                // The size is only looked up when unknown. The URL is stored encrypted and is
                // decrypted before each request, and only the response headers are needed, hence
                // HEAD.
                if (downloadMoshaf.TotalSize == null)
                {
                    HttpWebRequest? req = WebRequest.CreateHttp(EncryptService.DecryptStringAES(downloadMoshaf.Masahef!.downloading_url!, EncryptService.PassEncrypt));
                    req.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64; rv:40.0) Gecko/20100101 Firefox/40.1";
                    req.Method = "HEAD";
                    // A HEAD that fails ends the batch with the item failed, as a failed download
                    // does, instead of escaping the worker.
                    try
                    {
                        using var resp = await req.GetResponseAsync();
                        // ContentLength is -1 when the server sends no length, and that value is
                        // stored as the string "-1".
                        downloadMoshaf.TotalSize = resp.ContentLength.ToString();
                    }
                    catch (Exception)
                    {
                        downloadMoshaf.Status = DownloadStatus.failed;
                        IsReady = true;
                        return;
                    }
                }

                // Only items marked cancled, failed or waiting get downloaded; not_start and any
                // other status fall through and are only counted.
                if ((downloadMoshaf.Status == DownloadStatus.cancled || downloadMoshaf.Status == DownloadStatus.failed || downloadMoshaf.Status == DownloadStatus.waiting || downloadMoshaf.Status == DownloadStatus.not_start) && (downloadMoshaf.Status == DownloadStatus.cancled || downloadMoshaf.Status == DownloadStatus.failed || downloadMoshaf.Status == DownloadStatus.waiting))
                {
                    downloadMoshaf.Status = DownloadStatus.inprogress;
                    // The temporary file name is the edition's short name with a .middle
                    // extension, written under Temp before being moved as a zip.
                    var filename = downloadMoshaf.Masahef!.short_name + ".middle";
                    // Set before the download so percentage updates land on this item.
                    CurrentPart = count;
                    try
                    {
                        await HttpGetForLargeFile(downloadModel: downloadMoshaf, filename: filename, cts.Token);

                        // Progress is 100 divided by the items left, counting this one. With total
                        // 4, count 0 gives 25, count 2 gives 50 and count 3 gives 100. Because
                        // count is below total inside the loop, the divisor is never zero.
                        downloadMoshaf.CurrentProgress = CurrentProgress = 100 / (total - count);
                        downloadMoshaf.TotalSize = TotalPercentage = CurrentProgress.ToString();
                    }
                    catch (OperationCanceledException ex)
                    {
                        // Cancellation marks only this item; later items keep their status and
                        // DoWork returns without reaching the completion message.
                        downloadMoshaf.Status = DownloadStatus.cancled;
                        _worker.CancelAsync();
                        IsReady = true;
                        return;
                    }
                    catch (Exception ex)
                    {
                        // Any other error, including an invalid edition name or a bad CSV row,
                        // marks the item failed and stops the batch.
                        downloadMoshaf.Status = DownloadStatus.failed;
                        IsReady = true;
                        return;
                    }
                }
                count++;
            }
            IsReady = true;
            // The summary box is shown only for list downloads of more than five items.
            if (IsDownloadList && DownloadModelMoshaf.Count > 5)
            {
                MessageBox.Show(Resources.Done + " ... " + Resources.DownloadMangment + " (" + DownloadModelMoshaf.Count + " " + Resources.BookInformation + ")", Resources.Done + " ... " + Resources.DoneBooksDownlaod, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.RightAlign);
            }
        }

        /// <summary>
        /// Resolves the folder to a full path ending in exactly one separator and resolves name
        /// against it. The result must start with that root, compared case-insensitively, and be
        /// longer than it. For example, "..\x" resolves outside the root and an empty name resolves
        /// to the root itself, so both throw InvalidDataException.
        /// </summary>
        private static void EnsureInsideFolder(string baseFolder, string name)
        {
            string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(Path.Combine(root, name));
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase) || full.Length <= root.Length)
            {
                throw new InvalidDataException("Invalid edition name: " + name);
            }
        }

        private async Task HttpGetForLargeFile(DownloadModelMoshaf downloadModel, string filename, CancellationToken token)
        {
            // All three target paths are checked before any network traffic, so a short name that
            // escapes its folder fails before downloading.
            EnsureInsideFolder(AppDomain.CurrentDomain.BaseDirectory + "Temp/", filename);
            EnsureInsideFolder(AppDomain.CurrentDomain.BaseDirectory + "data/masahef/", downloadModel.Masahef!.short_name + ".zip");
            EnsureInsideFolder(AppDomain.CurrentDomain.BaseDirectory + "data/masahef/", downloadModel.Masahef!.short_name!);
            try
            {
                using var client = new HttpClient();
                using HttpResponseMessage resp = await client.GetAsync(EncryptService.DecryptStringAES(downloadModel.Masahef!.downloading_url!, EncryptService.PassEncrypt), HttpCompletionOption.ResponseHeadersRead);
                // The size falls back from the Content-Length header to the stored Masahef.size,
                // and a zero size then becomes 15 MiB. For example, with no header and size 0,
                // total is 15728640. If the stored size is -1, total stays -1 and no progress is
                // reported.
                long total = resp.Content.Headers.ContentLength != null ? resp.Content.Headers.ContentLength.Value : -1L;
                if (total == -1)
                {
                    total = downloadModel.Masahef.size;
                }
                total = total == 0 ? 1024 * 1024 * 15 : total;
                bool canReportProgress = total != -1;
                using (Stream stream = await resp.Content.ReadAsStreamAsync())
                {
                    long totalRead = 0;
                    // The whole body is kept in memory as a list of chunks and written to disk
                    // only after the stream ends.
                    byte[] buffer = new byte[4096];
                    bool moreToRead = true;
                    var listByte = new List<byte[]>();
                    do
                    {
                        try
                        {
                            // A cancellation seen here, or during ReadAsync, throws
                            // OperationCanceledException to the caller without writing anything.
                            token.ThrowIfCancellationRequested();
                        }
                        catch
                        {
                            throw;
                        }
                        int read = await stream.ReadAsync(buffer, 0, buffer.Length, token);
                        if (read == 0)
                        {
                            moreToRead = false;
                        }
                        else
                        {
                            // Each chunk gets its own exact-length copy because the 4096-byte
                            // buffer is reused by the next read.
                            byte[] data = new byte[read];
                            buffer.ToList().CopyTo(0, data, 0, read);
                            listByte.Add(data);
                            totalRead += read;
                            if (canReportProgress)
                            {
                                // Reading 2048 of 8192 bytes gives 25. When total is an estimate
                                // smaller than the real body, the value can go past 100.
                                var percentage = (Convert.ToInt32((totalRead * 1d) / (total * 1d) * 100));
                                EventRaiser.Raise(PercentageChanged, this, percentage);
                            }
                        }
                    } while (moreToRead);

                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/"))
                    {

                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/Temp");

                    }
                    // An existing temp file is deleted first because File.OpenWrite does not
                    // truncate, and bytes from a longer old file would remain.
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename))
                    {
                        File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename);
                    }
                    var writer = new BinaryWriter(File.OpenWrite(AppDomain.CurrentDomain.BaseDirectory + "Temp/" + filename));
                    foreach (var item in listByte)
                    {
                        writer.Write(item);
                    }
                    writer.Flush();
                    writer.Close();
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Temp/" + filename))
                    {
                        if (downloadModel.Masahef.masahef_id == 0)
                        {
                            downloadModel.Masahef.masahef_id = downloadModel.Masahef.masahef_id;
                        }

                        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "data/masahef/"))
                        {

                            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "data/masahef/");
                        }
                        // The move overwrites any zip already present under that name.
                        File.Move(AppDomain.CurrentDomain.BaseDirectory + "Temp/" + filename, AppDomain.CurrentDomain.BaseDirectory + "data/masahef/" + downloadModel.Masahef.short_name + ".zip", true);

                        // Extracts into a folder named after the short name, overwriting files
                        // that already exist there.
                        using (ZipArchive ar = ZipFile.Open(AppDomain.CurrentDomain.BaseDirectory + @"data\masahef\" + downloadModel.Masahef.short_name + ".zip", ZipArchiveMode.Update))
                        {
                            ar.ExtractToDirectory(AppDomain.CurrentDomain.BaseDirectory + "data/masahef/" + downloadModel.Masahef.short_name, true);
                        }

                        // The zip is removed once extracted, so only the unpacked folder remains.
                        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "data/masahef/" + downloadModel.Masahef.short_name + ".zip"))
                        {
                            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "data/masahef/" + downloadModel.Masahef.short_name + ".zip");
                        }

                        // Database import and the switch to downloaded happen only when both CSV
                        // files exist. Without them the item keeps the inprogress status set by
                        // DoWork.
                        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "data/masahef/" + downloadModel.Masahef.short_name + "/highlights.csv")
                            && File.Exists(AppDomain.CurrentDomain.BaseDirectory + "data/masahef/" + downloadModel.Masahef.short_name + "/markerRectangles.csv"))
                        {
                            try
                            {
                                // The first line is treated as a header and skipped, carriage
                                // returns are stripped and blank lines ignored. Columns 0 to 3 are
                                // coordinates with minus signs removed, so "-12.5" becomes 12.5.
                                // Columns 4 to 7 are the page, type, aya and sura ids, and an
                                // optional column 8 is the page width, defaulting to 0.
                                string[] lines = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "data/masahef/" + downloadModel.Masahef.short_name + "/highlights.csv").Split("\n").Skip(1).ToArray();
                                List<highlights> highlightsTable = new();
                                foreach (string line in lines)
                                {
                                    if (!string.IsNullOrEmpty(line))
                                    {
                                        var info = line.Replace("\r", "").Split(',');
                                        highlightsTable.Add(new()
                                        {
                                            hX1 = Convert.ToDecimal(info[0].Replace ("-","")),
                                            hY1 = Convert.ToDecimal(info[1].Replace ("-","")),
                                            hX2 = Convert.ToDecimal(info[2].Replace ("-","")),
                                            hY2 = Convert.ToDecimal(info[3].Replace ("-","")),
                                            page_id = Convert.ToInt64(info[4]),
                                            type = Convert.ToInt64(info[5]),
                                            aya_id = Convert.ToInt64(info[6]),
                                            sura_id = Convert.ToInt64(info[7]),
                                            page_width = info.Length > 8 ? Convert.ToDecimal(info[8]) : 0,
                                            moshaf_id = downloadModel.Masahef.masahef_id
                                        });
                                    }
                                }
                                // Marker coordinates are cut at the first dot, so "34.9" becomes
                                // 34, while the optional width column only has minus signs
                                // removed. Each row is tied to this edition's masahef_id.
                                string[] lines2 = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "data/masahef/" + downloadModel.Masahef.short_name + "/markerRectangles.csv").Split("\n").Skip(1).ToArray();
                                List<markerRectangles> markerRectanglesTable = new();
                                foreach (string line in lines2)
                                {
                                    if (!string.IsNullOrEmpty(line))
                                    {
                                        var info = line.Replace("\r", "").Split(',');
                                        markerRectanglesTable.Add(new()
                                        {
                                            markX1 = Convert.ToDecimal(info[0].Contains(".") ? info[0].Remove(info[0].IndexOf(".")) : info[0]),
                                            markY1 = Convert.ToDecimal(info[1].Contains(".") ? info[1].Remove(info[1].IndexOf(".")) : info[1]),
                                            markX2 = Convert.ToDecimal(info[2].Contains(".") ? info[2].Remove(info[2].IndexOf(".")) : info[2]),
                                            markY2 = Convert.ToDecimal(info[3].Contains(".") ? info[3].Remove(info[3].IndexOf(".")) : info[3]),
                                            page_id = Convert.ToInt64(info[4]),
                                            type = Convert.ToInt64(info[5]),
                                            aya_id = Convert.ToInt64(info[6]),
                                            sura_id = Convert.ToInt64(info[7]),
                                            page_width = info.Length > 8 ? Convert.ToDecimal(info[8].Replace("-","")) : 0,
                                            moshaf_id = downloadModel.Masahef.masahef_id
                                        });
                                    }
                                }

                                masahef_download masahefDownload = new()
                                {
                                    masahef_id = downloadModel.Masahef.masahef_id,
                                    rewaya_id = downloadModel.Masahef.rewaya_id,
                                    short_name = downloadModel.Masahef.short_name,
                                };
                                // Existing highlight and marker rows for this edition are removed
                                // before the new ones are added, and one SaveChanges commits both
                                // tables plus the download record together. A row whose fields
                                // fail to convert throws earlier, so nothing is written for that
                                // edition.
                                var userEngine = new SqliteDContextServiceUser();
                                var highValue = userEngine.highlights.Where(x => x.moshaf_id == downloadModel.Masahef.masahef_id).ToList();
                                userEngine.highlights.RemoveRange(highValue);
                                userEngine.highlights.AddRange(highlightsTable);
                                var markValue = userEngine.markerRectangles.Where(x => x.moshaf_id == downloadModel.Masahef.masahef_id).ToList();
                                userEngine.markerRectangles.RemoveRange(markValue);
                                userEngine.markerRectangles.AddRange(markerRectanglesTable);
                                userEngine.masahef_download.Add(masahefDownload);
                                userEngine.SaveChanges();
                                // These flags switch the item's display from the download state to
                                // the read state.
                                downloadModel.Status = DownloadStatus.downloaded;
                                downloadModel.IsInProgress = true;
                                downloadModel.StatusDownloaded = Visibility.Collapsed;
                                downloadModel.StatusRead = Visibility.Visible;
                                downloadModel.IsDownloaded = true;
                            }
                            catch (Exception ed)
                            {
                                throw ed;
                            }
                        }

                    }
                }

            }
            catch (Exception)
            {
                throw;
            }
            Task.CompletedTask.Wait();
            // Deletes a leftover file under Temp named by the edition id and short name, if one
            // exists.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + downloadModel.Masahef.masahef_id.ToString() + "/" + downloadModel.Masahef.short_name))
            {
                File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + downloadModel.Masahef.masahef_id.ToString() + "/" + downloadModel.Masahef.short_name);
            }
        }
    }
}

/*
 * Downloads a list of parts one after another on a BackgroundWorker and files each one under the
 * application folder. DownloadContentAsyc starts the worker with a status string, and DoWork walks
 * DownloadParts in order, choosing for each part whether to download it or only show it as
 * downloaded. For each download, HttpGetForLargeFile streams the HTTP body into memory, writes it
 * to a temp file and moves it to pdf/<book id>. It then saves the book's download status through a
 * new SQLite context. Byte progress travels through the private PercentageChanged event into
 * DownloadPercentage, which writes it onto the part at index CurrentPart, so DoWork must set
 * CurrentPart before each download. One CancellationTokenSource is shared by every download the
 * instance starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.IO;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Collections.ObjectModel;
using MelroBex.Models;
using MelroBex.Sqlite.Engine;
using Newtonsoft.Json;
using System.Net.NetworkInformation;
using System.Windows;
using System.Threading;

namespace MelroBex.Services
{
    public class DownloadPartOperation
    {
        int _currentProgress;
        int _currentPart;
        double _downloadPercentage;
        string _totalPercentage;
        string _totalSize;
        private BackgroundWorker _worker = new BackgroundWorker();
        /// <summary>
        /// Public backing field for DownloadParts; callers can replace the list through either the
        /// field or the property.
        /// </summary>
        public ObservableCollection<DownloadModel> _downloadParts = new ObservableCollection<DownloadModel>();
        private bool _isReady = true;
        bool _isDownloadList;
        /// <summary>
        /// Its token goes to every HttpGetForLargeFile call; canceling it stops the read in
        /// progress, and DoWork then ends the run.
        /// </summary>
        public CancellationTokenSource cts = new CancellationTokenSource();
        public DownloadPartOperation()
        {
            // Routes the percentages raised inside HttpGetForLargeFile to DownloadPercentage, and
            // so to the current part's model.
            this.PercentageChanged += this.OnPercentageChanged;
            // BackgroundWorker.DoWork expects a synchronous handler, so the async DoWork is
            // blocked on here to keep the worker thread busy until it finishes.
            _worker.DoWork += (sender, e) => DoWork(sender, e).Wait();
            _worker.ProgressChanged += ProgressChanged;
            _worker.WorkerReportsProgress = true;
            _worker.WorkerSupportsCancellation = true;
            CurrentProgress = 0;
        }
        /// <summary>
        /// Runs on the thread that raised the event, which is the thread running the download loop.
        /// </summary>
        private void OnPercentageChanged(object sender, EventArgs<double> e)
        {
            DownloadPercentage = e.Value;
        }
        public ObservableCollection<DownloadModel> DownloadParts
        {
            get
            {
                return _downloadParts;
            }
            set
            {
                if (_downloadParts != value)
                {
                    _downloadParts = value;
                }
            }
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
            get { return _downloadPercentage; }
            set
            {
                if (_downloadPercentage != value)
                {
                    _downloadPercentage = value;
                    // CurrentPart must be a valid index into DownloadParts when this runs; DoWork
                    // sets it to the loop position just before each download. Because of the
                    // inequality check, a repeated percentage does not touch the model again.
                    DownloadParts[CurrentPart].DownloadPercentage = _downloadPercentage;
                }
            }
        }
        public string TotalPercentage
        {
            get { return _totalPercentage; }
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
            get { return _totalSize; }
            set
            {
                if (_totalSize != value)
                {
                    _totalSize = value;
                }
            }
        }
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
            get { return _isDownloadList; }
            set
            {
                if (_isDownloadList != value)
                {
                    _isDownloadList = value;
                }
            }
        }

        /// <summary>
        /// A status of "Canceled" retries waiting, canceled and failed parts under a ".middle" temp
        /// name, and "All" downloads them under ".pdf.middle". Any other value only refreshes
        /// display fields. A null or false isDownloadList counts as false. The method awaits
        /// nothing, so it returns once the worker has started; calling it again while the worker is
        /// busy makes RunWorkerAsync throw InvalidOperationException.
        /// </summary>
        public async Task DownloadContentAsyc(string status, bool? isDownloadList = false)
        {
            IsDownloadList = isDownloadList == true;
            _worker.RunWorkerAsync(status);
        }

        /// <summary>
        /// Copies the worker's reported percentage into CurrentProgress.
        /// </summary>
        void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CurrentProgress = e.ProgressPercentage;
        }
        /// <summary>
        /// The worker waits for the returned task, so it stays busy until the queue ends; IsReady
        /// tracks the same end.
        /// </summary>
        async Task DoWork(object sender, DoWorkEventArgs e)
        {
            IsReady = false;

            // A finished earlier run left progress at 100, so a new run starts again from 0.
            if (CurrentProgress >= 100)
            {
                CurrentProgress = 0;
            }

            var SumCurrentProgress = CurrentProgress;
            TotalPercentage = SumCurrentProgress.ToString();
            // total is used to compute progress, as 100 / (total - count). The loop keeps count
            // below total, so the divisor is at least 1.
            int total = DownloadParts.Count;
            int count = 0;
            foreach (var downloadPart in DownloadParts)
            {
                // Waiting, canceled and failed parts are downloaded; every other part is shown as
                // downloaded and readable.
                if (downloadPart.Status == DownloadStatus.waiting || downloadPart.Status == DownloadStatus.cancled || downloadPart.Status == DownloadStatus.failed)
                {
                    // These display fields are reset before any download, so a part that is
                    // skipped still shows as not yet downloaded.
                    downloadPart.IsInProgress = false;
                    downloadPart.StatusDownloaded = Visibility.Visible;
                    downloadPart.StatusRead = Visibility.Hidden;
                    // Converts bytes to MiB with at most two decimals; for example, 1572864 bytes
                    // gives "1.5".
                    downloadPart.TotalSize = (downloadPart.Part.size / 1048576d).ToString("0.##");
                    // e.Argument is the status passed to RunWorkerAsync; a null status makes
                    // ToString throw here.
                    if (e.Argument.ToString() == "Canceled")
                    {
                        // Canceled, failed and waiting parts are restarted here.
                        if (downloadPart.Status == DownloadStatus.cancled || downloadPart.Status == DownloadStatus.failed || downloadPart.Status == DownloadStatus.waiting)
                        {
                            downloadPart.Status = DownloadStatus.inprogress;
                            // HttpGetForLargeFile uses this only as the temp name under Temp/; the
                            // final file name comes from the URL.
                            var FileUrl = downloadPart.Part.Name + ".middle";
                            // Must be set before the download starts, because percentage events
                            // update DownloadParts[CurrentPart].
                            CurrentPart = count;
                            try
                            {

                                await HttpGetForLargeFile(downloadPart, FileUrl, cts.Token);
                                // Integer division. With 4 parts, success at count 1 gives 100 / 3
                                // = 33, and the last part (count 3) gives 100. The part's
                                // TotalSize is then overwritten with the same progress text as
                                // TotalPercentage.
                                downloadPart.CurrentProgress = SumCurrentProgress = 100 / (total - count);
                                CurrentProgress = SumCurrentProgress;
                                TotalPercentage = downloadPart.TotalSize = CurrentProgress.ToString();

                            }
                            catch (OperationCanceledException)
                            {
                                // A cancellation ends the whole run, and later parts keep their
                                // status. IsReady is reset so that another run can be started.
                                downloadPart.Status = DownloadStatus.cancled;
                                _worker.CancelAsync();
                                IsReady = true;
                                return;
                            }
                            catch (Exception)
                            {
                                // In this branch any other error also ends the run, with only the
                                // current part marked failed.
                                downloadPart.Status = DownloadStatus.failed;
                                IsReady = true;
                                return;

                            }

                        }
                    }
                    // Unlike the "Canceled" branch, a failure here marks the part failed and the
                    // loop goes on to the next part.
                    if (e.Argument.ToString() == "All")
                    {
                        downloadPart.Status = DownloadStatus.inprogress;
                        var FileUrl = downloadPart.Part.Name + ".pdf" + ".middle";
                        CurrentPart = count;
                        try
                        {
                            await HttpGetForLargeFile(downloadPart, FileUrl, cts.Token);
                            // Same formula as in the "Canceled" branch; for example, with 5 parts
                            // the first success gives 100 / 5 = 20.
                            CurrentProgress = 100 / (total - count);
                            SumCurrentProgress = CurrentProgress;
                            TotalPercentage = SumCurrentProgress.ToString();
                        }
                        catch (OperationCanceledException)
                        {

                            downloadPart.Status = DownloadStatus.cancled;
                            _worker.CancelAsync();
                            return;
                        }
                        catch (Exception)
                        {
                            downloadPart.Status = DownloadStatus.failed;
                        }
                    }

                }
                else
                {
                    downloadPart.Status = DownloadStatus.downloaded;
                    downloadPart.IsInProgress = true;
                    downloadPart.StatusDownloaded = Visibility.Hidden;
                    downloadPart.StatusRead = Visibility.Visible;
                }
                // Advances for every part, downloaded or not, so that count always equals the
                // part's index for CurrentPart.
                count = count + 1;
            }
            this.IsReady = true;
            // The summary box is shown only in list mode with more than five parts.
            // ServiceNotification lets it appear from this worker thread without an owner window.
            if(IsDownloadList)
            if (DownloadParts.Count > 5)
            {
               
                    System.Windows.MessageBox.Show(Properties.Resources.Done + " ... " + Properties.Resources.DownloadMangment + " (" + DownloadParts.Count.ToString() + " " + Properties.Resources.BookInformation + ")", Properties.Resources.Done + " ... " + Properties.Resources.DoneBooksDownlaod, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.ServiceNotification);
                }
             
        }

        /// <summary>
        /// Raised with a long percentage, which converts implicitly to double for the
        /// EventArgs&lt;double&gt; overload of Raise.
        /// </summary>
        event EventHandler<EventArgs<double>> PercentageChanged;

        async Task HttpGetForLargeFile(DownloadModel downloadModel,string filename,CancellationToken token)
        {
            
            // A new HttpClient is created for each part and disposed when the part is done.
            using (var client = new HttpClient())
            {
                try
                {
                    // ResponseHeadersRead returns once the headers arrive, so the body can be read
                    // in chunks and progress reported while it downloads.
                    using (var response = await client.GetAsync(downloadModel.Part.Pdf_Url,
                        HttpCompletionOption.ResponseHeadersRead))
                    {
                        // An error status fails the part instead of saving the error page as it.
                        response.EnsureSuccessStatusCode();
                        // The size used for progress comes from Content-Length, then the part's
                        // stored size, then 15 MiB when that size is 0. For example, with no
                        // header and a size of 0, total is 15728640.
                        var total = response.Content.Headers.ContentLength.HasValue
                            ? response.Content.Headers.ContentLength.Value
                            : -1;
                        if (total == -1)
                        {
                            total = downloadModel.Part.size;
                        }
                        total = total == 0 ?  15 * 1024 * 1024 : total;
                       
                        // total can still be -1 at this point only when the part's stored size is
                        // itself -1.
                        var canReportProgress = total != -1;
                        using (var stream = await response.Content.ReadAsStreamAsync())
                        {
                            var totalRead = 0L;
                            // The buffer is reused on every read, so each chunk is copied out into
                            // an array of its own.
                            var buffer = new byte[4096];
                            var moreToRead = true;
                            List<byte[]> listByte = new List<byte[]>();
                            do
                            {
                                try
                                {
                                    // A cancellation before a read is passed on to the caller.
                                    token.ThrowIfCancellationRequested();
                                }
                                catch
                                {
                                    throw;
                                }
                                // A cancellation during the read throws; the outer catch below
                                // passes it on as well.
                                var read = await stream.ReadAsync(buffer, 0, buffer.Length,token);
                                if (read == 0)
                                {
                                    moreToRead = false;
                                }
                                else
                                {
                                    // Copies only the bytes this read filled; the rest of the
                                    // buffer holds data from earlier reads.
                                    var bytes = new byte[read];
                                    buffer.ToList().CopyTo(0, bytes, 0, read);
                                    listByte.Add(bytes);
                                    totalRead += read;
                                    if (canReportProgress)
                                    {
                                        // For example, 2097152 bytes read of 4194304 gives 50. If
                                        // total is an estimate smaller than the real body, the
                                        // value can pass 100.
                                        long percentage = Convert.ToInt32((totalRead * 1d) / (total * 1d) * 100);
                                        PercentageChanged?.Raise(this, percentage);
                                    }
                                }
                            }
                            while (moreToRead);

                            // Temp/ under the application base directory holds the file until it
                            // is complete.
                            if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/"))
                            {
                                System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/Temp");
                            }
                            // File.OpenWrite does not truncate, so an older, longer file would
                            // keep its trailing bytes unless it is deleted first.
                            if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename))
                            {
                                System.IO.File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename);

                            }
                            // The chunks are written in the order they were read, which rebuilds
                            // the body as received.
                            BinaryWriter binaryWriter = new BinaryWriter(File.OpenWrite(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename));
                            foreach (var bytes in listByte)
                            {
                                binaryWriter.Write(bytes);
                            }
                            binaryWriter.Flush();
                            binaryWriter.Close();
                            
                            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename))
                            {

                                // Removes any file with the same temp name minus ".middle".
                                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename.Replace(".middle","")))
                                {
                                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename.Replace(".middle", ""));
                                }


                                // A part with no book id takes the book's id, so the destination
                                // folder and the saved record use a real id.
                                if (downloadModel.Part.Book_Id == 0)
                                {
                                    downloadModel.Part.Book_Id = downloadModel.Book.books_id;
                                }
                                if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/pdf/" + downloadModel.Part.Book_Id))
                                {
                                    System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "pdf/" + downloadModel.Part.Book_Id);
                                }
                                
                                // The overwrite flag replaces any file already at the destination.
                                // The name is the URL's last path segment with any query string
                                // removed.
                                File.Move(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename, AppDomain.CurrentDomain.BaseDirectory + "pdf/" + downloadModel.Part.Book_Id + "/" + DownloadService.GetFileNameFromLink(downloadModel.Part.Pdf_Url), true);
                                
                                // Setting Download_Status to 1 on the book is what the update
                                // below stores.
                                downloadModel.Book.Download_Status = 1;
                                

                                // A separate context is created per download, used for this one
                                // update and save.
                                SqliteDContextService sqliteDContextService = new SqliteDContextService();
                                sqliteDContextService.Books.Update(downloadModel.Book);
                                sqliteDContextService.SaveChanges();
                                downloadModel.Status = DownloadStatus.downloaded;
                                downloadModel.IsInProgress = true;
                                downloadModel.StatusDownloaded = Visibility.Hidden;
                                downloadModel.StatusRead = Visibility.Visible;
                            }

                        }
                    }
                }
                catch (Exception)
                {
                    // Rethrowing keeps OperationCanceledException distinct, so DoWork can tell a
                    // cancellation from a failure.
                    throw;
                }
            }
            Task.CompletedTask.Wait();
            // Removes a file at Temp/<Book_Id>/<URL file name> if one exists.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + downloadModel.Part.Book_Id + "/" + DownloadService.GetFileNameFromLink(downloadModel.Part.Pdf_Url)))
            {
                File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + downloadModel.Part.Book_Id + "/" + DownloadService.GetFileNameFromLink(downloadModel.Part.Pdf_Url));
            }
        }


    }
}

/*
 * Downloads Quran audio files for the entries of DownloadSurahList one at a time on a
 * BackgroundWorker, and exposes the run's progress as properties that raise PropertyChanged.
 * DownloadContentAsyc starts the worker. DoWork then walks the list in order: it skips entries
 * already downloaded, asks the server for each file's size with a HEAD request, creates the target
 * folders, sets CurrentBook to the entry's position and awaits HttpGetForLargeFile. That method
 * streams the body and raises PercentageChanged per chunk, and OnPercentageChanged copies the
 * percentage onto the entry at CurrentBook. It then moves the finished file from Temp into the
 * target folder. The shared cts token cancels a run between chunks, and IsReady is false from the
 * start of a run until it finishes or stops at the first failed or cancelled entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using MelroBex.Models;
using MelroBex.Properties;

namespace MelroBex.Services;

/// <summary>
/// Holds one run's state for the whole list, and one instance is reused across runs:
/// CurrentProgress carries over from run to run, and DoWork resets it only once it has reached 100.
/// </summary>
public class DownloadOperation : INotifyPropertyChanged
{
    /// <summary>
    /// Runs DoWork off the calling thread and handles one job at a time; RunWorkerAsync throws
    /// InvalidOperationException while a job is still going.
    /// </summary>
    private readonly BackgroundWorker _worker = new();
    private int _currentProgress;
    /// <summary>
    /// Index into DownloadSurahList of the entry being downloaded; DownloadPercentage writes to the
    /// entry at this index.
    /// </summary>
    private int _currentBook;
    private double _downloadPercentage;
    private string _totalPercentage;
    private string _totalSize;
    private bool _isDownloadList;
    /// <summary>
    /// The public field and the DownloadSurahList property share this instance. DoWork enumerates
    /// it with foreach, so adding or removing entries during a run makes the enumerator throw
    /// InvalidOperationException.
    /// </summary>
    public ObservableCollection<DownloadModelSurah> _downloadSurahList = new();
    public ObservableCollection<DownloadModelTafseer> _downloadTafseerList = new();
    /// <summary>
    /// Starts true, so a fresh instance reports that no run is going.
    /// </summary>
    private bool _isReady = true;

    /// <summary>
    /// Wires the events once per instance. The worker's DoWork handler blocks on the async DoWork
    /// with Wait, so the worker thread stays busy until the whole list has been processed. An
    /// exception that escapes DoWork therefore arrives wrapped in an AggregateException.
    /// </summary>
    public DownloadOperation()
    {
        PercentageChanged += OnPercentageChanged;
        _worker.DoWork += (sender, e) => DoWork(sender, e).Wait();
        _worker.ProgressChanged += ProgressChanged;
        // Allows ReportProgress, whose percentage ProgressChanged copies into CurrentProgress.
        _worker.WorkerReportsProgress = true;
        // Needed for the CancelAsync calls in DoWork's cancel paths; without it those calls throw
        // InvalidOperationException.
        _worker.WorkerSupportsCancellation = true;
        CurrentProgress = 0;
    }

    /// <summary>
    /// Receives the per-chunk percentage raised by HttpGetForLargeFile and routes it through
    /// DownloadPercentage, which also stores it on the entry at CurrentBook.
    /// </summary>
    private void OnPercentageChanged(object sender, EventArgs<double> e)
    {
        DownloadPercentage = e.Value;
        var currentbook = CurrentBook;
        var downloadpe = DownloadPercentage;
    }

    /// <summary>
    /// The setter swaps the list only for a different instance and raises no PropertyChanged.
    /// </summary>
    public ObservableCollection<DownloadModelSurah> DownloadSurahList
    {
        get { return _downloadSurahList; }
        set
        {
            if (_downloadSurahList != value)
                _downloadSurahList = value;
        }
    }
    public ObservableCollection<DownloadModelTafseer> DownloadTafseerList
    {
        get { return _downloadTafseerList; }
        set
        {
            if (_downloadTafseerList != value)
                _downloadTafseerList = value;
        }
    }

    public int CurrentProgress
    {
        get { return _currentProgress; }
        set
        {
            if (_currentProgress != value)
            {
                _currentProgress = value;
                OnPropertyChanged("CurrentProgress");
            }
        }
    }
    /// <summary>
    /// DoWork sets this to the position of the entry about to download. It must stay a valid index
    /// while progress arrives, because DownloadPercentage indexes the list with it.
    /// </summary>
    public int CurrentBook
    {
        get { return _currentBook; }
        set
        {
            if (_currentBook != value)
            {
                _currentBook = value;
                OnPropertyChanged("CurrentBook");
            }
        }
    }
    public double DownloadPercentage
    {
        get { return _downloadPercentage; }
        set
        {
            // An equal value, such as a repeated percentage from consecutive chunks, changes
            // nothing and raises no event.
            if (_downloadPercentage != value)
            {
                _downloadPercentage = value;
                // The entry's own percentage is updated before the notification, so a
                // PropertyChanged handler already sees the entry carrying the new value. With an
                // empty list or CurrentBook past the end, this indexer throws
                // ArgumentOutOfRangeException.
                DownloadSurahList[CurrentBook].DownloadPercentage = _downloadPercentage;
                OnPropertyChanged("DownloadPercentage");
            }
        }
    }

    /// <summary>
    /// Holds the run's progress as text; DoWork sets it from CurrentProgress at the start and after
    /// each finished entry.
    /// </summary>
    public string TotalPercentage
    {
        get { return _totalPercentage; }
        set
        {
            if (_totalPercentage != value)
            {
                _totalPercentage = value;
                OnPropertyChanged("TotalPercentage");
            }
        }
    }
    /// <summary>
    /// Unlike the notifying properties, a change here raises no PropertyChanged.
    /// </summary>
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

    /// <summary>
    /// False while DoWork runs; each return in DoWork and its normal end set it back to true. A
    /// change raises no PropertyChanged.
    /// </summary>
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
    /// <summary>
    /// When true, the end of DoWork clears it and may show a completion message. A cancel of an
    /// entry that has Reciters_without_timings also pushes 100 percent to that entry.
    /// </summary>
    public bool IsDownloadList
    {
        get { return _isDownloadList; }
        set
        {
            if (_isDownloadList != value)
            {
                _isDownloadList = value;
                OnPropertyChanged("IsDownloadList");
            }
        }
    }

    /// <summary>
    /// Returns as soon as the worker has started; the download runs on the worker thread, so
    /// completion shows through IsReady and each entry's Status. A null isDownloadList counts as
    /// false. Calling this while a run is still going makes RunWorkerAsync throw
    /// InvalidOperationException.
    /// </summary>
    public async Task DownloadContentAsyc(string status, bool? isDownloadList = false)
    {
        IsDownloadList = isDownloadList == true;
        _worker.RunWorkerAsync(status);

    }

    /// <summary>
    /// Its token is checked before every chunk read and passed to each read. A source stays
    /// cancelled once Cancel is called, so a later run using the same instance throws at its first
    /// check.
    /// </summary>
    public CancellationTokenSource cts = new CancellationTokenSource();

    /// <summary>
    /// Handles the worker's ReportProgress calls by copying the reported percentage into
    /// CurrentProgress.
    /// </summary>
    private void ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        CurrentProgress = e.ProgressPercentage;
    }

    #region PropertyChanged

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Copying the delegate to a local first means a handler removed on another thread between the
    /// null check and the call cannot cause a NullReferenceException.
    /// </summary>
    protected void OnPropertyChanged(string propertyName)
    {
        PropertyChangedEventHandler handler = PropertyChanged;
        if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Raises PropertyChanged with the number's text as the property name.
    /// </summary>
    protected void OnPropertyChanged(int propertyValue)
    {
        PropertyChangedEventHandler handler = PropertyChanged;
        if (handler != null) handler(this, new PropertyChangedEventArgs(propertyValue.ToString()));
    }

    /// <summary>
    /// Calls to this method are dropped unless DEBUG is defined. It throws when the name matches no
    /// property that TypeDescriptor finds on this instance.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG")]
    private void VerifyPropertyName(string propertyName)
    {
        // Verify that the property name matches a real,  
        // public, instance property on this object.
        if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            throw new ArgumentNullException(GetType().Name + " does not contain property: " + propertyName);
    }
    /// <summary>
    /// Same check, but the int indexer picks the property by its position in the collection rather
    /// than by name.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG")]
    private void VerifyPropertyName(int propertyValue)
    {
        // Verify that the property name matches a real,  
        // public, instance property on this object.
        if (TypeDescriptor.GetProperties(this)[propertyValue] == null)
            throw new ArgumentNullException(GetType().Name + " does not contain property: " + propertyValue);
    }

    #endregion

    /// <summary>
    /// Processes DownloadSurahList in order on the worker thread. The first HEAD failure, download
    /// failure or cancellation returns at once and leaves later entries untouched. Entries already
    /// downloaded, and entries whose Status is none of the four restartable values, are passed over
    /// but still counted.
    /// </summary>
    private async Task DoWork(object sender, DoWorkEventArgs e)
    {
        IsReady = false;
        // A previous run that reached 100 starts again from 0; a lower value carries over into
        // this run.
        if (CurrentProgress >= 100)
            CurrentProgress = 0;

        TotalPercentage = CurrentProgress.ToString();
        // total and count feed the per-entry share computed after each download; count is always
        // the current entry's position in the list.
        var total = DownloadSurahList.Count;
        var count = 0;

        foreach (var downloadSurah in DownloadSurahList)
        {
            if (downloadSurah.Status != DownloadStatus.downloaded)
            {
                // The entry is flagged in progress before the HEAD request, so an entry that then
                // fails the restartable status check keeps these flags.
                downloadSurah.IsInProgress = true;
                downloadSurah.StatusDownloaded = Visibility.Visible;
                downloadSurah.StatusRead = Visibility.Collapsed;
                // For recitation entries, Reciters_without_timings takes priority and
                // Audio_Reciters is used only when it is null; with both null, nothing is
                // requested for the entry.
                if (downloadSurah.IsTelwa)
                {
                    if (downloadSurah.Reciters_without_timings != null)
                    {
                        // The URL is the base URL plus the sura id padded to three digits; for
                        // example, sura_id 7 gives base URL/007.mp3. HttpGetForLargeFile builds
                        // the same URL for the GET.
                        var request =
                            (HttpWebRequest)
                            WebRequest.Create(downloadSurah.Reciters_without_timings.mushaf_base_url + "/" + downloadSurah.Surah.sura_id.ToString("D3") + ".mp3");
                        request.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64; rv:40.0) Gecko/20100101 Firefox/40.1";
                        // HEAD fetches only the headers, so ContentLength gives the size without
                        // the body; if the server sends no length, the stored text is -1.
                        request.Method = "HEAD";
                        // A HEAD that fails ends the run with the item failed, as a failed
                        // download does, instead of escaping the worker.
                        try
                        {
                            using (var response = await request.GetResponseAsync())
                            {
                                downloadSurah.TotalSize = response.ContentLength.ToString();
                            }
                        }
                        catch (Exception)
                        {
                            downloadSurah.Status = DownloadStatus.failed;
                            IsReady = true;
                            return;
                        }

                        // Only cancled, failed, waiting and none lead to a download. A failed or
                        // cancelled entry can therefore be retried, while an entry already
                        // inprogress is not started twice.
                        if (downloadSurah.Status == DownloadStatus.cancled || downloadSurah.Status == DownloadStatus.failed
                            || downloadSurah.Status == DownloadStatus.waiting || downloadSurah.Status == DownloadStatus.none)
                        {
                            downloadSurah.Status = DownloadStatus.inprogress;
                            // The folder chain data\quran\talawa\reciter id\rewaya id is created
                            // here because HttpGetForLargeFile moves the finished file into it
                            // without creating it. The ids chosen here must match the ones that
                            // method uses for the move.
                            var path = AppDomain.CurrentDomain.BaseDirectory + "data\\quran\\talawa";
                            if (!Directory.Exists(path))
                                Directory.CreateDirectory(path);

                            path += "\\"
                                    + (downloadSurah.Reciters_without_timings == null
                                        ? App.QuranSetting.ReciterID
                                        : downloadSurah.Reciters_without_timings.reciters_without_timings_id);

                            if (!Directory.Exists(path))
                                Directory.CreateDirectory(path);

                            path += "\\"
                                    + (String.IsNullOrEmpty(downloadSurah.Reciters_without_timings.rewaya_id.ToString())
                                        ? App.QuranSetting.RewayID
                                        : downloadSurah.Reciters_without_timings.rewaya_id);
                            if (!Directory.Exists(path))
                                Directory.CreateDirectory(path);

                            // The file name is the URL's last segment plus .middle, for example
                            // 007.mp3.middle; HttpGetForLargeFile writes Temp under that name and
                            // strips .middle for the final file.
                            var filename = request.Address.OriginalString.Remove(0,
                                request.Address.OriginalString.LastIndexOf("/") + 1) + ".middle";

                            // Set before the download so every progress event updates this entry's
                            // DownloadPercentage.
                            CurrentBook = count;

                            try
                            {
                                await
                                    HttpGetForLargeFile(downloadSurah, filename, cts.Token);
                                // Task.CompletedTask is always already completed, so this block
                                // runs whenever the awaited download returned without throwing.
                                if (Task.CompletedTask.Status == TaskStatus.RanToCompletion)
                                {
                                    // An integer share of 100 by the entries left, counting this
                                    // one. With 5 entries, the entry at position 2 gives 100 / 3 =
                                    // 33 and the last entry gives 100 / 1 = 100. The text replaces
                                    // the byte count from the HEAD request in the entry's
                                    // TotalSize.
                                    downloadSurah.CurrentProgress = 100 / (total - count);
                                    CurrentProgress = downloadSurah.CurrentProgress;
                                    TotalPercentage = downloadSurah.TotalSize = CurrentProgress.ToString();

                                    try
                                    {
                                        // A cancel that arrives after this entry finished stops
                                        // the run here, before the next entry starts. The entry
                                        // stays downloaded and a DownloadStop message is shown.
                                        cts.Token.ThrowIfCancellationRequested();
                                    }
                                    catch
                                    {
                                        IsReady = true;
                                        MessageBox.Show(Resources.DownloadStop,
                                            Resources.DownloadMangment, MessageBoxButton.OK,
                                            MessageBoxImage.Information, MessageBoxResult.OK,
                                            MessageBoxOptions.RightAlign);
                                        return;
                                    }
                                }
                            }
                            catch (OperationCanceledException)
                            {
                                // A cancel during the download marks the entry cancled so a later
                                // run retries it; CancelAsync only sets the worker's
                                // CancellationPending flag.
                                downloadSurah.Status = DownloadStatus.cancled;
                                _worker.CancelAsync();
                                IsReady = true;

                                // For a list run, 100 goes through PercentageChanged, which
                                // OnPercentageChanged writes onto the entry at CurrentBook.
                                if (IsDownloadList)
                                    EventRaiser.Raise(PercentageChanged, this, 100.0);

                                return;
                            }
                            catch (Exception ex)
                            {
                                // Any other error fails the entry and ends the run, including an
                                // error HTTP status from EnsureSuccessStatusCode or a file error
                                // during the move.
                                downloadSurah.Status = DownloadStatus.failed;
                                IsReady = true;

                                return;
                            }
                        }
                    }
                    else if (downloadSurah.Audio_Reciters != null)
                    {
                        // Same steps as above using tracks_base_url. The id and rewaya of
                        // Audio_Reciters name the folders, matching the move HttpGetForLargeFile
                        // makes for an entry with no Reciters_without_timings.
                        var request =
                            (HttpWebRequest)WebRequest.Create(downloadSurah.Audio_Reciters.tracks_base_url + "/" + downloadSurah.Surah.sura_id.ToString("D3") + ".mp3");
                        request.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64; rv:40.0) Gecko/20100101 Firefox/40.1";
                        request.Method = "HEAD";
                        try
                        {
                            using (var response = await request.GetResponseAsync())
                            {
                                downloadSurah.TotalSize = response.ContentLength.ToString();
                            }
                        }
                        catch (Exception)
                        {
                            downloadSurah.Status = DownloadStatus.failed;
                            IsReady = true;
                            return;
                        }
                        if (downloadSurah.Status == DownloadStatus.cancled || downloadSurah.Status == DownloadStatus.failed
                            || downloadSurah.Status == DownloadStatus.waiting || downloadSurah.Status == DownloadStatus.none)
                        {
                            downloadSurah.Status = DownloadStatus.inprogress;
                            var path = AppDomain.CurrentDomain.BaseDirectory + "data\\quran\\talawa";
                            if (!Directory.Exists(path))
                                Directory.CreateDirectory(path);
                            path += "\\"
                                    + (downloadSurah.Audio_Reciters == null ? App.QuranSetting.ReciterID : downloadSurah.Audio_Reciters.audio_reciters_id);
                            if (!Directory.Exists(path))
                                Directory.CreateDirectory(path);
                            path += "\\"
                                    + (String.IsNullOrEmpty(downloadSurah.Audio_Reciters.rewaya_id.ToString()) ? App.QuranSetting.RewayID : downloadSurah.Audio_Reciters.rewaya_id);
                            if (!Directory.Exists(path))
                                Directory.CreateDirectory(path);
                            var filename = request.Address.OriginalString.Remove(0, request.Address.OriginalString.LastIndexOf("/") + 1) + ".middle";
                            CurrentBook = count;
                            try
                            {
                                await
                                    HttpGetForLargeFile(
                                        downloadSurah,
                                        filename, cts.Token);
                                // Same share of 100 as above. This branch has no cancel check
                                // after a finished download, so a cancel set now is seen only when
                                // a later entry starts its download.
                                if (Task.CompletedTask.Status == TaskStatus.RanToCompletion)
                                {
                                    downloadSurah.CurrentProgress = 100 / (total - count);
                                    CurrentProgress = downloadSurah.CurrentProgress;
                                    TotalPercentage = downloadSurah.TotalSize = CurrentProgress.ToString();
                                }
                            }
                            catch (OperationCanceledException)
                            {
                                // Unlike the branch above, no 100 percent is pushed to the entry
                                // on cancel.
                                downloadSurah.Status = DownloadStatus.cancled;
                                _worker.CancelAsync();
                                IsReady = true;

                                return;
                            }
                            catch (Exception ex)
                            {
                                downloadSurah.Status = DownloadStatus.failed;

                                IsReady = true;

                                return;
                            }
                        }
                    }
                }
                else if (!downloadSurah.IsTelwa)
                {
                    // Reading entries need Audio_Tracks; without it, a message asks for a
                    // selection and the loop goes on to the next entry.
                    if (downloadSurah.Audio_Tracks == null)
                    {
                        MessageBox.Show(Resources.PleaseSelectAyah);
                    }
                    else
                    {
                        // The HEAD request is skipped when TotalSize is already set, so an entry
                        // that kept a TotalSize from an earlier run makes no HEAD request.
                        if (downloadSurah.TotalSize == null)
                        {
                            var request = (HttpWebRequest)WebRequest.Create(downloadSurah.Audio_Tracks.url);
                            request.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64; rv:40.0) Gecko/20100101 Firefox/40.1";
                            request.Method = "HEAD";
                            try
                            {
                                using (var response = await request.GetResponseAsync())
                                {
                                    downloadSurah.TotalSize = response.ContentLength.ToString();
                                }
                            }
                            catch (Exception)
                            {
                                downloadSurah.Status = DownloadStatus.failed;
                                IsReady = true;
                                return;
                            }
                        }

                        if (downloadSurah.Status == DownloadStatus.cancled || downloadSurah.Status == DownloadStatus.failed
                            || downloadSurah.Status == DownloadStatus.waiting || downloadSurah.Status == DownloadStatus.none)
                        {
                            downloadSurah.Status = DownloadStatus.inprogress;
                            // Reading files go under data\quran\reading. The rewaya falls back to
                            // App.QuranSetting.RewayID only when Audio_Reciters is null, matching
                            // the move in HttpGetForLargeFile.
                            var path = AppDomain.CurrentDomain.BaseDirectory + "data\\quran\\reading";
                            if (!Directory.Exists(path))
                                Directory.CreateDirectory(path);

                            path += "\\"
                                    + (downloadSurah.Audio_Reciters == null ? App.QuranSetting.ReciterID : downloadSurah.Audio_Reciters.audio_reciters_id);

                            if (!Directory.Exists(path))
                                Directory.CreateDirectory(path);

                            path += "\\"
                                    + (downloadSurah.Audio_Reciters != null ? downloadSurah.Audio_Reciters.rewaya_id : App.QuranSetting.RewayID);
                            if (!Directory.Exists(path))
                                Directory.CreateDirectory(path);
                            // The name comes from the track URL itself: a URL ending in /a.mp3
                            // gives a.mp3.middle.
                            var filename = downloadSurah.Audio_Tracks.url.Remove(0, downloadSurah.Audio_Tracks.url.LastIndexOf("/") + 1) + ".middle";

                            CurrentBook = count;
                            try
                            {
                                await
                                HttpGetForLargeFile(
                                    downloadSurah,
                                    filename, cts.Token);
                                if (Task.CompletedTask.Status == TaskStatus.RanToCompletion)
                                {
                                    downloadSurah.CurrentProgress = 100 / (total - count);
                                    CurrentProgress = downloadSurah.CurrentProgress;
                                    TotalPercentage = downloadSurah.TotalSize = CurrentProgress.ToString();
                                }
                            }
                            catch (OperationCanceledException)
                            {
                                downloadSurah.Status = DownloadStatus.cancled;
                                _worker.CancelAsync();

                                IsReady = true;

                                return;
                            }
                            catch (Exception ex)
                            {
                                downloadSurah.Status = DownloadStatus.failed;
                                IsReady = true;

                                return;
                            }
                        }
                    }
                }
            }
            // count grows for every entry, including skipped ones, so it stays equal to the
            // entry's list position.
            count++;
        }
        // Reached only when no entry failed or was cancelled and no cancel was caught after a
        // finished download.
        IsReady = true;
        if (IsDownloadList)
        {
            IsDownloadList = false;
            if (CurrentBook == DownloadSurahList.Count)
                MessageBox.Show(Resources.DownloadAllSurahs + " ... " + CurrentBook + " " + Resources.Surahs, Resources.Done
                    , MessageBoxButton.OK,
                    MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.RightAlign);
        }
    }

    /// <summary>
    /// HttpGetForLargeFile raises this once per chunk when the size is known; the handler added in
    /// the constructor is its only subscriber.
    /// </summary>
    private event EventHandler<EventArgs<double>> PercentageChanged;

    /// <summary>
    /// Streams the file in 4096-byte reads, holding every chunk in memory until the body ends, then
    /// writes it to Temp under the ".middle" name and moves it, overwriting, to data/quran/talawa
    /// or data/quran/reading. For sura_id 7 the file is "007.mp3", written first as
    /// "007.mp3.middle". A cancelled token, an error status or any exception is passed on with
    /// nothing moved, and the caller marks the item cancled or failed.
    /// </summary>
    private async Task HttpGetForLargeFile(DownloadModelSurah downloadModel, string filename, CancellationToken token)
    {
        try
        {
            // A new HttpClient per file, disposed when the file has been saved or an exception
            // leaves the block.
            using (var client = new HttpClient())
            {
                // The branch choice must match DoWork's. With Reciters_without_timings null, the
                // entry's Audio_Reciters URL and ids are used, otherwise those of
                // Reciters_without_timings. Reading entries use Audio_Tracks.url and the reading
                // folder.
                if (downloadModel.IsTelwa)
                {
                    if (downloadModel.Reciters_without_timings == null)
                    {
                        // ResponseHeadersRead returns once the headers arrive, so the body is read
                        // from the stream chunk by chunk instead of all at once by GetAsync.
                        using (var response =
                            await client.GetAsync(downloadModel.Audio_Reciters.tracks_base_url + "/"
                                                  + downloadModel.Surah.sura_id.ToString("D3") + ".mp3",
                                HttpCompletionOption.ResponseHeadersRead))
                        {
                            // An error status fails the item instead of saving the error page
                            // as the file.
                            response.EnsureSuccessStatusCode();
                            // Without a Content-Length header, total is -1 and no percentage
                            // events are raised for this file.
                            var total = response.Content.Headers.ContentLength ?? -1L;
                            var canReportProgress = total != -1L;

                            using (var stream = await response.Content.ReadAsStreamAsync())
                            {
                                long totalRead = 0;
                                var buffer = new byte[4096];
                                bool moreToRead = true;
                                var listByte = new List<byte[]>();
                                do
                                {
                                    try
                                    {
                                        // Checked before each read so a cancel stops between
                                        // chunks; the throw skips writing and moving, so no
                                        // partial file reaches the target folders, and the caller
                                        // marks the item cancled.
                                        token.ThrowIfCancellationRequested();
                                    }
                                    catch
                                    {
                                        throw;
                                    }
                                    // Passing the token lets a cancel end a read that is waiting;
                                    // that throws OperationCanceledException, which the outer
                                    // catch passes on as well.
                                    var read = await stream.ReadAsync(buffer, 0, buffer.Length, token);
                                    if (read == 0)
                                    {
                                        moreToRead = false;
                                    }
                                    else
                                    {
                                        // read can be less than 4096, and the next read overwrites
                                        // buffer, so only the first read bytes are copied into a
                                        // new array for the list.
                                        var list = new byte[read];
                                        list = buffer.ToList().GetRange(0, read).ToArray();
                                        listByte.Add(list);
                                        totalRead += read;
                                        if (canReportProgress)
                                        {
                                            // The percentage of bytes so far, rounded by
                                            // Convert.ToInt32: 4,096 of 10,000 bytes gives 40.96,
                                            // sent as 41.
                                            var percentage = Convert.ToInt32(totalRead * 1d / (total * 1d) * 100);
                                            EventRaiser.Raise(PercentageChanged, this, percentage);
                                        }
                                    }
                                } while (moreToRead);

                                // Temp sits under the application's base directory and is created
                                // on first use.
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/"))
                                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/Temp");

                                // An old .middle file is deleted first because File.OpenWrite
                                // opens an existing file without truncating it, which would leave
                                // its tail bytes after shorter new content.
                                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename))
                                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename);

                                var myWriter =
                                    new BinaryWriter(
                                        File.OpenWrite(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename));
                                foreach (var bytes in listByte)
                                    myWriter.Write(bytes);
                                // Flush and Close before the move so every byte is written and no
                                // open handle holds the file.
                                myWriter.Flush();
                                myWriter.Close();

                                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename.Replace(".middle", "")))
                                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename.Replace(".middle", ""));

                                // Move with overwrite set to true replaces an earlier copy in the
                                // target. The target folders must already exist, which DoWork
                                // ensures before the call.
                                File.Move(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename, AppDomain.CurrentDomain.BaseDirectory + "data/quran/talawa/" + (downloadModel.Audio_Reciters == null ? App.QuranSetting.ReciterID : downloadModel.Audio_Reciters.audio_reciters_id)
                                    + "/" + (downloadModel.Audio_Reciters == null ? App.QuranSetting.RewayID : downloadModel.Audio_Reciters.rewaya_id)
                                    + "/" + filename.Replace(".middle", ""), true);
                                // The entry is marked downloaded only after the move succeeds; if
                                // the move throws, its status stays inprogress until DoWork's
                                // catch sets it to failed.
                                downloadModel.Status = DownloadStatus.downloaded;
                                downloadModel.IsInProgress = false;
                                downloadModel.StatusDownloaded = Visibility.Collapsed;
                                downloadModel.StatusRead = Visibility.Visible;
                            }
                        }
                    }
                    else
                    {
                        // Same steps as the branch above, but the URL and the folder ids come from
                        // Reciters_without_timings.
                        using (var response =
                            await client.GetAsync(downloadModel.Reciters_without_timings.mushaf_base_url + "/"
                                                  + downloadModel.Surah.sura_id.ToString("D3") + ".mp3",
                                HttpCompletionOption.ResponseHeadersRead))
                        {
                            response.EnsureSuccessStatusCode();
                            var total = response.Content.Headers.ContentLength ?? -1L;
                            var canReportProgress = total != -1L;

                            using (var stream = await response.Content.ReadAsStreamAsync())
                            {
                                long totalRead = 0;
                                var buffer = new byte[4096];
                                bool moreToRead = true;
                                var listByte = new List<byte[]>();
                                do
                                {
                                    try
                                    {
                                        token.ThrowIfCancellationRequested();
                                    }
                                    catch
                                    {
                                        throw;
                                    }

                                    var read = await stream.ReadAsync(buffer, 0, buffer.Length, token);
                                    if (read == 0)
                                    {
                                        moreToRead = false;
                                    }
                                    else
                                    {
                                        var list = new byte[read];
                                        list = buffer.ToList().GetRange(0, read).ToArray();
                                        listByte.Add(list);
                                        totalRead += read;
                                        if (canReportProgress)
                                        {
                                            var percentage = Convert.ToInt32(totalRead * 1d / (total * 1d) * 100);
                                            EventRaiser.Raise(PercentageChanged, this, percentage);
                                        }
                                    }
                                } while (moreToRead);
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/"))
                                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/Temp");

                                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename))
                                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename);

                                var myWriter =
                                    new BinaryWriter(
                                        File.OpenWrite(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename));
                                foreach (var bytes in listByte)
                                    myWriter.Write(bytes);
                                myWriter.Flush();
                                myWriter.Close();

                                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename.Replace(".middle", "")))
                                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename.Replace(".middle", ""));

                                File.Move(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename, AppDomain.CurrentDomain.BaseDirectory + "data/quran/talawa/"
                                    + (downloadModel.Reciters_without_timings == null ? App.QuranSetting.ReciterID : downloadModel.Reciters_without_timings.reciters_without_timings_id) +
                                    "/" + (downloadModel.Reciters_without_timings == null ? App.QuranSetting.RewayID : downloadModel.Reciters_without_timings.rewaya_id)
                                    + "/" + filename.Replace(".middle", ""), true);
                                downloadModel.Status = DownloadStatus.downloaded;
                                downloadModel.IsInProgress = false;
                                downloadModel.StatusDownloaded = Visibility.Collapsed;
                                downloadModel.StatusRead = Visibility.Visible;
                            }
                        }
                    }
                }
                else if (!downloadModel.IsTelwa)
                {
                    // Reading entries download Audio_Tracks.url, the same URL from which DoWork
                    // derived the file name.
                    using (var response =
                        await client.GetAsync(downloadModel.Audio_Tracks.url,
                            HttpCompletionOption.ResponseHeadersRead))
                    {
                        response.EnsureSuccessStatusCode();
                        var total = response.Content.Headers.ContentLength ?? -1L;

                        var canReportProgress = total != -1L;

                        using (var stream = await response.Content.ReadAsStreamAsync())
                        {
                            long totalRead = 0;
                            var buffer = new byte[4096];
                            bool moreToRead = true;
                            var listByte = new List<byte[]>();
                            do
                            {
                                try
                                {
                                    token.ThrowIfCancellationRequested();
                                }
                                catch
                                {
                                    throw;
                                }
                                var read = await stream.ReadAsync(buffer, 0, buffer.Length, token);
                                if (read == 0)
                                {
                                    moreToRead = false;
                                }
                                else
                                {
                                    var list = new byte[read];
                                    list = buffer.ToList().GetRange(0, read).ToArray();
                                    listByte.Add(list);
                                    totalRead += read;
                                    if (canReportProgress)
                                    {
                                        var percentage = Convert.ToInt32(totalRead * 1d / (total * 1d) * 100);
                                        EventRaiser.Raise(PercentageChanged, this, percentage);
                                    }
                                }
                            } while (moreToRead);

                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/"))
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/Temp");

                            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename))
                                File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename);

                            var myWriter =
                                new BinaryWriter(
                                    File.OpenWrite(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename));
                            foreach (var bytes in listByte)
                                myWriter.Write(bytes);
                            myWriter.Flush();
                            myWriter.Close();

                            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename.Replace(".middle", "")))
                                File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename.Replace(".middle", ""));

                            // The target is data/quran/reading with the Audio_Reciters ids, or the
                            // App.QuranSetting ids when Audio_Reciters is null, matching the
                            // folders DoWork created.
                            File.Move(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename, AppDomain.CurrentDomain.BaseDirectory + "/data/quran/reading/" +
                                                                                                  (downloadModel.Audio_Reciters == null ? App.QuranSetting.ReciterID : downloadModel.Audio_Reciters.audio_reciters_id) + "/" + (downloadModel.Audio_Reciters == null ? App.QuranSetting.RewayID : downloadModel.Audio_Reciters.rewaya_id) + "/" + filename.Replace(".middle", ""), true);
                            downloadModel.Status = DownloadStatus.downloaded;
                            downloadModel.IsInProgress = false;
                            downloadModel.StatusDownloaded = Visibility.Collapsed;
                            downloadModel.StatusRead = Visibility.Visible;
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
            // The rethrow keeps the original exception type, so DoWork can tell
            // OperationCanceledException from other failures.
            throw;
        }

        // Task.CompletedTask is already complete, so this Wait returns at once.
        Task.CompletedTask.Wait();

        // Rebuilds the file name from the entry to delete a leftover .middle file in Temp; for
        // example, 007.mp3 leads to Temp/007.mp3.middle. This part runs only when no exception
        // left the download above.
        string path = "";
        string downloadUrl = "";
        if (downloadModel.IsTelwa)
        {
            // For recitation entries, Audio_Reciters is chosen only when
            // App.QuranSetting.ReciterID is above 1000 and Audio_Reciters is set; otherwise
            // Reciters_without_timings is used when present.
            if (App.QuranSetting.ReciterID > 1000 && downloadModel.Audio_Reciters != null)
                downloadUrl = downloadModel.Audio_Reciters.tracks_base_url + "/" + downloadModel.Surah.sura_id.ToString("D3") + ".mp3";
            else if (downloadModel.Reciters_without_timings != null)
                downloadUrl = downloadModel.Reciters_without_timings.mushaf_base_url + "/" + downloadModel.Surah.sura_id.ToString("D3") + ".mp3";
            if (downloadUrl == null)
                return;
            path = downloadUrl.Remove(0, downloadUrl.LastIndexOf("/") + 1);
        }

        else if (!downloadModel.IsTelwa)
            path = downloadModel.Audio_Tracks.url.Remove(0, downloadModel.Audio_Tracks.url.LastIndexOf("/") + 1);

        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + path + ".middle"))
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + path + ".middle");
    }
}

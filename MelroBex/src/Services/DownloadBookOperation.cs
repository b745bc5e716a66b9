/*
 * Downloads a queue of encrypted-URL book archives on a BackgroundWorker and imports each one into
 * the local SQLite databases. DownloadContentAsyc starts the worker, and DoWork walks
 * DownloadTafseerList in order. For each eligible book it fills in the size with a HEAD request,
 * then calls HttpGetForLargeFile, which streams the body into memory, writes it under the Temp
 * folder and hands it to AddBook. AddBook unzips the JSON, strips HTML from pages, flattens the
 * index tree and writes pages, parts, indexes and a settings row. Progress flows back through the
 * private PercentageChanged event into DownloadPercentage, which writes into the list item
 * selected by CurrentBook, so CurrentBook must be set before each download starts.
 */
using MelroBex.Models;
using MelroBex.Properties;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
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
    //Download book operation application
    public class DownloadBookOperation
    {
        private int _currentProgress;
        private int _currentBook;
        private double _downloadPercentage;
        private string _totalPercentage;
        private string _totalSize;
        private bool _isDownloadList;
        /// <summary>
        /// Runs DoWork on a pool thread, which keeps the network and database work off the UI
        /// thread.
        /// </summary>
        private readonly BackgroundWorker _worker = new BackgroundWorker();
        /// <summary>
        /// Queue of books shared between the UI and the worker; DoWork reads it in index order, and
        /// DownloadPercentage writes into it by index.
        /// </summary>
        public ObservableCollection<DownloadModelTafseer> _downloadTafseerList = new ObservableCollection<DownloadModelTafseer>();
        private bool _isReady = true;
        /// <summary>
        /// Public so callers can cancel a run with cts.Cancel(). A CancellationTokenSource cannot
        /// be reset, so once it is cancelled every later run ends at its first book unless a new
        /// source is assigned here.
        /// </summary>
        public CancellationTokenSource cts = new CancellationTokenSource();

        //Constructor
        public DownloadBookOperation()
        {
            // Routes each percentage raised during HttpGetForLargeFile into DownloadPercentage and
            // from there onto the current list item.
            PercentageChanged += OnPercentageChanged;
            // BackgroundWorker only accepts a synchronous handler, so the async DoWork is blocked
            // on with Wait(), and the worker stays busy until the whole queue has finished or
            // stopped.
            _worker.DoWork += (sender, e) => DoWork(sender, e).Wait();
            _worker.ProgressChanged += ProgressChanged;
            _worker.WorkerReportsProgress = true;
            _worker.WorkerSupportsCancellation = true;
            CurrentProgress = 0;
        }

        private void OnPercentageChanged(object sender, EventArgs<double> e)
        {
            // Runs on the worker thread that raised the event, not on the UI thread.
            DownloadPercentage = e.Value;
        }

        /// <summary>
        /// list of surah download [Content Url , Current Progress] 
        /// </summary>
        public ObservableCollection<DownloadModelTafseer> DownloadTafseerList
        {
            get { return _downloadTafseerList; }
            set
            {
                if (_downloadTafseerList != value)
                {
                    _downloadTafseerList = value;
                }
            }
        }

        /// <summary>
        /// current surah download progress
        /// </summary>
        public int CurrentProgress
        {
            get { return _currentProgress; }
            set
            {
                if (_currentProgress != value)
                {
                    _currentProgress = value;
                }
            }
        }

        /// <summary>
        /// surah's that download progress
        /// </summary>
        public int CurrentBook
        {
            get { return _currentBook; }
            set
            {
                if (_currentBook != value)
                {
                    _currentBook = value;
                }
            }
        }

        /// <summary>
        /// current surah downlaod percentage
        /// </summary>
        public double DownloadPercentage
        {
            get { return _downloadPercentage; }
            set
            {
                if (_downloadPercentage != value)
                {
                    _downloadPercentage = value;
                    // Assumes CurrentBook is a valid index into DownloadTafseerList; DoWork sets
                    // CurrentBook = count before each download for this reason.
                    DownloadTafseerList[CurrentBook].DownloadPercentage = _downloadPercentage;
                }
            }
        }

        /// <summary>
        /// download percentage for all files
        /// </summary>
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

        /// <summary>
        /// size percentage for all files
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
        /// downlaod status [Ready , !Ready]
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
        /// Status list of surah download [Done]
        /// </summary>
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
        /// Method to download content
        /// </summary>
        /// <param name="status"></param>
        /// <param name="isDownloadList"></param>
        /// <returns></returns>
        public async Task DownloadContentAsyc(string status, bool? isDownloadList = false)
        {
            // A null argument counts as false, so the completion message box appears only when
            // true is passed explicitly.
            IsDownloadList = isDownloadList == true;
            // The status string becomes DoWork's argument. Calling this again while the worker is
            // still busy makes RunWorkerAsync throw InvalidOperationException; IsReady turns false
            // once a run starts and true again when it ends.
            _worker.RunWorkerAsync(status);
        }

        /// <summary>
        /// Current progress download change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CurrentProgress = e.ProgressPercentage;
        }

        /// <summary>
        /// Do work if user active download
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async Task DoWork(object sender, DoWorkEventArgs e)
        {
            IsReady = false;

            // A finished earlier run leaves CurrentProgress at 100 or more, so it is reset to
            // start this run from zero.
            if (CurrentProgress >= 100)
            {
                CurrentProgress = 0;
            }

            TotalPercentage = CurrentProgress.ToString();
            // total and count drive both the progress formula below and the CurrentBook index.
            // count grows for every item, including skipped ones, so it always equals the item's
            // position in the list.
            var total = DownloadTafseerList.Count;
            var count = 0;
            foreach (var downloadSurah in DownloadTafseerList)
            {
                // Resets each item's UI flags before its status is checked. A successful download
                // later sets IsInProgress and swaps the two visibilities back.
                downloadSurah.IsInProgress = false;
                downloadSurah.StatusDownloaded = Visibility.Visible;
                downloadSurah.StatusRead = Visibility.Hidden;
                // The size is fetched only once per item. A book whose TotalSize is already set
                // skips the HEAD request.
                if (downloadSurah.TotalSize == null)
                {
                    // Text_Url holds the encrypted URL, so it is decrypted with the shared pass
                    // before every use in this file.
                    HttpWebRequest data = (HttpWebRequest)WebRequest.Create(EncryptService.DecryptStringAES(downloadSurah.Book.Text_Url, EncryptService.PassEncrypt));
                    data.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64; rv:40.0) Gecko/20100101 Firefox/40.1";
                    data.Method = "HEAD";
                    // A HEAD that fails ends the run with the book failed, as a failed download
                    // does, instead of escaping the worker.
                    try
                    {
                        using (WebResponse dataSize = await data.GetResponseAsync())
                        {
                            // ContentLength is -1 when the server sends no length, and is stored
                            // as the string "-1" in that case.
                            downloadSurah.TotalSize = dataSize.ContentLength.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        downloadSurah.Status = DownloadStatus.failed;
                        IsReady = true;
                        return;
                    }
                }

                // Only books that are cancelled, failed, waiting or have no status yet are
                // downloaded. Books in any other state, such as already downloaded, are passed
                // over but still advance count.
                if (downloadSurah.Status == DownloadStatus.cancled || downloadSurah.Status == DownloadStatus.failed || downloadSurah.Status == DownloadStatus.waiting || downloadSurah.Status == 0)
                {
                    downloadSurah.Status = DownloadStatus.inprogress;

                    // Creates data and then data\temp under the application folder. The download
                    // itself is written to the separate Temp folder used in HttpGetForLargeFile.
                    string path2 = AppDomain.CurrentDomain.BaseDirectory + "data";
                    if (!Directory.Exists(path2))
                    {
                        Directory.CreateDirectory(path2);
                    }
                    path2 = path2 + "\\" + "temp";
                    if (!Directory.Exists(path2))
                    {
                        Directory.CreateDirectory(path2);
                    }
                    // Takes the last path segment of the decrypted URL, for example
                    // ".../12.data.zip?x=1" gives "12.data.zip?x=1.middle".
                    var name = EncryptService.DecryptStringAES(downloadSurah.Book.Text_Url, EncryptService.PassEncrypt).Substring(EncryptService.DecryptStringAES(downloadSurah.Book.Text_Url, EncryptService.PassEncrypt).LastIndexOf("/") + 1) + ".middle";
                    // Cuts from the last "?" onward and re-appends the suffix, so the example
                    // becomes "12.data.zip.middle". HttpGetForLargeFile later drops ".middle" to
                    // get the final file name and drops ".data.zip.middle" to get the id passed to
                    // AddBook.
                    name = name.Remove(name.LastIndexOf("?")) + ".middle";
                    // Must be set before the download starts, because every percentage event
                    // writes into DownloadTafseerList[CurrentBook].
                    CurrentBook = count;
                    try
                    {
                        // HttpGetForLargeFile passes a cancellation or an error on to the catch
                        // blocks below.
                        await HttpGetForLargeFile(downloadSurah, name, cts.Token);
                        // Gives 100 divided by the number of items left counting this one. With 4
                        // items, the first download yields 100/4 = 25 and the last yields 100/1 =
                        // 100. The book's TotalSize is then overwritten with the same number as
                        // text.
                        downloadSurah.CurrentProgress = CurrentProgress = 100 / (total - count);
                        TotalPercentage = downloadSurah.TotalSize = CurrentProgress.ToString();
                    }
                    catch (OperationCanceledException ex)
                    {
                        downloadSurah.Status = DownloadStatus.cancled;
                        // Marks the worker as cancelled and stops the run at this book; later
                        // items keep their current status.
                        _worker.CancelAsync();
                        IsReady = true;
                        return;
                    }
                    catch (Exception ee)
                    {
                        // Any other exception, such as an HTTP error status, a file error or a
                        // failure inside AddBook, fails only this book and stops the run.
                        downloadSurah.Status = DownloadStatus.failed;
                        IsReady = true;
                        return;
                    }
                }
                count++;
            }

            // Reached only when every item was either skipped or downloaded without an exception.
            IsReady = true;

            if (IsDownloadList)
            {
                // Shown from the worker thread with right-aligned text for the completed list
                // download.
                MessageBox.Show(Resources.DoneBooksDownlaod, Resources.SuccssfulDownloadBooks, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.RightAlign);
            }
        }

        /// <summary>
        /// Event handler to event raise
        /// </summary>
        private event EventHandler<EventArgs<double>> PercentageChanged;
        private async Task HttpGetForLargeFile(DownloadModelTafseer downloadModel, string filename, CancellationToken token)
        {
            // A new HttpClient is created and disposed for each book.
            using (HttpClient client = new HttpClient())
            {
                try
                {
                    // ResponseHeadersRead returns as soon as the headers arrive, so the body can
                    // be read in chunks and progress reported while it streams.
                    using (var response = await client.GetAsync(EncryptService.DecryptStringAES(downloadModel.Book.Text_Url, EncryptService.PassEncrypt), HttpCompletionOption.ResponseHeadersRead))
                    {
                        // An error status fails the book instead of storing the error page.
                        response.EnsureSuccessStatusCode();
                        // Uses -1 as the marker for a missing Content-Length.
                        long total = (response.Content.Headers.ContentLength == null) ? -1L : response.Content.Headers.ContentLength.Value;
                        if (total == -1L)
                        {
                            // Falls back to the size stored on the book. Text_Size is parsed as a
                            // decimal and truncated, so a value that does not parse throws, and
                            // the caller marks the book failed.
                            total = (long)decimal.Parse(downloadModel.Book.Text_Size);
                        }
                        // Progress is reported only when a usable total is known, which after the
                        // fallback means only when the total is not -1.
                        bool canReportProgress = total != -1L;

                        using (var stream = await response.Content.ReadAsStreamAsync())
                        {
                            var totalRead = 0L;
                            var buffer = new byte[4096];
                            var moreToRead = true;
                            // The whole body is kept in memory as a list of chunks and written to
                            // disk only after the stream ends, so a cancelled or broken download
                            // never leaves a partial file.
                            List<byte[]> listByte = new List<byte[]>();
                            do
                            {
                                try
                                {
                                    // A cancellation request ends the download before anything
                                    // is written, and is passed on to the caller.
                                    token.ThrowIfCancellationRequested();
                                }
                                catch (OperationCanceledException ex)
                                {
                                    throw;
                                }

                                // Passing the token here also lets cancellation interrupt a read
                                // that is waiting on the network.
                                var read = await stream.ReadAsync(buffer, 0, buffer.Length, token);
                                if (read == 0)
                                {
                                    moreToRead = false;
                                }
                                else
                                {
                                    byte[] data = new byte[read];
                                    // Copies only the bytes actually read, because the shared
                                    // 4096-byte buffer is reused on the next read and may be only
                                    // partly filled.
                                    buffer.ToList().CopyTo(0, data, 0, read);
                                    listByte.Add(data);

                                    totalRead += read;
                                    if (canReportProgress)
                                    {
                                        // The fraction is computed in double before it is rounded
                                        // to a whole percent. For example, 2048 bytes read of 8192
                                        // gives 25. If the real body is larger than the fallback
                                        // size, the value can go above 100.
                                        int percentages = Convert.ToInt32((totalRead * 1d / (total * 1d)) * 100.0);
                                        EventRaiser.Raise<double>(PercentageChanged, this, percentages);
                                    }

                                }
                            } while (moreToRead);

                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/"))
                            {
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/Temp");
                            }
                            // Removes a leftover ".middle" file so File.OpenWrite starts from an
                            // empty file rather than overwriting the start of an older, longer
                            // one.
                            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename))
                            {
                                File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename);
                            }

                            var writer = new BinaryWriter(File.OpenWrite(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename));
                            foreach (var bytes in listByte)
                            {
                                writer.Write(bytes);
                            }
                            writer.Flush();
                            writer.Close();
                            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename))
                            {
                                // File.Move fails if the target exists, so any earlier finished
                                // file with the final name is deleted first.
                                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename.Replace(".middle", "")))
                                {
                                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename.Replace(".middle", ""));
                                }
                                File.Move(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename, AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + filename.Replace(".middle", ""));
                                // Every await inside AddBook finishes synchronously, so its task
                                // has already completed when this line checks it. RanToCompletion
                                // therefore means the import ran without throwing, and a faulted
                                // task skips the status update. The returned bool is not read.
                                if (AddBook(filename.Replace(".data.zip.middle", ""), downloadModel.Book).Status == TaskStatus.RanToCompletion)
                                {
                                    downloadModel.Status = DownloadStatus.downloaded;
                                    downloadModel.IsInProgress = true;
                                    downloadModel.IsEnable = true;
                                    downloadModel.StatusDownloaded = Visibility.Hidden;
                                    downloadModel.StatusRead = Visibility.Visible;
                                    // Saves Download_Status = 1 on the book through the main
                                    // database context, separate from the user database that
                                    // AddBook writes to.
                                    SqliteDContextService db = new SqliteDContextService();
                                    downloadModel.Book.Download_Status = 1;
                                    db.Books.Update(downloadModel.Book);
                                    db.SaveChanges();
                                }
                            }

                        }

                    }
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            // Takes everything after the last "/" of the URL, including any query string, and
            // deletes a ".middle" file with that name from Temp if one exists.
            var text = EncryptService.DecryptStringAES(downloadModel.Book.Text_Url, EncryptService.PassEncrypt).Remove(0, EncryptService.DecryptStringAES(downloadModel.Book.Text_Url, EncryptService.PassEncrypt).LastIndexOf("/") + 1);
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + text + ".middle"))
            {
                File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + text + ".middle");
            }
        }

        /// <summary>
        /// Add books to database
        /// </summary>
        /// <param name="id"></param>
        /// <param name="book"></param>
        /// <returns></returns>
        public static async Task<bool> AddBook(string id, Books book)
        {
            bool isAdded = false;
            // Opening the zip in Update mode needs write access to the downloaded file. The file
            // is named "<id>.data.zip", which matches the name HttpGetForLargeFile produced after
            // dropping ".middle".
            using (ZipArchive archive = ZipFile.Open(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + id + ".data.zip", ZipArchiveMode.Update))
            {
                // ExtractToDirectory throws if a target file already exists, so a stale JSON from
                // an earlier import is deleted before the archive is extracted.
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + id + ".data.json"))
                {
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + id + ".data.json");
                }

                archive.ExtractToDirectory(AppDomain.CurrentDomain.BaseDirectory + "/" + "Temp/");
            }
            var jsonText = await JsonToTextAsync<Books>(File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + id + ".data.json"));
            // A book counts as linked to the mushaf when at least one page carries a
            // Book_Page_Quran_API block. The flag is set on both the passed book and the parsed
            // copy.
            var isLink_Moshaf = jsonText.Books_Pages.Where(x => x.Book_Page_Quran_API != null).ToList();
            book.IsLink_Moshaf = jsonText.IsLink_Moshaf = isLink_Moshaf.Count > 0 ? 1 : 0;
            jsonText.Download_Status = 1;

            if (jsonText != null)
            {
                Books bookSqlite = jsonText;

                List<Books_Pages> books_Pages = new List<Books_Pages>();
                List<Books_Part> bookParts = new List<Books_Part>();
                List<Books_Index> books_Indexs = new List<Books_Index>();
                foreach (var bookPage in bookSqlite.Books_Pages)
                {
                    Books_Pages pages = new Books_Pages();
                    pages.Books_Id = bookSqlite.books_id;
                    pages.Id = bookPage.Id;
                    pages.Page = bookPage.Page;
                    // Content_Html keeps the original markup, while Content is replaced below by
                    // its plain-text version.
                    pages.Content = pages.Content_Html = bookPage.Content;

                    //remove html tags
                    char[] charArray = new char[pages.Content.Length];
                    int arrayIndex = 0;
                    bool inTag = false;
                    // Drops every character from '<' through the matching '>'. For example,
                    // "<b>Hi</b> x" becomes "Hi x". The output can never be longer than the input,
                    // so an array of the input's length is enough.
                    for (int i = 0; i < pages.Content.Length; ++i)
                    {
                        char letter = pages.Content[i];
                        if (letter == '<')
                            inTag = true;
                        else if (letter == '>')
                            inTag = false;
                        else if (!inTag)
                        {
                            charArray[arrayIndex] = letter;
                            ++arrayIndex;
                        }
                    }
                    pages.Content = new string(charArray, 0, arrayIndex);

                    if (bookPage.Book_Page_Quran_API != null)
                    {
                        pages.ayah_from_id = bookPage.Book_Page_Quran_API.from_aya_id;
                        pages.ayah_to_id = bookPage.Book_Page_Quran_API.to_aya_id;
                        // is_range is stored as the text of the source value.
                        pages.is_range = bookPage.Book_Page_Quran_API.is_range.ToString();
                        pages.surah_id = bookPage.Book_Page_Quran_API.sura_id;
                    }
                    books_Pages.Add(pages);
                }
                foreach (var part in bookSqlite.Books_Parts)
                {
                    // Each part is stamped with the book id from the JSON, and the same objects
                    // are added unchanged otherwise.
                    part.Book_Id = bookSqlite.books_id;
                    bookParts.Add(part);

                }
                //Cause there are 4 level of contents we will loop on all 
                foreach (var books_Index_API in bookSqlite.Books_Indexs)
                {
                    //First level
                    Books_Index fistLevel = DownloadBookIndex(books_Index_API, book);

                    //Second level
                    foreach (var books_Index_API2 in books_Index_API.Children)
                    {
                        Books_Index secondLevel = DownloadBookIndex(books_Index_API2, book);

                        //Third level
                        foreach (var books_Index_API3 in books_Index_API2.Children)
                        {
                            Books_Index thirdLevel = DownloadBookIndex(books_Index_API3, book);

                            //Fourth level
                            foreach (var books_Index_API4 in books_Index_API3.Children)
                            {
                                // Entries are added deepest first, so each child appears in the
                                // list before its parent. Only four levels are read, and any
                                // children below the fourth level are not imported.
                                books_Indexs.Add(DownloadBookIndex(books_Index_API4, book));
                            }
                            books_Indexs.Add(thirdLevel);
                        }
                        books_Indexs.Add(secondLevel);
                    }
                    books_Indexs.Add(fistLevel);
                }
                if (books_Pages.Count > 0)
                {
                    //Clear database
                    SqliteDContextServiceUser userDb = new SqliteDContextServiceUser();

                    // Existing pages of this book are removed first so that a second download of
                    // the same book replaces its pages. Parts and indexes are only added.
                    List<Books_Pages> books_PagesDelete = userDb.books_pages.Where(x => x.Books_Id == bookSqlite.books_id).ToList();

                    if (books_PagesDelete.Count > 0)
                    {
                        userDb.books_pages.RemoveRange(books_PagesDelete);
                        userDb.SaveChanges();
                    }

                    userDb.books_pages.AddRange(books_Pages);
                    userDb.books_parts.AddRange(bookParts);
                    userDb.books_indexs.AddRange(books_Indexs);
                    //AddUser_book_settings
                    if (bookSqlite.Type != 3)
                    {
                        user_books_settings user_books_settings = new user_books_settings();
                        user_books_settings.user_setting_name = "Download";
                        user_books_settings.user_setting_id = bookSqlite.books_id.ToString();
                        user_books_settings.user_setting_type = "1";
                        userDb.User_Books_Settings.Add(user_books_settings);
                    }
                    // A single SaveChanges commits the pages, parts, indexes and settings row
                    // together.
                    userDb.SaveChanges();
                    // Cleanup uses the book id from the JSON, so it removes the extracted files
                    // only when that id matches the id taken from the file name.
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + bookSqlite.books_id.ToString() + ".data.json"))
                    {
                        File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + bookSqlite.books_id.ToString() + ".data.json");
                    }
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + bookSqlite.books_id.ToString() + ".data.zip"))
                    {
                        File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Temp/" + bookSqlite.books_id.ToString() + ".data.zip");
                    }

                }

            }

            return isAdded;
        }

        /// <summary>
        /// Convert browser link to apiLink
        /// </summary>
        /// <param name="books_Index_API"></param>
        /// <param name="books"></param>
        /// <returns></returns>
        public static Books_Index DownloadBookIndex(Books_Index books_Index_API, Books books)
        {
            // Copies the index fields into a new entity owned by the given book. Sort_Order is not
            // carried over here.
            return new Books_Index
            {
                id = books_Index_API.id,
                books_id = books.books_id,
                title = books_Index_API.title,
                parent = books_Index_API.parent,
                page_id = books_Index_API.page_id,
                title_level = books_Index_API.title_level,
                page = books_Index_API.page,
                Part_Name = books_Index_API.Part_Name
            };
        }

        /// <summary>
        /// Add book to database from Browser link 
        /// </summary>
        /// <param name="books_Index_API"></param>
        /// <param name="books"></param>
        /// <returns></returns>
        public static void downloadBookIndexAPI(List<Books_Index> books_Index_API, Books books)
        {
            // Uses its own user-database context and saves all the entries with one SaveChanges
            // call.
            SqliteDContextServiceUser userDb = new SqliteDContextServiceUser();

            List<Books_Index> books_indexMore = new List<Books_Index>();
            foreach (var books_Index_Item in books_Index_API)
            {
                Books_Index books_Index = new Books_Index();
                books_Index.id = books_Index_Item.id;
                books_Index.books_id = books.books_id;
                books_Index.title = books_Index_Item.title;
                books_Index.parent = books_Index_Item.parent;
                books_Index.page_id = books_Index_Item.page_id;
                books_Index.title_level = books_Index_Item.title_level;
                // Unlike DownloadBookIndex, this path keeps Sort_Order but does not copy page or
                // Part_Name.
                books_Index.Sort_Order = books_Index_Item.Sort_Order;
                books_indexMore.Add(books_Index);

            }
            userDb.books_indexs.AddRange(books_indexMore);
            userDb.SaveChanges();

        }

        /// <summary>
        /// Convert Json Text to T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="text"></param>
        /// <returns></returns>
        public static async Task<T> JsonToTextAsync<T>(string text)
        {
            // Runs synchronously despite the async signature. Null values and unknown JSON members
            // are ignored, and dates are read in the fixed format as UTC with English culture
            // rules.
            return JsonConvert.DeserializeObject<T>(text, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore,
                DateFormatString = "yyyy-MM-ddTHH:mm:ss.fffZ",
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                Culture = new CultureInfo("en")
            });
        }
    }
}

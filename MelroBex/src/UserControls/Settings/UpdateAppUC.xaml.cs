/*
 * Runs three independent download jobs that pull paged book metadata for three fixed categories
 * from the books API and store it page by page. Each job has its own BackgroundWorker, page size,
 * progress bar and stored last-update timestamp. A click sends one API request on the UI thread to
 * read the paging metadata, sizes the progress bar from it and starts the worker, whose DoWork
 * loop fetches and stores every page through FillElasticDataBooks. Progress and completion
 * handlers run back on the UI thread, update the text and icon, and after a finished run save the
 * current UTC time as that category's timestamp. A click while that category's icon shows Stop
 * cancels the run instead, and a checkbox saves an auto-update flag in the same settings store.
 */
using MaterialDesignColors;
using MelroBex.APIs.Models;
using MelroBex.APIs.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.UserEngine;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MelroBex.UserControls.Settings;

/// <summary>
/// Interaction logic for UpdateAppUC.xaml
/// </summary>
public partial class UpdateAppUC : System.Windows.Controls.UserControl
{
    /// <summary>
    /// Each category (Tafseer, Tarjama, Aloum) has its own worker, page size and settings row; the
    /// three groups share cat, type, MetaBookAPI and dbUser.
    /// </summary>
    private BackgroundWorker workerBookTafseer = new System.ComponentModel.BackgroundWorker();
    /// <summary>
    /// Page size sent as limit for Tafseer requests: set on each click to 10 or 5, lowered to Total
    /// when fewer books exist, and also the multiplier that turns a page index into the book count
    /// shown during progress.
    /// </summary>
    private int BookLimitTafseer = 0;
    private MelroBex.APIs.Models.MetaModelAPI MetaBookAPI = new MelroBex.APIs.Models.MetaModelAPI();
    private BackgroundWorker workerBookTarjama = new System.ComponentModel.BackgroundWorker();
    private int BookLimitTarjama = 0;
    private BackgroundWorker workerBookAloum = new System.ComponentModel.BackgroundWorker();
    /// <summary>
    /// One settings context serves the constructor, the three completion handlers and the checkbox
    /// handler for the whole life of the control.
    /// </summary>
    private SqliteDContextServiceUser dbUser = new();
    private int BookLimitAloum = 0;
    /// <summary>
    /// Category filter and book type of the last clicked button: "304" with 1, "306" with 2, or "3"
    /// with 3.
    /// </summary>
    private string cat;
    private int type =0;
    /// <summary>
    /// Loaded settings rows holding each category's last successful update time; reloaded on each
    /// start click and written back in the matching completion handler.
    /// </summary>
    private settings? SettingsUpdatedBookTafseer;
    private settings? SettingsUpdatedBookTarjama;
    private settings? SettingsUpdatedBookAloum;
    /// <summary>
    /// Row named IsAutoUpdateInfo; when no such row exists it is null, the checkbox keeps its XAML
    /// state and changes to it are not saved.
    /// </summary>
    private settings? SettingsAutoUpdate;

    public UpdateAppUC()
    {
        this.InitializeComponent();
        this.SettingsAutoUpdate = dbUser.Settings.Where(x => x.setting_name == "IsAutoUpdateInfo").FirstOrDefault();
        if (this.SettingsAutoUpdate != null)
        {
            // Any stored value other than "0" counts as checked.
            this.ChkAutoUpdateInfo.IsChecked = (this.SettingsAutoUpdate.setting_value == "0")? false:true;
        }
        // Progress reporting and cancellation must be enabled, or ReportProgress and CancelAsync
        // throw InvalidOperationException.
        this.workerBookTafseer.WorkerReportsProgress = true;
        this.workerBookTafseer.WorkerSupportsCancellation = true;
        this.workerBookTafseer.DoWork += new DoWorkEventHandler(this.worker_DoWorkBookTafseer);
        this.workerBookTafseer.ProgressChanged += new ProgressChangedEventHandler(this.worker_ProgressChangedBookTafseer);
        this.workerBookTafseer.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompletedBookTafseer);

        this.workerBookTarjama.WorkerReportsProgress = true;
        this.workerBookTarjama.WorkerSupportsCancellation = true;
        this.workerBookTarjama.DoWork += new DoWorkEventHandler(this.worker_DoWorkBookTarjama);
        this.workerBookTarjama.ProgressChanged += new ProgressChangedEventHandler(this.worker_ProgressChangedBookTarjama);
        this.workerBookTarjama.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompletedBookTarjama);

        this.workerBookAloum.WorkerReportsProgress = true;
        this.workerBookAloum.WorkerSupportsCancellation = true;
        this.workerBookAloum.DoWork += new DoWorkEventHandler(this.worker_DoWorkBookAloum);
        this.workerBookAloum.ProgressChanged += new ProgressChangedEventHandler(this.worker_ProgressChangedBookAloum);
        this.workerBookAloum.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompletedBookAloum);

    }
    private void btnDownloadBookInfoTafseer_Click(object sender, RoutedEventArgs e)
    {
        // type and cat are shared by all three workers. Each run copies them when it starts, so
        // pressing another category's button during a run does not change that run's category.
        type = 1;
        cat = "304";
        this.DownloadBookInfoTafseer();
    }
    /// <summary>
    /// async void so the first-page request can be awaited from a click handler; an exception it
    /// throws is raised on the UI thread's dispatcher instead of being returned.
    /// </summary>
    private async void DownloadBookInfoTafseer()
    {
        // Page size is read on every click, a stop click included: 10 when the full-update radio
        // is checked, otherwise 5.
        this.BookLimitTafseer = this.RdbFullUpdateInfo.IsChecked == true ? 10 : 5 ;
        // The icon doubles as run state: Stop means a run is active, so this click asks for
        // cancellation and restores the Download icon. CancellationPending then stays true until
        // the next RunWorkerAsync, and the handlers below test it.
        if (this.iconDownloadedBookTafseer.Kind == MaterialDesignThemes.Wpf.PackIconKind.Stop)
        {
            this.workerBookTafseer.CancelAsync();
            this.iconDownloadedBookTafseer.Kind = MaterialDesignThemes.Wpf.PackIconKind.Download;
        }
        else
        {
            // Starting while an earlier run is still working only asks that run to stop; the
            // IsBusy check before RunWorkerAsync then skips the start, since RunWorkerAsync throws
            // on a busy worker.
            if (this.workerBookTafseer.IsBusy)
            {
                this.workerBookTafseer.CancelAsync();
            }
            // With the last-update radio checked the stored timestamp is kept and sent as
            // last_update; otherwise the value is set to null. The change is made on the loaded
            // settings object, which DoWork also reads.
            this.SettingsUpdatedBookTafseer = dbUser.Settings.Where(x => x.setting_name == "UpdatedDateBooksTafseer").FirstOrDefault();
            this.SettingsUpdatedBookTafseer.setting_value = this.RdbLastUpdateInfo.IsChecked == true ? this.SettingsUpdatedBookTafseer.setting_value : null;
            // The first page is fetched without blocking the UI thread, only to read Meta, which
            // holds Total, CurrentPage and LastPage.
            string category = cat;
            int bookType = type;
            BooksModelAPI BookModel = await new BooksServiceAPI().GetBooksAsync<Books>(new BookCriteriaServiceAPI
            {
                limit = BookLimitTafseer,
                pageIndex = 0,
                isSortByUpdatedAt = true,
                isSortTypeDESC = true,
                last_update = SettingsUpdatedBookTafseer.setting_value,
                categories = category,
                is_active = "1",
                with_books_having_docs = 0,
                lang = string.Empty
            });
            // A null response ends the click with no text change and the icon left as Download.
            if (BookModel == null)
                return;

            // MetaBookAPI is also shared and read by every completion handler. The most recent
            // click decides the Total shown there; each DoWork loop uses its own copy.
            MetaBookAPI = BookModel.Meta;
            // Example: Total 3 with limit 10 gives limit 3; Total 40 keeps 10. Total 0 sets 1 just
            // before the no-update branch returns.
            if (MetaBookAPI.Total == 0)
                this.BookLimitTafseer = 1;
            else if (this.BookLimitTafseer > MetaBookAPI.Total)
                this.BookLimitTafseer = MetaBookAPI.Total;

            if (MetaBookAPI.Total == 0)
            {
                this.txtTotalBooksTafseer.Text = MelroBex.Properties.Resources.NoNewUpdate;
                this.txtTotalBooksTafseer.Foreground = new SolidColorBrush(Colors.Red);
                return;
            }
            // The bar runs from the reported CurrentPage to LastPage, the same range as the page
            // indices DoWork reports.
            this.progressBarBookTafseer.Minimum = MetaBookAPI.CurrentPage;
            this.progressBarBookTafseer.Maximum = MetaBookAPI.LastPage;
            this.txtTotalBooksTafseer.Text = MetaBookAPI.Total.ToString() + " " + MelroBex.Properties.Resources.Book;
 
            if (!this.workerBookTafseer.IsBusy)
            {
                this.workerBookTafseer.RunWorkerAsync(new object[] { category, bookType, MetaBookAPI });
            }
            // Set even when the IsBusy check skipped the start, so the next click acts as a stop.
            this.iconDownloadedBookTafseer.Kind = MaterialDesignThemes.Wpf.PackIconKind.Stop;
        }
    }
    /// <summary>
    /// Runs on a thread-pool thread. Category and type come from the argument array, but page size
    /// and last_update are read from the fields for each page, so a click on this category during
    /// the run changes them for the remaining pages.
    /// </summary>
    private void worker_DoWorkBookTafseer(object sender, DoWorkEventArgs e)
    {
        if (workerBookTafseer.CancellationPending)
            return;

        object[] args = (object[])e.Argument;
        // i runs from 1 to LastPage+1 and maps to pageIndex i-1, so pages 0 through LastPage are
        // fetched: LastPage 3 gives four requests, for pages 0, 1, 2 and 3.
        for (int i = 1; i <= ((MetaModelAPI)args[2]).LastPage + 1 ; i = i + 1)
        {
            (sender as BackgroundWorker).ReportProgress(i - 1);
            // Tested after reporting and before each request: a stop lets the request in progress
            // finish and prevents the next one. The value reported above is the page index, not a
            // percentage.
            if (workerBookTafseer.CancellationPending)
                break;            

            // Each page is stored before the next is fetched, so the loop, and with it the
            // completion handler, finishes only after the data is stored.
            MelroBex.Services.DownloadBooksCategoriesAuthorsInfo.FillElasticDataBooks(new BookCriteriaServiceAPI
            {
                isSortTypeASC = true,
                limit = BookLimitTafseer,
                pageIndex = i - 1,
                isSortByUpdatedAt = true,
                isSortTypeDESC = true,
                last_update = SettingsUpdatedBookTafseer.setting_value,
                categories = (string)args[0],
                is_active = "1",
                with_books_having_docs = 0,
                lang = string.Empty
            }, true , (int)args[1]);
        }
    }
    /// <summary>
    /// Raised on the UI thread. Shows page index times page size as the count so far: index 4 with
    /// limit 10 shows 40 followed by the From text. Updates stop as soon as a cancel is requested.
    /// </summary>
    private void worker_ProgressChangedBookTafseer(object sender, ProgressChangedEventArgs e)
    {
        if (workerBookTafseer.CancellationPending)
            return;

        this.progressBarBookTafseer.Value = e.ProgressPercentage;
        this.txtCurrentBookTafseer.Text = (e.ProgressPercentage * BookLimitTafseer).ToString() + " " + MelroBex.Properties.Resources.From;
    }
    /// <summary>
    /// Runs on the UI thread after DoWork returns, including after a stop or an exception. After a
    /// stop click the Download icon set by that click stays.
    /// </summary>
    private void worker_RunWorkerCompletedBookTafseer(object sender, RunWorkerCompletedEventArgs e)
    {
        if (!workerBookTafseer.CancellationPending)
        {
            this.iconDownloadedBookTafseer.Kind = MaterialDesignThemes.Wpf.PackIconKind.Check;            
        } 
        this.iconDownloadedBookTafseer.FlowDirection = System.Windows.FlowDirection.LeftToRight;
        // Replaces the index-times-page-size count with the exact Total, which that product need
        // not equal.
        this.txtCurrentBookTafseer.Text = MetaBookAPI.Total.ToString() + " " + MelroBex.Properties.Resources.From;
        // The timestamp is written in UTC with a fixed format and culture, "2024-01-05 13:07:09"
        // style, so the next last_update request gets a machine-independent value. It is saved
        // only when the run ends without a stop or an error, so unfetched pages are requested again.
        if (workerBookTafseer.CancellationPending || e.Error != null)
            return;
        this.SettingsUpdatedBookTafseer.setting_value = DateTime.Now.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CreateSpecificCulture("en"));
        this.dbUser.Settings.Update(SettingsUpdatedBookTafseer);
        this.dbUser.SaveChanges();
    }


    /// <summary>
    /// Same flow as Tafseer, with category "306", book type 2, its own worker and controls, and the
    /// UpdatedDateBooksTarjama timestamp.
    /// </summary>
    private void btnDownloadBookInfoTarjama_Click(object sender, RoutedEventArgs e)
    {
        type = 2;
        cat = "306";
        this.DownloadBookInfoTarjama();
    }
    private async void DownloadBookInfoTarjama()
    {
        // Same page sizes as Tafseer: 10 for a full update, 5 otherwise.
        this.BookLimitTarjama = this.RdbFullUpdateInfo.IsChecked == true ? 10 : 5;
        if (this.iconDownloadedBookTarjama.Kind == MaterialDesignThemes.Wpf.PackIconKind.Stop)
        {
            this.workerBookTarjama.CancelAsync();
            this.iconDownloadedBookTarjama.Kind = MaterialDesignThemes.Wpf.PackIconKind.Download;
        }
        else
        {
            if (this.workerBookTarjama.IsBusy)
            {
                this.workerBookTarjama.CancelAsync();
            }
            this.SettingsUpdatedBookTarjama = dbUser.Settings.Where(x => x.setting_name == "UpdatedDateBooksTarjama").FirstOrDefault();
            this.SettingsUpdatedBookTarjama.setting_value = this.RdbLastUpdateInfo.IsChecked == true ? this.SettingsUpdatedBookTarjama.setting_value : null;
            string category = cat;
            int bookType = type;
            BooksModelAPI BookModel = await new BooksServiceAPI().GetBooksAsync<Books>(new BookCriteriaServiceAPI
            {
                limit = BookLimitTarjama,
                pageIndex = 0,
                isSortByUpdatedAt = true,
                isSortTypeDESC = true,
                last_update = SettingsUpdatedBookTarjama.setting_value,
                categories = category,
                is_active = "1",
                with_books_having_docs = 0,
                lang = string.Empty
            });
            if (BookModel == null)
                return;

            MetaBookAPI = BookModel.Meta;
            // Same clamp: Total 7 with limit 10 gives limit 7.
            if (MetaBookAPI.Total == 0)
                this.BookLimitTarjama = 1;
            else if (this.BookLimitTarjama > MetaBookAPI.Total)
                this.BookLimitTarjama = MetaBookAPI.Total;

            if (MetaBookAPI.Total == 0)
            {
                this.txtTotalBooksTarjama.Text = MelroBex.Properties.Resources.NoNewUpdate;
                this.txtTotalBooksTarjama.Foreground = new SolidColorBrush(Colors.Red);
                return;
            }
            this.progressBarBookTarjama.Minimum = MetaBookAPI.CurrentPage;
            this.progressBarBookTarjama.Maximum = MetaBookAPI.LastPage;
            this.txtTotalBooksTarjama.Text = MetaBookAPI.Total.ToString() + " " + MelroBex.Properties.Resources.Book;

            if (!this.workerBookTarjama.IsBusy)
            {
                this.workerBookTarjama.RunWorkerAsync(new object[] { category, bookType, MetaBookAPI });
            }
            this.iconDownloadedBookTarjama.Kind = MaterialDesignThemes.Wpf.PackIconKind.Stop;
        }
    }
    /// <summary>
    /// Fetches pages 0 through LastPage and stores each before requesting the next, as in the
    /// Tafseer loop.
    /// </summary>
    private void worker_DoWorkBookTarjama(object sender, DoWorkEventArgs e)
    {
        if (workerBookTarjama.CancellationPending)
            return;

        object[] args = (object[])e.Argument;
        for (int i = 1; i <= ((MetaModelAPI)args[2]).LastPage + 1; i = i + 1)
        {
            (sender as BackgroundWorker).ReportProgress(i - 1);
            if (workerBookTarjama.CancellationPending)
                break;

            MelroBex.Services.DownloadBooksCategoriesAuthorsInfo.FillElasticDataBooks(new BookCriteriaServiceAPI
            {
                isSortTypeASC = true,
                limit = BookLimitTarjama,
                pageIndex = i - 1,
                isSortByUpdatedAt = true,
                isSortTypeDESC = true,
                last_update = SettingsUpdatedBookTarjama.setting_value,
                categories = (string)args[0],
                is_active = "1",
                with_books_having_docs = 0,
                lang = string.Empty
            }, true, (int)args[1]);
        }
    }
    private void worker_ProgressChangedBookTarjama(object sender, ProgressChangedEventArgs e)
    {
        if (workerBookTarjama.CancellationPending)
            return;

        this.progressBarBookTarjama.Value = e.ProgressPercentage;
        // Books-so-far count: page index times BookLimitTarjama.
        this.txtCurrentBookTarjama.Text = (e.ProgressPercentage * BookLimitTarjama).ToString() + " " + MelroBex.Properties.Resources.From;
    }
    /// <summary>
    /// Check icon and new timestamp only when the run was neither stopped nor ended by an
    /// exception; the shown Total is always updated.
    /// </summary>
    private void worker_RunWorkerCompletedBookTarjama(object sender, RunWorkerCompletedEventArgs e)
    {
        if (!workerBookTarjama.CancellationPending)
        {
            this.iconDownloadedBookTarjama.Kind = MaterialDesignThemes.Wpf.PackIconKind.Check;
        }
        this.iconDownloadedBookTarjama.FlowDirection = System.Windows.FlowDirection.LeftToRight;
        this.txtCurrentBookTarjama.Text = MetaBookAPI.Total.ToString() + " " + MelroBex.Properties.Resources.From;
        if (workerBookTarjama.CancellationPending || e.Error != null)
            return;
        this.SettingsUpdatedBookTarjama.setting_value = DateTime.Now.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CreateSpecificCulture("en"));
        this.dbUser.Settings.Update(SettingsUpdatedBookTarjama);
        this.dbUser.SaveChanges();
    }


    /// <summary>
    /// Same flow with category "3", book type 3 and the UpdatedDateBooksAloum timestamp.
    /// </summary>
    private void btnDownloadBookInfoAloum_Click(object sender, RoutedEventArgs e)
    {
        type = 3;
        cat = "3";
        this.DownloadBookInfoAloum();
    }
    private async void DownloadBookInfoAloum()
    {
        // Larger pages than the other two categories: 100 on a full update, 10 otherwise, clamped
        // to Total below like the others.
        this.BookLimitAloum = this.RdbFullUpdateInfo.IsChecked == true ? 100 : 10;
        if (this.iconDownloadedBookAloum.Kind == MaterialDesignThemes.Wpf.PackIconKind.Stop)
        {
            this.workerBookAloum.CancelAsync();
            this.iconDownloadedBookAloum.Kind = MaterialDesignThemes.Wpf.PackIconKind.Download;
        }
        else
        {
            if (this.workerBookAloum.IsBusy)
            {
                this.workerBookAloum.CancelAsync();
            }
            this.SettingsUpdatedBookAloum = dbUser.Settings.Where(x => x.setting_name == "UpdatedDateBooksAloum").FirstOrDefault();
            this.SettingsUpdatedBookAloum.setting_value = this.RdbLastUpdateInfo.IsChecked == true ? this.SettingsUpdatedBookAloum.setting_value : null;
            string category = cat;
            int bookType = type;
            BooksModelAPI BookModel = await new BooksServiceAPI().GetBooksAsync<Books>(new BookCriteriaServiceAPI
            {
                limit = BookLimitAloum,
                pageIndex = 0,
                isSortByUpdatedAt = true,
                isSortTypeDESC = true,
                last_update = SettingsUpdatedBookAloum.setting_value,
                categories = category,
                is_active = "1",
                with_books_having_docs = 0,
                lang = string.Empty
            });
            if (BookModel == null)
                return;

            MetaBookAPI = BookModel.Meta;
            // Example: Total 42 on a full update lowers the limit from 100 to 42.
            if (MetaBookAPI.Total == 0)
                this.BookLimitAloum = 1;
            else if (this.BookLimitAloum > MetaBookAPI.Total)
                this.BookLimitAloum = MetaBookAPI.Total;

            if (MetaBookAPI.Total == 0)
            {
                this.txtTotalBooksAloum.Text = MelroBex.Properties.Resources.NoNewUpdate;
                this.txtTotalBooksAloum.Foreground = new SolidColorBrush(Colors.Red);
                return;
            }
            this.progressBarBookAloum.Minimum = MetaBookAPI.CurrentPage;
            this.progressBarBookAloum.Maximum = MetaBookAPI.LastPage;
            this.txtTotalBooksAloum.Text = MetaBookAPI.Total.ToString() + " " + MelroBex.Properties.Resources.Book;

            if (!this.workerBookAloum.IsBusy)
            {
                this.workerBookAloum.RunWorkerAsync(new object[] { category, bookType, MetaBookAPI });
            }
            this.iconDownloadedBookAloum.Kind = MaterialDesignThemes.Wpf.PackIconKind.Stop;
        }
    }
    /// <summary>
    /// Same page loop; cancellation is checked once before the loop and again before every request.
    /// </summary>
    private void worker_DoWorkBookAloum(object sender, DoWorkEventArgs e)
    {
        if (workerBookAloum.CancellationPending)
            return;

        object[] args = (object[])e.Argument;
        for (int i = 1; i <= ((MetaModelAPI)args[2]).LastPage + 1; i = i + 1)
        {
            (sender as BackgroundWorker).ReportProgress(i - 1);
            if (workerBookAloum.CancellationPending)
                break;

            MelroBex.Services.DownloadBooksCategoriesAuthorsInfo.FillElasticDataBooks(new BookCriteriaServiceAPI
            {
                isSortTypeASC = true,
                limit = BookLimitAloum,
                pageIndex = i - 1,
                isSortByUpdatedAt = true,
                isSortTypeDESC = true,
                last_update = SettingsUpdatedBookAloum.setting_value,
                categories = (string)args[0],
                is_active = "1",
                with_books_having_docs = 0,
                lang = string.Empty
            }, true, (int)args[1]);
        }
    }
    private void worker_ProgressChangedBookAloum(object sender, ProgressChangedEventArgs e)
    {
        if (workerBookAloum.CancellationPending)
            return;

        this.progressBarBookAloum.Value = e.ProgressPercentage;
        // Progress count uses BookLimitAloum, so with 100 per page, index 2 shows 200.
        this.txtCurrentBookAloum.Text = (e.ProgressPercentage * BookLimitAloum).ToString() + " " + MelroBex.Properties.Resources.From;
    }
    private void worker_RunWorkerCompletedBookAloum(object sender, RunWorkerCompletedEventArgs e)
    {
        if (!workerBookAloum.CancellationPending)
        {
            this.iconDownloadedBookAloum.Kind = MaterialDesignThemes.Wpf.PackIconKind.Check;
        }
        // The flow direction is reset whether the run finished, was stopped or failed.
        this.iconDownloadedBookAloum.FlowDirection = System.Windows.FlowDirection.LeftToRight;
        this.txtCurrentBookAloum.Text = MetaBookAPI.Total.ToString() + " " + MelroBex.Properties.Resources.From;
        if (workerBookAloum.CancellationPending || e.Error != null)
            return;
        this.SettingsUpdatedBookAloum.setting_value = DateTime.Now.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CreateSpecificCulture("en"));
        this.dbUser.Settings.Update(SettingsUpdatedBookAloum);
        this.dbUser.SaveChanges();
    }

    /// <summary>
    /// Writes "1" when checked and "0" otherwise, the values the constructor reads back.
    /// </summary>
    private void ChkAutoUpdateInfo_Checked(object sender, RoutedEventArgs e)
    {
        // With no stored row there is nothing to update, so the change is not saved.
        if (SettingsAutoUpdate == null)
            return;
        this.SettingsAutoUpdate.setting_value = this.ChkAutoUpdateInfo.IsChecked == true ? "1" : "0";
        this.dbUser.Settings.Update(SettingsAutoUpdate);
        this.dbUser.SaveChanges();

    }
}

/*
 * Shows a list of Tarjama books and lets the user open downloaded ones as tabs, download missing
 * ones, search, sort them or filter them by language. LoadTarjamasAsync queries books on a worker
 * thread, then queues two dispatcher steps. The first step refills the static TarjamaListView, and
 * the second ticks rows already open in TarjamaView.TarjamaOpenUCCode and turns each Lang short
 * name into its local name. Search, sort and filter only swap lvTarjamas.ItemsSource for a derived
 * list, so TarjamaListView stays the full source. The check handlers forward ticks to
 * AddTarjamaWithRemoveByBookId unless FromOutPage is set.
 */
using MaterialDesignThemes.Wpf;
using MelroBex.Helpers;
using MelroBex.Models;
using MelroBex.Properties;
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.Views;
using MelroBex.Views.Home;
using MelroBex.Views.Popup;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MelroBex.UserControls.Tarjama
{
    /// <summary>
    /// Interaction logic for ListTarjamaUC.xaml
    /// </summary>
    public partial class ListTarjamaUC : UserControl
    {
        /// <summary>
        /// Holds the latest book-info popup; Icon_Information_click replaces it each time.
        /// </summary>
        SettingsPopupWindow settingsPopupWindow;
        SqliteDContextService SqliteDContext = new SqliteDContextService();
        /// <summary>
        /// User-side context, used only to delete parts, indexes and pages left by an unfinished
        /// download.
        /// </summary>
        SqliteDContextServiceUser SqliteDContextUser = new SqliteDContextServiceUser();
        /// <summary>
        /// Last book passed to LoadTarjamasAsync with a non-null value; the refresh button reloads
        /// from it.
        /// </summary>
        Books Book;
        /// <summary>
        /// list of tarjama Area in ListView 
        /// </summary>
        public static ObservableCollection<DownloadModelTafseer> TarjamaListView = new ObservableCollection<DownloadModelTafseer>();
        /// <summary>
        /// Filled once in LoadData with every language whose short_name is not "ar"; it feeds
        /// cmbCategoryFilter.
        /// </summary>
        public ObservableCollection<languages> CategoryTranslations = new ObservableCollection<languages>();
        /// <summary>
        /// When true, both check handlers return at once, so IsCheck changes are not forwarded to
        /// the open-tab control.
        /// </summary>
        public bool FromOutPage = false;
        /// <summary>
        /// Holds the Tag of the chosen sort item. The language filter sets it to null, which sends
        /// FilterAndSortTafseerList to its language branch.
        /// </summary>
        string sortType = "Download";

        public ListTarjamaUC()
        {
            // Sources are bound before LoadData so rows added later by the dispatcher appear
            // without rebinding.
            InitializeComponent();
            cmbCategoryFilter.ItemsSource = CategoryTranslations;
            lvTarjamas.ItemsSource = TarjamaListView;
            LoadData();
        }


        /// <summary>
        /// Rebuilds the rows on every call, but the guard below keeps the language list from being
        /// added twice.
        /// </summary>
        public void LoadData()
        {
            // If no book has this id, LoadTarjamasAsync gets null and returns without touching the
            // list.
            var bookTarjama = SqliteDContext.Books.Where(x => x.books_id == 500201).FirstOrDefault();
            // Not awaited; the rows are filled later on the dispatcher, after this method returns.
            LoadTarjamasAsync(bookTarjama);


            if (CategoryTranslations.Count > 0)
                return;
            foreach (var language in SqliteDContext.languages.Where(x => x.short_name != "ar").ToList())
            {
                CategoryTranslations.Add(language);
            }
        }

        /// <summary>
        /// Recomputes ticks from the given tabs: every row is unticked first, then a row whose id
        /// matches any tab is ticked and enabled. Rows with no match keep their IsEnable value.
        /// </summary>
        public void RefrechTarjamaList(List<TarjamaOpen> TarjamaListTabs)
        {
            foreach (var item in TarjamaListView)
            {
                item.IsCheck = false;
                foreach (var TarjamaTab in TarjamaListTabs)
                {
                    if (item.Book.books_id == TarjamaTab.Book.books_id)
                    {
                        // If the tab list holds the same id twice, this guard sets the row only
                        // once.
                        if (!item.IsCheck)
                        {
                            item.IsCheck = true;
                            item.IsEnable = true;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Returns as soon as the worker task is started, because the Task.Run below is not
        /// awaited.
        /// </summary>
        public async Task LoadTarjamasAsync(Books book)
        {
            if (book == null)
                return;
            Book = book;
            // Uses a fresh context inside the task instead of the field. Rows follow
            // Download_Status descending, so statuses 1, 0, 1 are listed as 1, 1, 0.
            Task.Run(() =>
            {
                //get all Tarjama to bookList 
                var listBook = new SqliteDContextService().Books.Where(x => x.books_id != book.books_id && x.Type == 2 && x.is_free == 1).OrderByDescending(o => o.Download_Status).ToList();
                // Both InvokeAsync calls are queued at the same priority, so the tick-and-rename
                // step runs after this step has refilled the list.
                Dispatcher.InvokeAsync(() =>
                {
                    //refresh listBook After Download Book 
                    TarjamaListView.Clear();
                        // The given book always comes first and is marked IsDownloaded even when
                        // its status is not 1, while IsEnable and the visibilities still follow
                        // its status.
                        TarjamaListView.Add(new DownloadModelTafseer
                        {
                            Book = book,
                            IsCheck = false,
                            IsEnable = book.Download_Status == 1 ? true : false,
                            IsDownloaded = true,
                            StatusDownloaded = book.Download_Status == 1 ? Visibility.Hidden : Visibility.Visible,
                            StatusRead = book.Download_Status == 1 ? Visibility.Visible : Visibility.Hidden,
                            IsInProgress = book.Download_Status == 1 ? false : true,
                            Status = DownloadStatus.waiting,
                            DownloadPercentage = 0,
                            TotalSize = book.Text_Size,
                            DownloadBookOperation = new DownloadBookOperation()
                        });
                    foreach (var item in listBook)
                    {
                        // Status 1 gives an enabled row with the read button shown; any other
                        // status shows the download button and marks the row in progress. Every
                        // reload resets Status to waiting and the percentage to 0.
                        TarjamaListView.Add(new DownloadModelTafseer
                        {
                            Book = item,
                            IsCheck = false,
                            IsEnable = item.Download_Status == 1,
                            IsDownloaded = (item.Download_Status == 1),
                            StatusDownloaded = item.Download_Status == 1 ? Visibility.Hidden : Visibility.Visible,
                            StatusRead = item.Download_Status == 1 ? Visibility.Visible : Visibility.Hidden,
                            IsInProgress = item.Download_Status == 1 ? false : true,
                            Status = DownloadStatus.waiting,
                            DownloadPercentage = 0,
                            TotalSize = item.Text_Size,
                            DownloadBookOperation = new DownloadBookOperation()
                        });
                    }
                });
                Dispatcher.InvokeAsync(() =>
                {
                    // Null until the tab control exists, in which case no row is pre-ticked.
                    if (TarjamaView.TarjamaOpenUCCode != null)
                    {
                        var TarjamaListTabs = TarjamaView.TarjamaOpenUCCode.TarjamaListTabs;
                        if (TarjamaListTabs.Count > 0)
                        {
                            foreach (var TarjamaTab in TarjamaListTabs)
                            {
                                for (int i = 0; i < TarjamaListView.Count; i++)
                                {
                                    if (TarjamaTab.Book.books_id == TarjamaListView[i].Book.books_id)
                                    {
                                        TarjamaListView[i].IsCheck = true;
                                    }
                                }

                            }

                        }
                    }

                    // Changes Lang on the Book objects themselves, and the language filter
                    // compares against these local names. A value with no matching short_name is
                    // left as it is.
                    SqliteDContextService db = new SqliteDContextService();
                    for (int i = 0; i < TarjamaListView.Count; i++)
                    {
                        var item = db.languages.Where(l => l.short_name == TarjamaListView[i].Book.Lang).FirstOrDefault();
                        if (item != null)
                            TarjamaListView[i].Book.Lang = item.local_name;
                    }

                    lvTarjamas.ItemsSource = TarjamaListView;
                    txtTotal.Text = lvTarjamas.Items.Count.ToString();
                });
            });

        }
        private void txtSearchTarjamaName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Whitespace-only input counts as empty and restores the full list.
            if (!string.IsNullOrWhiteSpace(txtSearchTarjamaName.Text.Trim()))
            {
                // The helper's output is used as a regular expression, and the title is matched in
                // lower case.
                string searchTxt = TextHelper.AllowHamzatAndAlela(txtSearchTarjamaName.Text, true, false);
                var results = TarjamaListView.Where(item => Regex.IsMatch(item.Book.Title.ToLower(), searchTxt.ToLower()));
                try
                {
                    // Where is lazy, so an invalid pattern throws only here in ToList; the catch
                    // then keeps the previous ItemsSource. The search always runs over the full
                    // list and ignores any sort or filter.
                    lvTarjamas.ItemsSource = results.ToList();
                }
                catch (ArgumentException)
                {
                    // An incomplete pattern leaves the current view as it is.
                }
            }
            else
            {
                lvTarjamas.ItemsSource = TarjamaListView;
            }
            // Counts what is displayed, so after a search it shows the number of matches.
            txtTotal.Text = lvTarjamas.Items.Count.ToString();
        }

        /// <summary>
        /// Same reload as LoadData, without the language list.
        /// </summary>
        private void btnTarjamaList_Click(object sender, RoutedEventArgs e)
        {
            //get all Tarjama to bookList 
            var bookTarjama = SqliteDContext.Books.Where(x => x.books_id == 500201).FirstOrDefault();
            LoadTarjamasAsync(bookTarjama);
        }
        private void btnRefrechTarjamaList_Click(object sender, RoutedEventArgs e)
        {
            // If Book was never set, LoadTarjamasAsync returns without doing anything.
            LoadTarjamasAsync(Book);
        }

        private void chkTarjama_Checked(object sender, RoutedEventArgs e)
        {
            if (FromOutPage)
                return;
            CheckBox? chk = sender as CheckBox;
            DownloadModelTafseer? item = chk.DataContext as DownloadModelTafseer;
            // Acts only when the row's IsCheck is already true.
            if (item.IsCheck)
            {
                if (TarjamaView.TarjamaOpenUCCode != null)
                    TarjamaView.TarjamaOpenUCCode.AddTarjamaWithRemoveByBookId(item.Book.books_id, true);

                // Looks up the first row in the full list with the same id and makes sure it is
                // ticked too.
                var tarjama = TarjamaListView.Where(x => x.Book.books_id == item.Book.books_id).FirstOrDefault();
                if (tarjama != null)
                {
                    if (tarjama.IsCheck == false)
                        tarjama.IsCheck = true;
                }
            }
        }


        public void chkTarjama_Unchecked(object sender, RoutedEventArgs e)
        {
            if (FromOutPage)
                return;
            CheckBox? chk = sender as CheckBox;
            DownloadModelTafseer? item = chk.DataContext as DownloadModelTafseer;
            // Returns early if the sender's DataContext is not a row.
            if (item == null)
                return;
            if (!item.IsCheck)
            {
                TarjamaView.TarjamaOpenUCCode.AddTarjamaWithRemoveByBookId(item.Book.books_id, false);

                var tarjama = TarjamaListView.Where(x => x.Book.books_id == item.Book.books_id).FirstOrDefault();
                if (tarjama != null)
                {
                    if (tarjama.IsCheck == true)
                        tarjama.IsCheck = false;
                }


            }
        }

        private void btnDownloadSelectBook_Click(object sender, RoutedEventArgs e)
        {
            var btnDownload = sender as Button;
            var bookListView = btnDownload.DataContext as DownloadModelTafseer;
            // Re-reads the book from the database so the status check uses its current
            // Download_Status rather than the one loaded with the list.
            var bookTarjama = new SqliteDContextService().Books.Where(x => x.books_id == bookListView.Book.books_id).FirstOrDefault();
            bookListView.Book = bookListView.Book = bookTarjama;
            if (bookTarjama.Download_Status == 1)//book is already downloaded
                return;
            //remove leftovers of a failed download
            var book_part_del = SqliteDContextUser.books_parts.Where(c => c.Book_Id == bookTarjama.books_id).ToList();
            var books_index = SqliteDContextUser.books_indexs.Where(c => c.books_id == bookTarjama.books_id).ToList();
            var books_pages = SqliteDContextUser.books_pages.Where(c => c.Books_Id == bookTarjama.books_id).ToList();
            if (book_part_del != null)
                SqliteDContextUser.books_parts.RemoveRange(book_part_del);
            
            if (books_index != null)
                SqliteDContextUser.books_indexs.RemoveRange(books_index);
            if (books_pages != null)
                SqliteDContextUser.books_pages.RemoveRange(books_pages);
            SqliteDContextUser.SaveChanges();

            if (bookListView.DownloadBookOperation == null)
                bookListView.DownloadBookOperation = new DownloadBookOperation();

            // Click states: waiting, 0 or failed starts a download, inprogress cancels it, and
            // cancled goes back to waiting at 0 percent. So from cancled, two clicks are needed to
            // start again.
            if (bookListView.Status == DownloadStatus.waiting || (int)bookListView.Status == 0 || bookListView.Status == DownloadStatus.failed)
            {
                // Not awaited; the handler returns while the download goes on.
                Download(bookListView);
            }
            else if (bookListView.Status == DownloadStatus.inprogress)
            {

                // Cancels the token of the running operation; Download replaces it with a new one
                // on the next start.
                bookListView.DownloadBookOperation.cts.Cancel();
                bookListView.Status = DownloadStatus.cancled;
            }
            else if (bookListView.Status == DownloadStatus.cancled)
            {
                bookListView.Status = DownloadStatus.waiting;
                bookListView.DownloadPercentage = 0;
            }
        }

        private async Task Download(DownloadModelTafseer downloadModel)
        {
            // A token that is already cancelled is replaced, and the "Canceled" mode runs without
            // adding the row to DownloadTafseerList. Otherwise the row is queued first and the
            // "All" mode runs.
            if (downloadModel.DownloadBookOperation.cts.IsCancellationRequested)
            {
                downloadModel.DownloadBookOperation.cts = new CancellationTokenSource();
                await downloadModel.DownloadBookOperation.DownloadContentAsyc("Canceled", false);
            }
            else
            {
                downloadModel.DownloadBookOperation.DownloadTafseerList.Add(downloadModel);
                downloadModel.DownloadBookOperation.cts = new CancellationTokenSource();
                await downloadModel.DownloadBookOperation.DownloadContentAsyc("All", false);
            }

        }

        private void cmbSortType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads the sort key from the selected item's Tag; if nothing is selected, sortType
            // keeps its last value.
            if (cmbSortType.Items.Count > 0 && cmbSortType.SelectedItem != null)
                sortType = (string)((cmbSortType.SelectedItem as ComboBoxItem).Tag);
            // Clearing the language box fires its handler with a null item, and that handler
            // returns at once.
            cmbCategoryFilter.SelectedItem = null;

            // Passes a null language, so only the Alfa or Download branch gives a non-empty
            // result.
            FilterAndSortTafseerList(TarjamaListView.ToList(), null);
        }

        private void cmbCategoryFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The language is read here, before the sort box is cleared below; that clearing can
            // run cmbSortType_SelectionChanged again. The call at the end of this method decides
            // what the list finally shows.
            languages langCombox = cmbCategoryFilter.SelectedItem as languages;
            if (langCombox == null)
                return;
            sortType = null;
            cmbSortType.SelectedItem = null;
            FilterAndSortTafseerList(TarjamaListView.ToList(), langCombox.local_name);
        }

        /// <summary>
        /// Sorts or filters the given rows into lvTarjamas. Empty input returns and leaves the
        /// current view and total as they are.
        /// </summary>
        private void FilterAndSortTafseerList(List<DownloadModelTafseer> downloadModelTafseers, string shotLang)
        {
            if (downloadModelTafseers.Count == 0)
                return;

            // Collects ids of type 2 rows whose Lang equals the given local name; they are used
            // only when sortType is neither Alfa nor Download.
            var downloadedtafaseerList = downloadModelTafseers.Where(x => x.Book.Type == 2 && x.Book.Lang == shotLang).ToList();
            List<long> iDs = new();
            foreach (var item in downloadedtafaseerList)
            {
                iDs.Add(item.Book.books_id);
            }

            if (sortType == "Alfa")
            {
                lvTarjamas.ItemsSource = downloadModelTafseers.OrderBy(x => x.Book.Title).ToList();
            }

            else if (sortType == "Download")
            {
                lvTarjamas.ItemsSource = downloadModelTafseers.OrderByDescending(x => x.Book.Download_Status).ToList();
            }
            else
            {
                // Reached when sortType is null or an unknown tag, and shows only the rows from
                // the chosen language.
                lvTarjamas.ItemsSource = downloadModelTafseers.Where(x => iDs.Contains(x.Book.books_id)).ToList();
            }
            txtTotal.Text = lvTarjamas.Items.Count.ToString();
        }

        private void lvTarjamas_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = lvTarjamas.SelectedItem as DownloadModelTafseer;
            if (item == null)
                return;
            // Only downloaded rows toggle their tick, so clicking a row that is not downloaded
            // changes nothing.
            if (item.Book.Download_Status == 1)
            {
                if (!item.IsCheck)
                    item.IsCheck = true;
                else
                    item.IsCheck = false;
            }
            // Clearing the selection lets the same row be clicked again. It also fires this
            // handler once more, and that call returns at the null check.
            lvTarjamas.SelectedIndex = -1;
        }

        private void Icon_Information_click(object sender, RoutedEventArgs e)
        {
            // The popup gets the row's Book, whose Lang may already hold the local name.
            var item = (sender as Button).DataContext as DownloadModelTafseer;
            if (item == null)
                return;
            settingsPopupWindow = new SettingsPopupWindow("BookInfo", item.Book);
            settingsPopupWindow.Width = 850;
            settingsPopupWindow.Height = 630;
            // Converts the theme's PrimaryDark colour to text and back to a brush for the title
            // bar.
            settingsPopupWindow.WindowTitleBrush = (Brush)new BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark.Color.ToString())!;
            // Modal, so the selection is cleared only after the popup closes.
            settingsPopupWindow.ShowDialog();
            lvTarjamas.SelectedIndex = -1;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closes the home page's left drawer only if it is open.
            if (HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
                HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = false;
        }

    }
}

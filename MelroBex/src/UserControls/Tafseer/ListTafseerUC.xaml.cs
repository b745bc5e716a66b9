/*
 * Shows a list of tafseer books that can be filtered, sorted, ticked and downloaded. One fixed
 * book is shown first, followed by the other free books of Type 1. LoadTafseersAsync fills the
 * static TafseerListView. Every search, category or sort change then builds a new filtered and
 * sorted list from it and assigns that list to lvTafseers.ItemsSource, so the view shows a copy
 * rather than the collection itself. Ticking a row is forwarded to TafseerView.TafseerOpenUCCode
 * by book id. The download button clears the book's rows in the user database and then starts or
 * cancels a download through the row's DownloadBookOperation.
 */
using MelroBex.Helpers;
using MelroBex.Models;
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
using System.Windows.Controls.Primitives;

namespace MelroBex.UserControls.Tafseer
{
    /// <summary>
    /// Interaction logic for ListTafseerUC.xaml
    /// </summary>
    public partial class ListTafseerUC : UserControl
    {
        /// <summary>
        /// Static, so every instance of this control shares the same list; each LoadTafseersAsync
        /// call clears and refills it for all of them.
        /// </summary>
        public static ObservableCollection<DownloadModelTafseer> TafseerListView = new ObservableCollection<DownloadModelTafseer>();
        /// <summary>
        /// Bound to the category combo box; LoadData fills it only while it is empty, so repeated
        /// LoadData calls add no duplicates.
        /// </summary>
        public ObservableCollection<category_translation> CategoryTranslations = new ObservableCollection<category_translation>();
        
        /// <summary>
        /// Used on the UI thread; the background query in LoadTafseersAsync creates its own context
        /// instead.
        /// </summary>
        private SqliteDContextService sqliteDContext = new SqliteDContextService();
        private SqliteDContextServiceUser sqliteDContextUser = new SqliteDContextServiceUser();
        /// <summary>
        /// The value 1 is the default filter, which FilterAndSortTafseerList maps to category 10001
        /// instead of querying category 1.
        /// </summary>
        private long catID = 1;

        private SettingsPopupWindow settingsPopupWindow;
        private Books Book;
        /// <summary>
        /// Must equal one of the four strings FilterAndSortTafseerList compares; any other value
        /// leaves the list view's source unchanged.
        /// </summary>
        private string sortType = "Download";
        public bool FromOutPage;
        public ListTafseerUC()
        {
            InitializeComponent();
            cmbCategoryFilter.ItemsSource = CategoryTranslations;
            lvTafseers.ItemsSource = TafseerListView;
            LoadData();
        }
        /// <summary>
        /// Loads the list around the book with the hard-coded id 500121, then fills the category
        /// combo with the entries whose parent_id is 1.
        /// </summary>
        public void LoadData()
        {
            var book = sqliteDContext.Books.Where(x => x.books_id == 500121).FirstOrDefault();
            LoadTafseersAsync(book);

            if (CategoryTranslations.Count == 0)
            {
                foreach (var catItem in sqliteDContext.category_translation.Where(x => x.parent_id == 1).ToList())
                {
                    CategoryTranslations.Add(catItem);
                }
            }
        }
        /// <summary>
        /// Resets every row's tick, then ticks and enables each row whose book id matches an open
        /// tab. For example, if only book 7 is open, row 7 ends up checked and enabled, and every
        /// other row is unchecked with IsEnable left unchanged.
        /// </summary>
        public void RefrechTafseerList(List<TafseerOpen> TafseerListTabs)
        {
            foreach (var tafInList in TafseerListView)
            {
                tafInList.IsCheck = false;
                //Chcek Books Open in Home and checked That Book
                foreach (var BookItem in TafseerListTabs)
                {
                    if (tafInList.Book.books_id == BookItem.Book.books_id)
                    {
                        if (!tafInList.IsCheck)
                        {
                            tafInList.IsCheck = true;
                            tafInList.IsEnable = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns as soon as the background task is started, without waiting for the list to fill;
        /// a null book leaves the list and the stored Book untouched.
        /// </summary>
        public async Task LoadTafseersAsync(Books book)
        {
            //Bind Depend after Selected Book
            if (book == null)
                return;

            // Kept so that the refresh button can reload around the same book.
            this.Book = book;
            Task.Run(() =>
           {
               var sqliteDContext = new SqliteDContextService();
               // Excludes the given book, because it is added separately as the first row.
               List<Books> listBook = sqliteDContext.Books.Where(x => x.books_id != book.books_id && x.Type == 1 && x.is_free == 1).OrderByDescending(o => o.Download_Status).ToList();

               Dispatcher.InvokeAsync(() =>
               {
                   TafseerListView.Clear();

                   // The given book is always marked IsDownloaded; its other flags follow
                   // Download_Status == 1, so it is enabled and readable only once it has been
                   // downloaded.
                   TafseerListView.Add(new DownloadModelTafseer { Book = book, IsCheck = false, IsEnable = (book.Download_Status == 1) ? true : false, IsDownloaded = true, StatusDownloaded = (book.Download_Status == 1) ? Visibility.Collapsed : Visibility.Visible, StatusRead = (book.Download_Status == 1) ? Visibility.Visible : Visibility.Collapsed, IsInProgress = (book.Download_Status == 1) ? false : true, Status = DownloadStatus.waiting, DownloadPercentage = 0, TotalSize = book.Text_Size, DownloadBookOperation = new DownloadBookOperation() });
                   foreach (var item in listBook)
                   {
                       TafseerListView.Add(new DownloadModelTafseer { Book = item, IsCheck = false, IsEnable = (item.Download_Status == 1) ? true : false, IsDownloaded = (item.Download_Status == 1) ? true : false, StatusDownloaded = (item.Download_Status == 1) ? Visibility.Collapsed : Visibility.Visible, StatusRead = (item.Download_Status == 1) ? Visibility.Visible : Visibility.Collapsed, IsInProgress = (item.Download_Status == 1) ? false : true, Status = DownloadStatus.waiting, DownloadPercentage = 0, TotalSize = item.Text_Size, DownloadBookOperation = new DownloadBookOperation() });
                   }
               });

               // Queued after the fill above from the same thread at the same priority, so it runs
               // only once the list has been rebuilt.
               Dispatcher.InvokeAsync(() =>
               {
                   if (TafseerView.TafseerOpenUCCode != null)
                   {
                       var SelectedTabId = TafseerView.TafseerOpenUCCode.TafseerListTabs;
                       if (SelectedTabId.Count > 0)
                           foreach (var item in SelectedTabId)
                           {
                               // Ticks the rows whose book is already open in a tab, so the list
                               // matches what the home view shows.
                               for (int i = 0; i < TafseerListView.Count; i++)
                               {
                                   if (item.Book.books_id == TafseerListView[i].Book.books_id)
                                   {
                                       TafseerListView[i].IsCheck = true;
                                   }
                               }
                           }
                   }

                   // Passes a copy, so the filter and sort never change TafseerListView itself.
                   FilterAndSortTafseerList(TafseerListView.ToList());
               });

           });
        }

        /// <summary>
        /// Treats the normalised search text as a regular expression and matches it against
        /// lower-cased titles before the category filter and sort are applied.
        /// </summary>
        private void txtSearchTafseerName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(txtSearchTafseerName.Text.Trim()))
            {
                var searchTxt = TextHelper.AllowHamzatAndAlela(txtSearchTafseerName.Text, true, false);
                List<DownloadModelTafseer> filterlist;
                try
                {
                    // Text that is not a valid pattern throws ArgumentException, and the view then
                    // keeps its previous contents until the next keystroke.
                    filterlist = TafseerListView.Where(item => Regex.IsMatch(item.Book.Title.ToLower(), searchTxt.ToLower())).ToList();
                }
                catch (ArgumentException)
                {
                    return;
                }

                // Handled here because FilterAndSortTafseerList returns early on an empty list and
                // would leave the old rows and total on screen.
                if (filterlist.Count == 0)
                {
                    lvTafseers.ItemsSource = filterlist;
                    txtTotal.Text = "0";
                    return;
                }

                FilterAndSortTafseerList(filterlist);
            }
            else
            {
                // Clearing the search shows the full list again, still filtered and sorted.
                FilterAndSortTafseerList(TafseerListView.ToList());
            }
        }

        /// <summary>
        /// Keeps only the rows whose book id appears in books_category for the current category,
        /// then orders them by sortType. For example, with catID 1 and sort "Alfa", only books
        /// linked to category 10001 remain, ordered by Title. An empty input list returns
        /// immediately and leaves the view unchanged.
        /// </summary>
        private void FilterAndSortTafseerList(List<DownloadModelTafseer> downloadModelTafseers)
        {
            if (downloadModelTafseers.Count == 0)
                return;

            List<books_category> filteredList = new List<books_category>();

            if (catID == 1)
            {
                filteredList = sqliteDContext.books_category.Where(x => x.category_id == 10001L).ToList();
            }
            else
            {
                filteredList = sqliteDContext.books_category.Where(x => x.category_id == catID).ToList();
            }

            List<long> IDs = new List<long>();
            foreach (var item in filteredList)
            {
                IDs.Add(item.books_id);
            }

            // "QarnNumber" orders by the book's Category_Id, and "Download" puts higher
            // Download_Status values first.
            if (sortType == "Alfa")
            {
                lvTafseers.ItemsSource = downloadModelTafseers.Where(x => IDs.Contains(x.Book.books_id)).OrderBy(x => x.Book.Title).ToList();
            }
            else if (sortType == "AuthorName")
            {
                lvTafseers.ItemsSource = downloadModelTafseers.Where(x => IDs.Contains(x.Book.books_id)).OrderBy(x => x.Book.Author_Name).ToList();
            }
            else if (sortType == "QarnNumber")
            {
                lvTafseers.ItemsSource = downloadModelTafseers.Where(x => IDs.Contains(x.Book.books_id)).OrderBy(x => x.Book.Category_Id).ToList();
            }
            else if (sortType == "Download")
            {
                lvTafseers.ItemsSource = downloadModelTafseers.Where(x => IDs.Contains(x.Book.books_id)).OrderByDescending(x => x.Book.Download_Status).ToList();
            }
            // Counted from the view, so the total reflects the filtered rows and not
            // TafseerListView.
            txtTotal.Text = lvTafseers.Items.Count.ToString();
        }

        /// <summary>
        /// Reloads around the fixed book, as LoadData does, and discards the current Book.
        /// </summary>
        private void btnTafseerList_Click(object sender, RoutedEventArgs e)
        {
            var book = sqliteDContext.Books.Where(x => x.books_id == 500121).FirstOrDefault();
            LoadTafseersAsync(book);
        }

        private void btnRefrechTafseerList_Click(object sender, RoutedEventArgs e)
        {
            LoadTafseersAsync(Book);
        }

        /// <summary>
        /// Runs after the binding has set IsCheck, so the check on item.IsCheck confirms the tick
        /// before the book is added to the open tafseers.
        /// </summary>
        private void chkTafseer_Checked(object sender, RoutedEventArgs e)
        {
            var checkbox = sender as CheckBox;
            var item = checkbox.DataContext as DownloadModelTafseer;
            if (item.IsCheck)
            {
                // isAdd: true adds the book; the unchecked handler passes false for the same book
                // id.
                TafseerView.TafseerOpenUCCode.AddTafseerWithRemoveByBookId(item.Book.books_id, isAdd: true);
                var findItemInList = TafseerListView.Where(x => x.Book.books_id == item.Book.books_id).FirstOrDefault();
                if (findItemInList != null)
                {
                    if (!findItemInList.IsCheck)
                    {
                        findItemInList.IsCheck = true;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the book from the open tafseers when its row is unticked; rows without a
        /// DownloadModelTafseer context are ignored.
        /// </summary>
        public void chkTafseer_Unchecked(object sender, RoutedEventArgs e)
        {
            var checkbox = sender as CheckBox;
            var item = checkbox.DataContext as DownloadModelTafseer;
            if (item == null)
                return;
            if (!item.IsCheck)
            {
                TafseerView.TafseerOpenUCCode.AddTafseerWithRemoveByBookId(item.Book.books_id, isAdd: false);
                var findItemInList = TafseerListView.Where(x => x.Book.books_id == item.Book.books_id).FirstOrDefault();
                if (findItemInList != null)
                {
                    if (findItemInList.IsCheck)
                    {
                        findItemInList.IsCheck = false;
                    }
                }
            }
        }

        /// <summary>
        /// Acts as a toggle on a row's download state. It first reloads the book so that
        /// Download_Status is current, and returns if the book has already been downloaded.
        /// </summary>
        private void btnDownloadSelectBook_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var bookListView = button.DataContext as DownloadModelTafseer;
            var bookTafseer = sqliteDContext.Books.Where(x => x.books_id == bookListView.Book.books_id).FirstOrDefault();
            bookListView.Book = bookListView.Book = bookTafseer;
            if (bookTafseer.Download_Status == 1)
                return;

            // Deletes any parts, indexes and pages already stored for this book in the user
            // database, so that a new download starts from no rows.
            var books_Part = sqliteDContextUser.books_parts.Where(c => c.Book_Id == bookTafseer.books_id).ToList();
            var books_index = sqliteDContextUser.books_indexs.Where(c => c.books_id == bookTafseer.books_id).ToList();
            var books_Pages = sqliteDContextUser.books_pages.Where(c => c.Books_Id == bookTafseer.books_id).ToList();
            if (books_Part != null)
            {
                sqliteDContextUser.books_parts.RemoveRange(books_Part);
            }
            if (books_index != null)
            {
                sqliteDContextUser.books_indexs.RemoveRange(books_index);
            }
            if (books_Pages != null)
            {
                sqliteDContextUser.books_pages.RemoveRange(books_Pages);
            }
            sqliteDContextUser.SaveChanges();

            if (bookListView.DownloadBookOperation == null)
                bookListView.DownloadBookOperation = new DownloadBookOperation();

            // The row's Status decides the action. Waiting, zero or failed starts a download. In
            // progress cancels the token and marks the row canceled. Canceled resets the row to
            // waiting at 0 percent, so the next click downloads again.
            if (bookListView.Status == DownloadStatus.waiting || bookListView.Status == 0 || bookListView.Status == DownloadStatus.failed)
            {
                Download(bookListView);
            }
            else if (bookListView.Status == DownloadStatus.inprogress)
            {
                bookListView.DownloadBookOperation.cts.Cancel();
                bookListView.Status = DownloadStatus.cancled;
            }
            else if (bookListView.Status == DownloadStatus.cancled)
            {
                bookListView.Status = DownloadStatus.waiting;
                bookListView.DownloadPercentage = 0;
            }

            // Unticks the row after any download action, so a book that is not yet downloaded is
            // not left selected.
            var findItemInList = TafseerListView.Where(x => x.Book.books_id == bookListView.Book.books_id).FirstOrDefault();
            if (findItemInList != null)
            {
                findItemInList.IsCheck = false;
            }
        }
        /// <summary>
        /// Replaces the CancellationTokenSource before each call, so the operation always starts
        /// with a token that has not been cancelled.
        /// </summary>
        private async Task Download(DownloadModelTafseer downloadModel)
        {
            // A cancel that was already requested sends the "Canceled" mode; otherwise the row is
            // queued in DownloadTafseerList and run with "All".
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

        /// <summary>
        /// A null selection returns the filter to the default catID 1; the list is filtered again
        /// even when the combo box has no items.
        /// </summary>
        private void cmbCategoryFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbCategoryFilter.Items.Count > 0)
            {
                if (cmbCategoryFilter.SelectedItem == null)
                {
                    catID = 1;
                }
                else
                {
                    catID = (cmbCategoryFilter.SelectedItem as category_translation).category_id.Value;
                }
            }
            FilterAndSortTafseerList(TafseerListView.ToList());
        }

        /// <summary>
        /// The selected ComboBoxItem's Tag string becomes sortType, so each Tag must match one of
        /// the names FilterAndSortTafseerList checks.
        /// </summary>
        private void cmbSortType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbSortType.Items.Count > 0)
            {
                if (cmbSortType.SelectedItem == null)
                {
                    sortType = "Download";
                }
                else
                {
                    sortType = (string)(cmbSortType.SelectedItem as ComboBoxItem).Tag;
                }
            }
            FilterAndSortTafseerList(TafseerListView.ToList());
        }

        /// <summary>
        /// Clicking a downloaded row toggles its tick; rows that are not downloaded ignore the
        /// click.
        /// </summary>
        private void lvTafseers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItem = lvTafseers.SelectedItem as DownloadModelTafseer;
            if (selectedItem == null)
                return;

            if (selectedItem.Book.Download_Status == 1)
            {
                if (!selectedItem.IsCheck)
                {
                    selectedItem.IsCheck = true;
                }
                else
                {
                    selectedItem.IsCheck = false;
                }
            }
            // Clears the selection so the same row can be clicked again to toggle; the
            // SelectionChanged this raises has no selected item and returns early.
            lvTafseers.SelectedIndex = -1;
        }
        /// <summary>
        /// Opens the book-info popup for the row's book as a modal dialog, with its title colour
        /// taken from the current Material Design theme.
        /// </summary>
        private void Icon_Information_click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var bookListView = button.DataContext as DownloadModelTafseer;
            if (bookListView == null)
                return;
            settingsPopupWindow = new SettingsPopupWindow("BookInfo", bookListView.Book);
            settingsPopupWindow.Width = 850;
            settingsPopupWindow.Height = 630;
            // The theme colour is turned into a string and parsed back by BrushConverter to get a
            // Brush.
            settingsPopupWindow.WindowTitleBrush = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter()
                .ConvertFrom(new MaterialDesignThemes.Wpf.PaletteHelper()
                 .GetTheme().PrimaryDark.Color.ToString());
            // Blocks until the popup closes; the selection is cleared afterwards.
            settingsPopupWindow.ShowDialog();
            lvTafseers.SelectedIndex = -1;
        }

        /// <summary>
        /// Closes the home page's left drawer only if it is open.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
                HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = false;
        }
    }
}

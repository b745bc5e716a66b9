/*
 * Shows a paged, filterable and sortable list of type-3 books from the local SQLite database, each
 * joined with its category row, and lets the user open, inspect or download them. The category
 * combo, sort combo, sort buttons and search box each store their choice in CatID, SortBy or the
 * text box, reset to page one, and call LoadBooksSqlite. That method rebuilds BooksListView from a
 * fresh query, or appends to it when the page index is above zero. The Next and Previous buttons
 * clear the list first, so they replace the page, while scrolling to the bottom appends the next
 * page. A row's tick mirrors whether the book is open in the shared BooksOpenPage tabs, and the
 * download button clears the book's stored content before starting, cancelling or resetting its
 * download.
 */
using MaterialDesignThemes.Wpf;
using Microsoft.EntityFrameworkCore;
using MelroBex.Core.Helpers;
using MelroBex.Helpers;
using MelroBex.Models;
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.Views.Popup;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MelroBex.UserControls.AlomQuran
{
    /// <summary>
    /// Interaction logic for ListAlomQuranUC.xaml
    /// </summary>
    public partial class ListAlomQuranUC : UserControl
    {
        /// <summary>
        /// Holds the most recent info dialog opened by either info button, which replace it on each
        /// click.
        /// </summary>
        SettingsPopupWindow settingsPopupWindow;
        /// <summary>
        /// Bound to lvBooks as its ItemsSource; it holds one model per row of every page loaded
        /// since the last reset.
        /// </summary>
        public ObservableCollection<DownloadModelTafseer> BooksListView = new ObservableCollection<DownloadModelTafseer>();
        /// <summary>
        /// Filter entries for cmbCategoryFilter and the lookup LoadBooksSqlite uses to fill each
        /// book's Category_Name.
        /// </summary>
        public ObservableCollection<category_translation> CategoryTranslations = new ObservableCollection<category_translation>();
        /// <summary>
        /// User database holding the downloaded parts, indexes and pages that the download button
        /// deletes.
        /// </summary>
        SqliteDContextServiceUser sqliteDContextUser = new SqliteDContextServiceUser();
        SqliteDContextService sqliteDContext = new SqliteDContextService();
        /// <summary>
        /// Starts as Downloaded, so the first load follows the Downloaded branch of
        /// SortBooksFilter.
        /// </summary>
        BookOrder SortBy = BookOrder.Downloaded;
        /// <summary>
        /// Zero means no category filter; the default combo entry has category_id 0 and selects
        /// this.
        /// </summary>
        long CatID = 0;
        /// <summary>
        /// Paging state: currentPage is zero-based and drives Skip, visiblePage is one-based and is
        /// shown in txtCurrentPage, and the two move together.
        /// </summary>
        int pageSize = 20;
        int currentPage = 0;
        int visiblePage = 1;

        public ListAlomQuranUC()
        {
            InitializeComponent();

            if (CategoryTranslations?.Count > 0)
                return;

            // Categories whose parent_id is 1 are left out, so books in those categories keep
            // whatever Category_Name they already had when loaded.
            List<category_translation> filterCategories = new SqliteDContextService().category_translation.Where(x => x.parent_id != 1).ToList();
            // A leading entry with category_id 0 lets the user clear the filter, because
            // cmbCategoryFilter_SelectionChanged turns that id into CatID 0.
            CategoryTranslations.Add(new category_translation
            {
                category_id = 0,
                category_translation_id = 0,
                category = Properties.Resources.DefulteFilter,
            });
            foreach (category_translation item in filterCategories)
            {
                CategoryTranslations.Add(item);
            }
            cmbCategoryFilter.ItemsSource = CategoryTranslations;
        }

        /// <summary>
        /// Load Books
        /// </summary>
        public void LoadBooksSqlite()
        {

            // Only page zero starts from an empty list; later pages are added after the rows
            // already shown, which gives the scroll-to-load behaviour.
            if (currentPage == 0)
            {
                this.BooksListView.Clear();
                lvBooks.ItemsSource = null;
                lvBooks.Items.Clear();
            }

            // A new context each load, so a book downloaded or synced since is read anew rather than
            // returned as the copy the last load left tracked.
            sqliteDContext = new SqliteDContextService();
            var books = sqliteDContext.Books;
            var categories = sqliteDContext.catagory_AlomQuran;

            // The join yields one row per book-category pair, so a book linked to two categories
            // appears twice and is counted twice.
            var bookCats = books.Join(categories, bookInfo => bookInfo.books_id, catInfo => catInfo.book_Id, (bookInfo, catInfo) => new { bookInfo, catInfo })
                .Where(b => b.bookInfo.Type == 3).Select(x => new BookSearchInfo { book_Info = x.bookInfo, cat_Info = x.catInfo }).OrderBy(x => x.book_Info.Download_Status).ToList();

            // With a category chosen, the list is rebuilt from a second query that also matches
            // category_id, replacing the unfiltered result above.
            if (CatID > 0)
            {
                var books2 = sqliteDContext.Books;
                var categories2 = sqliteDContext.catagory_AlomQuran;
                var bookCats2 = books2.Join(categories2, bookInfo => bookInfo.books_id, catInfo => catInfo.book_Id, (bookInfo, catInfo) => new { bookInfo, catInfo })
                    .Where(b => b.bookInfo.Type == 3 && b.catInfo.category_id == CatID).Select(x => new BookSearchInfo { book_Info = x.bookInfo, cat_Info = x.catInfo });
                bookCats = bookCats2.ToList();
            }

            if (!string.IsNullOrWhiteSpace(this.txtBookName.Text.Trim()))
            {
                // The typed text is regex-escaped before TextHelper.AllowHamzatAndAlela builds the
                // pattern, and both pattern and title are lowercased so the match ignores letter
                // case.
                string searchTxt = TextHelper.AllowHamzatAndAlela(Regex.Escape(this.txtBookName.Text.Trim()), true, false);
                bookCats = bookCats.Where(book => Regex.IsMatch(book.book_Info.Title.ToLower(), searchTxt.ToLower())).ToList();
            }

            // The total is taken after filtering but before paging, so the page count and book
            // count cover all matches, not just this page.
            int totalCount = bookCats.Count();

            // This runs in memory on the list, so its ordering replaces the earlier
            // Download_Status order and books with equal keys keep their prior relative order.
            bookCats = SortBooksFilter(bookCats.AsQueryable()).ToList();

            // For example, currentPage 2 with pageSize 20 skips 40 rows and takes rows 40 to 59,
            // or fewer on the last page.
            var ListChapters = bookCats.Skip(currentPage * pageSize).Take(pageSize).ToList();


            foreach (var item in ListChapters)
            {
                // Looks the category up in the filter list; categories missing from it leave
                // Category_Name untouched.
                category_translation categoryTranslation = CategoryTranslations.Where(x => x.category_id == item.cat_Info.category_id).FirstOrDefault();
                if (categoryTranslation != null)
                {
                    item.book_Info.Category_Name = categoryTranslation.category;
                }

                // Download_Status 1 marks a downloaded book: only those are enabled, show the read
                // state and start with no download in progress. HasPdf is hidden both for an empty
                // PDF_Url and for the literal text "null".
                this.BooksListView.Add(new DownloadModelTafseer
                {
                    Book = item.book_Info,
                    IsCheck = false,
                    IsEnable = item.book_Info.Download_Status == 1,
                    IsDownloaded = item.book_Info.Download_Status == 1,
                    StatusDownloaded = item.book_Info.Download_Status == 1 ? Visibility.Collapsed : Visibility.Visible,
                    StatusRead = item.book_Info.Download_Status == 1 ? Visibility.Visible : Visibility.Collapsed,
                    HasPdf = string.IsNullOrEmpty(item.book_Info.PDF_Url) ? Visibility.Collapsed : item.book_Info.PDF_Url == "null" ? Visibility.Collapsed : Visibility.Visible,
                    IsInProgress = item.book_Info.Download_Status == 1 ? false : true,
                    Status = DownloadStatus.waiting,
                    DownloadPercentage = 0,
                    TotalSize = item.book_Info.Text_Size,
                    DownloadBookOperation = new DownloadBookOperation(),
                });
            }

            // Reapplies the ticks for books that are open in tabs, since every row above was
            // created with IsCheck false.
            RefrechBookOpening();

            lvBooks.ItemsSource = this.BooksListView;
            // No row is selected after a load, so lvBooks_SelectionChanged leaves every tick as it
            // is.
            lvBooks.SelectedIndex = -1;
            txtCurrentPage.Text = visiblePage.ToString();
            // The total page count is written to txtTotalPage, which the Next button and both
            // scroll handlers parse to know when to stop.
            int pagesCount = PagingHelper.GetPagesCount(totalCount, pageSize);
            txtTotalPage.Text = pagesCount.ToString();
            txtTotalBooks.Text = totalCount.ToString();
        }

        /// <summary>
        /// Clears every row's tick first, then ticks each row whose books_id matches a book in the
        /// shared open-tabs list, so ticks always match the tabs and not earlier clicks.
        /// </summary>
        public void RefrechBookOpening()
        {

            var booksOpenPage = Singleton<BooksOpenPage>.Instance;
            for (int i = 0; i < this.BooksListView.Count; i++)
            {
                this.BooksListView[i].IsCheck = false;
            }

            // Mark Book Opening
            foreach (BookOpen item in booksOpenPage.BookListTabs)
            {
                for (int i = 0; i < this.BooksListView.Count; i++)
                {
                    if (item.Book.books_id == this.BooksListView[i].Book.books_id)
                    {
                        this.BooksListView[i].IsCheck = true;
                    }
                }
            }
        }

        /// <summary>
        /// SortBooks
        /// </summary>
        private IQueryable<BookSearchInfo> SortBooksFilter(IQueryable<BookSearchInfo> bookSearchInfos)
        {
            // Name and AuthorName sort ascending; UpdatedBook and Downloaded sort descending, so
            // the newest and the highest Download_Status come first. Order, and any other value,
            // falls to the last branch and sorts by category_id.
            if (SortBy == BookOrder.Name)
            {
                bookSearchInfos = bookSearchInfos.OrderBy(book => book.book_Info.Title);
            }
            else if (SortBy == BookOrder.AuthorName)
            {
                bookSearchInfos = bookSearchInfos.OrderBy(book => book.book_Info.Author_Name);
            }
            else if (SortBy == BookOrder.UpdatedBook)
            {
                bookSearchInfos = bookSearchInfos.OrderByDescending(book => book.book_Info.Updated_At);
            }
            else if (SortBy == BookOrder.Downloaded)
            {
                bookSearchInfos = bookSearchInfos.OrderByDescending(book => book.book_Info.Download_Status);
            }
            else
            {
                bookSearchInfos = bookSearchInfos.OrderBy(book => book.cat_Info.category_id);
            }
            return bookSearchInfos;
        }

        private void cmbCategoryFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An empty selection maps to CatID 0; .Value assumes the chosen entry has a
            // category_id, which the default entry does.
            if (this.cmbCategoryFilter.Items.Count > 0)
            {
                if (this.cmbCategoryFilter.SelectedItem == null)
                {
                    CatID = 0;
                }
                else
                {
                    CatID = (this.cmbCategoryFilter.SelectedItem as category_translation).category_id.Value;
                }
            }

            ResetCurrentPage();
            LoadBooksSqlite();
        }

        private void cmbSortType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected item's Tag must name a BookOrder member; if it does not, TryParse
            // leaves SortBy at the enum's default value. An empty selection goes back to
            // Downloaded.
            if (this.cmbSortType.Items.Count > 0)
            {
                if (this.cmbSortType.SelectedItem == null)
                {
                    SortBy = BookOrder.Downloaded;
                }
                else
                {
                    Enum.TryParse((this.cmbSortType.SelectedItem as ComboBoxItem).Tag.ToString(), out SortBy);
                }
            }

            ResetCurrentPage();
            LoadBooksSqlite();
        }

        private void txtBookName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Both typing and clearing the box go back to page one before the reload.
            ResetCurrentPage();
            LoadBooksSqlite();
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            // Pages are counted from one in txtTotalPage but from zero in currentPage, so with 3
            // pages Next works only while currentPage is 0 or 1.
            if (currentPage < int.Parse(txtTotalPage.Text) - 1)
            {
                // Clearing here is needed because LoadBooksSqlite clears only for page zero;
                // without it the next page would be added after this one.
                BooksListView.Clear();
                IncrementCurrentPage();
                LoadBooksSqlite();
            }
        }

        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentPage > 0)
            {
                // Going back to index 0 is also cleared inside LoadBooksSqlite; for any other
                // index this clear is what stops rows piling up.
                BooksListView.Clear();
                DecrementCurrentPage();
                LoadBooksSqlite();
            }
        }

        /// <summary>
        /// Called before every reload that changes the filter, search or sort, so Skip starts from
        /// the first row again.
        /// </summary>
        public void ResetCurrentPage()
        {
            currentPage = 0;
            visiblePage = 1;
        }

        /// <summary>
        /// The page label is written at once, and LoadBooksSqlite writes it again after loading.
        /// </summary>
        private void IncrementCurrentPage()
        {
            currentPage++;
            visiblePage++;
            this.txtCurrentPage.Text = visiblePage.ToString();
        }

        private void DecrementCurrentPage()
        {
            currentPage--;
            visiblePage--;
            this.txtCurrentPage.Text = visiblePage.ToString();
        }

        private void BtnBookInfoPopup_Click(object sender, RoutedEventArgs e)
        {
            var clickedButton = sender as Button;
            // The row's DataContext, the DownloadModelTafseer itself, is passed to the dialog as
            // is, while Icon_Information_click passes only its Book.
            var hh = clickedButton.DataContext;

            settingsPopupWindow = new SettingsPopupWindow("BookInfo", hh);
            settingsPopupWindow.Width = 850;
            settingsPopupWindow.Height = 630;
            // The title bar colour comes from the current Material Design theme's PrimaryDark
            // colour, turned into a string and back into a brush.
            settingsPopupWindow.WindowTitleBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark.Color.ToString()));
            settingsPopupWindow.Title = Properties.Resources.AlomAlquran;
            // Layout direction follows the localized resources, so right-to-left languages mirror
            // the dialog.
            settingsPopupWindow.FlowDirection = Properties.Resources.FlowDirection == "RightToLeft" ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            settingsPopupWindow.ShowDialog();
        }

        #region SortBy

        /// <summary>
        /// Clicking a downloaded row flips its tick, which opens or closes its tab through the
        /// checkbox handlers; rows not yet downloaded ignore the click.
        /// </summary>
        private void lvBooks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = this.lvBooks.SelectedItem as DownloadModelTafseer;

            if (item == null)
                return;

            if (item.Book.Download_Status == 1)
            {
                if (!item.IsCheck)
                {
                    item.IsCheck = true;
                }
                else
                {
                    item.IsCheck = false;
                }
            }
            // Clearing the selection lets the same row be clicked again to toggle back; it raises
            // this handler once more with no item, which returns at the null check.
            lvBooks.SelectedIndex = -1;
        }

        /// <summary>
        /// These sort buttons reset to page one, so the newly sorted list is reloaded from its
        /// start.
        /// </summary>
        private void SortBy_Alphabetic(object sender, RoutedEventArgs e)
        {
            SortBy = BookOrder.Name;
            ResetCurrentPage();
            LoadBooksSqlite();
        }

        private void SortBy_AuthorName(object sender, RoutedEventArgs e)
        {
            SortBy = BookOrder.AuthorName;
            ResetCurrentPage();
            LoadBooksSqlite();
        }

        private void SortBy_Downloaded(object sender, RoutedEventArgs e)
        {
            SortBy = BookOrder.Downloaded;
            ResetCurrentPage();
            LoadBooksSqlite();
        }

        /// <summary>
        /// This button stores BookOrder.Order, which SortBooksFilter handles in its final branch by
        /// category_id.
        /// </summary>
        private void SortBy_Reads(object sender, RoutedEventArgs e)
        {
            SortBy = BookOrder.Order;
            ResetCurrentPage();
            LoadBooksSqlite();
        }

        private void SortBy_UpdatedBooks(object sender, RoutedEventArgs e)
        {
            SortBy = BookOrder.UpdatedBook;
            ResetCurrentPage();
            LoadBooksSqlite();
        }

        #endregion

        #region Mouse Scrolling
        /// <summary>
        /// Wheel-down scrolling moves one line by hand and, within 20 units of the end, appends the
        /// next page; wheel-up is not handled here.
        /// </summary>
        private void lvBooks_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ListBox listView = sender as ListBox;

            if (e.Delta < 0)
            {
                // The search is depth-first with parents before children, so this takes the first
                // ScrollViewer found inside the list.
                ScrollViewer scrollViewer = FindVisualChildren<ScrollViewer>(listView).FirstOrDefault();
                scrollViewer.LineDown();
                if (scrollViewer.ContentVerticalOffset >= scrollViewer.ScrollableHeight - 20)
                {
                    // The same zero-based guard as the Next button stops loading past the last
                    // page.
                    if (currentPage < int.Parse(txtTotalPage.Text) - 1)
                    {
                        IncrementCurrentPage();
                        LoadBooksSqlite();
                    }
                }
            }
        }

        /// <summary>
        /// Yields each matching element before searching inside it, and keeps searching inside
        /// matches, so nested matches are returned too.
        /// </summary>
        private static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj)
        where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }
                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        private void lvBooks_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            // Only the vertical bar matters; horizontal scroll events return early.
            var scroll = e.OriginalSource as System.Windows.Controls.Primitives.ScrollBar;

            if (scroll.Orientation == System.Windows.Controls.Orientation.Horizontal)
                return;

            //When user reach very bottom
            if (scroll.Value == scroll.Maximum)
            {
                if (currentPage < int.Parse(txtTotalPage.Text) - 1)
                {
                    IncrementCurrentPage();
                    LoadBooksSqlite();

                }
            }
        }
        #endregion

        #region Download Book

        private void chkTafseer_Checked(object sender, RoutedEventArgs e)
        {
            var clickedCheckBox = sender as System.Windows.Controls.CheckBox;
            var booksListView = clickedCheckBox.DataContext as DownloadModelTafseer;

            // When a row becomes ticked, its book is added as an open tab with 0 as the second
            // argument, unless a tab with the same books_id already exists.
            if (booksListView.IsCheck)
            {
                var booksOpenPage = Singleton<BooksOpenPage>.Instance;
                var findBook = booksOpenPage.BookListTabs.Where(x => x.Book.books_id == booksListView.Book.books_id).ToList();
                if (findBook == null)
                    booksOpenPage.AddBooksOpenAsync(booksListView.Book, 0);

                if (findBook.Count == 0)
                    booksOpenPage.AddBooksOpenAsync(booksListView.Book, 0);
            }
        }

        private void chkTafseer_Unchecked(object sender, RoutedEventArgs e)
        {
            var clickedCheckBox = sender as System.Windows.Controls.CheckBox;
            var booksListView = clickedCheckBox.DataContext as DownloadModelTafseer;

            if (booksListView == null)
                return;

            // Unticking a row closes the book's tab in the shared list.
            if (!booksListView.IsCheck)
            {
                var booksOpenPage = Singleton<BooksOpenPage>.Instance;
                booksOpenPage.RemoveBooksOpen(booksListView.Book);
            }
        }

        private void btnDownloadSelectBook_Click(object sender, RoutedEventArgs e)
        {

            var clickedButton = sender as Button;
            var booksListView = clickedButton.DataContext as DownloadModelTafseer;

            // The book is read again from a fresh context, so the check below sees its current
            // Download_Status rather than the one loaded with the list.
            var bookTafseer = new SqliteDContextService().Books.Where(x => x.books_id == booksListView.Book.books_id)
                .FirstOrDefault();
            booksListView.Book = booksListView.Book = bookTafseer;

            if (bookTafseer.Download_Status == 1)
                return;

            // Any parts, indexes and pages already stored for this book in the user database are
            // deleted and saved before any status branch, so a download starts from an empty
            // store.
            var findBookParts = sqliteDContextUser.books_parts.Where(c => c.Book_Id == bookTafseer.books_id).ToList();
            var findBookIndex = sqliteDContextUser.books_indexs.Where(c => c.books_id == bookTafseer.books_id).ToList();
            var findBookPages = sqliteDContextUser.books_pages.Where(c => c.Books_Id == bookTafseer.books_id).ToList();

            if (findBookParts != null)
                sqliteDContextUser.books_parts.RemoveRange(findBookParts);

            if (findBookIndex != null)
                sqliteDContextUser.books_indexs.RemoveRange(findBookIndex);

            if (findBookPages != null)
                sqliteDContextUser.books_pages.RemoveRange(findBookPages);

            sqliteDContextUser.SaveChanges();

            // One button cycles the state: waiting, stopped or failed starts a download; in
            // progress cancels it and marks it cancled; cancled goes back to waiting at 0 percent,
            // so the next click starts again.
            if (booksListView.Status == DownloadStatus.waiting || booksListView.Status == DownloadStatus.stopped || booksListView.Status == DownloadStatus.failed)
            {
                Download(booksListView);
            }
            else if (booksListView.Status == DownloadStatus.inprogress)
            {
                booksListView.DownloadBookOperation.cts.Cancel();
                booksListView.Status = DownloadStatus.cancled;
            }
            else if (booksListView.Status == DownloadStatus.cancled)
            {
                booksListView.Status = DownloadStatus.waiting;
                booksListView.DownloadPercentage = 0;
            }
        }

        private async Task Download(DownloadModelTafseer downloadModel)
        {
            // After a cancel the old token source still reports cancellation, so the restart takes
            // this branch: it gets a new source and runs with "Canceled" instead of adding the row
            // to the list again.
            if (downloadModel.DownloadBookOperation.cts.IsCancellationRequested)
            {
                downloadModel.DownloadBookOperation.cts = new System.Threading.CancellationTokenSource();
                await downloadModel.DownloadBookOperation.DownloadContentAsyc("Canceled", false);
            }
            else
            {
                // A first start adds the row to the operation's DownloadTafseerList and gives it a
                // new token source, which a later click can cancel, before running with "All".
                downloadModel.DownloadBookOperation.DownloadTafseerList.Add(downloadModel);
                downloadModel.DownloadBookOperation.cts = new System.Threading.CancellationTokenSource();
                await downloadModel.DownloadBookOperation.DownloadContentAsyc("All", false);
            }
        }

        #endregion

        private void Icon_Information_click(object sender, RoutedEventArgs e)
        {
            var clickedButton = sender as Button;
            var booksListView = clickedButton.DataContext as DownloadModelTafseer;

            if (booksListView == null)
                return;

            // Shows the same dialog as BtnBookInfoPopup_Click, but passes only the Book and keeps
            // the window's own title and flow direction.
            settingsPopupWindow = new SettingsPopupWindow("BookInfo", booksListView.Book);
            settingsPopupWindow.Width = 850;
            settingsPopupWindow.Height = 630;
            settingsPopupWindow.WindowTitleBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark.Color.ToString()));
            settingsPopupWindow.ShowDialog();

            // Resets the list selection so the click leaves no row selected.
            lvBooks.SelectedIndex = -1;
        }

        /// <summary>
        /// One result row of the book-category join: the book and the category link row it matched.
        /// </summary>
        public class BookSearchInfo
        {
            public Books book_Info { get; set; }
            public catagory_AlomQuran cat_Info { get; set; }
        }
    }
}

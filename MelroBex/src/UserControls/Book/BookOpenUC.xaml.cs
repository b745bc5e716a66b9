/*
 * Opens one book for reading. The constructor reads the book's pages, parts and index rows from
 * the user database and nests the index rows by title level. It then hands the book to the
 * embedded page viewer (BookPagesUCXaml) and to the index list. A left-side panel shows one of
 * index, comments, bookmarks or search results at a time, and the radio buttons are kept in step
 * with it. Clicks in those lists are forwarded to the viewer. The control also tracks the first
 * part's PDF download state, toggles a full-screen layout by walking up the visual tree, and saves
 * an RIS citation file fetched over HTTP.
 */
using GalaSoft.MvvmLight.Command;
using MahApps.Metro.Controls;
using MelroBex.Helpers;
using MelroBex.Models;
using MelroBex.Properties;
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.Views.Popup;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MelroBex.UserControls.Book
{
    /// <summary>
    /// Interaction logic for BookOpenUC.xaml
    /// </summary>
    public partial class BookOpenUC : UserControl, INotifyPropertyChanged
    {
        readonly SqliteDContextService db = new SqliteDContextService();
        /// <summary>
        /// User database context used by the constructor for the page, part and index queries; the
        /// search-history methods open their own fresh contexts instead of using this one.
        /// </summary>
        readonly SqliteDContextServiceUser dbUser = new SqliteDContextServiceUser();
        /// <summary>
        /// Set only by the parameterized constructor; the parameterless constructor leaves it null,
        /// so the members that read Book (PDF check, comment and bookmark lists, book info, RIS
        /// export) depend on the book constructor having run.
        /// </summary>
        readonly Books Book;

        /// <summary>
        /// After the book constructor finishes, this references the same object as Book (assigned
        /// below), so passing either field to a child list gives it the same data.
        /// </summary>
        public Sqlite.DataModel.Books BookDetails = new Sqlite.DataModel.Books();
        
        /// <summary>
        /// Last term handed to the search panel; SearchTextAsync compares the box against it to
        /// decide whether the previous results must be cleared.
        /// </summary>
        private string TextSerarch = "";
        /// <summary>
        /// Filled by LoadUserSearchText with at most ten saved terms, highest id first, and shown
        /// in ListSearchWords.
        /// </summary>
        public ObservableCollection<Sqlite.DataModel.user_search_text> UserSearchTextList = new ObservableCollection<Sqlite.DataModel.user_search_text>();


        /// <summary>
        /// Entries shown in the "more" popup; rebuilt by LoadActionItem.
        /// </summary>
        private readonly ObservableCollection<ActionItem> ActionItemList = new ObservableCollection<ActionItem>();

        /// <summary>
        /// One download operation per control: each Download call appends the current DownloadModel
        /// to its DownloadParts and replaces its cancellation source.
        /// </summary>
        private DownloadPartOperation downloadPartOperation = new DownloadPartOperation();
        
        private ICommand _clickCommand;

        /// <summary>
        /// Selects which branch btnOpenBookFullScreen_Click runs, and is flipped by that handler on
        /// each click.
        /// </summary>
        bool IsFullScreen = false;
        #region Constructor
        /// <summary>
        /// Wires the child-list events before anything else so that ShowHideLeftSide and later
        /// loads can raise them. Books_Parts must be filled before CheckPDFForTextDownloaded and
        /// the part-combo selection, because both read it. pageId is forwarded unchanged to the
        /// viewer.
        /// </summary>
        public BookOpenUC(Books book, LeftSide leftSide, string searchBookCriteria, long? pageId = 0)
        {
            Book = book;
            InitializeComponent();
            DataContext = this;
            IndexListXaml.ListIndexCustomEvent += IndexListsBookUC_ListIndexCustomEvent;
            CommentListXaml.CommentListClickEvent += CommentListXaml_CommentListClickEvent;
            BookMarkListXaml.BookMarkListClickEvent += BookMarkListXaml_BookMarkListClickEvent;
            SearchUCXaml.SearchUCResultCustomEvent += SearchUCXaml_SearchUCResultCustomEvent;
            // Runs before the queries below; the comment and bookmark cases read Book, which is
            // already set at this point.
            ShowHideLeftSide(leftSide);



            #region Book Query
            Book.Books_Pages = dbUser.books_pages.Where(x => x.Books_Id == book.books_id).ToList();

            // Sorting by page_id gives the nesting loop the rows in reading order, so each row can
            // be hung under the most recent row one level above it.
            var BookIndexListt = dbUser.books_indexs.Where(x => x.books_id == book.books_id).OrderBy(x => x.page_id).ToList();
            // Holds only root rows; deeper rows are reached through each row's Children.
            Book.Books_Indexs = new List<Books_Index>();
            Book.Books_Parts = dbUser.books_parts.Where(x => x.Book_Id == book.books_id).OrderBy(x => x.Id).ToList();


            // Example with levels 1,2,3,2,1 in page order: A(1) becomes a root, B(2) goes under A,
            // C(3) goes under B (A's last child), D(2) goes under A after B, and E(1) starts a new
            // root. A row whose expected parent level is missing attaches to the deepest existing
            // ancestor. A non-root row that arrives before any root becomes a root itself. Rows
            // with parent 0 are roots at any level; other rows with levels outside 1–4 are not
            // added.
            foreach (Books_Index item in BookIndexListt)
            {
                if (item.title_level == 1 || item.parent == 0)
                {
                    Book.Books_Indexs.Add(item);
                }
                else
                {
                    if (item.title_level == 2)
                    {
                        // Last root so far; because rows arrive in page order, this is the nearest
                        // preceding top-level entry.
                        var instance = Book.Books_Indexs.LastOrDefault();
                        if (instance != null)
                        {

                            instance.Children.Add(item);
                        }
                        else
                            Book.Books_Indexs.Add(item);
                    }
                    else if (item.title_level == 3)
                    {
                        var instance = Book.Books_Indexs.LastOrDefault();
                        if (instance != null)
                        {
                            // Last child of the last root, i.e. the closest preceding level-2
                            // entry, if any.
                            var instance2 = instance.Children.LastOrDefault();
                            if (instance2 != null)
                            {
                                instance2.Children.Add(item);
                            }
                            else
                                instance.Children.Add(item);
                        }
                        else
                            Book.Books_Indexs.Add(item);

                    }
                    else if (item.title_level == 4)
                    {
                        var instance = Book.Books_Indexs.LastOrDefault();
                        if (instance != null)
                        {
                            var instance2 = instance.Children.LastOrDefault();
                            if (instance2 != null)
                            {
                                // Deepest candidate parent for a level-4 row; if it is absent, the
                                // row falls back one level up.
                                var instance3 = instance2.Children.LastOrDefault();
                                if (instance3 != null)
                                {
                                    instance3.Children.Add(item);
                                }
                                else
                                    instance2.Children.Add(item);
                            }
                            else
                                instance.Children.Add(item);
                        }
                        else
                            Book.Books_Indexs.Add(item);

                    }



                }

            }
            // From here on BookDetails and Book are the same instance.
            BookDetails = Book;

            #endregion

            if (Book != null)
            {
                // The index list is filled from the viewer's BookDetails property rather than this
                // control's field.
                BookPagesUCXaml.LoadBookDetailsElasticAsync(book, pageId);
                IndexListXaml.LoadData(BookPagesUCXaml.BookDetails);

            }
            // Reads Book.Books_Parts, so it must run after the parts query above.
            CheckPDFForTextDownloaded();

            // Preselects the first part in the viewer's part combo; with no parts, the combo keeps
            // its default selection.
            if (Book.Books_Parts.Count > 0)
                BookPagesUCXaml.cmbPartName.SelectedIndex = 0;

            // These subscriptions are on TextPageUC itself, not on an instance, so they receive
            // changes from any page. BooksOpenPage removes them when it closes the tab.
            TextPageUC.CommentListChangedEvent += TextPageUC_CommentListChangedEvent;
            TextPageUC.BookMarkListChangedEvent += TextPageUC_BookMarkListChangedEvent;
            // Fills the "more" popup once per constructed control.
            LoadActionItem();
        }

        /// <summary>
        /// Only SearchPageModel values are forwarded to the viewer; anything else is ignored.
        /// </summary>
        private void SearchUCXaml_SearchUCResultCustomEvent(object value)
        {
            if (value is SearchPageModel)
            {
                var searchPage = value as SearchPageModel;
                if (searchPage == null)
                    return;

                BookPagesUCXaml.SearchInBook(searchPage);
            }
        }

        /// <summary>
        /// Unlike ShowHideLeftSide, this does not toggle: it always shows and reloads the comment
        /// list and checks its button, even if the list was already visible.
        /// </summary>
        internal void TextPageUC_CommentListChangedEvent(object value)
        {
            CommentListXaml.LoadListOfComments(BookDetails);
            IndexListXaml.Visibility = Visibility.Collapsed;
            CommentListXaml.Visibility = Visibility.Visible;
            CommentListXaml.LoadListOfComments(Book);
            RdbtnIndexsBook.IsChecked = false;
            RdbtnCommentsBook.IsChecked = true;
            RdbtnBookInfo.IsChecked = false;
        }

        /// <summary>
        /// Same non-toggling switch as for comments, but for bookmarks; it also collapses the
        /// comment list.
        /// </summary>
        internal void TextPageUC_BookMarkListChangedEvent(object value)
        {
            BookMarkListXaml.LoadListOfBookMarks(BookDetails);
            IndexListXaml.Visibility = Visibility.Collapsed;
            CommentListXaml.Visibility = Visibility.Collapsed;
            BookMarkListXaml.Visibility = Visibility.Visible;
            BookMarkListXaml.LoadListOfBookMarks(Book);
            RdbtnIndexsBook.IsChecked = false;
            RdbtnCommentsBook.IsChecked = false;
            RdbtnBookMarksBook.IsChecked = true;
            RdbtnBookInfo.IsChecked = false;
        }

        /// <summary>
        /// Index clicks are passed to the viewer; values that are not Books_Index are ignored.
        /// </summary>
        private void IndexListsBookUC_ListIndexCustomEvent(object value)
        {
            Books_Index itemInstance = value as Books_Index;
            if (itemInstance == null)
                return;
            BookPagesUCXaml.Index(itemInstance);
        }

        /// <summary>
        /// Comment clicks are passed to the viewer; values that are not user_comments are ignored.
        /// </summary>
        private void CommentListXaml_CommentListClickEvent(object value)
        {
            var instance = value as user_comments;
            if (instance == null)
                return;
            BookPagesUCXaml.Comment(instance);
        }

        /// <summary>
        /// Bookmark clicks are passed to the viewer; values that are not User_BookMarks are
        /// ignored.
        /// </summary>
        private void BookMarkListXaml_BookMarkListClickEvent(object value)
        {
            var instance = value as User_BookMarks;
            if (instance == null)
                return;
            BookPagesUCXaml.BookMark(instance);
        }

        /// <summary>
        /// Wires the same child-list events and opens the index panel but loads no book: Book stays
        /// null and BookDetails is an empty Books. The static TextPageUC events are not subscribed
        /// here.
        /// </summary>
        public BookOpenUC()
        {
            InitializeComponent();
            ShowHideLeftSide(LeftSide.IndexBook);
            DataContext = this;
            IndexListXaml.ListIndexCustomEvent += IndexListsBookUC_ListIndexCustomEvent;
            CommentListXaml.CommentListClickEvent += CommentListXaml_CommentListClickEvent;
            BookMarkListXaml.BookMarkListClickEvent += BookMarkListXaml_BookMarkListClickEvent;
            SearchUCXaml.SearchUCResultCustomEvent += SearchUCXaml_SearchUCResultCustomEvent;


        }
        #endregion

        #region Show Hide Left Side
        /// <summary>
        /// Each list case is a toggle. If that list is already visible, UnCheckControl hides every
        /// panel and unchecks all four buttons. Otherwise the list is shown, the other three panels
        /// are hidden, its data is loaded, and only its button is checked. BookInfo opens a modal
        /// dialog and leaves the panels untouched.
        /// </summary>
        private void ShowHideLeftSide(LeftSide leftSide)
        {
            switch (leftSide)
            {
                case LeftSide.IndexBook:
                    if (IndexListXaml.Visibility == Visibility.Visible)
                    {
                        UnCheckControl();
                    }
                    else
                    {
                        IndexListXaml.Visibility = Visibility.Visible;
                        CommentListXaml.Visibility = Visibility.Collapsed;
                        BookMarkListXaml.Visibility = Visibility.Collapsed;
                        SearchUCXaml.Visibility = Visibility.Collapsed;
                        // The index list is loaded only while it is empty, whereas comments and
                        // bookmarks are reloaded every time their panel opens.
                        if(IndexListXaml.BookIndexList.Count == 0)
                        {
                            IndexListXaml.LoadData(BookDetails);
                        }
                        RdbtnIndexsBook.IsChecked = true;
                        RdbtnCommentsBook.IsChecked = false;
                        RdbtnBookMarksBook.IsChecked = false;
                        RdbtnBookInfo.IsChecked = false;
                    }
                    break;

                case LeftSide.CommentBook:
                    if (CommentListXaml.Visibility == Visibility.Visible)
                        UnCheckControl();
                    else
                    {
                        IndexListXaml.Visibility = Visibility.Collapsed;
                        CommentListXaml.Visibility = Visibility.Visible;
                        BookMarkListXaml.Visibility = Visibility.Collapsed;
                        SearchUCXaml.Visibility = Visibility.Collapsed;
                        CommentListXaml.LoadListOfComments(Book);
                        RdbtnIndexsBook.IsChecked = false;
                        RdbtnCommentsBook.IsChecked = true;
                        RdbtnBookMarksBook.IsChecked = false;
                        RdbtnBookInfo.IsChecked = false;
                    }
                    break;

                case LeftSide.BookMarkBook:

                    if (BookMarkListXaml.Visibility == Visibility.Visible)
                        UnCheckControl();
                    else
                    {
                        IndexListXaml.Visibility = Visibility.Collapsed;
                        CommentListXaml.Visibility = Visibility.Collapsed;
                        SearchUCXaml.Visibility = Visibility.Collapsed;
                        BookMarkListXaml.Visibility = Visibility.Visible;
                        BookMarkListXaml.LoadListOfBookMarks(Book);
                        RdbtnIndexsBook.IsChecked = false;
                        RdbtnBookMarksBook.IsChecked = true;
                        RdbtnCommentsBook.IsChecked = false;
                        RdbtnBookInfo.IsChecked = false;
                    }

                    break;

                case LeftSide.BookInfo:
                    // Without a book there is nothing to show, so the dialog is skipped.
                    if (Book == null)
                        return;
                    // The title brush comes from the current MaterialDesign theme's PrimaryDark
                    // colour, converted to a string and then back through BrushConverter to a
                    // SolidColorBrush.
                    SettingsPopupWindow settingsPopup = new SettingsPopupWindow("BookInfo", Book)
                    {
                        Width = 850,
                        Height = 630,
                        // to set theme color/style of title
                        WindowTitleBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(
                           new MaterialDesignThemes.Wpf.PaletteHelper()
                           .GetTheme().PrimaryDark.Color.ToString())
                    };
                    // Modal: this handler does not continue until the dialog closes.
                    settingsPopup.ShowDialog();
                    break;

            }
        }

        /// <summary>
        /// Hides all four panels and unchecks every button. It is used both for toggling a panel
        /// off and before showing search results.
        /// </summary>
        private void UnCheckControl()
        {
            IndexListXaml.Visibility = Visibility.Collapsed;
            CommentListXaml.Visibility = Visibility.Collapsed;
            BookMarkListXaml.Visibility = Visibility.Collapsed;
            SearchUCXaml.Visibility = Visibility.Collapsed;

            RdbtnIndexsBook.IsChecked = false;
            RdbtnCommentsBook.IsChecked = false;
            RdbtnBookMarksBook.IsChecked = false;
            RdbtnBookInfo.IsChecked = false;
        }

        private void RdbtnComments_Click(object sender, RoutedEventArgs e)
        {
            ShowHideLeftSide(LeftSide.CommentBook);
        }

        private void RdbtnBookMarks_Click(object sender, RoutedEventArgs e)
        {
            ShowHideLeftSide(LeftSide.BookMarkBook);
        }

        private void RdbtnIndexs_Click(object sender, RoutedEventArgs e)
        {

            ShowHideLeftSide(LeftSide.IndexBook);
        }
        private void RdbtnBookInfo_Click(object sender, RoutedEventArgs e)
        {
            ShowHideLeftSide(LeftSide.BookInfo);
        }
        #endregion

        #region Clear Text In Txt Search
        /// <summary>
        /// Created lazily on first read and then reused; running it empties txtSearch and hides its
        /// text button.
        /// </summary>
        public ICommand ButtonClickCommand
        {
            get
            {
                if (_clickCommand == null)
                    _clickCommand = new RelayCommand<object>(OnButtonCommandClick);
                return _clickCommand;
            }
        }

        void OnButtonCommandClick(object obj)
        {
            txtSearch.Clear();
            // Hidden here because the box is now empty; txtSearch_TextChanged applies the same
            // rule on every edit.
            txtSearch.SetValue(TextBoxHelper.TextButtonProperty, false);
        }
        #endregion
        /// <summary>
        /// Refreshes the history from the database before the popup opens, so deletions and new
        /// terms show up.
        /// </summary>
        private void btnListTxtSearch_Click(object sender, RoutedEventArgs e)
        {
            LoadUserSearchText();

            PopupTxtSearch.IsOpen = true;
        }

        /// <summary>
        /// A fresh context is used on each call. Clearing and refilling the ObservableCollection
        /// updates the bound list in place. Only the ten rows with the highest user_search_text_id
        /// are kept.
        /// </summary>
        private void LoadUserSearchText()
        {

            UserSearchTextList.Clear();
            var dbUser = new SqliteDContextServiceUser();
            foreach (var item in dbUser.user_search_text.OrderByDescending(x => x.user_search_text_id).Take(10))
            {
                UserSearchTextList.Add(item);
            }
            ListSearchWords.ItemsSource = UserSearchTextList;

        }

        /// <summary>
        /// Enter runs the same path as the search button; null sender and args are passed because
        /// btnSearch_Click does not read them.
        /// </summary>
        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btnSearch_Click(null, null);
            }
        }

        /// <summary>
        /// The text button is shown only while the box has at least one character.
        /// </summary>
        private void txtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtSearch.Text.Length > 0)
            {
                txtSearch.SetValue(TextBoxHelper.TextButtonProperty, true);
            }
            else
                txtSearch.SetValue(TextBoxHelper.TextButtonProperty, false);
        }

        /// <summary>
        /// Stops any playing audio and closes the history popup, then filters the input. Empty or
        /// whitespace input does nothing. Under three characters shows a message; for example "ab"
        /// is rejected, while "  ab" (length 4) passes because spaces count toward the length.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            if (Views.DownloadMangment.DownloadPlayer != null)
                Views.DownloadMangment.DownloadPlayer.Stop();
            PopupTxtSearch.IsOpen = false;


            if (string.IsNullOrEmpty(txtSearch.Text) || string.IsNullOrWhiteSpace(txtSearch.Text))
                return;

            if (txtSearch.Text.Length < 3)
            {
                // With the right-to-left resource setting, the message box uses right alignment
                // and RTL reading order.
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    MessageBox.Show(Properties.Resources.MsgBodySearchLenth, Properties.Resources.MsgTitleClear, System.Windows.MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                }
                else
                {
                    MessageBox.Show(Properties.Resources.MsgBodySearchLenth, Properties.Resources.MsgTitleClear, System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                }
                return;
            }

            if (!string.IsNullOrWhiteSpace(txtSearch.Text.Trim()))
            {
                SearchTextAsync();

            }
        }
        /// <summary>
        /// Opens the home page's top drawer and then queues the search work on the UI dispatcher
        /// from a pool thread. The await waits only for that pool thread, which sleeps one second
        /// after queueing, so the drawer stays open for about a second before being closed below.
        /// </summary>
        async void SearchTextAsync()
        {
            if (Views.DownloadMangment.DownloadPlayer != null)
                Views.DownloadMangment.DownloadPlayer.Stop();
            Views.Home.HomePage.DrawerHostBodyCode.IsTopDrawerOpen = true;
            await Task.Run(() => {
                Application.Current.Dispatcher.InvokeAsync(new Action(() => {

                    // A new term replaces the query. Either way, DisplaySearchResult searches
                    // afresh from offset 0 with a page of 20.
                    if (txtSearch.Text != TextSerarch)
                    {
                        SearchUCXaml.SearchPageModelList.Clear();

                        SearchUCXaml.Text = txtSearch.Text;
                        TextSerarch = txtSearch.Text;

                    }
                    SearchUCXaml.DisplaySearchResult(0, 20, BookDetails);

                    // Every other panel is cleared and unchecked so that only the search results
                    // remain visible.
                    UnCheckControl();
                    SearchUCXaml.Visibility = Visibility.Visible;
                }));
                System.Threading.Thread.Sleep(1000);
            });
        
           // The drawer is closed only if nothing else has closed it during the wait.
           if (Views.Home.HomePage.DrawerHostBodyCode.IsTopDrawerOpen)
                Views.Home.HomePage.DrawerHostBodyCode.IsTopDrawerOpen = false;
        }

        /// <summary>
        /// Picking a saved term fills the box and searches directly, so it skips btnSearch_Click's
        /// empty and length checks.
        /// </summary>
        private void BtnSelectSearchText_Click(object sender, RoutedEventArgs e)
        {
            if (Views.DownloadMangment.DownloadPlayer != null)
                Views.DownloadMangment.DownloadPlayer.Stop();
            var instance = (sender as Button).DataContext as user_search_text;
            if (instance == null)
                return;
            txtSearch.Text = instance.text;
            PopupTxtSearch.IsOpen = false;
            SearchTextAsync();
        }

        private void BtnDeleteSearchText_Click(object sender, RoutedEventArgs e)
        {
            if (Views.DownloadMangment.DownloadPlayer != null)
                Views.DownloadMangment.DownloadPlayer.Stop();
            // The clicked row's DataContext is the saved term to delete.
            var instance = (sender as Button).DataContext as user_search_text;
            var dbUser = new SqliteDContextServiceUser();
            dbUser.Remove(instance);
            dbUser.SaveChanges();
            // After saving, the ten highest-id terms are re-read. The list is assigned as
            // ItemsSource, replacing the UserSearchTextList binding until LoadUserSearchText runs
            // again.
            var query = dbUser.user_search_text.OrderByDescending(x => x.user_search_text_id).Take(10).ToList();
            ListSearchWords.ItemsSource = query;
        }


        /// <summary>
        /// Clearing first keeps repeated calls from duplicating entries. Each entry's Tag, not its
        /// display name, identifies its action.
        /// </summary>
        private void LoadActionItem()
        {
            ActionItemList.Clear();
            ActionItemList.Add(new ActionItem() { Name = "ضع علامة علي هذه الصفحة", ImageBase = MaterialDesignThemes.Wpf.PackIconKind.BookmarkPlusOutline, Tag = EnumTag.Sign });
            ActionItemList.Add(new ActionItem() { Name = "اضافة الكتاب الي المفضلة", ImageBase = MaterialDesignThemes.Wpf.PackIconKind.Favorite, Tag = EnumTag.AddToFavorit });
            ActionItemList.Add(new ActionItem() { Name = "اضافة الكتاب الي مجموعتي", ImageBase = MaterialDesignThemes.Wpf.PackIconKind.PlaylistAdd, Tag = EnumTag.AddToGroup });
            ActionItemList.Add(new ActionItem() { Name = "معلومات المؤلف", ImageBase = MaterialDesignThemes.Wpf.PackIconKind.AccountETALive, Tag = EnumTag.AuthorInfo });
            ActionItemList.Add(new ActionItem() { Name = "بلغ عن خطاء", ImageBase = MaterialDesignThemes.Wpf.PackIconKind.InformationCircleOutline, Tag = EnumTag.SendMessage });
            lbActionItemsMore.ItemsSource = ActionItemList;
        }

        private void btnMore_Click(object sender, RoutedEventArgs e)
        {
            // Opens the popup that lists ActionItemList.
            TabPopuup.IsOpen = true;
            var instanceDataContext = (sender as Button).DataContext;
        }

        private void BtnActionItemMore_Click(object sender, RoutedEventArgs e)
        {
            var instance = (sender as Button).DataContext as ActionItem;
            var tag = instance.Tag;


        }

        /// <summary>
        /// Decides the PDF controls from the first part only. With no parts, or a first part
        /// without a Pdf_Url, both the download and read controls are hidden. If the file is
        /// already present locally, only read is shown; otherwise only download is shown. The size
        /// label converts bytes to megabytes, for example 5242880 / 1048576 = 5.00, giving " (5.00"
        /// plus the Megabyte resource and ")".
        /// </summary>
        private void CheckPDFForTextDownloaded()
        {
           
            // A new model is assigned through the property, which raises PropertyChanged so
            // bindings switch to it.
            DownloadModel = new DownloadModel();
            DownloadModel.Book = Book;
            DownloadModel.Status = DownloadStatus.waiting;
            DownloadModel.DownloadPercentage = 0;

            if (Book.Books_Parts.Count > 0)
            {
                DownloadModel.Part = Book.Books_Parts.FirstOrDefault();
                if (Book.Books_Parts.FirstOrDefault().size > 0)
                    txtbtnDownloadPDFSize.Text = " (" + (Book.Books_Parts.FirstOrDefault().size / 1048576.0).ToString("0.00", CultureInfo.InvariantCulture) + Properties.Resources.Megabyte + ")";
                if (string.IsNullOrEmpty(Book.Books_Parts.FirstOrDefault().Pdf_Url))
                {
                    DownloadModel.StatusDownloaded = Visibility.Collapsed;
                    DownloadModel.StatusRead = Visibility.Collapsed;
                }
                else if (DownloadPartService.IsPdfFileDownload(Book.books_id, DownloadService.GetFileNameFromLink(Book.Books_Parts.FirstOrDefault().Pdf_Url)))
                {
                    DownloadModel.StatusDownloaded = Visibility.Collapsed;
                    DownloadModel.StatusRead = Visibility.Visible;
                }
                else
                {
                    DownloadModel.StatusDownloaded = Visibility.Visible;
                    DownloadModel.StatusRead = Visibility.Collapsed;
                    DownloadModel.IsInProgress = true;
                }

            }
            else
            {
                DownloadModel.StatusDownloaded = Visibility.Collapsed;
                DownloadModel.StatusRead = Visibility.Collapsed;
            }

        }
        private DownloadModel downloadModel = new DownloadModel();
        /// <summary>
        /// Setting this raises PropertyChanged("DownloadModel"); changes made to the model's own
        /// properties are not announced by this control.
        /// </summary>
        public DownloadModel DownloadModel
        {
            get { return downloadModel; }
            set
            {

                downloadModel = value;
                OnPropertyChanged("DownloadModel");
            }
        }


        /// <summary>
        /// Swaps the button for the progress indicator and starts Download without awaiting it.
        /// </summary>
        private void btnDownloadPDF_Click(object sender, RoutedEventArgs e)
        {
            btnDownloadPDF.Visibility = Visibility.Collapsed;
            ProgressPdf.Visibility = Visibility.Visible;
            Download();
            
        }

        /// <summary>
        /// Adds the current model to the operation's queue, then replaces the cancellation source.
        /// If the previous source had been cancelled, the operation runs in "Canceled" mode;
        /// otherwise it runs in "All" mode. Both calls pass true.
        /// </summary>
        private async Task Download()
        {
            downloadPartOperation.DownloadParts.Add(DownloadModel);
            if (downloadPartOperation.cts.IsCancellationRequested)
            {
                downloadPartOperation.cts = new System.Threading.CancellationTokenSource();
                await downloadPartOperation.DownloadContentAsyc("Canceled", true);

            }
            else
            {
                downloadPartOperation.cts = new System.Threading.CancellationTokenSource();
                await downloadPartOperation.DownloadContentAsyc("All", true);

            }
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with an explicit name; used by the DownloadModel setter.
        /// </summary>
        protected virtual void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        /// <summary>
        /// Same as OnPropertyChanged but takes the caller's member name automatically.
        /// </summary>
        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        private void btnDisplyPDF_Click(object sender, RoutedEventArgs e)
        {
            // An empty part id is passed; what the viewer opens for it is decided inside
            // DisplayPDFByPartID.
            BookPagesUCXaml.DisplayPDFByPartID("");
        }

        private void BtnBookMark_Click(object sender, RoutedEventArgs e)
        {
            // Bookmarks through the viewer with no arguments, unlike the list-click overload that
            // takes a User_BookMarks.
            BookPagesUCXaml.BookMark();
        }

        /// <summary>
        /// Walks up the visual tree from this control until it reaches HomePage or has taken 30
        /// steps. On the way it hides (or restores) the tab header of any BooksOpenPage and the
        /// home page's main header. Both branches leave the window maximized; entering full screen
        /// also locks resizing, and leaving it allows resizing again.
        /// </summary>
        private void btnOpenBookFullScreen_Click(object sender, RoutedEventArgs e)
        {
            int count = 0;
            DependencyObject HomePage;
            if (IsFullScreen == false)
            {
                IsFullScreen = true;
                btnOpenBookFullScreen.Content = new MaterialDesignThemes.Wpf.PackIcon() { Kind = MaterialDesignThemes.Wpf.PackIconKind.WindowRestore, Width = 24, Height = 24 };
                btnOpenBookFullScreen.ToolTip = Properties.Resources.Close;
                Application.Current.MainWindow.WindowState = WindowState.Maximized;
                Application.Current.MainWindow.ResizeMode = ResizeMode.NoResize;

                HomePage = VisualTreeHelper.GetParent(this);
                while (!(HomePage is Views.Home.HomePage))
                {
                    count++;
                    HomePage = VisualTreeHelper.GetParent(HomePage);

                    if (HomePage is UserControls.AlomQuran.BooksOpenPage)
                    {
                        (HomePage as UserControls.AlomQuran.BooksOpenPage).DragablzTabs.IsHeaderPanelVisible = false;

                    }
                    if (HomePage is Views.Home.HomePage)
                    {
                        (HomePage as Views.Home.HomePage).GridMainHeader.Visibility = Visibility.Collapsed;
                    }
                    // The cap of 30 parent steps ends the walk even if no HomePage ancestor is
                    // found.
                    if (count == 30)
                    {
                        break;
                    }

                }
            }
            else
            {
                IsFullScreen = false;
                btnOpenBookFullScreen.Content = new MaterialDesignThemes.Wpf.PackIcon() { Kind = MaterialDesignThemes.Wpf.PackIconKind.WindowMaximize, Width = 24, Height = 24 };
                btnOpenBookFullScreen.ToolTip = "Open Full Screen";
                Application.Current.MainWindow.WindowState = WindowState.Maximized;
                Application.Current.MainWindow.ResizeMode = ResizeMode.CanResize;

                HomePage = VisualTreeHelper.GetParent(this);
                while (!(HomePage is Views.Home.HomePage))
                {
                    count++;
                    HomePage = VisualTreeHelper.GetParent(HomePage);

                    if (HomePage is UserControls.AlomQuran.BooksOpenPage)
                    {
                        (HomePage as UserControls.AlomQuran.BooksOpenPage).DragablzTabs.IsHeaderPanelVisible = true;

                    }
                    if (HomePage is Views.Home.HomePage)
                    {
                        (HomePage as Views.Home.HomePage).GridMainHeader.Visibility = Visibility.Visible;
                    }
                    // Same 30-step cap as when entering full screen.
                    if (count == 30)
                    {
                        break;
                    }

                }

            }
        }

        /// <summary>
        /// The default file name is "&lt;books_id&gt;.ris". Any exception from the dialog, the
        /// download or the file write is caught and reported as unavailable.
        /// </summary>
        private void btnExportRIS_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The using block disposes the WebClient once the dialog and any download have
                // finished.
                using (var client = new WebClient())
                {
                    var d = new Microsoft.Win32.SaveFileDialog();
                    d.Filter = "ris files (*.ris)|*.ris";
                    d.FileName = Book.books_id.ToString() + ".ris";
                    if (d.ShowDialog() == true)
                    {
                        // Fetches the citation file for this book id straight into the chosen
                        // path (from MELROBEX_STORAGE_URL when set). Nothing is written if the
                        // dialog is cancelled.
                        client.DownloadFile((Environment.GetEnvironmentVariable("MELROBEX_STORAGE_URL") ?? "https://backend.example/storage/") + "books/" + Book.books_id + "/" + Book.books_id + ".ris", d.FileName);

                        // The confirmation shows the chosen path on a second line.
                        MessageBox.Show(Properties.Resources.SaveDone + "\r" + d.FileName, Properties.Resources.SaveDone, System.Windows.MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.RightAlign);
                    }
                }
            }
            catch
            {
                // The failure message does not say which step failed, whether network or file
                // access.
                MessageBox.Show("RIS " + Properties.Resources.NonAvailable, Properties.Resources.NonAvailable, System.Windows.MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}

/*
 * Shows the open books as tabs in a Dragablz tab control, each tab pairing a book with its
 * BookOpenUC viewer. Books are added through AddBooksOpenAsync and removed by book id through
 * RemoveBooksOpen or from a tab's popup menu, and after an add or a removal that leaves tabs, the
 * last tab is selected. A tab's menu button stores that tab's BookOpen in a field before opening
 * the popup, and the popup's action handler then works on the stored tab, so the two handlers must
 * run in that order. A left drawer lists the user's books to open.
 */
using Dragablz;
using MaterialDesignColors;
using MaterialDesignThemes.Wpf;
using MelroBex.Helpers;
using MelroBex.Models;
using MelroBex.Properties;
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.UserControls.Book;
using MelroBex.Views.Home;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using MelroBex.Views.Popup;
using System.Windows;

namespace MelroBex.UserControls.AlomQuran
{
    /// <summary>
    /// Interaction logic for BooksOpenPage.xaml
    /// </summary>
    public partial class BooksOpenPage : Page
    {
        /// <summary>
        /// Bound as the tab control's ItemsSource; each entry holds a book and the viewer control
        /// shown for it.
        /// </summary>
        public ObservableCollection<BookOpen> BookListTabs = new ObservableCollection<BookOpen>();
        public ObservableCollection<ActionItem> ActionItemList = new ObservableCollection<ActionItem>();
        /// <summary>
        /// The tab whose menu button was pressed last; Button_Click sets it and
        /// BtnActionItemTab_Click reads it.
        /// </summary>
        BookOpen BookOpen;

        public BooksOpenPage()
        {
            InitializeComponent();
            if (BookListTabs != null && BookListTabs.Count > 0)
            {
                DragablzTabs.ItemsSource = BookListTabs;
                LoadActionItem();
            }
        }

        /// <summary>
        /// Closes the book list drawer if it is open and, when any tab exists, selects the last
        /// one, which is the one added most recently.
        /// </summary>
        public void OpenBookInTab()
        {
            if (DrawHostListUserBooks.IsLeftDrawerOpen)
                DrawHostListUserBooks.IsLeftDrawerOpen = false;

            if (BookListTabs != null && BookListTabs.Count > 0)
            {
                DragablzTabs.ItemsSource = BookListTabs;
                DragablzTabs.SelectedIndex = DragablzTabs.Items.Count - 1;
            }
        }

        public async void AddBooksOpenAsync(Books book, long? pageId = 0)
        {
            // The top drawer stays open while the tab is built and is closed after the background
            // wait ends.
            HomePage.DrawerHostBodyCode.IsTopDrawerOpen = true;
            await Task.Run(() =>
            {
                // The new tab and its viewer are created on the UI thread through the dispatcher,
                // because WPF controls belong to the thread that creates them. InvokeAsync only
                // queues that work, so the one-second sleep that follows is what keeps the drawer
                // showing while it runs.
                Dispatcher.InvokeAsync(() =>
                {
                    BookListTabs.Add(new BookOpen() { Book = book, BookOpenUC = new BookOpenUC(book, LeftSide.IndexBook, null, pageId: pageId) });
                });
                System.Threading.Thread.Sleep(1000);
            });
            if (HomePage.DrawerHostBodyCode.IsTopDrawerOpen)
                HomePage.DrawerHostBodyCode.IsTopDrawerOpen = false;
            if (BookListTabs != null && BookListTabs.Count > 0)
            {
                // Rebinding, reloading the menu entries and then selecting Items.Count - 1 shows
                // the tab just added; with three tabs, for example, index 2 is selected.
                DragablzTabs.ItemsSource = BookListTabs;
                LoadActionItem();
                DragablzTabs.SelectedIndex = DragablzTabs.Items.Count - 1;
            }
        }

        /// <summary>
        /// Removes every tab whose book has the same books_id, so all tabs opened for one book
        /// close together. A null book does nothing.
        /// </summary>
        public void RemoveBooksOpen(Books book)
        {
            if (book is null)
                return;

            // ToList copies the matches, so the collection can be changed inside the loop.
            foreach (var item in BookListTabs.Where(x => x.Book.books_id == book.books_id).ToList())
            {
                BookListTabs.Remove(item);

                // Each closed tab's PDF viewer is closed so the document does not stay open, and
                // the tab stops listening to the pages' static events, which would keep it alive.
                BookOpenUC bookOpenUC = item.BookOpenUC as BookOpenUC;
                TextPageUC.CommentListChangedEvent -= bookOpenUC.TextPageUC_CommentListChangedEvent;
                TextPageUC.BookMarkListChangedEvent -= bookOpenUC.TextPageUC_BookMarkListChangedEvent;
                if (bookOpenUC.BookPagesUCXaml.PdfViewer != null)
                {
                    bookOpenUC.BookPagesUCXaml.PdfViewer.ClosePdf();
                }
            }

            // When tabs remain, the last one is selected. When none remain, the selection is left
            // alone.
            if (BookListTabs != null && BookListTabs.Count > 0)
            {
                DragablzTabs.ItemsSource = BookListTabs;
                DragablzTabs.SelectedIndex = DragablzTabs.Items.Count - 1;
            }
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The clicked button's DataContext is the tab's BookOpen, and it is kept for the
            // popup's actions.
            TabPopuup.IsOpen = true;
            BookOpen data = (sender as Button).DataContext as BookOpen;
            this.BookOpen = data;
        }

        private void LoadActionItem()
        {
            // Clearing first means repeated calls, one for each book added, leave exactly four
            // entries instead of piling up duplicates.
            ActionItemList.Clear();
            ActionItemList.Add(new ActionItem() { Name = Properties.Resources.Close, ImageBase = PackIconKind.CloseCircleOutline, Tag = EnumTag.Close });
            ActionItemList.Add(new ActionItem() { Name = Properties.Resources.ShowBookDetails, ImageBase = PackIconKind.InformationOutline, Tag = EnumTag.AuthorInfo });
            ActionItemList.Add(new ActionItem() { Name = Properties.Resources.sharrBookInfo, ImageBase = PackIconKind.ShareOutline, Tag = EnumTag.Share });
            ActionItemList.Add(new ActionItem() { Name = Properties.Resources.ContactUsErorr, ImageBase = PackIconKind.BugOutline, Tag = EnumTag.SendMessage });
            lbActionItems.ItemsSource = ActionItemList;
        }

        private void BtnActionItemTab_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The entry's Tag chooses the action, and every action works on the tab stored by
            // Button_Click.
            ActionItem data = (sender as Button).DataContext as ActionItem;

            if (data.Tag == EnumTag.Close)
            {
                TabPopuup.IsOpen = false;
                if (BookOpen != null)
                {
                    // After the PDF is closed, a full collection is forced so memory held by the
                    // closed viewer is freed straight away. The tab stops listening to the pages'
                    // static events first, or they would keep it alive.
                    BookListTabs.Remove(BookOpen);
                    BookOpenUC bookOpenUC = BookOpen.BookOpenUC as BookOpenUC;
                    TextPageUC.CommentListChangedEvent -= bookOpenUC.TextPageUC_CommentListChangedEvent;
                    TextPageUC.BookMarkListChangedEvent -= bookOpenUC.TextPageUC_BookMarkListChangedEvent;
                    if (bookOpenUC.BookPagesUCXaml.PdfViewer != null)
                    {
                        bookOpenUC.BookPagesUCXaml.PdfViewer.ClosePdf();
                    }
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            else if (data.Tag == EnumTag.AuthorInfo)
            {
                if (BookOpen.Book is null)
                    return;
                // The details window gets the whole book, and its title bar takes the current
                // theme's dark primary colour.
                SettingsPopupWindow settingsPopupWindow = new SettingsPopupWindow("BookInfo", BookOpen.Book)
                {
                    Width = 850,
                    Height = 630,
                    WindowTitleBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark.Color.ToString())
                };
                settingsPopupWindow.ShowDialog();
            }
            else if (data.Tag == EnumTag.Share)
            {
                // The shared text is the title, author, category and description, one per line
                // with CRLF breaks.
                string textShare = $"{BookOpen.Book.Title}\r\n{BookOpen.Book.Author_Name}\r\n{BookOpen.Book.Category_Name}\r\n{BookOpen.Book.Description}\r\n";
                var shareDataService = new ShareDataService(Properties.Resources.MelroBexApp, textShare, ShareMode.Text);
                // The share service is tied to the main window before Show is called.
                shareDataService.EnsureDataTransferManager(Application.Current.MainWindow);
                shareDataService.Show();
            }
            else if (data.Tag == EnumTag.SendMessage)
            {
                var mode = "SendError";
                // A new Books carrying only the title is passed, so the message window gets no
                // other field of the open book.
                Sqlite.DataModel.Books book = new Sqlite.DataModel.Books();
                book.Title = BookOpen.Book.Title;
                SettingsPopupWindow settingsPopupWindow = new SettingsPopupWindow(mode, book)
                {
                    Width = 900,
                    Height = 650,
                    WindowTitleBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark.Color.ToString())
                };
                settingsPopupWindow.ShowDialog();
            }
        }

        private void btnAddBook_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Works as a toggle: pressing the button while the drawer is open only closes it.
            if (DrawHostListUserBooks.IsLeftDrawerOpen)
            {
                DrawHostListUserBooks.IsLeftDrawerOpen = false;
                return;
            }
            // The list's page position is reset, its books are reloaded from SQLite and
            // RefrechBookOpening runs, all before the drawer opens, so the drawer shows freshly
            // loaded books when it appears.
            ListAlomQuranXaml.ResetCurrentPage();
            ListAlomQuranXaml.LoadBooksSqlite();
            ListAlomQuranXaml.RefrechBookOpening();
            DrawHostListUserBooks.IsLeftDrawerOpen = true;
        }

        /// <summary>
        /// Invokes btnAddBook through its automation peer, so the key tip runs the same Click
        /// handler as a mouse press.
        /// </summary>
        private void btnAddBook_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            (new System.Windows.Automation.Peers.ButtonAutomationPeer(btnAddBook).GetPattern(System.Windows.Automation.Peers.PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider).Invoke();
        }
    }
}

/*
 * Shows one book as text pages, as its part PDFs, or both, and moves the reader between pages.
 * Loading fills BookDetails with the pages, the per-book user comments, bookmarks and text
 * colours, and one download model per part. Every jump sets currentPage, which is a page id in
 * text mode or a one-based PDF page when the book has no text pages. GetPageList then rebuilds
 * TextPageList, and the caller re-binds the list, syncs the part picker and moves the PDF viewer.
 * Wheel and scrollbar handlers add neighbouring pages to the list, and HorizontalVerticalTXTandPDF
 * rebuilds the split layout whenever the PDF or text pane is shown or hidden.
 */
using MelroBex.Helpers;
using MelroBex.Models;
using MelroBex.PdfWPF;
using MelroBex.Properties;
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.UserEngine;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;


namespace MelroBex.UserControls.Book
{
    public partial class BookPagesUC : UserControl, INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// The book now shown. Its page, part, index and user lists are read by every navigation
        /// method, so they must be filled before any of them runs.
        /// </summary>
        public Sqlite.DataModel.Books BookDetails = new Sqlite.DataModel.Books();

        /// <summary>
        /// Holds the page or pages built by the last GetPageList call. The scroll loaders bind a
        /// new combined list instead, so this collection only ever holds the newest batch.
        /// </summary>
        private ObservableCollection<TextPage> TextPageList = new ObservableCollection<TextPage>();

        /// <summary>
        /// True puts text and PDF side by side in two columns; false stacks them in two rows.
        /// </summary>
        private bool IsVerticalPDF = true; //Horizontal , Vertical

        /// <summary>
        /// Pages per step. It multiplies the total shown in the label and divides the index target
        /// page, so with 1 both are unchanged.
        /// </summary>
        private int pageSize = 1;

        /// <summary>
        /// In text mode this is the highest page id, not a page count; ids 101 to 350 give 350. In
        /// PDF-only mode it is the part's PDF page count.
        /// </summary>
        public long totalPages;

        /// <summary>
        /// Page id of the page shown in text mode, or the one-based PDF page when the book has no
        /// text pages.
        /// </summary>
        public long currentPage = 1;
        /// <summary>
        /// Lowest page id of the loaded book, the lower limit for paging backwards.
        /// </summary>
        private long startPage = 1;

        /// <summary>
        /// Static, so it points at the PDF grid of the most recently constructed instance.
        /// </summary>
        public static System.Windows.Controls.Grid GridCheck;

        /// <summary>
        /// True while the PDF pane is shown. DisplayPDFByPartID toggles it, and both PDF page
        /// display and layout check it.
        /// </summary>
        public bool IsSelectPDFDisply;

        /// <summary>
        /// Created on first use in DisplayPDFByPartID and then reused, so the loaded file and page
        /// survive the pane being hidden.
        /// </summary>
        public WPFPdfViewer PdfViewer;

        private DownloadPartOperation downloadPartOperation = new DownloadPartOperation();


        /// <summary>
        /// One entry per book part with its download or read state. It feeds both part pickers.
        /// </summary>
        private ObservableCollection<DownloadModel> DownloadPartModels = new ObservableCollection<DownloadModel>();

        private DownloadModel downloadPartModel = new DownloadModel();
        public DownloadModel DownloadPartModel { get { return downloadPartModel; } set { downloadPartModel = value; OnPropertyChanged("DownloadPartModel"); } }

        #endregion

        public BookPagesUC()
        {
            InitializeComponent();

            // The static copy of GridPdf is taken here, so it is set once each instance is
            // constructed.
            GridCheck = GridPdf;
        }

        /// <summary>
        /// Opens a book in text mode at pageId, or at its lowest page id when pageId is 0. It loads
        /// the pages from SQLite only when the book arrived without them. It then sets startPage
        /// and totalPages from the id-sorted list and queues the list, picker and label updates on
        /// the dispatcher. The method awaits nothing, so it runs to completion synchronously apart
        /// from that queued UI work.
        /// </summary>
        public async Task LoadBookDetailsElasticAsync(Sqlite.DataModel.Books book, long? pageId = 0)
        {
            var sqliteDContextServiceUser = new SqliteDContextServiceUser();
            if (book == null)
            {
                return;
            }
            BookDetails = book;

            // Pages are read from the database only when the caller passed none, so supplied pages
            // are used as they are.
            if (BookDetails.Books_Pages.Count == 0)
            {
                BookDetails.Books_Pages = sqliteDContextServiceUser.books_pages.Where(x => x.Books_Id == book.books_id).ToList();
            }

            // Part models are built before the pickers are bound inside the dispatcher block
            // below.
            CheckPDFOnlyDownloaded();

            var pages = BookDetails.Books_Pages.Count();


            long firstPage = 0;


            // With pageId 0 the start page is the lowest id. For example, ids 7, 3 and 9 start at
            // 3.
            if (pageId == 0)
            {
                if (BookDetails.Books_Pages.Count > 0)
                {
                    firstPage = BookDetails.Books_Pages.OrderBy(x => x.Id).FirstOrDefault().Id;
                }
                else
                {
                    firstPage = pageId.Value;
                }
            }
            else
            {
                // A non-zero pageId must match an existing page id, because .Id is read from the
                // match.
                firstPage = BookDetails.Books_Pages.Where(x => x.Id == pageId).FirstOrDefault().Id;
            }
            // The user's comments, bookmarks and colours are cached on the book once here.
            // GetPageList later filters these cached lists per page instead of querying again.
            List<user_comments> commentList = sqliteDContextServiceUser.user_comments.Where(x => x.book_id == BookDetails.books_id).ToList();
            BookDetails.UserCommentList = BookDetails.UserCommentList = commentList;
            List<User_BookMarks> bookMarkList = sqliteDContextServiceUser.User_BookMarks.Where(x => x.Book_Id == BookDetails.books_id).ToList();
            BookDetails.UserBookMarkList = BookDetails.UserBookMarkList = bookMarkList;
            List<user_text_colors> textColorList = sqliteDContextServiceUser.user_text_colors.Where(x => x.book_id == BookDetails.books_id).ToList();
            BookDetails.UserColorTextList = BookDetails.UserColorTextList = textColorList;
            var response = BookDetails.Books_Pages.Where(x => x.Id == firstPage).ToList();

            TextPageList.Clear();

            foreach (Books_Pages page in response)
            {
                List<user_comments> commentPageList = BookDetails.UserCommentList.Where(x => x.book_page_id == page.Id).ToList();
                List<User_BookMarks> bookMarkPageList = BookDetails.UserBookMarkList.Where(x => x.Book_Page_Id == page.Id).ToList();
                List<user_text_colors> textColorPageList = BookDetails.UserColorTextList.Where(x => x.page_id == page.Id).ToList();
                List<Books_Index> indexList = BookDetails.Books_Indexs.Where(x => x.page_id == page.Id).ToList();

                // startPage is set below from the lowest page id, so PreviousButton_Click
                // can reach every page of the book.
                TextPageList.Add(new TextPage { Id = page.Id, BookId = BookDetails.books_id, Book_Type = 4, IsBookMark = bookMarkPageList.Count > 0 ? true : false, Content = page.Content, Content_Html = page.Content_Html, PageNumber = (int)(page.Page == 0 ? page.Id : page.Page), Part = page.Book_Part, CommentList = commentPageList.Count > 0 ? commentPageList : new List<user_comments>(), BookMarkList = bookMarkPageList.Count > 0 ? bookMarkPageList : new List<User_BookMarks>(), TextColorList = textColorPageList.Count > 0 ? textColorPageList : new List<user_text_colors>(), Source = BookDetails.Source, IndexList = indexList });
            }
            // The printed page number is shown. A Page of 0 becomes an empty box further down.
            var pageNumber = response.Count > 0 ? response[0].Page.ToString() : "";
            // Sorting by id makes the first and last entries the start and end of paging.
            // SearchInBook repeats this sort, and the page-number lookup relies on it.
            BookDetails.Books_Pages = BookDetails.Books_Pages.OrderBy(x => x.Id).ToList();
            // totalPages takes the last id after sorting, so a book with ids 101 to 350 reports
            // 350. An empty book gives 0.
            totalPages = BookDetails.Books_Pages.Count > 0 ? BookDetails.Books_Pages[BookDetails.Books_Pages.Count - 1].Id : 0;
            startPage = BookDetails.Books_Pages.Count > 0 ? BookDetails.Books_Pages[0].Id : 1;
            // The returned operation is not awaited, so the bindings below run after this method
            // has returned.
            Dispatcher.InvokeAsync(() =>
            {

                lvPages.ItemsSource = TextPageList;

                BorderCmbPartName.Visibility = BookDetails.Books_Parts.Count > 1 ? Visibility.Visible : Visibility.Hidden;


                // Parts without a title get one built from the localised "Part" text plus the part
                // name, for example "Part 2".
                foreach (var item in DownloadPartModels)
                {
                   if(item.Part.title == null)
                    {
                        item.Part.title = MelroBex.Properties.Resources.Part + " " + item.Part.Name;
                    }
                }
                // Both pickers share the same model collection, so the text and PDF pickers list
                // the same parts.
                cmbPdfPartName.ItemsSource = cmbPartName.ItemsSource = DownloadPartModels;
                if (response.Count > 0)
                {
                    cmbPartName.SelectedItem = 0;

                }
                else
                {
                    cmbPartName.SelectedIndex = 0;
                }
                // A page number of 0 leaves the page box empty rather than showing 0.
                txtCurrentPage.Text = pageNumber.Equals("0") ? "" : pageNumber;
                lblTotlPage.Text = (totalPages * pageSize).ToString();
            });
        }

        /// <summary>
        /// Opens a single part's PDF with no text pages. IsSelectPDFDisply is cleared first so that
        /// DisplayPDFByPartID toggles the PDF pane on and loads the file named by the part's URL at
        /// page 1. The buttons that DisplayPDFByPartID makes visible are hidden again afterwards,
        /// which is why this order is kept.
        /// </summary>
        public async Task LoadBookDetailsFromPortPdf(Sqlite.DataModel.Books bookDeatils, Sqlite.DataModel.Books_Part part)
        {
            BookDetails = bookDeatils;

            ScrollViewerPages.Visibility = Visibility.Hidden;
            // Clearing the flag makes the following DisplayPDFByPartID call take its show branch
            // rather than its hide branch.
            IsSelectPDFDisply = false;

            currentPage = 1;

            DisplayPDFByPartID(DownloadService.GetFileNameFromLink(part.Pdf_Url.ToString()));
            CheckPDFOnlyDownloaded();


            // This must come after DisplayPDFByPartID, which turns the text toggle visible.
            btnShowHideTextPage.Visibility = Visibility.Hidden;


            txtCurrentPage.Text = "1";
            lblTotlPage.Text = part.pages.ToString();
            totalPages = part.pages;
            btnHorizontal.Visibility = Visibility.Hidden;
            btnVertical.Visibility = Visibility.Hidden;
        }


        /// <summary>
        /// Advances one page id and rebuilds the list. When GetPageList finds no page with the new
        /// id, it calls this handler again, so gaps are skipped. For example, ids 5, 6 and 9 at
        /// page 6 step to 7, then 8, then show 9. The recursion stops at totalPages because that is
        /// an existing id.
        /// </summary>
        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentPage >= totalPages)
            {
                return;
            }

            IncrementCurrentPage();


            // With no text pages the book is PDF-only, so only the viewer moves. GoToPage takes a
            // zero-based index, hence the minus one.
            if (BookDetails.Books_Pages.Count == 0)
            {
                txtCurrentPage.Text = currentPage.ToString();
                PdfViewer.GoToPage((int)currentPage - 1);
                return;
            }

            // The source is detached before Items.Clear, because WPF does not allow clearing Items
            // while ItemsSource is set.
            if (lvPages.Items.Count > 0)
            {

                lvPages.ItemsSource = null;
                lvPages.Items.Clear();
            }
            GetPageList();

            lvPages.ItemsSource = TextPageList;
            // The picker is synced to the first shown page's part. A blank part name selects the
            // first picker entry, and a page with no part selects the book's first part.
            if (BookDetails.Books_Parts.Count > 1)
            {
                if (TextPageList[0].Part != null)
                {

                    cmbPartName.SelectedItem = string.IsNullOrEmpty(TextPageList[0].Part.Name) ? cmbPartName.Items[0] : BookDetails.Books_Parts.Where(x => x.Name == TextPageList[0].Part.Name).FirstOrDefault();

                }
                else
                {
                    cmbPartName.SelectedItem = BookDetails.Books_Parts.FirstOrDefault();
                }
            }

            // Any exception from the PDF side is swallowed, so text navigation still completes and
            // scrolls.
            try
            {
                DisplayPdfPageByPartId(currentPage);
            }
            catch
            {
            }
            // Scrolls the new page to near its top.
            ScrollViewerPages.ScrollToVerticalOffset(20);

        }

        /// <summary>
        /// Mirror of NextButton_Click going back one id. GetPageList(false) re-enters this handler
        /// on missing ids, so gaps are skipped backwards. Unlike the next handler, it does not
        /// guard the PDF step with try/catch.
        /// </summary>
        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            // startPage is the book's lowest page id, so the reader cannot page back before it.
            if (currentPage <= startPage)
            {
                return;
            }


            DecrementCurrentPage();

            // PDF-only books move just the viewer, converting to a zero-based index.
            if (BookDetails.Books_Pages.Count == 0)
            {
                txtCurrentPage.Text = currentPage.ToString();
                PdfViewer.GoToPage((int)currentPage - 1);
                return;
            }
            lvPages.ItemsSource = null;

            if (lvPages.Items.Count > 0)
            {

                lvPages.Items.Clear();

            }


            // false sends missing ids back into PreviousButton_Click rather than NextButton_Click.
            GetPageList(false);


            lvPages.ItemsSource = TextPageList;


            if (BookDetails.Books_Parts.Count > 1)
            {
                if (TextPageList[0].Part != null)
                {
                    cmbPartName.SelectedItem = string.IsNullOrEmpty(TextPageList[0].Part.Name) ? cmbPartName.Items[0] : BookDetails.Books_Parts.Where(x => x.Name == TextPageList[0].Part.Name).FirstOrDefault();

                }
                else
                {
                    cmbPartName.SelectedItem = BookDetails.Books_Parts.FirstOrDefault();
                }

            }

            DisplayPdfPageByPartId(currentPage);
             ScrollViewerPages.ScrollToVerticalOffset(20);


        }

        /// <summary>
        /// Infinite-scroll append. It takes the id of the last item shown, moves one id forward,
        /// loads that page and binds the old items followed by the new ones. The combined list is a
        /// new List, so TextPageList keeps only the newly loaded page.
        /// </summary>
        private void GetNextPages()
        {
            // The current items are copied before GetPageList clears TextPageList, which may be
            // the bound collection.
            ObservableCollection<TextPage> oldTextPages = new ObservableCollection<TextPage>();
            foreach (TextPage item in lvPages.Items)
            {
                oldTextPages.Add(item);
            }
            // Already at the highest id, so nothing is appended.
            if (currentPage >= totalPages)
            {
                return;
            }
            // The next page is counted from the last item shown rather than from currentPage,
            // because earlier appends and prepends may have moved the visible range. At least one
            // item must be shown.
            currentPage = (lvPages.Items[lvPages.Items.Count - 1] as TextPage).Id;
            IncrementCurrentPage();

            GetPageList();
            // Old items come first, so the list keeps its order and grows downward.
            List<TextPage> TextPages = oldTextPages.Concat(TextPageList).ToList<TextPage>();

            lvPages.ItemsSource = TextPages;

            // The part picker follows each new page in turn, so it ends on the part of the last
            // page loaded.
            foreach (TextPage item in TextPageList)
            {
                if (BookDetails.Books_Parts.Count > 1)
                {
                    if (item.Part != null)
                    {
                        cmbPartName.SelectedItem = string.IsNullOrEmpty(item.Part.Name) ? cmbPartName.Items[0] : BookDetails.Books_Parts.Where(x => x.Name == item.Part.Name).FirstOrDefault();

                    }
                    else
                    {
                        cmbPartName.SelectedItem = BookDetails.Books_Parts.FirstOrDefault();
                    }

                }
            }

        }

        /// <summary>
        /// Infinite-scroll prepend. It steps back one id from the first shown item and places the
        /// loaded page before the existing ones.
        /// </summary>
        private void GetPreviousPages()
        {
            if (currentPage <= startPage)
            {
                return;
            }
            ObservableCollection<TextPage> oldTextPages = new ObservableCollection<TextPage>();
            foreach (TextPage item in lvPages.Items)
            {
                oldTextPages.Add(item);
            }

            // Counting from the first shown item keeps the prepended page adjacent to what is on
            // screen.
            currentPage = (lvPages.Items[0] as TextPage).Id;

            DecrementCurrentPage();

            GetPageList(false);
            // New pages go first, so the list grows upward.
            List<TextPage> TextPages = TextPageList.Concat(oldTextPages).ToList<TextPage>();

            lvPages.ItemsSource = TextPages;

            foreach (TextPage item in TextPageList)
            {
                if (BookDetails.Books_Parts.Count > 1)
                {
                    if (item.Part != null)
                    {
                        cmbPartName.SelectedItem = string.IsNullOrEmpty(item.Part.Name) ? cmbPartName.Items[0] : BookDetails.Books_Parts.Where(x => x.Name == item.Part.Name).FirstOrDefault();

                    }
                    else
                    {
                        cmbPartName.SelectedItem = BookDetails.Books_Parts.FirstOrDefault();
                    }

                }
            }
        }

        /// <summary>
        /// Loads the page or pages whose id equals currentPage into TextPageList and shows the
        /// printed page number. When no id matches, it hands off to the next or previous handler,
        /// which moves currentPage again and retries. isNext picks the direction of that retry.
        /// </summary>
        private void GetPageList(bool isNext = true)
        {
            // Matches by id, not by printed page number.
            List<Books_Pages> books_Pages = BookDetails.Books_Pages.Where(x => x.Id == currentPage).ToList();
            if (books_Pages.Count == 0)
            {
                // A missing id is a gap in the id sequence; the handler steps further in the same
                // direction.
                if (isNext)
                {
                    NextButton_Click(null, null);
                }
                else if (!isNext)
                {
                    PreviousButton_Click(null, null);
                }
            }
            else
            {
                // The printed number of the last matched page is shown, and 0 leaves the box
                // empty.
                var pageNumberString = books_Pages[books_Pages.Count - 1].Page.ToString();
                txtCurrentPage.Text = pageNumberString.Equals("0") ? "" : pageNumberString;
                TextPageList.Clear();


                foreach (Books_Pages page in books_Pages)
                {
                    List<Books_Index> indexList = BookDetails.Books_Indexs.Where(x => x.page_id == page.Id).ToList();
                    List<User_BookMarks> bookMarkList = BookDetails.UserBookMarkList.Where(x => x.Book_Page_Id == page.Id).ToList();


                    // Each page carries its own slices of the cached comments, bookmarks, colours
                    // and index entries. It is marked bookmarked when at least one bookmark exists
                    // for it. Here PageNumber is the raw Page, without the id fallback used when
                    // the book is loaded.
                    TextPageList.Add(new TextPage { Id = page.Id, Book_Type = 4, BookId = BookDetails.books_id, IsBookMark = bookMarkList.Count > 0 ? true : false, Content = page.Content, Content_Html = page.Content_Html, PageNumber = (int)page.Page, Part = page.Book_Part, CommentList = BookDetails.UserCommentList.Where(x => x.book_page_id == page.Id).ToList(), BookMarkList = BookDetails.UserBookMarkList.Where(x => x.Book_Page_Id == page.Id).ToList(), TextColorList = BookDetails.UserColorTextList.Where(x => x.page_id == page.Id).ToList(), Source = BookDetails.Source, IndexList = indexList });
                }

            }
        }

        /// <summary>
        /// Used before currentPage is set to a target minus one and NextButton_Click is called.
        /// </summary>
        private void ResetCurrentPage()
        {
            currentPage = 0;
        }

        private void IncrementCurrentPage()
        {
            currentPage++;
        }

        private void DecrementCurrentPage()
        {
            currentPage--;
        }

        /// <summary>
        /// Toggles the PDF pane. When hidden, it shows the pane at currentPage, optionally loading
        /// the named part file, and lays it beside the text. When shown, it hides the pane and
        /// returns to text only. The single viewer is re-added to its host after the host's
        /// children are cleared.
        /// </summary>
        public void DisplayPDFByPartID(string partName = "")
        {
            GridWPFPdfViewer.Children.Clear();

            // Reused across toggles so the loaded document is not thrown away.
            PdfViewer = PdfViewer == null ? new WPFPdfViewer() : PdfViewer;
            GridWPFPdfViewer.Children.Add(PdfViewer);

            // The layout call comes after the flag has changed, because
            // HorizontalVerticalTXTandPDF branches on the new value.
            if (!IsSelectPDFDisply)
            {
                GridPdf.Visibility = Visibility.Visible;
                IsSelectPDFDisply = true;
                DisplayPdfPageByPartId(currentPage, partName);

                HorizontalVerticalTXTandPDF(true, IsVerticalPDF);
                btnVertical.IsChecked = true;
                HorizontalVerticalPdf.Visibility = Visibility.Visible;
                btnShowHideTextPage.Visibility = Visibility.Visible;
                btnShowHideTextPage.IsChecked = true;
                ScrollViewerPages.Visibility = Visibility.Visible;
            }
            else
            {
                // The hide branch clears the flag first, so the layout below builds the text-only
                // arrangement.
                IsSelectPDFDisply = false;
                GridPdf.Visibility = Visibility.Hidden;
                HorizontalVerticalTXTandPDF(true, IsVerticalPDF);
                HorizontalVerticalPdf.Visibility = Visibility.Hidden;
                btnShowHideTextPage.Visibility = Visibility.Hidden;
                ScrollViewerPages.Visibility = Visibility.Visible;

            }
        }

        public void BookMark()
        {

        }

        /// <summary>
        /// Jumps to the page of a table-of-contents entry. With pageSize 1, the index's page_id
        /// becomes currentPage directly. A missing id is skipped forward through GetPageList.
        /// </summary>
        public void Index(Books_Index index)
        {
            // Integer division by pageSize; with 1 the page id is unchanged, for example 42 stays
            // 42.
            currentPage = index.page_id / pageSize;
            GetPageList();
            lvPages.ItemsSource = null;
            lvPages.Items.Clear();
            lvPages.ItemsSource = TextPageList;


            // This checks for any part (count above 0), while the other jumps only sync the picker
            // when there is more than one part.
            if (BookDetails.Books_Parts.Count > 0)
            {
                if (TextPageList[0].Part != null)
                {

                    cmbPartName.SelectedItem = string.IsNullOrEmpty(TextPageList[0].Part.Name) ? cmbPartName.Items[0] : BookDetails.Books_Parts.Where(x => x.Name == TextPageList[0].Part.Name).FirstOrDefault();

                }
                else
                {
                    cmbPartName.SelectedItem = BookDetails.Books_Parts.FirstOrDefault();
                }
            }


            DisplayPdfPageByPartId(currentPage);


            ScrollViewerPages.ScrollToVerticalOffset(20);

        }

        /// <summary>
        /// Shows a PDF page when the pane is visible and pageNumber is at least 1. Without a part
        /// name, it finds the page's part and loads pdf/{book id}/{part name}.pdf under the app
        /// folder, so book 12, part 3 opens pdf/12/3.pdf. It then goes to the page's printed
        /// number. With a part name, it loads that file directly and goes to pageNumber.
        /// </summary>
        private void DisplayPdfPageByPartId(long pageNumber, string partName = "")
        {
            if (IsSelectPDFDisply == true && pageNumber >= 1)
            {


                // No file name given, so the file is worked out from the page's part.
                if (string.IsNullOrEmpty(partName))
                {
                    var page = BookDetails.Books_Pages.FirstOrDefault(x => x.Id == pageNumber);

                    // The part is matched by name against the page's part. A page not found in the
                    // book falls back to part "1".
                    Books_Part part = page != null ? BookDetails.Books_Parts.FirstOrDefault(p => page.Book_Part != null && page.Book_Part.Name == p.Name) : new Books_Part { Name = "1", Page_Id = 1 };
                    var path = AppDomain.CurrentDomain.BaseDirectory + @"pdf/" + BookDetails.books_id.ToString() + "/" + (part == null ? "1" : part.Name) + ".pdf";

                    // If the part-named file is missing, the first part's file, named from its
                    // download URL, is tried. When neither exists, the user is told and nothing is
                    // loaded.
                    if (!File.Exists(path))
                    {
                        path = AppDomain.CurrentDomain.BaseDirectory + @"pdf/" + BookDetails.books_id.ToString() + "/" + DownloadService.GetFileNameFromLink(BookDetails.Books_Parts[0].Pdf_Url);
                        if (!File.Exists(path))
                        {
                            MessageBox.Show(MelroBex.Properties.Resources.MakePDF, MelroBex.Properties.Resources.NonAvailable, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }
                    }

                    PdfViewer.LoadFile(path);


                        // The PDF page follows the printed page number, zero-based. When the page
                        // record is absent, the catch goes to the id instead.
                        try
                        {
                            PdfViewer.GoToPage((int)page.Page - 1);
                        }
                        catch
                        {
                            PdfViewer.GoToPage((int)pageNumber-1);
                        }


                    if (cmbPdfPartName.SelectedIndex == -1)
                    {
                        cmbPartName.SelectedIndex = cmbPdfPartName.SelectedIndex = 0;
                    }
                }
                else
                {
                    // Here the name is a complete file name, such as the one taken from a part
                    // URL, so no .pdf is appended. A missing file returns silently.
                    string path = AppDomain.CurrentDomain.BaseDirectory + @"pdf/" + BookDetails.books_id.ToString() + "/" + partName;

                    if (!File.Exists(path))
                    {
                        return;
                    }
                    PdfViewer.LoadFile(path); ;
                    PdfViewer.GoToPage((int)pageNumber-1);
                    // Picker binding and defaults are queued so they run after the current UI
                    // work. The first entry is selected when nothing is selected yet.
                    this.Dispatcher.InvokeAsync(() =>
                    {
                        BorderCmbPartName.Visibility = BookDetails.Books_Parts.Count > 1 ? Visibility.Visible : Visibility.Hidden;
                        cmbPdfPartName.ItemsSource = cmbPartName.ItemsSource = DownloadPartModels;
                        if (BookDetails.Books_Parts.Count > 0)
                        {
                            if (cmbPartName.SelectedIndex == -1)
                            {
                                cmbPartName.SelectedIndex = 0;
                            }
                            if (cmbPdfPartName.SelectedIndex == -1)
                            {
                                cmbPdfPartName.SelectedIndex = 0;
                            }
                        }
                    });

                }
            }
        }

        /// <summary>
        /// Jumps the text list to the page of a user comment. GetPageList skips forward if that id
        /// is missing.
        /// </summary>
        public void Comment(user_comments userComment)
        {
            currentPage = (int)userComment.book_page_id;
            // Targets past the last id are ignored, so the list keeps its current
            // page; Comment does not sync the part picker or the PDF.
            if (currentPage > totalPages)
            {
                return;
            }

            GetPageList();
            lvPages.ItemsSource = null;
            lvPages.Items.Clear();
            lvPages.ItemsSource = TextPageList;
            ScrollViewerPages.ScrollToVerticalOffset(20);
        }

        /// <summary>
        /// Jumps to a bookmarked page and, for multi-part books, syncs the part picker. Targets
        /// above totalPages leave the view as it is.
        /// </summary>
        public void BookMark(User_BookMarks userBookMark)
        {
            currentPage = (int)userBookMark.Book_Page_Id;
            if (currentPage > totalPages)
            {
                return;
            }

            GetPageList();
            lvPages.ItemsSource = null;
            lvPages.Items.Clear();
            lvPages.ItemsSource = TextPageList;


            if (BookDetails.Books_Parts.Count > 1)
            {
                if (TextPageList[0].Part != null)
                {

                    cmbPartName.SelectedItem = string.IsNullOrEmpty(TextPageList[0].Part.Name) ? cmbPartName.Items[0] : BookDetails.Books_Parts.Where(x => x.Name == TextPageList[0].Part.Name).FirstOrDefault();

                }
                else
                {
                    cmbPartName.SelectedItem = BookDetails.Books_Parts.FirstOrDefault();
                }
            }


            ScrollViewerPages.ScrollToVerticalOffset(20);
        }

        /// <summary>
        /// Opens the page of a search hit and highlights the first search term in it, honouring the
        /// search's diacritics setting. The criteria must hold at least one search text, because
        /// element 0 is read.
        /// </summary>
        public void SearchInBook(SearchPageModel searchPageModel)
        {
            currentPage = (int)searchPageModel.BookPage.Id;

            // Pages are re-sorted and totalPages recomputed before the range check, so the check
            // holds even if the page list changed since loading.
            BookDetails.Books_Pages = BookDetails.Books_Pages.OrderBy(x => x.Id).ToList();
            totalPages = BookDetails.Books_Pages.Count > 0 ? BookDetails.Books_Pages[BookDetails.Books_Pages.Count-1].Id : 0;
            if (currentPage > totalPages)
            {
                return;
            }

            GetPageList();
            lvPages.ItemsSource = null;
            lvPages.Items.Clear();
            foreach (TextPage item in TextPageList)
            {
                // Each loaded item gets the highlighted HTML of the hit page, replacing the HTML
                // that GetPageList copied.
                item.Content_Html = TextHelper.HighlightText(searchPageModel.BookPage.Content_Html, searchPageModel.SearchBookCriteria.SearchTextList[0], searchPageModel.SearchBookCriteria.IsAllowTashkeel, true, false);


            }

            lvPages.ItemsSource = TextPageList;
            if (BookDetails.Books_Parts.Count > 1)
            {
                if (TextPageList[0].Part != null)
                {

                    cmbPartName.SelectedItem = string.IsNullOrEmpty(TextPageList[0].Part.Name) ? cmbPartName.Items[0] : BookDetails.Books_Parts.Where(x => x.Name == TextPageList[0].Part.Name).FirstOrDefault();

                }
                else
                {
                    cmbPartName.SelectedItem = BookDetails.Books_Parts.FirstOrDefault();
                }
            }

            ScrollViewerPages.ScrollToVerticalOffset(20);
        }

        #region Scroll

        /// <summary>
        /// Scrolls three lines per wheel notch. Near the bottom it appends the next page, and near
        /// the top it prepends the previous one.
        /// </summary>
        private void lvPages_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A negative Delta is the wheel turning toward the user, that is, scrolling down.
            if (e.Delta < 0)
            {
                ScrollViewerPages.LineDown();
                ScrollViewerPages.LineDown();
                ScrollViewerPages.LineDown();


                // Within 20 units of the end counts as the bottom, so the next page is added
                // before the user hits the end.
                if (ScrollViewerPages.ContentVerticalOffset >= ScrollViewerPages.ScrollableHeight - 20)
                {
                    GetNextPages();
                }


            }
            else
            {
                ScrollViewerPages.LineUp();
                ScrollViewerPages.LineUp();
                ScrollViewerPages.LineUp();


                // Any offset of 100 or less counts as the top. Only the upward branch marks the
                // event handled, so downward wheel events keep routing to other handlers.
                if (ScrollViewerPages.ContentVerticalOffset <= 100)
                {
                    GetPreviousPages();
                }
                e.Handled = true;

            }
        }


        /// <summary>
        /// Depth-first walk of the visual tree below depObj. It yields each descendant of type T,
        /// each parent before its own children. Nothing runs until the result is enumerated, and a
        /// null root yields nothing.
        /// </summary>
        private static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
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
        /// <summary>
        /// Scrollbar version of the wheel loading: at the maximum it appends the next page, and at
        /// the minimum it prepends the previous one. Horizontal bars are ignored.
        /// </summary>
        private void lvPages_Scroll(object sender, ScrollEventArgs e)
        {
            ScrollBar scrollBar = e.OriginalSource as ScrollBar;
            if (scrollBar.Orientation == Orientation.Horizontal)
            {
                return;
            }

            // The two checks are independent. When the content cannot scroll, Value equals both
            // Maximum and Minimum, so both loads run.
            if (scrollBar.Value == scrollBar.Maximum)

                GetNextPages();
            if (scrollBar.Value == scrollBar.Minimum)
                GetPreviousPages();
        }

        #endregion

        /// <summary>
        /// Rebuilds the host grid from scratch for the current state. Text and PDF are shown in two
        /// equal columns when isVertical, or two equal rows otherwise. The PDF alone fills the grid
        /// when the text pane is hidden, and the text alone fills it when no PDF is shown.
        /// </summary>
        public void HorizontalVerticalTXTandPDF(bool isTXT, bool isVertical)
        {
            // The old definitions and children are removed first. A WPF element can have only one
            // parent panel, so re-adding the same elements would otherwise fail.
            GridHorVerPDFandTXT.ColumnDefinitions.Clear();
            GridHorVerPDFandTXT.RowDefinitions.Clear();
            GridHorVerPDFandTXT.Children.Clear();
            // The text pane's current Visibility decides between the split and PDF-only layouts,
            // so it must be set before this call.
            if (isTXT && IsSelectPDFDisply == true)
            {
                // "Vertical" here means a vertical split line: text in column 0, PDF in column 1.
                if (isVertical)
                {
                    if (ScrollViewerPages.Visibility == Visibility.Visible)
                    {
                        GridHorVerPDFandTXT.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                        GridHorVerPDFandTXT.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                        Grid.SetColumn(ScrollViewerPages, 0);
                        GridHorVerPDFandTXT.Children.Add(ScrollViewerPages);

                        Grid.SetColumn(GridPdf, 1);
                        GridHorVerPDFandTXT.Children.Add(GridPdf);
                        PdfViewer.FitPage(true);
                    }
                    else
                    {
                        GridHorVerPDFandTXT.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                        Grid.SetColumn(GridPdf, 0);
                        GridHorVerPDFandTXT.Children.Add(GridPdf);
                        PdfViewer.FitPage(true);
                    }
                }
                else
                {
                    if (ScrollViewerPages.Visibility == Visibility.Visible)
                    {
                        GridHorVerPDFandTXT.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                        GridHorVerPDFandTXT.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

                        Grid.SetRow(ScrollViewerPages, 0);
                        GridHorVerPDFandTXT.Children.Add(ScrollViewerPages);

                        Grid.SetRow(GridPdf, 1);
                        GridHorVerPDFandTXT.Children.Add(GridPdf);
                        PdfViewer.FitPage(true);
                    }
                    else
                    {
                        GridHorVerPDFandTXT.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                        Grid.SetRow(GridPdf, 0);
                        GridHorVerPDFandTXT.Children.Add(GridPdf);
                        PdfViewer.FitPage(true);
                    }
                }

            }
            else if (isTXT && IsSelectPDFDisply == false)
            {
                // No PDF is shown, so the text list takes the whole grid.
                GridHorVerPDFandTXT.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                Grid.SetRow(ScrollViewerPages, 0);
                GridHorVerPDFandTXT.Children.Add(ScrollViewerPages);
            }
            else if (!isTXT && IsSelectPDFDisply == true)
            {
                GridHorVerPDFandTXT.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                Grid.SetRow(GridPdf, 0);
                GridHorVerPDFandTXT.Children.Add(GridPdf);
            }
            else
            {
                GridHorVerPDFandTXT.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                Grid.SetRow(ScrollViewerPages, 0);
                GridHorVerPDFandTXT.Children.Add(ScrollViewerPages);
            }
        }


        #region Navigation


        /// <summary>
        /// Jumps to the first page of the part chosen in the text picker. It only reacts while the
        /// drop-down is open, so picker changes made by navigation code do not trigger another
        /// jump. Items may be parts or download models wrapping a part.
        /// </summary>
        private void cmbPartName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Programmatic SelectedItem changes happen with the drop-down closed and are ignored
            // here.
            if (cmbPartName.IsDropDownOpen)
            {
                Books_Part part = null;
                if (cmbPartName.SelectedItem is Books_Part)
                {
                    part = cmbPartName.SelectedItem as Books_Part;
                }
                else if (cmbPartName.SelectedItem is DownloadModel)
                {
                    part = (cmbPartName.SelectedItem as DownloadModel).Part;
                }

                if (part == null)
                {
                    return;
                }
                ResetCurrentPage();
                // currentPage is set one below the part's first page because NextButton_Click adds
                // one. Page_Id 40 gives 39, which then shows 40, and Page_Id 1 or less gives 0,
                // which shows 1.
                if (part.Page_Id > 1)
                {
                    currentPage = (long.Parse(part.Page_Id.ToString()) - 1);
                }
                else
                {
                    currentPage = 0;
                }
                // Goes through the next handler so loading, picker sync and PDF display all
                // happen; a missing id is skipped forward.
                NextButton_Click(new object(), new RoutedEventArgs());

            }
        }

        /// <summary>
        /// Same jump for the PDF pane's picker, with the same open-drop-down guard and one-below
        /// start.
        /// </summary>
        private void cmbPdfPartName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbPdfPartName.IsDropDownOpen)
            {
                Books_Part part = null;
                if (cmbPdfPartName.SelectedItem is Books_Part)
                {
                    part = cmbPdfPartName.SelectedItem as Books_Part;
                }
                else if (cmbPdfPartName.SelectedItem is DownloadModel)
                {
                    part = (cmbPdfPartName.SelectedItem as DownloadModel).Part;
                }

                if (part == null)
                {
                    return;
                }
                ResetCurrentPage();
                if (part.Page_Id > 1)
                {
                    currentPage = (long.Parse(part.Page_Id.ToString()) - 1);
                }
                else
                {
                    currentPage = 0;
                }
                 NextButton_Click(new object(), new RoutedEventArgs());
            }
        }

        /// <summary>
        /// Jumps to a typed page number on Enter. In PDF-only mode the number is a PDF page between
        /// 1 and totalPages. Otherwise it is matched against printed page numbers and resolved to a
        /// page id.
        /// </summary>
        private void txtCurrentPage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
            {
                return;
            }

            txtCurrentPage.Text = txtCurrentPage.Text.Trim();
            if (string.IsNullOrEmpty(txtCurrentPage.Text))
            {
                return;
            }

            // This rejects any character other than digits, '.' and '-'. Text that passes but is
            // not an integer, such as "1.5", is caught by int.Parse below.
            Regex regex = new Regex("[^0-9.-]+");
            if (regex.IsMatch(txtCurrentPage.Text))
            {
                MessageBox.Show(MelroBex.Properties.Resources.PageNumber, MelroBex.Properties.Resources.NonAvailable, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            int pageNumber = 1;
            try
            {
                pageNumber = int.Parse(txtCurrentPage.Text);
            }
            catch
            {
                MessageBox.Show(MelroBex.Properties.Resources.PageNumber, MelroBex.Properties.Resources.NonAvailable, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // No text pages, so the number is a PDF page: out-of-range values are ignored, and
            // GoToPage takes a zero-based index.
            if (BookDetails.Books_Pages.Count == 0)
            {
                if (pageNumber < 1 || pageNumber > totalPages)
                {
                    return;
                }
                txtCurrentPage.Text = pageNumber.ToString();
                PdfViewer.GoToPage(pageNumber - 1);
                currentPage = pageNumber;
                return;
            }

            // An exact printed number wins. Otherwise the first page in id order whose printed
            // number is at least the target is used, so typing 57 with pages printed 55 and 58
            // opens 58.
            Books_Pages pages = BookDetails.Books_Pages.Where(x => x.Page == pageNumber).FirstOrDefault();

            if (pages == null)
            {
                pages = BookDetails.Books_Pages.Where(x => x.Page >= pageNumber).FirstOrDefault();
            }
            if (pages == null)
            {
                MessageBox.Show(MelroBex.Properties.Resources.PageNumber, MelroBex.Properties.Resources.NonAvailable, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            ResetCurrentPage();

            // One below the target id because NextButton_Click increments before loading.
            currentPage = pages.Id - 1;
            NextButton_Click(new object(), new RoutedEventArgs());
        }


        private void btnHorizontal_Click(object sender, RoutedEventArgs e)
        {
            HorizontalVerticalTXTandPDF(true, false);
        }

        private void btnVertical_Click(object sender, RoutedEventArgs e)
        {
            HorizontalVerticalTXTandPDF(true, true);
        }



        /// <summary>
        /// Shows or hides the text pane, then rebuilds the layout in the current orientation. The
        /// order matters because the layout reads the pane's Visibility.
        /// </summary>
        private void btnShowHidePageText_Click(object sender, RoutedEventArgs e)
        {
            if (btnShowHideTextPage.IsChecked == true)
            {
                ScrollViewerPages.Visibility = Visibility.Visible;
            }
            else
            {
                ScrollViewerPages.Visibility = Visibility.Hidden;
            }

            // The orientation is taken from the vertical toggle's checked state.
            if(btnVertical.IsChecked==true)
            {
                HorizontalVerticalTXTandPDF(true, true);
            }
            else
            {
                HorizontalVerticalTXTandPDF(true, false);
            }
        }

        #region DownloadPartOperation



        /// <summary>
        /// Builds one download model per part, marked to show either its read or its download
        /// action depending on whether its PDF file is already present. The list is only filled
        /// when empty, so later calls keep the existing entries.
        /// </summary>
        public void CheckPDFOnlyDownloaded()
        {
            if (DownloadPartModels.Count > 0)
            {
                return;
            }
            foreach (Books_Part download_Part_Info in BookDetails.Books_Parts)
            {
                download_Part_Info.Book_Id = BookDetails.books_id;
                DownloadPartModel = new DownloadModel { Part = download_Part_Info, Status = DownloadStatus.waiting, DownloadPercentage = 0 };


                // The file name comes from the part's URL, the same name the PDF viewer loads in
                // DisplayPdfPageByPartId.
                if (DownloadPartService.IsPdfFileDownload(BookDetails.books_id, DownloadService.GetFileNameFromLink(download_Part_Info.Pdf_Url)))
                {

                    DownloadPartModel.StatusDownloaded = Visibility.Hidden;
                    DownloadPartModel.StatusRead = Visibility.Visible;
                }
                else
                {
                    DownloadPartModel.StatusDownloaded = Visibility.Visible;
                    DownloadPartModel.StatusRead = Visibility.Hidden;
                }

                download_Part_Info.Book_Id = BookDetails.books_id;
                DownloadPartModel.Part = download_Part_Info;
                DownloadPartModel.Book = BookDetails;
                DownloadPartModels.Add(DownloadPartModel);
            }
        }
        /// <summary>
        /// The button's DataContext is the download model of the row it sits in.
        /// </summary>
        private void btnDownloadSelectPart_Click(object sender, RoutedEventArgs e)
        {
            var DataPart = (sender as Button).DataContext as DownloadModel;
            Download(DataPart);
        }


        /// <summary>
        /// Starts a download of one part with a fresh operation holding only that model. The
        /// cancellation source is replaced before starting, and the mode string passed depends on
        /// whether the operation's source was already cancelled.
        /// </summary>
        private async Task Download(DownloadModel downloadPartModel)
        {
            downloadPartOperation = new DownloadPartOperation();
            downloadPartOperation.DownloadParts.Add(downloadPartModel);
            if (downloadPartOperation.cts.IsCancellationRequested)
            {
                downloadPartOperation.cts = new CancellationTokenSource();
                await downloadPartOperation.DownloadContentAsyc("Canceled");
            }
            else
            {
                downloadPartOperation.cts = new CancellationTokenSource();
                await downloadPartOperation.DownloadContentAsyc("All");
            }
        }

        #endregion

        #endregion
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for propName when anything is subscribed; DownloadPartModel's
        /// setter uses it.
        /// </summary>
        protected virtual void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));

        }

        /// <summary>
        /// Variant that fills in the calling member's name through CallerMemberName, so a property
        /// setter can call it without arguments.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        #endregion
    }
}

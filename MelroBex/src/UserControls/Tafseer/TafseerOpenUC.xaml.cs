/*
 * Shows a Quran page viewer (QuranView3, hosted in a Frame) next to a tab strip of tafseer books,
 * and keeps both in step with one current verse. The entry points are LoadData, OpenPageByIndex,
 * OpenPageByComment, OpenPageByBookMark, DisplayTafseerPageByPageId and the scroll handlers. Each
 * resolves a surah and verse, writes it into App.QuranSetting and CurrentAya, then calls
 * DisplayTafseerPageBySuraAndAya for book tabs or DisplayTafseerMaudioPageBySuraAndAya for
 * thematic tafseer. GetPageList turns the book pages that start at CurrentAya into TextPage items
 * for one tab. TafseerMaudio chooses between the two display paths. LoadData must run first,
 * because it sets DataContext and TextEditorUC.bookId, navigates the frame and opens the first
 * tab.
 */
using Dragablz;
using MaterialDesignThemes.Wpf;
using MaterialDesignThemes.Wpf.Transitions;
using MelroBex.Core.Helpers;
using MelroBex.Helpers;
using MelroBex.Models;
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.UserControls.Book;
using MelroBex.UserControls.Main;
using MelroBex.Views;
using MelroBex.Views.Home;
using MelroBex.Views.Popup;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Policy;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using static System.Net.WebRequestMethods;
using User_BookMarks = MelroBex.Sqlite.DataModel.User_BookMarks;

namespace MelroBex.UserControls.Tafseer
{
    /// <summary>
    /// Interaction logic for TafseerOpenUC.xaml
    /// </summary>
    public partial class TafseerOpenUC : UserControl
    {
        /// <summary>
        /// Static, so one value is shared by every instance; LoadData resets it to 1 on each load.
        /// </summary>
        public static long ScrollIsTafsser = 1;
        /// <summary>
        /// Public handle to the XAML frame, set in the constructor, so code that reaches this
        /// control through TafseerView.TafseerOpenUCCode can navigate it.
        /// </summary>
        public Frame FrameQuranView3Code;
        /// <summary>
        /// Tab whose action popup was opened last. OpenPopUp_Cilck sets it and
        /// BtnActionItemTab_Click reads it, so the popup must be opened through that button before
        /// any action runs.
        /// </summary>
        TafseerOpen tafseerOpen;
        /// <summary>
        /// One TafseerOpen per open book. It becomes DragablzTabs.ItemsSource on the first add,
        /// AddTafseerByBookId skips book ids already in it, and RemoveTafseerPage takes entries
        /// out.
        /// </summary>
        public ObservableCollection<TafseerOpen> TafseerListTabs = new ObservableCollection<TafseerOpen>();
        /// <summary>
        /// Menu entries for the tab popup, rebuilt by LoadActionItem each time a tab is added and
        /// bound to lbActionItems.
        /// </summary>
        public ObservableCollection<ActionItem> ActionItemList = new ObservableCollection<ActionItem>();
        /// <summary>
        /// Starting verse and surah copied from App.QuranSetting when the control is built;
        /// LoadData and the display methods replace them later.
        /// </summary>
        ayah CurrentAya = new ayah { ayah_number = App.QuranSetting.AyahSelect, page_id = App.QuranSetting.PageID, surah_id = App.QuranSetting.SuraID, quarter_id = App.QuranSetting.QuarterID };
        surah CurrentSura = new surah { surah_id = App.QuranSetting.SuraID, aya_number = App.QuranSetting.AyahSelect, page_number = App.QuranSetting.PageID };
        /// <summary>
        /// The single page viewer this control drives. Its TafseerMaudio is copied from this
        /// control before each CallPageNumer call, so both show the same mode.
        /// </summary>
        public QuranView3 QuranView3 = new QuranView3();
        /// <summary>
        /// -1 selects the book-tab path. 0 or 1, set by the thematic radio buttons, selects the
        /// thematic path and is the value matched against Is_arabic_jazaeriExplanation.
        /// </summary>
        public long TafseerMaudio = -1;
        public long FirstPage = 1;
        /// <summary>
        /// Page of the verse shown last. GetNextPages compares the next verse's page with it to
        /// choose between appending to the tafseer and moving to a new page.
        /// </summary>
        public long CurrentPage = 1;
        public long LastPage = 604;
        /// <summary>
        /// Cache for GetNextPages: the last verse number of surah lastAyaSuraId, or -1 before the
        /// first lookup.
        /// </summary>
        long lastAyaNumber = -1;
        long lastAyaSuraId = -1;

        /// <summary>
        /// One context kept for verse lookups in the open methods and GetNextPages; the other
        /// methods create a new context for each query.
        /// </summary>
        SqliteDContextService SqliteDContext = new SqliteDContextService();
        /// <summary>
        /// The three side lists are created once and reused each time the tab menu opens them in
        /// HomePage.frameLeftSideCode.
        /// </summary>
        ListBookMarksBookUC listBookMarksBookUC = new ListBookMarksBookUC();
        ListCommentsBookUC listCommentsBookUC = new ListCommentsBookUC();
        ListIndexsBookUC listIndexsBookUC = new ListIndexsBookUC();
        public TafseerOpenUC()
        {
            InitializeComponent();
            // Exposes the generated frame field through the public FrameQuranView3Code handle.
            FrameQuranView3Code = FrameQuranView3XAML;
        }

        /// <summary>
        /// Opens the verse an index entry points at: it finds the book page, then the verse that
        /// page starts at, and moves both the Quran view and the tafseer tab there.
        /// </summary>
        public void OpenPageByIndex(Books_Index index)
        {
            var page = new SqliteDContextServiceUser().books_pages.Where(x => x.Id == index.page_id && x.Books_Id == index.books_id).FirstOrDefault();
            // An index node whose page has no starting verse falls back to the page of its first
            // child, so a heading entry opens at its first sub-entry.
            if (page.ayah_from_id == null && index.Children.Count > 0)
            {
                page = new SqliteDContextServiceUser().books_pages.Where(x => x.Id == index.Children[0].page_id && x.Books_Id == index.books_id).FirstOrDefault();
            }
            if (page != null)
            {
                // Matches the verse by surah and the page's ayah_from_id; when no verse matches,
                // nothing moves.
                var aya = SqliteDContext.ayah.Where(x => x.surah_id == page.surah_id && x.ayah_number == page.ayah_from_id).FirstOrDefault();

                if (aya != null)
                {
                    // AyahSelect is written before the display calls because
                    // DisplayTafseerPageBySuraAndAya copies it into CurrentAya.ayah_number.
                    App.QuranSetting.AyahSelect = aya.ayah_number;
                    var surah = new SqliteDContextService().surah.Where(x => x.surah_id == aya.surah_id).FirstOrDefault();

                    // Goes through the TafseerView.TafseerOpenUCCode instance, while the highlight
                    // loop below uses this control's QuranView3; both touch the same viewer only
                    // when this control is that instance.
                    TafseerView.TafseerOpenUCCode.QuranView3.CallPageNumer(aya.page_id,aya.ayah_number,2);
                    // An empty search text leaves Search_Text unset, because the display method
                    // tests with IsNullOrEmpty.
                    DisplayTafseerPageBySuraAndAya(surah, aya, "", false, true);
                    FooterUC.DisplayForOnePage(aya.page_id);
                    // Each QuranViewUC on the shown page gets a highlight call with only surah and
                    // verse number filled in.
                    foreach (QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                    {
                       item.HighliteAya(new ayah { ayah_number = aya.ayah_number, surah_id = aya.surah_id }, null);
                    }
                    ScrollViewerPages.ScrollToVerticalOffset(20);
                }
            }
        }

        /// <summary>
        /// Opens the verse a user comment is attached to, through its book page and that page's
        /// starting verse.
        /// </summary>
        public void OpenPageByComment(user_comments comment)
        {
            var page = new SqliteDContextServiceUser().books_pages.Where(x => x.Id == comment.book_page_id && x.Books_Id == comment.book_id).FirstOrDefault();
            if (page != null)
            {
                var aya = SqliteDContext.ayah.Where(x => x.surah_id == page.surah_id && x.ayah_number == page.ayah_from_id).FirstOrDefault();
                if (aya != null)
                {
                    // Set first so DisplayTafseerPageByPageId can find this verse number among the
                    // verses on the page.
                    App.QuranSetting.AyahSelect = aya.ayah_number;
                    DisplayTafseerPageByPageId(aya.page_id);
                    ScrollViewerPages.ScrollToVerticalOffset(20);
                }
            }
        }

        /// <summary>
        /// Same flow as OpenPageByComment, keyed by the bookmark's page and book ids.
        /// </summary>
        public void OpenPageByBookMark(User_BookMarks userBookMark)
        {
            var page = new SqliteDContextServiceUser().books_pages.Where(x => x.Id == userBookMark.Book_Page_Id && x.Books_Id == userBookMark.Book_Id).FirstOrDefault();
            if (page != null)
            {
                var aya = SqliteDContext.ayah.Where(x => x.surah_id == page.surah_id && x.ayah_number == page.ayah_from_id).FirstOrDefault();
                if (aya != null)
                {
                    App.QuranSetting.AyahSelect = aya.ayah_number;
                    DisplayTafseerPageByPageId(aya.page_id);
                    ScrollViewerPages.ScrollToVerticalOffset(20);
                }
            }
        }

        /// <summary>
        /// Loads the view for a page. When isCurrentAya is true only the tafseer is refreshed;
        /// otherwise the Quran viewer is also set up, the frame is navigated and the first tab is
        /// opened if none exist.
        /// </summary>
        public void LoadData(long pageID, bool isCurrentAya)
        {
            // The book id is fixed here; if that book is not in the database, the whole load is
            // skipped.
            var bookDetails = new SqliteDContextService().Books.Where(x => x.books_id == 500121).FirstOrDefault();
            if (bookDetails == null)
                return;

            // Binds XAML to this control's public collections, and stores the book id in the
            // static TextEditorUC.bookId that the thematic pages use.
            DataContext = this;
            TextEditorUC.bookId = bookDetails.books_id;
            ScrollIsTafsser = 1;
            // The verse number is taken from AyaID, while the display call copies AyahSelect into
            // it, so AyahSelect is the number that ends up shown.
            CurrentAya = new ayah { page_id = pageID, ayah_number = App.QuranSetting.AyaID, surah_id = App.QuranSetting.SuraID, masahef_id = App.QuranSetting.MoshafID, rewaya_id = App.QuranSetting.RewayID, ayah_id = App.QuranSetting.AyaID };
            if (isCurrentAya)
            {
                // With no selected tab, this call returns right after updating CurrentSura,
                // CurrentAya and CurrentPage.
                DisplayTafseerPageBySuraAndAya(CurrentSura, CurrentAya, null, false, true);
            }
            else
            {
                DisplayTafseerPageBySuraAndAya(CurrentSura, CurrentAya, null, false, true);

                QuranView3.TafseerMaudio = TafseerMaudio;
                QuranView3.CallPageNumer(pageID, App.QuranSetting.AyahSelect,1);
                FrameQuranView3XAML.Navigate(QuranView3);
                // Only the first load adds the fixed book, so later loads keep the tabs the user
                // already has.
                if (TafseerListTabs.Count == 0)
                {
                    AddTafseerByBookId(bookDetails.books_id);
                }
                // Displays again after the tab request. AddTafseerByBookId posts its work after a
                // delay, so the new tab builds its own pages from CurrentAya when it runs.
                DisplayTafseerPageBySuraAndAya(CurrentSura, CurrentAya, null, false, true);
            }
        }
        /// <summary>
        /// async void: the caller goes on at the first await. The tab is added later, on the UI
        /// thread.
        /// </summary>
        public async void AddTafseerByBookId(long bookId)
        {
            // A book that already has a tab is not added a second time.
            if (TafseerListTabs != null || TafseerListTabs.Count > 0)
            {
                var tafs = TafseerListTabs.Where(x => x.Book.books_id == bookId).FirstOrDefault();
                if (tafs != null)
                {
                    return;
                }
            }
            // The top drawer stays open while the book is loading and is closed after the await.
            HomePage.DrawerHostBodyCode.IsTopDrawerOpen = true;
            await Task.Run(() =>
            {

                // The sleep runs on a pool thread, so the UI stays responsive during the
                // one-second wait before the database work is posted.
                System.Threading.Thread.Sleep(1000);
                // All database and UI work runs back on the dispatcher thread, because the tab
                // collection and the controls belong to it.
                Dispatcher.InvokeAsync(() =>
                {
                    var bookDetails = new SqliteDContextService().Books.Where(x => x.books_id == bookId).FirstOrDefault();
                    // Loads the user's comments, text colours and bookmarks for this book, so
                    // GetPageList can attach them per page.
                    List<user_comments> comentList = new SqliteDContextServiceUser().user_comments.Where(x => x.book_id == bookDetails.books_id).ToList();
                    var text_colorList = new SqliteDContextServiceUser().user_text_colors.Where(x => x.book_id == bookDetails.books_id).ToList();
                    var book_markList = new SqliteDContextServiceUser().User_BookMarks.Where(x => x.Book_Id == bookDetails.books_id).ToList();
                    bookDetails.UserBookMarkList = book_markList;
                    bookDetails.UserColorTextList = text_colorList;
                    bookDetails.UserCommentList = comentList;
                    // Null lists are swapped for empty ones because GetPageList calls Where on
                    // each of them.
                    if (bookDetails.UserBookMarkList == null)
                    {
                        bookDetails.UserBookMarkList = new List<User_BookMarks>();
                    }
                    if (bookDetails.UserColorTextList == null)
                    {
                        bookDetails.UserColorTextList = new List<user_text_colors>();
                    }
                    if (bookDetails.UserCommentList == null)
                    {
                        bookDetails.UserCommentList = new List<user_comments>();
                    }
                    TafseerOpen tafseer = new TafseerOpen
                    {
                        Book = bookDetails,
                        TextPages = GetPageList(bookDetails),
                    };
                    TafseerListTabs.Add(tafseer);

                    // Assigned on each add; it is the same collection object every time.
                    DragablzTabs.ItemsSource = TafseerListTabs;

                    LoadActionItem();
                    // Selects the tab whose book id matches. Duplicates are refused earlier, so at
                    // most one tab matches.
                    for (int i = 0; i < DragablzTabs.Items.Count; i++)
                    {
                        if ((DragablzTabs.Items[i] as TafseerOpen).Book.books_id == bookId)
                        {
                            DragablzTabs.SelectedIndex = i;
                        }
                    }
                    ScrollViewerPages.ScrollToVerticalOffset(20);
                });
            });
            // InvokeAsync is not awaited, so this await ends once the work is queued, not once it
            // has run.
            if (HomePage.DrawerHostBodyCode.IsTopDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsTopDrawerOpen = false;
            }
        }
        /// <summary>
        /// Used by the book list: isAdd true opens a tab for the book, false closes it.
        /// </summary>
        public void AddTafseerWithRemoveByBookId(long bookId, bool isAdd)
        {
            if (isAdd)
            {
                AddTafseerByBookId(bookId);
            }
            else
            {
                RemoveTafseerPage(bookId);
            }
        }
        public void DisplayTafseerPageByPageId(long pageNumber)
        {
            // The selected verse stands for the page when it is on it; else the first verse found.
            var ayasOnPage = new SqliteDContextService().ayah.Where(x => x.page_id == pageNumber).ToList();
            // Example: with AyahSelect 5, SuraID 2 and a page holding 3:1 to 3:9, the first test
            // fails and the second picks 3:5.
            var aya = ayasOnPage.Where(x => x.ayah_number == App.QuranSetting.AyahSelect && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault()
                ?? ayasOnPage.Where(x => x.ayah_number == App.QuranSetting.AyahSelect).FirstOrDefault()
                ?? ayasOnPage.FirstOrDefault();
            // A page with no verses leaves everything unchanged.
            if (aya == null)
                return;
            var surah = new SqliteDContextService().surah.Where(x => x.surah_id == aya.surah_id).FirstOrDefault();

            // -1 sends the verse to the book tabs; any other value sends it to the thematic view.
            if (TafseerMaudio == -1)
            {
                DisplayTafseerPageBySuraAndAya(surah, aya, null);
            }
            else
            {
                DisplayTafseerMaudioPageBySuraAndAya(surah, aya, null);
            }


        }
        /// <summary>
        /// تابع عرض الصفحة الجديدة
        /// </summary>
        public void DisplayTafseerPageBySuraAndAya(surah sura, ayah aya, string searchText, bool isScrolling = false, bool isNext = true)
        {
            // Sets the current verse and reloads the selected tab's pages for it. isScrolling and
            // isNext choose between replacing, appending and prepending; a null verse does
            // nothing.
            if (aya == null)
                return;
            // When MoshafID is 4, the verse is mapped through ayah_madina. The first '|'-separated
            // value of ayaNumberInHafs (for example 7 from "7|8") is looked up again, and its
            // verse and page are written into the settings.
            if (App.QuranSetting.MoshafID == 4)
            {
                var ayaMadina = new SqliteDContextService().ayah_madina.Where(x => x.ayah_number == App.QuranSetting.AyahSelect && x.surah_id == App.QuranSetting.SuraID && x.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();
                var ayaListWarsh = ayaMadina.ayaNumberInHafs.Split("|");
                var madinaAyat = new SqliteDContextService().ayah_madina.Where(x => x.ayah_number == long.Parse(ayaListWarsh[0]) && x.surah_id == App.QuranSetting.SuraID && x.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();
                if (madinaAyat == null)
                    return;
                // Updates AyaID, AyahSelect and CurrentAya together, so the lines below pick up
                // the mapped verse number through AyahSelect.
                App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = CurrentAya.ayah_number = madinaAyat.ayah_number;
                App.QuranSetting.PageID = CurrentPage = madinaAyat.page_id;
            }
            CurrentSura = sura;
            CurrentAya = aya;
            // CurrentPage is reset from the passed verse, replacing the mapped page set just
            // above.
            CurrentPage = aya.page_id;
            CurrentAya.ayah_number = App.QuranSetting.AyahSelect;
            // Only the selected tab is refreshed. With no selected tab, only the current verse
            // fields change.
            var tabItem = DragablzTabs.SelectedItem as TafseerOpen;
            if (tabItem == null) return;
            var tafseer = TafseerListTabs.Where(x => x.Book.books_id == tabItem.Book.books_id).FirstOrDefault();

            // If the tab already holds a page for this surah and verse, nothing is reloaded. This
            // keeps repeated scroll events from appending the same page again.
            var page = tabItem.TextPages.Where(x => x.Surah_Id == CurrentAya.surah_id && x.Aya_Number == CurrentAya.ayah_number).FirstOrDefault();
            if (page != null)
            {
                return;
            }
            // GetPageList reads CurrentAya, so it must run after CurrentAya is set above.
            ObservableCollection<TextPage> textPageList = GetPageList(tafseer.Book);
            if (!string.IsNullOrEmpty(searchText))
            {
                // Each new page carries the search text, for the page display to use.
                foreach (var item in textPageList)
                {
                    item.Search_Text = searchText;
                }
            }
            if (isScrolling)
            {
                ObservableCollection<TextPage> TextPages = new ObservableCollection<TextPage>();

                // Example: the tab holds [p10, p11] and the new list is [p12]. isNext gives [p10,
                // p11, p12]; otherwise the result is [p12, p10, p11].
                if (isNext)
                {
                    foreach (var item in tafseer.TextPages)
                    {
                        TextPages.Add(item);
                    }
                    foreach (var item in textPageList)
                    {
                        TextPages.Add(item);
                    }
                }
                else
                {
                    foreach (var item in textPageList)
                    {
                        TextPages.Add(item);
                    }
                    foreach (var item in tafseer.TextPages)
                    {
                        TextPages.Add(item);
                    }
                }
                tafseer.TextPages = TextPages;
            }
            else
            {
                // Without scrolling, the tab shows only the pages for the new verse.
                tafseer.TextPages = textPageList;
            }
        }
        /// <summary>
        /// Builds the thematic tafseer for the current page as one FlowDocument. It holds one block
        /// per thematic entry whose verse range overlaps a verse on the page.
        /// </summary>
        public void DisplayTafseerMaudioPageBySuraAndAya(surah sura, ayah aya, string searchText, bool isScrolling = false, bool isNext = true)
        {
            CurrentSura = sura;
            CurrentAya = aya;
            CurrentPage = aya.page_id;

            CurrentAya.ayah_number = App.QuranSetting.AyahSelect;
            // The page's verses for masahef_id 9, ordered by ayah_id. The first and last give the
            // surah span used to narrow the thematic query.
            var ayaList = new SqliteDContextService().ayah.Where(x => x.masahef_id == 9 && x.page_id == CurrentAya.page_id).OrderBy(o => o.ayah_id).ToList();
            // Keeps entries of the chosen thematic kind (TafseerMaudio 0 or 1) whose surah lies
            // between the page's first and last surah.
            var taffMaudioList = new SqliteDContextService().tafseer_maudoi.Where(x => x.Is_arabic_jazaeriExplanation == TafseerMaudio)
                                                                           .Where(q => q.surah_id >= ayaList.FirstOrDefault().surah_id && q.surah_id <= ayaList.LastOrDefault().surah_id).ToList();
            Paragraph para = new Paragraph();
            para.FontFamily = FontsApp.FontTextPage.FontFamily;
            para.FontSize = FontsApp.FontTextPage.FontSize;


            FlowDocument flowDocument = new FlowDocument();
            foreach (var page in taffMaudioList)
            {
                // verse_range is "from|to". An entry is kept when any page verse of the same surah
                // lies inside it. Example: "5|12" with page verses 10 to 15 matches on verse 10.
                if (ayaList.Where(x => long.Parse(page.verse_range.Remove(page.verse_range.IndexOf("|"))) <= x.ayah_number &&
                                       long.Parse(page.verse_range.Remove(0, page.verse_range.IndexOf("|") + 1)) >= x.ayah_number &&
                                       x.surah_id == page.surah_id).FirstOrDefault() != null)
                {

                    var row1 = new RowDefinition();
                    var row2 = new RowDefinition();
                    // Three rows: title, body text, then an auto-height border row under each
                    // block.
                    var row3 = new RowDefinition { Height = GridLength.Auto };
                    Grid grid = new Grid();

                    grid.RowDefinitions.Add(row1);
                    grid.RowDefinitions.Add(row2);
                    grid.RowDefinitions.Add(row3);
                    grid.VerticalAlignment = VerticalAlignment.Stretch;
                    grid.HorizontalAlignment = HorizontalAlignment.Stretch;
                    // The background string is '#' plus the name of the ColorTafseerMaudia member
                    // for color_id, so each member name must parse as a colour in BrushConverter.
                    grid.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#" + ((ColorTafseerMaudia)page.color_id).ToString());
                    // The title follows the resource FlowDirection and reads like "Ayaht ( 5 - 12
                    // )", with '|' turned into " - ".
                    TextBlock txtTitle = new TextBlock
                    {
                        FlowDirection = Properties.Resources.FlowDirection == "RightToLeft" ? System.Windows.FlowDirection.RightToLeft : System.Windows.FlowDirection.LeftToRight,
                        Text = Properties.Resources.Ayaht + " ( " + page.verse_range.Replace("|", " - ") + " )",
                        VerticalAlignment = VerticalAlignment.Stretch,
                        Padding = new Thickness(8, 4, 8, 4),
                        TextWrapping = TextWrapping.Wrap,
                        FontWeight = FontWeights.Bold,
                        Foreground = Brushes.SaddleBrown,
                    };
                    Grid.SetRow(txtTitle, 0);
                    // The body text is always right-to-left, whatever the UI language is.
                    TextBlock txtText = new TextBlock
                    {
                        FlowDirection = System.Windows.FlowDirection.RightToLeft,
                        Text = page.text,
                        VerticalAlignment = VerticalAlignment.Stretch,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        TextWrapping = TextWrapping.Wrap,
                        Padding = new Thickness(8, 4, 8, 4),
                    };
                    Grid.SetRow(txtText, 1);
                    Border line = new Border
                    {
                        Width = 1200,
                        BorderThickness = new Thickness(0, 0, 0, 0),
                        BorderBrush = Brushes.Gray
                    };
                    Grid.SetRow(line, 2);
                    grid.Children.Add(txtTitle);
                    grid.Children.Add(txtText);
                    grid.Children.Add(line);
                    // Each grid is added inline to one shared paragraph, so all blocks flow in one
                    // document.
                    para.Inlines.Add(grid);

                    // Puts a U+000B character between blocks, as a separator after each grid.
                    para.Inlines.Add(new Run("\u000B"));


                }

            }
            flowDocument.Blocks.Add(para);
            // The thematic list always holds exactly one editor. Add and Insert(0) on an empty
            // collection give the same result, so isNext does not change the output.
            ObservableCollection<TextEditorUC> TextPages = new ObservableCollection<TextEditorUC>();
            if (isScrolling)
            {
                ObservableCollection<TextEditorUC> TextPages2 = new ObservableCollection<TextEditorUC>();

                if (isNext)
                {
                    // Uses the static TextEditorUC.bookId set in LoadData as the book for the
                    // thematic page.
                    TextPages2.Add(new TextEditorUC(new Books { books_id = TextEditorUC.bookId }, flowDocument));
                }
                else
                {
                    TextPages2.Insert(0, new TextEditorUC(new Books { books_id = TextEditorUC.bookId }, flowDocument));
                }
                TextPages = TextPages2;
            }
            else
            {
                TextPages.Add(new TextEditorUC(new Books { books_id = TextEditorUC.bookId }, flowDocument));
            }
            // Replaces the whole list rather than appending, so the thematic view shows only the
            // current page.
            lvPagesTafseerMaudio.ItemsSource = TextPages;
            ScrollViewerPages.ScrollToVerticalOffset(20);
        }
        /// <summary>
        /// Closes the tab for a book and tells the ListTafseerUC singleton that the book was
        /// unchecked.
        /// </summary>
        public void RemoveTafseerPage(long bookId)
        {
            var currentOpenTafseer = Singleton<ListTafseerUC>.Instance;
            TafseerOpen tafseerRemove = null;
            // If several tabs matched, the last one would be removed; adding refuses duplicates.
            foreach (TafseerOpen item in TafseerListTabs)
            {
                if (item.Book.books_id == bookId)
                {
                    tafseerRemove = item;
                }
            }
            if (tafseerRemove != null)
            {
                TafseerListTabs.Remove(tafseerRemove);
                // Calls the list's unchecked handler with a throwaway CheckBox whose DataContext
                // describes the removed book, since no real checkbox event exists here.
                currentOpenTafseer.chkTafseer_Unchecked(new CheckBox() { DataContext = new DownloadModelTafseer() { IsCheck = false, Book = tafseerRemove.Book } }, null);
            }
        }


        /// <summary>
        /// Leaves thematic mode if it is on, then toggles the left drawer that holds the tafseer
        /// book list.
        /// </summary>
        private void btnAddTafseer_Click(object sender, RoutedEventArgs e)
        {

            if (TafseerMaudio > -1)
            {
                // Resetting to -1 and refreshing the viewer before the tabs are shown keeps the
                // Quran view and the tafseer panel in the same mode.
                TafseerMaudio = -1;
                QuranView3.TafseerMaudio = TafseerMaudio;
                QuranView3.CallPageNumer(CurrentPage, CurrentAya.ayah_number, 1);
                DragablzTabs.Visibility = Visibility.Visible;
                ScrollViewerTafseerMaudio.Visibility = Visibility.Collapsed;
            }

            // A second click closes the drawer without reloading the list.
            if (HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
            {

                HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = false;
            }
            else
            {
                var fiqh_Tafseer_id = 500121;
                var bookDetails = new SqliteDContextService().Books.Where(x => x.books_id == fiqh_Tafseer_id).FirstOrDefault();
                var ListTafsr = Singleton<ListTafseerUC>.Instance;
                // Reuses the list if it is already in the side frame; otherwise navigates there
                // first. The width is set to 500 both ways.
                if (HomePage.frameRightSideCode.Content is ListTafseerUC)
                {
                    HomePage.frameRightSideCode.Width = 500;
                }
                else
                {
                    HomePage.frameRightSideCode.Navigate(ListTafsr);
                    HomePage.frameRightSideCode.Width = 500;
                }
                // Loads the list against the same fixed book id that LoadData opens.
                ListTafsr.LoadTafseersAsync(bookDetails);

                HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = true;
            }
        }
        /// <summary>
        /// The two layout buttons act as a radio pair. btnShowHideAyas is set true only while the
        /// layout is built, which gives two equal panes, and then false, which btnShowHideAyasOpr
        /// reads as the verse pane being shown.
        /// </summary>
        private void btnHorizontal_Click(object sender, RoutedEventArgs e)
        {
            btnHorizontal.IsChecked = true;
            btnVertical.IsChecked = false;
            btnShowHideAyas.IsChecked = true;
            // isVertical false stacks the Quran pane and the tafseer in two rows.
            HorizontalVerticalMoshafandTafseer(true, false);
            btnShowHideAyas.IsChecked = false;
        }
        private void btnVertical_Click(object sender, RoutedEventArgs e)
        {
            btnVertical.IsChecked = true;
            btnHorizontal.IsChecked = false;
            btnShowHideAyas.IsChecked = true;
            // isVertical true places the Quran pane and the tafseer side by side in two columns.
            HorizontalVerticalMoshafandTafseer(true, true);
            btnShowHideAyas.IsChecked = false;
        }
        /// <summary>
        /// Rebuilds GridHorVerPDFandTXT from scratch: isMoshaf chooses whether the Quran pane is
        /// included, and isVertical chooses columns or rows.
        /// </summary>
        public void HorizontalVerticalMoshafandTafseer(bool isMoshaf, bool isVertical)
        {
            // Restores the sizes of the old layout before clearing. When there are not two
            // columns, a first row must exist for this access.
            if (GridHorVerPDFandTXT.ColumnDefinitions.Count == 2)
            {
                GridHorVerPDFandTXT.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                GridHorVerPDFandTXT.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
            }
            else
            {
                GridHorVerPDFandTXT.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
            }
            ScrollViewerPages.Visibility = Visibility.Visible;
            ScrollViewerPages.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;

            GridHorVerPDFandTXT.ColumnDefinitions.Clear();
            GridHorVerPDFandTXT.RowDefinitions.Clear();
            // Children are cleared before being added again, because a WPF element can have only
            // one visual parent at a time.
            GridHorVerPDFandTXT.Children.Clear();

            if (isMoshaf)
            {
                if (isVertical)
                {
                    // When checked, both panes get one star each; otherwise the Quran pane is 1
                    // pixel wide, which hides it in practice.
                    if (btnShowHideAyas.IsChecked == true)
                    {
                        GridHorVerPDFandTXT.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                        GridHorVerPDFandTXT.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    }
                    else
                    {
                        GridHorVerPDFandTXT.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Pixel) });
                        GridHorVerPDFandTXT.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    }
                    Grid.SetColumn(ScrollViewerPages, 0);
                    GridHorVerPDFandTXT.Children.Add(ScrollViewerPages);
                    Grid.SetColumn(GridTafseer, 1);
                    GridHorVerPDFandTXT.Children.Add(GridTafseer);
                }
                else
                {
                    if (btnShowHideAyas.IsChecked == true)
                    {
                        GridHorVerPDFandTXT.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                        GridHorVerPDFandTXT.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                    }
                    else
                    {
                        GridHorVerPDFandTXT.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Pixel) });
                        GridHorVerPDFandTXT.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    }
                    Grid.SetRow(ScrollViewerPages, 0);
                    GridHorVerPDFandTXT.Children.Add(ScrollViewerPages);
                    Grid.SetRow(GridTafseer, 1);
                    GridHorVerPDFandTXT.Children.Add(GridTafseer);
                }
            }
            else
            {
                // Without the Quran pane, the tafseer fills a single star-sized row.
                GridHorVerPDFandTXT.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                Grid.SetRow(GridTafseer, 0);
                GridHorVerPDFandTXT.Children.Add(GridTafseer);
            }
        }
        private void btnShowHideAyas_Click(object sender, RoutedEventArgs e)
        {
            btnShowHideAyasOpr();
        }
        /// <summary>
        /// When checked, the Quran pane shrinks to 1 pixel and collapses; when unchecked, both
        /// panes get equal star sizes. The tooltip names the opposite action.
        /// </summary>
        public void btnShowHideAyasOpr()
        {
            if (btnShowHideAyas.IsChecked == true)
            {
                // Two columns mean the side-by-side layout. Any other layout is resized through
                // its first row.
                if (GridHorVerPDFandTXT.ColumnDefinitions.Count == 2)
                {
                    GridHorVerPDFandTXT.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Pixel);
                    GridHorVerPDFandTXT.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    GridHorVerPDFandTXT.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Pixel);
                }
                ScrollViewerPages.Visibility = Visibility.Collapsed;
                btnShowHideAyas.ToolTip = Properties.Resources.HalfPageShow; 
            }
            else
            {
                if (GridHorVerPDFandTXT.ColumnDefinitions.Count == 2)
                {
                    GridHorVerPDFandTXT.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                    GridHorVerPDFandTXT.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    GridHorVerPDFandTXT.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
                }
                ScrollViewerPages.Visibility = Visibility.Visible;
                btnShowHideAyas.ToolTip = Properties.Resources.FullPageShow;

            }
        }
        private void GetNextPages()
        {
            // Stops at surah 114, verse 6, whose AyaID is checked here.
            if (App.QuranSetting.SuraID == 114 && App.QuranSetting.AyaID == 6)
            {
                return;
            }
            // lastAyaNumber is -1 until the first call. After that it holds the last verse number
            // of the surah in App.QuranSetting.SuraID, and it is recomputed whenever that surah
            // changes.
            if (lastAyaNumber == -1 || lastAyaSuraId != App.QuranSetting.SuraID)
            {
                var lastAyaList = SqliteDContext.ayah.Where(x => x.surah_id == App.QuranSetting.SuraID).OrderBy(x => x.ayah_number).LastOrDefault();
                lastAyaNumber = lastAyaList.ayah_number;
                lastAyaSuraId = App.QuranSetting.SuraID;
            }
            // At the last verse of a surah, this moves to the next surah. AyahSelect is reset to
            // 1, so the verse lookup below opens the new surah at its first verse.
            if (App.QuranSetting.AyahSelect == lastAyaNumber && App.QuranSetting.SuraID < 114)
            {
                App.QuranSetting.SuraID += 1;
                App.QuranSetting.AyahSelect = 1;
                var lastAyaList2 = SqliteDContext.ayah.Where(x => x.surah_id == App.QuranSetting.SuraID).OrderBy(x => x.ayah_number).LastOrDefault();
                lastAyaNumber = lastAyaList2.ayah_number;
                lastAyaSuraId = App.QuranSetting.SuraID;
            }
            else if (App.QuranSetting.AyahSelect < lastAyaNumber)
            {
                App.QuranSetting.AyahSelect += 1;
            }
            else
            {
                // Reached when AyahSelect is past lastAyaNumber, or at the last verse of surah
                // 114; there is nothing to move to.
                return;
            }
            // Verse 8 of surah 1 is redirected to 2:1.
            if (App.QuranSetting.SuraID == 1 && App.QuranSetting.AyahSelect == 8)
            {
                App.QuranSetting.AyahSelect = 1;
                App.QuranSetting.SuraID = 2;
            }
            var aya = new SqliteDContextService().ayah.Where(x => x.ayah_number == App.QuranSetting.AyahSelect && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
            if (aya == null)
                return;
            // When the next verse is on the page already shown, its tafseer is appended
            // (isScrolling and isNext both true) and the viewer is refreshed without navigating
            // the frame.
            if (aya.page_id == CurrentPage)
            {
                if (TafseerMaudio == -1)
                {
                    TafseerView.TafseerOpenUCCode.DisplayTafseerPageBySuraAndAya(new surah { surah_id = App.QuranSetting.SuraID }, aya, null, true, true);
                }
                else
                {
                    TafseerView.TafseerOpenUCCode.DisplayTafseerMaudioPageBySuraAndAya(new surah { surah_id = App.QuranSetting.SuraID }, aya, null, true, true);
                }
                TafseerView.TafseerOpenUCCode.QuranView3.TafseerMaudio = TafseerMaudio;
                TafseerView.TafseerOpenUCCode.QuranView3.CallPageNumer(aya.page_id, App.QuranSetting.AyahSelect, 1);
                return;
            }
            // PageID is set to the odd page: a verse on page 52 sets 51, and one on page 51 keeps
            // 51.
            if (aya.page_id % 2 == 0)
            {
                App.QuranSetting.PageID = aya.page_id - 1;
            }
            else
            {
                App.QuranSetting.PageID = aya.page_id;
            }
            // On a new page, the viewer is refreshed and the frame navigated, the tafseer is
            // replaced through DisplayTafseerPageByPageId, and the footer is updated.
            CurrentPage = aya.page_id;
            TafseerView.TafseerOpenUCCode.QuranView3.TafseerMaudio = TafseerMaudio;
            TafseerView.TafseerOpenUCCode.QuranView3.CallPageNumer(aya.page_id, App.QuranSetting.AyahSelect,1);
            TafseerView.TafseerOpenUCCode.FrameQuranView3Code.Navigate(TafseerView.TafseerOpenUCCode.QuranView3);
            TafseerView.TafseerOpenUCCode.DisplayTafseerPageByPageId(aya.page_id);
            FooterUC.DisplayForOnePage(aya.page_id);
        }
        /// <summary>
        /// Depth-first walk of the visual tree. Each node is yielded before its descendants, and a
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
        /// The handler must be attached to a ScrollViewer. A downward wheel step scrolls three
        /// lines and loads the next verse within 20 units of the end. Example: ScrollableHeight 500
        /// and offset 485 is at least 480, so it triggers.
        /// </summary>
        private void lvPages_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollViewerQuran = sender as ScrollViewer;

            if (e.Delta < 0)
            {

                scrollViewerQuran.LineDown();
                scrollViewerQuran.LineDown();
                scrollViewerQuran.LineDown();
                if (scrollViewerQuran.ContentVerticalOffset >= (scrollViewerQuran.ScrollableHeight - 20))
                {
                    GetNextPages();

                }
            }
            else
            {
                scrollViewerQuran.LineUp();
                scrollViewerQuran.LineUp();
                scrollViewerQuran.LineUp();
                // Only the upward branch marks the event handled, so the downward branch also lets
                // the ScrollViewer apply its own wheel scroll.
                e.Handled = true;
            }

        }
        /// <summary>
        /// Dragging the vertical bar to its maximum loads the next verse. Horizontal bars are
        /// ignored, and OriginalSource must be a ScrollBar.
        /// </summary>
        private void ScrollViewerTafseer_Scroll(object sender, ScrollEventArgs e)
        {
            var scrll = e.OriginalSource as ScrollBar;
            if (scrll.Orientation == Orientation.Horizontal)
            {
                return;
            }
            if (scrll.Value == scrll.Maximum)
            {
                GetNextPages();
            }
        }

        /// <summary>
        /// Same wheel rule as lvPages_PreviewMouseWheel, applied to the thematic view.
        /// </summary>
        private void lvPagesTafseerMaudio_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollViewerMaudio = sender as ScrollViewer;

            if (e.Delta < 0)
            {
                scrollViewerMaudio.LineDown();
                scrollViewerMaudio.LineDown();
                scrollViewerMaudio.LineDown();
                if (scrollViewerMaudio.ContentVerticalOffset >= (scrollViewerMaudio.ScrollableHeight - 20))
                {
                    GetNextPages();
                }
            }
            else
            {
                scrollViewerMaudio.LineUp();
                scrollViewerMaudio.LineUp();
                scrollViewerMaudio.LineUp();
                e.Handled = true;
            }
        }
        /// <summary>
        /// Same rule as ScrollViewerTafseer_Scroll, applied to the thematic scroll bar.
        /// </summary>
        private void ScrollViewerTafseerMaudio_Scroll(object sender, ScrollEventArgs e)
        {
            var scrollBar = e.OriginalSource as ScrollBar;
            if (scrollBar.Orientation == Orientation.Horizontal)
            {
                return;
            }
            if (scrollBar.Value == scrollBar.Maximum)
            {
                GetNextPages();
            }
        }
        /// <summary>
        /// Closes the left drawer that btnAddTafseer_Click may have opened, so it does not stay
        /// open after this view is gone.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
            {

                HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = false;
            }
        }

        #region TafseerMaudio
        /// <summary>
        /// Toggles the popup that holds the thematic radio buttons.
        /// </summary>
        private void btnTafseerMaudio_Click(object sender, RoutedEventArgs e)
        {
            if (popupTafseerMaudio.IsOpen)
            {
                popupTafseerMaudio.IsOpen = false;
            }
            else
            {
                popupTafseerMaudio.IsOpen = true;
            }
        }
        /// <summary>
        /// Switches to thematic mode: 0 or 1 follows the checked radio button, and TafseerMaudio
        /// stays unchanged if neither is checked.
        /// </summary>
        private void rdbTafseerMaudio_Click(object sender, RoutedEventArgs e)
        {
            if (rdbTafseerMaudio1.IsChecked == true)
            {
                TafseerMaudio = 0;
            }
            if (rdbTafseerMaudio2.IsChecked == true)
            {
                TafseerMaudio = 1;
            }
            QuranView3.TafseerMaudio = TafseerMaudio;
            QuranView3.CallPageNumer(CurrentPage, CurrentAya.ayah_number,1);
            DragablzTabs.Visibility = Visibility.Collapsed;
            ScrollViewerTafseerMaudio.Visibility = Visibility.Visible;
            // With TafseerMaudio no longer -1, this call goes to the thematic display.
            DisplayTafseerPageByPageId(CurrentAya.page_id);
        }
        #endregion



        /// <summary>
        /// Builds a tab's pages from the book pages whose surah and starting verse equal
        /// CurrentAya. If none match, one placeholder page is returned.
        /// </summary>
        private ObservableCollection<TextPage> GetPageList(Books book, bool isNext = true)
        {
            var TextPages = new ObservableCollection<TextPage>();
            var pageList = new SqliteDContextServiceUser().books_pages.Where(x => x.Books_Id == book.books_id).Where(q => q.surah_id == CurrentAya.surah_id).Where(a => a.ayah_from_id == CurrentAya.ayah_number).ToList();
            if (pageList.Count != 0)
            {
                // A page starting at verse 1 takes the record with the previous Id. If that
                // record's Content is shorter than 40 characters (for example 25), its HTML is
                // prefixed to the first page; otherwise it is inserted as its own page.
                if (pageList[0].ayah_from_id == 1)
                {
                    var newPage = new SqliteDContextServiceUser().books_pages.Where(x => x.Books_Id == book.books_id && x.Id == pageList[0].Id - 1).FirstOrDefault();
                    if (newPage != null)
                    {
                        if ((newPage.Content.Length < 40))
                        {
                            pageList.First().Content_Html = newPage.Content_Html + pageList.First().Content_Html;
                        }
                        else
                        {
                            pageList.Insert(0, newPage);
                        }
                    }
                }

                foreach (var page in pageList)
                {
                    TextPages.Add(new TextPage
                    {
                        Id = page.Id,
                        BookId = book.books_id,
                        IsBookMark = false,
                        Content = page.Content,
                        Content_Html = page.Content_Html,
                        PageNumber = (int)page.Page,
                        Part = page.Book_Part,
                        Aya_Number = page.ayah_from_id == null ? CurrentAya.ayah_number : (long)page.ayah_from_id,
                        Surah_Id = page.surah_id == null ? CurrentAya.surah_id : (long)page.surah_id,
                        CommentList = book.UserCommentList.Where(x => x.book_page_id == page.Id).ToList(),
                        BookMarkList = book.UserBookMarkList.Where(x => x.Book_Page_Id == page.Id).ToList(),
                        TextColorList = book.UserColorTextList.Where(x => x.page_id == page.Id).ToList(),
                        Source = book.Source,
                        Book_Type = 2,
                    });
                }
            }
            else
            {
                // Id 0 marks the placeholder page, whose text comes from the resource.
                TextPages.Add(new TextPage
                {
                    Id = 0,
                    BookId = book.books_id,
                    IsBookMark = false,
                    Content = Properties.Resources.NonTafseerTextAvailable,
                    Content_Html = "<br>" + Properties.Resources.NonTafseerTextAvailable + "</br>",
                    Source = book.Source,
                    Book_Type = 2,
                });
            }
            // Also moves ScrollViewerPages to offset 20 each time pages are built.
            ScrollViewerPages.ScrollToVerticalOffset(20);
            return TextPages;
        }


        /// <summary>
        /// Rebuilds the newly selected tab's pages for the current verse. It runs only on a real
        /// switch between tabs, where both added and removed items exist.
        /// </summary>
        private void DragablzTabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from inner selectors, so only events raised by the tab
            // control itself are handled.
            if (e.Source is TabControl)
            {
                if (e.AddedItems.Count > 0 && e.RemovedItems.Count > 0)
                {
                    var tafsItemAdd = e.AddedItems[0] as TafseerOpen;
                    // A tab that already shows the current verse keeps its pages.
                    var page = tafsItemAdd.TextPages.Where(x => x.Surah_Id == CurrentAya.surah_id && x.Aya_Number == CurrentAya.ayah_number).FirstOrDefault();
                    if (page != null)
                    {
                        return;
                    }
                    tafsItemAdd.TextPages.Clear();
                    tafsItemAdd.TextPages = GetPageList(tafsItemAdd.Book);
                }
            }
        }

        /// <summary>
        /// The sender's DataContext is the tab's TafseerOpen, which is kept for the action that
        /// follows.
        /// </summary>
        private void OpenPopUp_Cilck(object sender, RoutedEventArgs e)
        {
            TabPopuup.IsOpen = true;
            TafseerOpen tabOpen = (sender as Button).DataContext as TafseerOpen;
            tafseerOpen = tabOpen;
        }
        /// <summary>
        /// Runs the chosen menu action on the tab stored by OpenPopUp_Cilck. The popup is closed at
        /// the end in every case.
        /// </summary>
        private void BtnActionItemTab_Click(object sender, RoutedEventArgs e)
        {
            ActionItem item = (sender as Button).DataContext as ActionItem;
            if (item.Tag == EnumTag.Close)
            {
                TabPopuup.IsOpen = false;
                RemoveTafseerPage(tafseerOpen.Book.books_id);
                // Also clears the book's check mark in the static ListTafseerUC.TafseerListView,
                // so the list shows the book as closed.
                var taffList = ListTafseerUC.TafseerListView.Where(x => x.Book.books_id == tafseerOpen.Book.books_id).FirstOrDefault();
                if (taffList != null)
                {
                    if (taffList.IsCheck)
                        taffList.IsCheck = false;
                }

            }
            else if (item.Tag == EnumTag.ShowFasilList)
            {

                // The bookmarks, comments and index actions each toggle the right drawer. They
                // load their list only when opening it, into HomePage.frameLeftSideCode.
                if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
                {
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
                }
                else
                {
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
                    HomePage.frameLeftSideCode.Navigate(listBookMarksBookUC);
                    listBookMarksBookUC.LoadListOfBookMarks(tafseerOpen.Book);
                }
            }
            else if (item.Tag == EnumTag.ShowNotsList)
            {
                if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
                {
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
                }
                else
                {
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
                    HomePage.frameLeftSideCode.Navigate(listCommentsBookUC);
                    listCommentsBookUC.LoadListOfComments(tafseerOpen.Book);
                }
            }
            else if (item.Tag == EnumTag.ShowIndexsList)
            {
                if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
                {
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
                }
                else
                {
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
                    HomePage.frameLeftSideCode.Navigate(listIndexsBookUC);
                    listIndexsBookUC.LoadData(tafseerOpen.Book);
                }
            }
            else if (item.Tag == EnumTag.AuthorInfo)
            {
                if (tafseerOpen.Book == null)
                    return;
                SettingsPopupWindow bookInfo = new SettingsPopupWindow("BookInfo", tafseerOpen.Book);
                bookInfo.Width = 850;
                bookInfo.Height = 630;
                bookInfo.WindowTitleBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark.Color.ToString());
                bookInfo.ShowDialog();
            }
            else if (item.Tag == EnumTag.Share)
            {
                // The shared text is title, author, category and description, each followed by
                // CRLF.
                var shareText = tafseerOpen.Book.Title + "\r\n" +
                        tafseerOpen.Book.Author_Name + "\r\n" +
                        tafseerOpen.Book.Category_Name + "\r\n" +
                        tafseerOpen.Book.Description + "\r\n";
                ShareDataService share = new ShareDataService(Properties.Resources.MelroBexApp, shareText, ShareMode.Text);
                share.EnsureDataTransferManager(Application.Current.MainWindow);
                share.Show();
            }
            else if (item.Tag == EnumTag.SendMessage)
            {
                var tName = "SendError";
                // The error form gets a new Books object carrying only the title.
                var bokTitle = new Sqlite.DataModel.Books();
                bokTitle.Title = tafseerOpen.Book.Title;
                SettingsPopupWindow talkUsError = new SettingsPopupWindow(tName, bokTitle);
                talkUsError.Width = 880;
                talkUsError.Height = 680;
                talkUsError.WindowTitleBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark.Color.ToString());
                talkUsError.ShowDialog();
            }
            TabPopuup.IsOpen = false;
        }

        /// <summary>
        /// The order of Add calls sets the order of entries in the popup menu.
        /// </summary>
        private void LoadActionItem()
        {
            ActionItemList.Clear();
            ActionItemList.Add(new ActionItem { Name = Properties.Resources.Close, ImageBase = PackIconKind.WindowClose, Tag = EnumTag.Close });
            ActionItemList.Add(new ActionItem { Name = Properties.Resources.BookIndx, ImageBase = PackIconKind.BookAccount, Tag = EnumTag.ShowIndexsList });
            ActionItemList.Add(new ActionItem { Name = Properties.Resources.FasilListsBookShow, ImageBase = PackIconKind.Star, Tag = EnumTag.ShowFasilList });
            ActionItemList.Add(new ActionItem { Name = Properties.Resources.ShowCommentsList, ImageBase = PackIconKind.NoteOutline, Tag = EnumTag.ShowNotsList });
            ActionItemList.Add(new ActionItem { Name = Properties.Resources.ShowBookDetails, ImageBase = PackIconKind.Information, Tag = EnumTag.AuthorInfo });
            ActionItemList.Add(new ActionItem { Name = Properties.Resources.sharrBookInfo, ImageBase = PackIconKind.Share, Tag = EnumTag.Share });
            ActionItemList.Add(new ActionItem { Name = Properties.Resources.ContactUsErorr, ImageBase = PackIconKind.EmailArrowLeft, Tag = EnumTag.SendMessage });
            lbActionItems.ItemsSource = ActionItemList;
        }

        /// <summary>
        /// Invokes the button through its automation peer, which raises Click, so the key tip
        /// follows the same path as a mouse click.
        /// </summary>
        private void btnAddTafseer_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            (new System.Windows.Automation.Peers.ButtonAutomationPeer(btnAddTafseer).GetPattern(System.Windows.Automation.Peers.PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider).Invoke();
        }

        /// <summary>
        /// Same toggle as btnTafseerMaudio_Click.
        /// </summary>
        private void btnTafseerMaudio_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            if (popupTafseerMaudio.IsOpen)
            {
                popupTafseerMaudio.IsOpen = false;
            }
            else
            {
                popupTafseerMaudio.IsOpen = true;
            }
        }

        /// <summary>
        /// Passes null sender and args; the click handler reads neither.
        /// </summary>
        private void btnHorizontal_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            btnHorizontal_Click(null, null);

        }

        private void btnVertical_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            btnVertical_Click(null, null);

        }

        /// <summary>
        /// Flips the check state by hand and then applies it, since setting IsChecked in code
        /// raises no Click.
        /// </summary>
        private void btnShowHideAyas_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            if (btnShowHideAyas.IsChecked == true)
                btnShowHideAyas.IsChecked = false;
            else
                btnShowHideAyas.IsChecked = true;

            btnShowHideAyasOpr();
        }

        /// <summary>
        /// Wheel paging for the Quran pane: two lines per step. At the bottom edge, within 1 unit,
        /// PageID goes up by 1 while it is below MoshafLastPage - 1. Within 100 of the top it goes
        /// back by 2 while above 2, so PageID 10 becomes 8.
        /// </summary>
        private void ScrollViewerQuranPages_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scrollViewerQuran = sender as ScrollViewer;
            if (e.Delta < 0)
            {

                scrollViewerQuran.LineDown();
                scrollViewerQuran.LineDown();

                if (scrollViewerQuran.ContentVerticalOffset >= scrollViewerQuran.ScrollableHeight - 1)
                {
                    if (App.QuranSetting.PageID < App.QuranSetting.MoshafLastPage - 1)
                    {
                        App.QuranSetting.PageID += 1;
                        // Each page change reloads the viewer at verse 1 in mode 2 and moves the
                        // footer in the same direction.
                        QuranView3.CallPageNumer(App.QuranSetting.PageID, 1, 2);
                        FooterUC.NextPage();

                    }
                }
            }
            else
            {
                scrollViewerQuran.LineUp();
                scrollViewerQuran.LineUp();
                if (scrollViewerQuran.ContentVerticalOffset <= 100)
                {
                    if (App.QuranSetting.PageID > 2)
                    {
                        App.QuranSetting.PageID -= 2;
                        QuranView3.CallPageNumer(App.QuranSetting.PageID, 1, 2);
                        FooterUC.BackPage();
                    }
                }

            }
        }

    }
}

/*
 * Runs a two-pane reader: a Quran page view (QuranView3, shown in FrameQuranView3XAML) sits beside
 * tabs of translation text for the current verse. AddTarjamaByBookId opens a book as a tab,
 * loading the book with the user's comments, text colours and bookmarks, and GetPageList turns its
 * stored pages for CurrentAya into TextPage items. DisplayTarjamaPageByPageId and
 * DisplayTarjamaPageBySuraAndAya set CurrentSura, CurrentAya and CurrentPage, then replace or
 * extend the selected tab's pages. GetNextPages advances the shared verse selection in
 * App.QuranSetting when a pane is scrolled to its bottom. Layout buttons rebuild the grid, and
 * pop-up actions act on the tab chosen through OpenPopUp_Cilck.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using MelroBex.Models;
using MelroBex.Sqlite.DataModel;
using MelroBex.UserControls.Book;
using System.Collections.Generic;
using MelroBex.Services;
using MelroBex.Views.Popup;
using MaterialDesignThemes.Wpf;
using System.Windows.Media;
using System;
using System.Threading.Channels;
using MelroBex.Helpers;
using System.Threading.Tasks;
using System.Threading;
using Microsoft.EntityFrameworkCore;
using System.Windows.Input;
using MelroBex.Views;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.Core.Helpers;
using MelroBex.Views.Home;

namespace MelroBex.UserControls.Tarjama
{
    /// <summary>
    /// Interaction logic for TarjamaOpenUC.xaml
    /// </summary>
    public partial class TarjamaOpenUC : UserControl
    {
        /// <summary>
        /// Static flag that LoadData sets to 1; being public and static, it is shared by every
        /// instance.
        /// </summary>
        public static long ScrollIsTarjama = 1;
        /// <summary>
        /// Open translation tabs, one per book id, since AddTarjamaByBookId refuses a book that is
        /// already present; DragablzTabs takes this collection as its ItemsSource.
        /// </summary>
        public ObservableCollection<TarjamaOpen> TarjamaListTabs = new ObservableCollection<TarjamaOpen>();
        /// <summary>
        /// Entries of the tab pop-up menu; LoadActionItem clears and refills it on each call, so it
        /// holds seven items however many tabs are added.
        /// </summary>
        public ObservableCollection<ActionItem> ActionItemList = new ObservableCollection<ActionItem>();
        /// <summary>
        /// Verse that GetPageList and tab switching look up pages for. It is seeded from
        /// App.QuranSetting when the control is built and replaced by LoadData and
        /// DisplayTarjamaPageBySuraAndAya.
        /// </summary>
        private ayah CurrentAya = new ayah() { ayah_id = App.QuranSetting.AyaID, ayah_number = App.QuranSetting.AyahSelect, page_id = App.QuranSetting.PageID, surah_id = App.QuranSetting.SuraID, quarter_id = App.QuranSetting.QuarterID };
        private surah CurrentSura = new surah() { surah_id = App.QuranSetting.SuraID, aya_number = App.QuranSetting.AyahSelect, page_number = App.QuranSetting.PageID };

        /// <summary>
        /// Quran page view shown in the frame; page changes go through CallPageNumer on this
        /// instance.
        /// </summary>
        public QuranView3 QuranView3 = new QuranView3();
        public long FirstPage = 1;
        /// <summary>
        /// Page of the verse last displayed. GetNextPages compares it with the next verse's page to
        /// choose between appending translation pages and turning the Quran page.
        /// </summary>
        public long CurrentPage = 1;
        public long LastPage = 604;
        public Frame FrameQuranView3Code;
        /// <summary>
        /// Cache of the highest verse number in sura lastAyaSuraId; -1 means it is not filled yet,
        /// and GetNextPages refreshes it when the sura changes.
        /// </summary>
        long lastAyaNumber = -1;
        long lastAyaSuraId = -1;


        /// <summary>
        /// Shared context for the verse lookups in the OpenPageBy methods and GetNextPages; the
        /// other methods open a fresh SqliteDContextService per call.
        /// </summary>
        SqliteDContextService SqliteDContext = new SqliteDContextService();
        /// <summary>
        /// The side-list controls are created once and reused, so each drawer toggle navigates to
        /// the same instance and only reloads its data.
        /// </summary>
        private ListBookMarksBookUC listBookMarksBookUC = new ListBookMarksBookUC();
        private ListCommentsBookUC listCommentsBookUC = new ListCommentsBookUC();
        private ListIndexsBookUC listIndexsBookUC = new ListIndexsBookUC();
        public TarjamaOpenUC()
        {
            InitializeComponent();
            // Exposes the XAML frame through a field so GetNextPages and outside callers can
            // navigate it.
            FrameQuranView3Code = FrameQuranView3XAML;
        }
        /// <summary>
        /// Finds the book page the index entry points at in the user database, then the verse that
        /// page starts with in the main database, and opens the Quran page holding that verse. If
        /// either lookup finds nothing, the call does nothing.
        /// </summary>
        public void OpenPageByIndex(Sqlite.DataModel.Books_Index index)
        {
            var book_page = new SqliteDContextServiceUser().books_pages.Where(x => x.Id == index.page_id && x.Books_Id == index.books_id).FirstOrDefault();
            if (book_page != null)
            {
                var lastAya = SqliteDContext.ayah.Where(x => x.surah_id == book_page.surah_id && x.ayah_number == book_page.ayah_from_id).FirstOrDefault();
                if (lastAya != null)
                {
                    // AyahSelect is set before the display call because DisplayTarjamaPageByPageId
                    // picks the verse on the page by this value.
                    App.QuranSetting.AyahSelect = lastAya.ayah_number;
                    DisplayTarjamaPageByPageId(lastAya.page_id);
                    // Returns the page pane to offset 20, the same offset GetPageList and
                    // AddTarjamaByBookId scroll to after loading text.
                    ScrollViewerPages.ScrollToVerticalOffset(20);
                }
            }
        }
        /// <summary>
        /// Same lookup chain as OpenPageByIndex, keyed by the comment's book_page_id and book_id.
        /// </summary>
        public void OpenPageByComment(user_comments comment)
        {
            var book_page = new SqliteDContextServiceUser().books_pages.Where(x => x.Id == comment.book_page_id && x.Books_Id == comment.book_id).FirstOrDefault();
            if (book_page != null)
            {
                var lastAya = SqliteDContext.ayah.Where(x => x.surah_id == book_page.surah_id && x.ayah_number == book_page.ayah_from_id).FirstOrDefault();
                if (lastAya != null)
                {
                    App.QuranSetting.AyahSelect = lastAya.ayah_number;
                    DisplayTarjamaPageByPageId(lastAya.page_id);
                    ScrollViewerPages.ScrollToVerticalOffset(20);
                }
            }

        }
        /// <summary>
        /// Same lookup chain as OpenPageByIndex, keyed by the bookmark's Book_Page_Id and Book_Id.
        /// </summary>
        public void OpenPageByBookMark(User_BookMarks userBookMark)
        {
            var book_page = new SqliteDContextServiceUser().books_pages.Where(x => x.Id == userBookMark.Book_Page_Id && x.Books_Id == userBookMark.Book_Id).FirstOrDefault();
            if (book_page != null)
            {
                var lastAya = SqliteDContext.ayah.Where(x => x.surah_id == book_page.surah_id && x.ayah_number == book_page.ayah_from_id).FirstOrDefault();
                if (lastAya != null)
                {
                    App.QuranSetting.AyahSelect = lastAya.ayah_number;
                    DisplayTarjamaPageByPageId(lastAya.page_id);
                    ScrollViewerPages.ScrollToVerticalOffset(20);
                }
            }
        }
        /// <summary>
        /// Entry point when the view opens. It sets TextEditorUC's static mode fields, binds the
        /// control to itself and shows text for the current verse. With isCurrentAya false it also
        /// loads pageID into QuranView3 and opens the default translation tab when no tab is open
        /// yet.
        /// </summary>
        public void LoadData(long pageID, bool isCurrentAya)
        {
            TextEditorUC.tafserIsOpen = 0;
            TextEditorUC.tarjamaIsOpen = 1;
            ScrollIsTarjama = 1;
            var db = new SqliteDContextService();
            // Default translation book; if it is missing from the database, nothing further is set
            // up, DataContext included.
            var tarjamaHafs = db.Books.Where(x => x.books_id == 500201).FirstOrDefault();
            if (tarjamaHafs == null)
            {
                return;
            }

            // Binding to itself lets the XAML reach this control's public collections and fields.
            this.DataContext = this;

            TextEditorUC.bookId = tarjamaHafs.books_id;
            // ayah_number is filled from AyaID here; DisplayTarjamaPageBySuraAndAya replaces it
            // with AyahSelect before any page lookup.
            CurrentAya = new ayah() { page_id = pageID, ayah_number = App.QuranSetting.AyaID, surah_id = App.QuranSetting.SuraID, masahef_id = App.QuranSetting.MoshafID, rewaya_id = App.QuranSetting.RewayID, ayah_id = App.QuranSetting.AyaID };
            // True redisplays the text only, leaving QuranView3 and the tab list as they are.
            if (isCurrentAya)
            {
                DisplayTarjamaPageBySuraAndAya(CurrentSura, CurrentAya, null, false, true);

            }
            else
            {
                // Loads pageID into the Quran view and shows it in the frame before any text is
                // displayed.
                QuranView3.CallPageNumer(pageID, App.QuranSetting.AyahSelect, 1);
                FrameQuranView3XAML.Navigate(QuranView3);
                // AddTarjamaByBookId does its loading on a later dispatcher turn. On this first
                // open, the display call just below finds no selected tab and returns, and the new
                // tab gets its pages from GetPageList inside AddTarjamaByBookId.
                if (TarjamaListTabs.Count == 0)
                {
                    AddTarjamaByBookId(tarjamaHafs.books_id);
                }
                DisplayTarjamaPageBySuraAndAya(CurrentSura, CurrentAya, null, false, true);
            }

            // The footer is refreshed from the stored PageID, not from the pageID argument.
            FooterUC.DisplayForOnePage(App.QuranSetting.PageID);
        }
        /// <summary>
        /// Opens a tab for bookId unless a tab with that id is already open. The loading is queued
        /// on the dispatcher: it reads the book row and the user's comments, text colours and
        /// bookmarks, adds the tab with its first pages and selects it.
        /// </summary>
        public async void AddTarjamaByBookId(long bookId)
        {
            if (TarjamaListTabs != null && TarjamaListTabs.Count > 0 && TarjamaListTabs.Where(x => x.Book.books_id == bookId).FirstOrDefault() != null)
            {
                return;
            }
            // The top drawer is opened for the duration of the load and closed after the await.
            HomePage.DrawerHostBodyCode.IsTopDrawerOpen = true;
            await Task.Run(() =>
            {
                // The one second sleep runs on a pool thread, so the UI thread is free meanwhile.
                // The lambda does not await the dispatcher operation, so Task.Run completes as
                // soon as that operation is queued.
                Thread.Sleep(1000);
                Dispatcher.InvokeAsync(() =>
                {
                    var db = new SqliteDContextService();
                    var dbUser = new SqliteDContextServiceUser();
                    var bookDetails = db.Books.Where(x => x.books_id == bookId).FirstOrDefault();
                    var bookUserCommentList = dbUser.user_comments.Where(x => x.book_id == bookDetails.books_id).ToList();
                    var bookUserTextColorList = dbUser.user_text_colors.Where(x => x.book_id == bookDetails.books_id).ToList();
                    var bookUserBookMarkList = dbUser.User_BookMarks.Where(x => x.Book_Id == bookDetails.books_id).ToList();
                    bookDetails.UserBookMarkList = bookUserBookMarkList;
                    bookDetails.UserColorTextList = bookUserTextColorList;
                    bookDetails.UserCommentList = bookUserCommentList;
                    // GetPageList calls Where on these three lists, so each one is replaced by an
                    // empty list if it is null.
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
                    TarjamaListTabs.Add(new TarjamaOpen
                    {
                        Book = bookDetails,
                        TextPages = GetPageList(bookDetails, true)
                    });
                    DragablzTabs.ItemsSource = TarjamaListTabs;
                    // Rebuilt on every add; LoadActionItem clears the list first, so the menu does
                    // not grow.
                    LoadActionItem();
                    // Selects the tab just added; if several tabs share the id, the last one wins.
                    for (int i = 0; i < DragablzTabs.Items.Count; i++)
                    {
                        if ((DragablzTabs.Items[i] as TarjamaOpen).Book.books_id == bookId)
                            DragablzTabs.SelectedIndex = i;
                    }
                    ScrollViewerPages.ScrollToVerticalOffset(20);
                });
            });
            if (HomePage.DrawerHostBodyCode.IsTopDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsTopDrawerOpen = false;
            }
        }
        /// <summary>
        /// Routes a checkbox-style toggle: true opens the tab (nothing happens if it is already
        /// open), false closes it.
        /// </summary>
        public void AddTarjamaWithRemoveByBookId(long bookId, bool isAdd)
        {
            if (isAdd)
            {
                AddTarjamaByBookId(bookId);
            }
            else
            {
                RemoveTarjamaPage(bookId);
            }
        }

        /// <summary>
        /// Chooses one verse on the given page and shows translation text for it, replacing the
        /// current tab's pages. It tries AyahSelect in SuraID, then AyahSelect in any sura, then
        /// the page's first verse. Example: on a page holding verses 6 to 16 of sura 2 with
        /// AyahSelect 20, neither of the first two matches and verse 6 is shown. A page with no
        /// verses returns.
        /// </summary>
        public void DisplayTarjamaPageByPageId(long pageNumber)
        {

            var ayasOnPage = new SqliteDContextService().ayah.Where(x => x.page_id == pageNumber).ToList();
            var Aya = ayasOnPage.Where(x => x.ayah_number == App.QuranSetting.AyahSelect && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault()
                ?? ayasOnPage.Where(x => x.ayah_number == App.QuranSetting.AyahSelect).FirstOrDefault()
                ?? ayasOnPage.FirstOrDefault();
            if (Aya == null)
            {
                return;
            }
            // sura is null if no surah row matches; the display call stores it as CurrentSura
            // without reading it.
            var sura = new SqliteDContextService().surah.Where(x => x.surah_id == Aya.surah_id).FirstOrDefault();

            DisplayTarjamaPageBySuraAndAya(sura, Aya, null);
        }
        /// <summary>
        /// Makes aya the current verse and loads the selected tab's text for it. With isScrolling
        /// false the tab's pages are replaced; with it true the new pages go after the old ones
        /// (isNext) or before them. If the selected tab already holds a page for this verse,
        /// nothing is loaded, so repeated scroll events do not add the same text twice.
        /// </summary>
        public void DisplayTarjamaPageBySuraAndAya(surah sura, ayah aya, string searchText, bool isScrolling = false, bool isNext = true)
        {
            if (aya == null)
            {
                return;
            }

            // For MoshafID 4 the selection is first mapped through ayah_madina. ayaNumberInHafs
            // holds verse numbers separated by '|', and the first one is used. Example: a value of
            // "5|6" gives 5, and that row's page becomes PageID and CurrentPage. long.Parse throws
            // if the first entry is not a number.
            if (App.QuranSetting.MoshafID == 4)
            {
                var ayaMadina = new SqliteDContextService().ayah_madina.Where(x => x.ayah_number == App.QuranSetting.AyahSelect && x.surah_id == App.QuranSetting.SuraID && x.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();
                if (ayaMadina == null)
                {
                    return;
                }
                var ayaListWarsh = ayaMadina.ayaNumberInHafs.Split("|");
                var ayaHafs = new SqliteDContextService().ayah_madina.Where(x => x.ayah_number == long.Parse(ayaListWarsh[0]) && x.surah_id == App.QuranSetting.SuraID && x.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();
                if (ayaHafs == null)
                {
                    return;
                }
                App.QuranSetting.AyahSelect = CurrentAya.ayah_number = ayaHafs.ayah_number;
                App.QuranSetting.AyaID = ayaHafs.ayah_number;
                App.QuranSetting.PageID = CurrentPage = ayaHafs.page_id;
            }
            // CurrentAya must be set before GetPageList below, which queries pages by CurrentAya's
            // sura and verse number.
            CurrentSura = sura;
            CurrentAya = aya;
            CurrentPage = aya.page_id;
            // The passed object is changed in place: its ayah_number becomes AyahSelect, so the
            // caller's instance carries that value afterwards.
            CurrentAya.ayah_number = App.QuranSetting.AyahSelect;

            var tarjmaTab = DragablzTabs.SelectedItem as TarjamaOpen;
            if (tarjmaTab == null)
            {
                return;
            }
            // Finds the tab again in TarjamaListTabs by book id, so the new pages are written to
            // the collection's entry.
            var tab = TarjamaListTabs.Where(x => x.Book.books_id == tarjmaTab.Book.books_id).FirstOrDefault();
            var textPageFD = tarjmaTab.TextPages.Where(x => x.Surah_Id == CurrentAya.surah_id && x.Aya_Number == CurrentAya.ayah_number).FirstOrDefault();
            if (textPageFD != null)
            {
                return;
            }
            var pageList = GetPageList(tab.Book, true);
            // Only the newly loaded pages get the search text; pages kept from before are left
            // unchanged.
            if (!string.IsNullOrEmpty(searchText))
            {
                foreach (var page in pageList)
                {
                    page.Search_Text = searchText;
                }
            }

            if (isScrolling)
            {
                // A new collection is built and assigned instead of adding to the existing one.
                ObservableCollection<TextPage> pages = new ObservableCollection<TextPage>();
                if (isNext)
                {
                    foreach (var item in tab.TextPages)
                    {
                        pages.Add(item);
                    }
                    foreach (var item in pageList)
                    {
                        pages.Add(item);
                    }
                }
                else
                {
                    foreach (var item in pageList)
                    {
                        pages.Add(item);
                    }
                    foreach (var item in tab.TextPages)
                    {
                        pages.Add(item);
                    }
                }

                tab.TextPages = pages;

            }
            else
            {
                tab.TextPages = pageList;
            }
        }

        /// <summary>
        /// Closes the tab for bookId (the last match if several) and tells ListTarjamaUC by calling
        /// its uncheck handler. It passes a new CheckBox whose DataContext carries the book with
        /// IsCheck false, so that logic runs as if the box had been cleared. Nothing happens when
        /// no tab matches.
        /// </summary>
        public void RemoveTarjamaPage(long bookId)
        {
            var listTarjamaUC = Singleton<ListTarjamaUC>.Instance;
            TarjamaOpen pageToRemove = null;
            foreach (var item in TarjamaListTabs)
            {
                if (item.Book.books_id == bookId)
                {
                    pageToRemove = item;
                }
            }
            if (pageToRemove != null)
            {
                TarjamaListTabs.Remove(pageToRemove);
                listTarjamaUC.chkTarjama_Unchecked(new CheckBox() { DataContext = new DownloadModelTafseer() { IsCheck = false, Book = pageToRemove.Book }, }, null);
            }
        }
        /// <summary>
        /// Toggles the translation list. A click while the left drawer is open only closes it.
        /// Otherwise the right-side frame shows the ListTarjamaUC singleton at width 500, its list
        /// is loaded for the default book, and the left drawer opens.
        /// </summary>
        private void btnAddTarjama_Click(object sender, RoutedEventArgs e)
        {
            if (HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = false;
                return;
            }


            SqliteDContextService db = new SqliteDContextService();
            var tafser = db.Books.Where(x => x.books_id == 500201).FirstOrDefault();
            var tasrjamasTafser = Singleton<ListTarjamaUC>.Instance;

            // Navigation is skipped when the frame already shows the list; only the width is
            // reset.
            if (HomePage.frameRightSideCode.Content is ListTarjamaUC)
            {
                HomePage.frameRightSideCode.Width = 500;
            }
            else
            {
                HomePage.frameRightSideCode.Navigate(tasrjamasTafser);
                HomePage.frameRightSideCode.Width = 500;
            }
            // LoadTarjamasAsync is not awaited, so the drawer opens as soon as the call returns.
            tasrjamasTafser.LoadTarjamasAsync(tafser);
            HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = true;

        }

        /// <summary>
        /// Stacks the two panes in rows (isVertical false). IsChecked is forced true around the
        /// call so both rows get equal star heights, then set false. That matches BtnShowFullPage's
        /// unchecked state, with both panes visible.
        /// </summary>
        private void btnHorizontal_Click(object sender, RoutedEventArgs e)
        {
            btnVertical.IsChecked = false;
            btnHorizontal.IsChecked = true;
            btnShowHideAyas.IsChecked = true;
            HorizontalVerticalMoshafandTarjama(true, false);
            btnShowHideAyas.IsChecked = false;
        }

        /// <summary>
        /// Places the panes side by side in two columns. It uses the same checked-then-unchecked
        /// sequence as btnHorizontal_Click, so both columns start at equal width.
        /// </summary>
        private void btnVertical_Click(object sender, RoutedEventArgs e)
        {
            btnHorizontal.IsChecked = false;
            btnVertical.IsChecked = true;
            btnShowHideAyas.IsChecked = true;
            HorizontalVerticalMoshafandTarjama(true, true);
            btnShowHideAyas.IsChecked = false;
        }
        /// <summary>
        /// Rebuilds GridHorVerPDFandTXT from scratch: definitions and children are cleared, then
        /// ScrollViewerPages and GridTarjama are added back in slots 0 and 1. With isVertical true
        /// the slots are columns, otherwise rows. btnShowHideAyas decides whether the first slot is
        /// star or Auto sized. This control's own handlers always pass isMoshaf true.
        /// </summary>
        public void HorizontalVerticalMoshafandTarjama(bool isMoshaf, bool isVertical)
        {
            // Resets the current first slot to star size before the grid is cleared.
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
            ScrollViewerPages.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            // Children are cleared so the two panes can be added again, since a WPF element can
            // have only one parent.
            GridHorVerPDFandTXT.ColumnDefinitions.Clear();
            GridHorVerPDFandTXT.RowDefinitions.Clear();
            GridHorVerPDFandTXT.Children.Clear();
            if (isMoshaf)
            {
                if (isVertical)
                {
                    if (btnShowHideAyas.IsChecked == true)
                    {
                        GridHorVerPDFandTXT.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                        GridHorVerPDFandTXT.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    }
                    else
                    {
                        GridHorVerPDFandTXT.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
                        GridHorVerPDFandTXT.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    }
                    Grid.SetColumn(ScrollViewerPages, 0);
                    GridHorVerPDFandTXT.Children.Add(ScrollViewerPages);

                    Grid.SetColumn(GridTarjama, 1);
                    GridHorVerPDFandTXT.Children.Add(GridTarjama);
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
                        GridHorVerPDFandTXT.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
                        GridHorVerPDFandTXT.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    }
                    Grid.SetRow(ScrollViewerPages, 0);
                    GridHorVerPDFandTXT.Children.Add(ScrollViewerPages);

                    Grid.SetRow(GridTarjama, 1);
                    GridHorVerPDFandTXT.Children.Add(GridTarjama);
                }
            }
            else
            {
                if (isMoshaf)
                {
                    GridHorVerPDFandTXT.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

                    Grid.SetRow(ScrollViewerPages, 0);
                    GridHorVerPDFandTXT.Children.Add(ScrollViewerPages);
                }
                else
                {
                    if (!isMoshaf)
                    {
                        GridHorVerPDFandTXT.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

                        Grid.SetRow(GridTarjama, 0);
                        GridHorVerPDFandTXT.Children.Add(GridTarjama);
                    }
                    else
                    {
                        GridHorVerPDFandTXT.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

                        Grid.SetRow(ScrollViewerPages, 0);
                        GridHorVerPDFandTXT.Children.Add(ScrollViewerPages);
                    }
                }
            }
        }
        private void btnShowHideAyas_Click(object sender, RoutedEventArgs e)
        {
            BtnShowFullPage();
        }
        /// <summary>
        /// Applies btnShowHideAyas.IsChecked to the layout. When checked, the first column or row
        /// shrinks to Auto and ScrollViewerPages collapses, so the second slot fills the grid. When
        /// unchecked, both slots share the space equally and ScrollViewerPages shows again. If the
        /// grid lacks two columns, RowDefinitions[0] must exist.
        /// </summary>
        public void BtnShowFullPage()
        {
            if (btnShowHideAyas.IsChecked == true)
            {
                if (GridHorVerPDFandTXT.ColumnDefinitions.Count == 2)
                {
                    GridHorVerPDFandTXT.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Auto);
                    GridHorVerPDFandTXT.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    GridHorVerPDFandTXT.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Auto);

                }
                ScrollViewerPages.Visibility = Visibility.Collapsed;
                btnShowHideAyas.ToolTip = MelroBex.Properties.Resources.HalfPageShow;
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
                btnShowHideAyas.ToolTip = MelroBex.Properties.Resources.FullPageShow;
            }
        }
        /// <summary>
        /// Walks the visual tree depth first: each child is yielded if it is a T, before any
        /// matches in its own subtree. A null root yields nothing.
        /// </summary>
        private static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(depObj, i);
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
        /// Moves the shared selection in App.QuranSetting on by one verse and shows it. Within a
        /// sura, AyahSelect rises by one; on the sura's last verse the step below opens the next
        /// sura. If the new verse is on CurrentPage, its text is appended to the tab; otherwise the
        /// Quran view turns to its page and the text is replaced.
        /// </summary>
        private void GetNextPages()
        {
            // Advancing stops when SuraID is 114 and AyaID is 6.
            if (App.QuranSetting.SuraID == 114 && App.QuranSetting.AyaID == 6)
            {
                return;
            }
            // The last verse number is queried only on first use or after the sura has changed;
            // OrderBy followed by LastOrDefault gives the highest ayah_number.
            if (lastAyaNumber == -1 || lastAyaSuraId != App.QuranSetting.SuraID)
            {
                var lastAya = SqliteDContext.ayah.Where(x => x.surah_id == App.QuranSetting.SuraID).OrderBy(x => x.ayah_number).ToList().LastOrDefault();
                lastAyaNumber = lastAya.ayah_number;
                lastAyaSuraId = App.QuranSetting.SuraID;
            }
            // On the last verse of a sura, this step moves SuraID on by one, starts AyahSelect
            // at 1 and refreshes lastAyaNumber; the lookup below uses the first verse of the new
            // sura.
            if (App.QuranSetting.AyahSelect == lastAyaNumber && App.QuranSetting.SuraID < 114)
            {
                App.QuranSetting.SuraID += 1;
                App.QuranSetting.AyahSelect = 1;
                var lastAya = SqliteDContext.ayah.Where(x => x.surah_id == App.QuranSetting.SuraID).OrderBy(x => x.ayah_number).ToList().LastOrDefault();
                lastAyaNumber = lastAya.ayah_number;
                lastAyaSuraId = App.QuranSetting.SuraID;
            }
            else
            {
                // Example: with lastAyaNumber 7 and AyahSelect 5, AyahSelect becomes 6. If
                // AyahSelect is already above lastAyaNumber, or is the last verse of sura 114, the
                // method returns without change.
                if (App.QuranSetting.AyahSelect < lastAyaNumber)
                {
                    App.QuranSetting.AyahSelect += 1;
                }
                else
                {
                    return;
                }
            }

            // A result of sura 1 verse 8 is redirected to sura 2 verse 1.
            if (App.QuranSetting.SuraID == 1 && App.QuranSetting.AyahSelect == 8)
            {
                App.QuranSetting.AyahSelect = 1;
                App.QuranSetting.SuraID = 2;
            }
            var Aya = new SqliteDContextService().ayah.Where(x => x.ayah_number == App.QuranSetting.AyahSelect && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
            if (Aya == null)
            {
                return;
            }
            // Same page: the verse's pages are appended after the tab's current pages (isScrolling
            // true), and the Quran view is refreshed at that verse.
            if (Aya.page_id == CurrentPage)
            {
                DisplayTarjamaPageBySuraAndAya(new surah() { surah_id = App.QuranSetting.SuraID }, Aya, null, true);
                QuranView3.CallPageNumer(Aya.page_id, App.QuranSetting.AyahSelect, 1);

            }
            else
            {
                // PageID is kept on the odd page of a pair: page 8 stores 7, and page 7 stores 7.
                // CurrentPage keeps the actual page.
                if (Aya.page_id % 2 == 0)
                {
                    App.QuranSetting.PageID = Aya.page_id - 1;
                }
                else
                {
                    App.QuranSetting.PageID = Aya.page_id;
                }
                CurrentPage = Aya.page_id;

                // Goes through TarjamaView.TarjamaOpenUCCode instead of this instance's own
                // QuranView3 field.
                TarjamaView.TarjamaOpenUCCode.QuranView3.CallPageNumer(Aya.page_id, App.QuranSetting.AyahSelect, 1);

                FrameQuranView3Code.Navigate(TarjamaView.TarjamaOpenUCCode.QuranView3);
                // Replaces the tab's text with the verse chosen on that page by AyahSelect and
                // SuraID.
                DisplayTarjamaPageByPageId(Aya.page_id);
                FooterUC.DisplayForOnePage(Aya.page_id);
            }
        }
        /// <summary>
        /// Wheel down scrolls two lines and, within 20 units of the bottom, loads the next verse's
        /// text. On wheel down Handled stays false, so the ScrollViewer's own wheel scrolling also
        /// runs. On wheel up Handled is set, so the move is just the two LineUp calls.
        /// </summary>
        private void lvPages_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollViewer = (sender as ScrollViewer);
            if (e.Delta < 0)
            {
                scrollViewer.LineDown();
                scrollViewer.LineDown();
                if (scrollViewer.ContentVerticalOffset >= scrollViewer.ScrollableHeight - 20)
                {
                    GetNextPages();
                }

            }
            else
            {
                scrollViewer.LineUp();
                scrollViewer.LineUp();
                e.Handled = true;

            }
        }
        /// <summary>
        /// Handles scroll events bubbling up from the scroll bars. Horizontal ones are ignored, and
        /// reaching the vertical maximum loads the next verse, as the wheel handler does.
        /// </summary>
        private void ScrollViewerTarjama_Scroll(object sender, ScrollEventArgs e)
        {
            var scrollBar = (System.Windows.Controls.Primitives.ScrollBar)e.OriginalSource;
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
        /// Closes the left drawer when the control leaves the tree, so the list opened by
        /// btnAddTarjama_Click does not stay open.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = false;
            }
        }
        /// <summary>
        /// Builds the TextPage list for book at CurrentAya: the book's pages whose surah_id and
        /// ayah_from_id equal CurrentAya's sura and verse. An empty result gives a single page with
        /// Id 0 that holds the no-text message.
        /// </summary>
        ObservableCollection<TextPage> GetPageList(Sqlite.DataModel.Books book, bool isNext = true)
        {
            ObservableCollection<TextPage> pageList = new ObservableCollection<TextPage>();
            var ayaPages = new SqliteDContextServiceUser().books_pages.Where(x => x.Books_Id == book.books_id).Where(q => q.surah_id == CurrentAya.surah_id).Where(a => a.ayah_from_id == CurrentAya.ayah_number).ToList();
            if (ayaPages.Count != 0)
            {
                // When the first match starts at verse 1, the HTML of the page with the previous
                // Id is put in front of it. Example: a match with Id 40 gets page 39's
                // Content_Html prepended, and its Content is not changed.
                if (ayaPages[0].ayah_from_id == 1)
                {
                    var pageNoFirst = ayaPages[0].Id - 1;
                    var firstPage = new SqliteDContextServiceUser().books_pages.Where(x => x.Books_Id == book.books_id && x.Id == pageNoFirst).FirstOrDefault();
                    if (firstPage != null)
                    {
                        ayaPages.First().Content_Html = firstPage.Content_Html + ayaPages.First().Content_Html;
                    }
                }

                foreach (var page in ayaPages)
                {
                    // Comments, bookmarks and colours are filtered by this page's Id from the
                    // lists loaded by AddTarjamaByBookId, so those lists must not be null.
                    pageList.Add(new TextPage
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
                        Book_Type = 3,
                    });
                }
            }
            else
            {
                pageList.Add(new TextPage
                {
                    Id = 0,
                    BookId = book.books_id,
                    IsBookMark = false,
                    Content = MelroBex.Properties.Resources.NonTafseerTextAvailable,
                    Content_Html = "<br>" + MelroBex.Properties.Resources.NonTafseerTextAvailable + "</br>",
                    Source = book.Source,
                    Book_Type = 3,
                });
            }
            // Each load ends with the page pane scrolling to offset 20.
            ScrollViewerPages.ScrollToVerticalOffset(20);
            return pageList;
        }
        /// <summary>
        /// Acts only on selection changes raised by the tab control itself; SelectionChanged
        /// bubbles, so lists inside a tab would reach this handler too. The first selection, with
        /// nothing removed, is skipped. A tab that already shows CurrentAya's verse is left alone;
        /// otherwise its pages are reloaded for CurrentAya.
        /// </summary>
        private void DragablzTabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(e.Source is TabControl))
            {
                return;
            }
            if (e.AddedItems.Count > 0 && e.RemovedItems.Count > 0)
            {
                var tafserOpen = e.AddedItems[0] as TarjamaOpen;
                var textPageF = tafserOpen.TextPages.Where(x => x.Surah_Id == CurrentAya.surah_id && x.Aya_Number == CurrentAya.ayah_number).FirstOrDefault();
                if (textPageF != null)
                {
                    return;
                }
                tafserOpen.TextPages.Clear();
                tafserOpen.TextPages = GetPageList(tafserOpen.Book);
            }
        }
        /// <summary>
        /// Tab whose pop-up menu is open. OpenPopUp_Cilck sets it and each action in
        /// BtnActionItemTab_Click reads it, so the actions assume the pop-up was opened through
        /// that handler.
        /// </summary>
        TarjamaOpen tarjamaOpen;
        private void OpenPopUp_Cilck(object sender, RoutedEventArgs e)
        {
            TabPopuup.IsOpen = true;
            tarjamaOpen = (sender as Button).DataContext as TarjamaOpen;
        }
        /// <summary>
        /// Runs the chosen pop-up action on tarjamaOpen. The three list actions share one toggle:
        /// if the right drawer is open, any of them only closes it; otherwise the drawer opens and
        /// frameLeftSideCode shows that list for the tab's book. The pop-up closes at the end,
        /// unless AuthorInfo returns early for a tab with no book.
        /// </summary>
        private void BtnActionItemTab_Click(object sender, RoutedEventArgs e)
        {
            ActionItem item = (sender as Button).DataContext as ActionItem;
            if (item.Tag == EnumTag.Close)
            {
                TabPopuup.IsOpen = false;
                RemoveTarjamaPage(tarjamaOpen.Book.books_id);
                // The matching entry in ListTarjamaUC's list is unticked as well.
                var v = ListTarjamaUC.TarjamaListView.Where(x => x.Book.books_id == tarjamaOpen.Book.books_id).FirstOrDefault();
                if (v != null)
                {
                    v.IsCheck = false;
                }

            }
            else if (item.Tag == EnumTag.ShowFasilList)
            {
                if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
                {
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
                }
                else
                {
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
                    HomePage.frameLeftSideCode.Navigate(listBookMarksBookUC);
                    listBookMarksBookUC.LoadListOfBookMarks(tarjamaOpen.Book);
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
                    listCommentsBookUC.LoadListOfComments(tarjamaOpen.Book);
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
                    listIndexsBookUC.LoadData(tarjamaOpen.Book);
                }
            }
            else if (item.Tag == EnumTag.AuthorInfo)
            {
                if (tarjamaOpen.Book == null)
                    return;
                // Opens a modal settings window on its BookInfo page, with a title brush taken
                // from the theme's PrimaryDark colour.
                SettingsPopupWindow sett = new SettingsPopupWindow("BookInfo", tarjamaOpen.Book) { Width = 850, Height = 630, WindowTitleBrush = (Brush)new BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark.Color.ToString()) };
                sett.ShowDialog();
            }
            else if (item.Tag == EnumTag.Share)
            {
                // Title, author, category and description, each followed by CRLF, are shared as
                // plain text.
                string text = tarjamaOpen.Book.Title + "\r\n" + tarjamaOpen.Book.Author_Name + "\r\n" + tarjamaOpen.Book.Category_Name + "\r\n" + tarjamaOpen.Book.Description + "\r\n";
                var s = new ShareDataService(MelroBex.Properties.Resources.MelroBexApp, text, ShareMode.Text);
                s.EnsureDataTransferManager(Application.Current.MainWindow);
                s.Show();
            }
            else if (item.Tag == EnumTag.SendMessage)
            {
                string TabId = "SendError";
                // Only the title is copied into a new Books object passed to the SendError page.
                Sqlite.DataModel.Books bookError = new Sqlite.DataModel.Books();
                bookError.Title = tarjamaOpen.Book.Title;
                SettingsPopupWindow sett = new SettingsPopupWindow(TabId, bookError) { Width = 900, Height = 650, WindowTitleBrush = (Brush)new BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark.Color.ToString()) };
                sett.ShowDialog();
            }
            TabPopuup.IsOpen = false;
        }
        /// <summary>
        /// Refills the pop-up menu with seven fixed actions, in the order shown, and binds
        /// lbActionItems to the list.
        /// </summary>
        private void LoadActionItem()
        {
            ActionItemList.Clear();
            ActionItemList.Add(new ActionItem { Name = MelroBex.Properties.Resources.Close, ImageBase = (PackIconKind)1543, Tag = EnumTag.Close });
            ActionItemList.Add(new ActionItem { Name = MelroBex.Properties.Resources.BookIndx, ImageBase = (PackIconKind)5767, Tag = EnumTag.ShowIndexsList });
            ActionItemList.Add(new ActionItem { Name = MelroBex.Properties.Resources.FasilListsBookShow, ImageBase = (PackIconKind)847, Tag = EnumTag.ShowFasilList });
            ActionItemList.Add(new ActionItem { Name = MelroBex.Properties.Resources.ShowCommentsList, ImageBase = (PackIconKind)1635, Tag = EnumTag.ShowNotsList });
            ActionItemList.Add(new ActionItem { Name = MelroBex.Properties.Resources.ShowBookDetails, ImageBase = (PackIconKind)3275, Tag = EnumTag.AuthorInfo });
            ActionItemList.Add(new ActionItem { Name = MelroBex.Properties.Resources.sharrBookInfo, ImageBase = (PackIconKind)4863, Tag = EnumTag.Share });
            ActionItemList.Add(new ActionItem { Name = MelroBex.Properties.Resources.ContactUsErorr, ImageBase = (PackIconKind)3645, Tag = EnumTag.SendMessage });
            lbActionItems.ItemsSource = ActionItemList;
        }
        private void btnAddTarjama_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            // Raises the button's Click through its automation Invoke pattern, as a real press
            // would.
            ButtonAutomationPeer peer = new ButtonAutomationPeer(btnAddTarjama);
            IInvokeProvider invokeProv = peer.GetPattern(PatternInterface.Invoke) as IInvokeProvider;
            invokeProv.Invoke();
        }

        private void btnHorizontal_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            // The click handlers ignore sender and event args, so null is passed.
            btnHorizontal_Click(null, null);
        }

        private void btnVertical_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            btnVertical_Click(null, null);
        }

        /// <summary>
        /// Flips IsChecked here, then applies the layout for the new value, the same as a click
        /// does.
        /// </summary>
        private void btnShowHideAyas_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            if (btnShowHideAyas.IsChecked == true)
            {
                btnShowHideAyas.IsChecked = false;
            }
            else
            {
                btnShowHideAyas.IsChecked = true;
            }
            BtnShowFullPage();
        }

        /// <summary>
        /// Wheel handler for the Quran pane. Wheel down within 1 unit of the bottom advances PageID
        /// by 1 while PageID is below MoshafLastPage - 1. Wheel up within 100 units of the top
        /// moves PageID back by 2 while it is above 2. Example: PageID 5 becomes 6 going down and 3
        /// going up. QuranView3 and the footer follow each change.
        /// </summary>
        private void ScrollViewerQuranPages_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollViewer = (sender as ScrollViewer);
            if (e.Delta < 0)
            {
                scrollViewer.LineDown();
                scrollViewer.LineDown();
                if (scrollViewer.ContentVerticalOffset >= scrollViewer.ScrollableHeight - 1 && App.QuranSetting.PageID < App.QuranSetting.MoshafLastPage - 1)
                {
                    App.QuranSetting.PageID += 1;
                    QuranView3.CallPageNumer(App.QuranSetting.PageID, 1, 2);
                    FooterUC.NextPage();
                }
            }
            else
            {
                scrollViewer.LineUp();
                scrollViewer.LineUp();
                if (scrollViewer.ContentVerticalOffset <= 100 && App.QuranSetting.PageID > 2)
                {
                    App.QuranSetting.PageID -= 2;
                    QuranView3.CallPageNumer(App.QuranSetting.PageID, 1, 2);
                    FooterUC.BackPage();

                }
            }
        }
    }

}

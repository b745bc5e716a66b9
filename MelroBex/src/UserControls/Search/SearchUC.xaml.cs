/*
 * Runs a text search over whichever section HomePage.ActivePage names: Quran verses, pages of
 * books with Type 1 or Type 2, the pages of one given book, or book pages outside an id range. It
 * then shows the matches as SearchPageModel rows in lbSearchPageListBox. DisplaySearchResult is
 * the entry point. A call with from == 0 resets the list, and the scroll and mouse-wheel handlers
 * raise current and call it again for the next zero-based page until current reaches total, which
 * each search method sets. Clicking or selecting a row calls FillView, which writes the chosen
 * verse into App.QuranSetting and moves the active view to it, or opens or searches the row's book
 * tab. The share, print and PDF handlers turn one row into plain text and send it out.
 */
#nullable disable
using MahApps.Metro.Controls;
using MelroBex.Helpers;
using MelroBex.Models;
using MelroBex.Properties;
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Linq;
using System.Printing;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using static System.Net.Mime.MediaTypeNames;
using MelroBex.UserControls.AlomQuran;
using Application = System.Windows.Application;
using Image = System.Windows.Controls.Image;
using FontFamily = System.Windows.Media.FontFamily;
using Brushes = System.Windows.Media.Brushes;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.UserControls.Book;
using MelroBex.Views.Home;
using MelroBex.Core.Helpers;

namespace MelroBex.UserControls.Search
{
    /// <summary>
    /// Interaction logic for SearchUC.xaml
    /// </summary>
    public partial class SearchUC : UserControl
    {
        SqliteDContextService sqliteDContext = new SqliteDContextService();

        /// <summary>
        /// Holds the rows behind the list. A Quran search stores every match, the Tafseer, Tarjama
        /// and single-book searches store up to 100 matches and cut pages from them, and
        /// SearchBooks stores only the page it just fetched.
        /// </summary>
        public ObservableCollection<SearchPageModel> SearchPageModelList = new ObservableCollection<SearchPageModel>();

        public event SearchUCResultDelegate SearchUCResultCustomEvent;
        public delegate void SearchUCResultDelegate(object value);


        /// <summary>
        /// The query. The caller sets it before DisplaySearchResult runs, and an empty or
        /// whitespace value stops the search right after the first-page reset.
        /// </summary>
        public string Text = "";
        /// <summary>
        /// current is the 1-based page counter. The scroll handlers pass current - 1 as the
        /// zero-based from. total is what PagingHelper.GetPagesCount returns for a count and size,
        /// and size is the number of rows per page that the scroll handlers request.
        /// </summary>
        long current = 1, total = 1, size = 20;

        public SearchUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Remembers the book of the last single-book search. The scroll handlers pass it back so
        /// that later pages repeat that search. It keeps its value between calls until another book
        /// is passed in.
        /// </summary>
        private Books Book;

        /// <summary>
        /// Closes the home page's left drawer, which hosts this control, only when it is open.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
                HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = false;
        }

        /// <summary>
        /// from is the zero-based page index and size is the number of rows per page. In the
        /// AlomQurn section, a non-null book limits the search to that book's pages. Without a
        /// book, the search covers all books.
        /// </summary>
        public void DisplaySearchResult(long from, long size, Books book = null)
        {
            // Every first page starts from an empty list, whether the query is new, repeated or
            // run in another section. Scroll paging passes from > 0, so later pages append to the
            // list instead of clearing it.
            if (from == 0)
            {
                this.current = 1;
                // Each search method tests ItemsSource == null to choose between binding a fresh
                // list and appending to the rows already shown. Setting it to null here makes the
                // first page replace the old results.
                lbSearchPageListBox.ItemsSource = null;
                this.SearchPageModelList.Clear();
                // Finds the list's own ScrollViewer in its visual tree and scrolls it back to the
                // top. When the template has not built one yet, nothing is found and this step is
                // skipped.
                var firstOrDefault = FindVisualChildren<ScrollViewer>(lbSearchPageListBox).FirstOrDefault();
                if (firstOrDefault != null)
                    firstOrDefault.ScrollToVerticalOffset(0);
            }
            // Returning here leaves the list empty. GridNoResult and txtSearch are left as they
            // were.
            if (string.IsNullOrWhiteSpace(Text)) return;

            // Sections not listed fall to default and run no search, but the header below still
            // shows the query.
            switch (HomePage.ActivePage)
            {
                case HomePage.PageType.QuranOnePage:
                case HomePage.PageType.QuranListPage:
                    SearchInQuran(from, size);
                    break;
                case HomePage.PageType.Tafseer:
                    SearchInTafseer(from, size);
                    break;
                case HomePage.PageType.Tarjama:
                    SearchInTarjama(from, size);
                    break;
                case HomePage.PageType.AlomQurn:
                    if (book != null)
                    {
                        Book = book;
                        SearchInBook(book, from, size);
                    }
                    else
                        SearchBooks(from, size);
                    break;

                default:
                    break;
            }
            // The header of the results shows the query searched.
            txtSearch.Text = Text;
        }

        /// <summary>
        /// Matches the query against every verse with masahef_id 9 and adds each match with its
        /// surah title. Every match is loaded on the first call. Once the list holds 20 or more
        /// rows, later page calls skip the query and leave the bound list unchanged.
        /// </summary>
        private void SearchInQuran(long from, long size)
        {
            lbSearchPageListBox.FontFamily = GeneralSetting.HafsFont;
            lbSearchPageListBox.FontSize = 16;

            if (SearchPageModelList.Count < 20)
            {
                var dbContext = new SqliteDContextService();

                // The query is trimmed and regex-escaped so that its characters match literally,
                // then it passes through TextHelper.AddTashkeel and TextHelper.AllowHamzatAndAlela
                // before use as the pattern.
                var search = TextHelper.AllowHamzatAndAlela(TextHelper.AddTashkeel(Regex.Escape(Text.Trim()), true), true, true);
                // Only the masahef_id filter runs in the database. After AsEnumerable, the Regex
                // match runs in memory over every loaded verse. btn is deferred, so each Count()
                // and foreach below enumerates it again.
                var btn = dbContext.ayah.Where(x => x.masahef_id == 9).AsEnumerable()
                .Where(b => Regex.IsMatch(b.uthmani_text, search, RegexOptions.RightToLeft));

                if (btn.Count() > 0)
                {
                    foreach (var aya in btn)
                    {
                        // The surah is looked up once per matching verse. If no surah is found,
                        // the title is left empty instead of failing.
                        var surah = dbContext.surah.Where(x => x.surah_id == aya.surah_id).FirstOrDefault();
                        SearchPageModelList.Add(new SearchPageModel()
                        {
                            Ayah = aya,
                            Content = aya.uthmani_text + " " + aya.ayah_number,
                            Title = surah != null ? $"{Properties.Resources.SurahaName}" + ' ' + surah.title : ""
                        });
                    }
                }

                // Paging is based on the full match count, because this method does not cap the
                // matches.
                total = PagingHelper.GetPagesCount(btn.Count(), (int)size);
                txtLableResult.Text = Properties.Resources.AllResult + " ( " + btn.Count() + " " + Properties.Resources.Resulte + " )"; ;
            }
            var lst = SearchPageModelList.ToList();
            // Unlike the other search methods, this one shows the list and hides GridNoResult even
            // when nothing matched.
            GridNoResult.Visibility = Visibility.Hidden;
            lbSearchPageListBox.Visibility = Visibility.Visible;
            // ToList binds a snapshot. Rows added to SearchPageModelList later do not appear
            // unless ItemsSource is reset to null first.
            if (lbSearchPageListBox.ItemsSource == null)
            {
                lbSearchPageListBox.ItemsSource = lst;
            }
        }

        /// <summary>
        /// Searches the pages in the user database that belong to books with Type 1 and is_free 1.
        /// It keeps up to 100 matches that have a surah_id, then shows the slice for page from.
        /// </summary>
        private void SearchInTafseer(long from, long size)
        {
            lbSearchPageListBox.FontFamily = GeneralSetting.DubaiFont;
            lbSearchPageListBox.FontSize = 14;

            // Once 20 or more rows are stored, later page calls reuse them without querying again.
            // With fewer rows, the query runs again, and the Clear below keeps rows from doubling.
            // For example, with 45 stored rows, the call for from = 1 skips the query and shows
            // rows 20 to 39.
            if (SearchPageModelList.Count < 20)
            {
                var dbContext = new SqliteDContextService();
                var dbUserContext = new SqliteDContextServiceUser();

                // Here the trimmed and escaped query goes only through AllowHamzatAndAlela, and
                // the match is case-sensitive.
                var search = TextHelper.AllowHamzatAndAlela(Regex.Escape(Text.Trim()), true, true);
                var books = dbContext.Books.Where(x => x.Type == 1 && x.is_free == 1).AsEnumerable();

                // Collects the ids of the matching books so that the page query can filter them
                // with Contains.
                List<long> list = new List<long>();
                foreach (var item in books)
                {
                    list.Add(item.books_id);
                }

                // Null or empty content is replaced by two spaces because Regex.IsMatch throws on
                // a null input. Take(100) caps the matches, and Skip(0) leaves them unchanged.
                var bookPage = dbUserContext.books_pages.Where(b => list.Contains((long)b.Books_Id)).AsEnumerable()
                    .Where(p => Regex.IsMatch((string.IsNullOrEmpty(p.Content) ? "  " : p.Content), search)).Skip(0).Take(100);

                SearchPageModelList.Clear();
                if (bookPage.Count() > 0)
                {
                    foreach (var page in bookPage)
                    {
                        // Pages with no surah_id are dropped. As a result, the rows can be fewer
                        // than the count shown in the label.
                        if (page.surah_id != null)
                        {
                            var book = books.Where(x => x.books_id == page.Books_Id).FirstOrDefault();
                            var surah = dbContext.surah.Where(x => x.surah_id == page.surah_id).FirstOrDefault();
                            // FillView later finds the verse by ayah_number and surah_id. Because
                            // ayah_number is filled from ayah_to_id, the page's ayah_to_id value
                            // is what gets opened.
                            SearchPageModelList.Add(new SearchPageModel()
                            {
                                TafseerPage = page,
                                Ayah = new ayah()
                                {
                                    ayah_id = (long)page.ayah_from_id,
                                    ayah_number = (long)page.ayah_to_id,
                                    surah_id = (long)page.surah_id
                                },
                                Content = page.Content,
                                BookInfo = book,
                                Title = book.Title
                            });
                        }
                    }
                }

                // The page count comes from the capped match count, at most 100, including pages
                // dropped for having no surah_id.
                total = PagingHelper.GetPagesCount(bookPage.Count(), (int)size);
                // When the cap is reached, the label reads "100+" rather than the exact number of
                // matches.
                txtLableResult.Text = Properties.Resources.Total + ' ' + (bookPage.Count() >= 100 ? "100+ " : bookPage.Count().ToString()) + Properties.Resources.Resulte;
            }

            var lst = SearchPageModelList.ToList();
            if (SearchPageModelList.Count() > 0)
            {
                // Takes the slice for this page. With from = 2 and size = 20, it skips 40 rows and
                // takes rows 40 to 59.
                lst = SearchPageModelList.Skip((int)from * (int)size).Take((int)size).ToList();
            }

            ObservableCollection<SearchPageModel> collection = new ObservableCollection<SearchPageModel>();

            // An empty slice changes nothing on screen. The rows already shown and GridNoResult's
            // visibility stay as they were.
            if (lst.Count > 0)
            {
                GridNoResult.Visibility = Visibility.Hidden;
                lbSearchPageListBox.Visibility = Visibility.Visible;
                // The first page binds the slice and returns. Later pages copy the rows already
                // bound into a new collection, append the slice, and bind that collection, so the
                // list grows page by page.
                if (lbSearchPageListBox.ItemsSource == null)
                {
                    lbSearchPageListBox.ItemsSource = lst;
                    return;
                }

                foreach (SearchPageModel item in lbSearchPageListBox.ItemsSource.AsQueryable())
                {
                    collection.Add(item);
                }
                foreach (var item in lst)
                {
                    collection.Add(item);
                }
                lbSearchPageListBox.ItemsSource = collection;
            }
        }

        /// <summary>
        /// Follows the same flow as SearchInTafseer but for books with Type 2 and is_free 1. The
        /// query is only regex-escaped, not trimmed or passed through TextHelper, and both content
        /// and pattern are lowercased so that the match ignores case.
        /// </summary>
        private void SearchInTarjama(long from, long size)
        {
            lbSearchPageListBox.FontFamily = GeneralSetting.DubaiFont;
            lbSearchPageListBox.FontSize = 14;

            if (SearchPageModelList.Count < 20)
            {
                var dbContext = new SqliteDContextService();
                var dbUserContext = new SqliteDContextServiceUser();

                var search = Regex.Escape(Text);
                var books = dbContext.Books.Where(x => x.Type == 2 && x.is_free == 1).AsEnumerable();

                List<long> list = new List<long>();
                foreach (var item in books)
                {
                    list.Add(item.books_id);
                }

                var bookPage = dbUserContext.books_pages.Where(b => list.Contains((long)b.Books_Id)).AsEnumerable()
                    .Where(p => Regex.IsMatch((string.IsNullOrEmpty(p.Content) ? "  " : p.Content.ToLower()), search.ToLower())).Skip(0).Take(100);

                SearchPageModelList.Clear();
                if (bookPage.Count() > 0)
                {
                    foreach (var page in bookPage)
                    {
                        if (page.surah_id != null)
                        {
                            var book = books.Where(x => x.books_id == page.Books_Id).FirstOrDefault();
                            var surah = dbContext.surah.Where(x => x.surah_id == page.surah_id).FirstOrDefault();
                            SearchPageModelList.Add(new SearchPageModel()
                            {
                                TafseerPage = page,
                                Ayah = new ayah()
                                {
                                    ayah_id = (long)page.ayah_from_id,
                                    ayah_number = (long)page.ayah_to_id,
                                    surah_id = (long)page.surah_id
                                },
                                Content = page.Content,
                                BookInfo = book,
                                Title = book.Title
                            });
                        }
                    }
                }

                total = PagingHelper.GetPagesCount(bookPage.Count(), (int)size);
                txtLableResult.Text = Properties.Resources.Total + ' ' + (bookPage.Count() >= 100 ? "100+ " : bookPage.Count().ToString()) + Properties.Resources.Resulte;
            }

            var lst = SearchPageModelList.ToList();
            if (SearchPageModelList.Count() > 0)
            {
                lst = SearchPageModelList.Skip((int)from * (int)size).Take((int)size).ToList();
            }

            ObservableCollection<SearchPageModel> collection = new ObservableCollection<SearchPageModel>();

            if (lst.Count > 0)
            {
                GridNoResult.Visibility = Visibility.Hidden;
                lbSearchPageListBox.Visibility = Visibility.Visible;
                if (lbSearchPageListBox.ItemsSource == null)
                {
                    lbSearchPageListBox.ItemsSource = lst;
                    return;
                }

                foreach (SearchPageModel item in lbSearchPageListBox.ItemsSource.AsQueryable())
                {
                    collection.Add(item);
                }
                foreach (var item in lst)
                {
                    collection.Add(item);
                }
                lbSearchPageListBox.ItemsSource = collection;
            }
        }

        /// <summary>
        /// Searches one book's Books_Pages in memory, in Id order. It ignores case, keeps up to 100
        /// matches, and shows the slice for page from, with the same reuse rule as the other book
        /// searches.
        /// </summary>
        private void SearchInBook(Books book, long from, long size)
        {
            lbSearchPageListBox.FontFamily = GeneralSetting.DubaiFont;
            lbSearchPageListBox.FontSize = 14;

            // With 20 or more stored rows, later page calls slice the stored rows instead of
            // searching again.
            if (SearchPageModelList.Count < 20)
            {
                var dbContext = new SqliteDContextService();

                var search = Regex.Escape(Text);

                var btn = book.Books_Pages.OrderBy(x => x.Id)
                .Where(p => Regex.IsMatch((string.IsNullOrEmpty(p.Content) ? "  " : p.Content.ToLower()), search.ToLower())).Skip(0).Take(100);

                SearchPageModelList.Clear();
                if (btn.Count() > 0)
                {
                    foreach (var page in btn)
                    {
                        // SearchBookCriteria carries the escaped pattern, not the raw query, along
                        // with this book. FillView hands the row to the book tab's own
                        // SearchInBook, which gets this criteria with it. Title and PageNumber are
                        // not set here.
                        SearchPageModelList.Add(new SearchPageModel()
                        {
                            BookPage = page,
                            Content = page.Content,
                            BookInfo = book,

                            SearchBookCriteria = new SearchBookCriteria()
                            {
                                SearchTextList = new List<string>() { search },
                                BookList = new List<Books>() { book },
                            }
                        });
                    }
                }

                total = PagingHelper.GetPagesCount(btn.Count(), (int)size);
                txtLableResult.Text = Properties.Resources.Total + ' ' + (btn.Count() >= 100 ? "100+ " : btn.Count().ToString()) + Properties.Resources.Resulte;
            }


            var lst = SearchPageModelList.ToList();
            if (SearchPageModelList.Count() > 0)
            {
                lst = SearchPageModelList.Skip((int)from * (int)size).Take((int)size).ToList();
            }

            ObservableCollection<SearchPageModel> collection = new ObservableCollection<SearchPageModel>();

            if (lst.Count > 0)
            {
                GridNoResult.Visibility = Visibility.Hidden;
                lbSearchPageListBox.Visibility = Visibility.Visible;
                if (lbSearchPageListBox.ItemsSource == null)
                {
                    lbSearchPageListBox.ItemsSource = lst;
                    return;
                }

                foreach (SearchPageModel item in lbSearchPageListBox.ItemsSource.AsQueryable())
                {
                    collection.Add(item);
                }
                foreach (var item in lst)
                {
                    collection.Add(item);
                }
                lbSearchPageListBox.ItemsSource = collection;
            }

        }

        /// <summary>
        /// Searches every book page outside an id range. Unlike the other book searches, it queries
        /// on every call and fetches only the requested page of matches, so each call replaces the
        /// stored rows with one page.
        /// </summary>
        private void SearchBooks(long from, long size)
        {
            lbSearchPageListBox.FontFamily = GeneralSetting.DubaiFont;
            lbSearchPageListBox.FontSize = 14;

            if (true)
            {
                var dbContext = new SqliteDContextService();
                var dbUserContext = new SqliteDContextServiceUser();

                var search = Regex.Escape(Text);
                // The id filter runs in the database and leaves out Books_Id values from 500000 to
                // 500250 inclusive. The regex match then runs in memory.
                var pages = dbUserContext.books_pages.Where(x => x.Books_Id < 500000 || x.Books_Id > 500250).AsEnumerable();
                // This capped query is used only for the count in the label.
                var bookPage = pages
                .Where(p => Regex.IsMatch((string.IsNullOrEmpty(p.Content) ? "  " : p.Content.ToLower()), search.ToLower())).Skip(0).Take(100);
                // total is derived from the number of pages that pass the id filter, not from the
                // number of matches. Scroll paging therefore keeps calling until current reaches
                // it, and calls past the last match return no rows, which leaves the list
                // unchanged.
                total = PagingHelper.GetPagesCount(pages.Count(), (int)size);
                txtLableResult.Text = Properties.Resources.Total + ' ' + (bookPage.Count() >= 100 ? "100+ " : bookPage.Count().ToString()) + Properties.Resources.Resulte;

                // Runs the match again and skips the matches of earlier pages. For example, from =
                // 2 with size = 20 returns matches 40 to 59. This query is not capped at 100.
                var btn = pages
                .Where(p => Regex.IsMatch((string.IsNullOrEmpty(p.Content) ? "  " : p.Content.ToLower()), search.ToLower())).Skip((int)from * (int)size).Take((int)size).ToList();

                SearchPageModelList.Clear();
                if (btn.Count() > 0)
                {
                    foreach (var page in btn)
                    {
                        // Each row's book is looked up by its Books_Id to fill the title and
                        // search criteria.
                        var book = dbContext.Books.Where(x => x.books_id == page.Books_Id).FirstOrDefault();
                        SearchPageModelList.Add(new SearchPageModel()
                        {
                            BookPage = page,
                            Content = page.Content,
                            BookInfo = book,
                            Title = book.Title,
                            PageNumber = Properties.Resources.PageNumber + " ( " + page.Page + " )",

                            SearchBookCriteria = new SearchBookCriteria()
                            {
                                SearchTextList = new List<string>() { search },
                                BookList = new List<Books>() { book },
                            }
                        });
                    }
                }
            }

            // No slicing happens here, because the query above already returned just this page.
            var lst = SearchPageModelList.ToList();
            ObservableCollection<SearchPageModel> collection = new ObservableCollection<SearchPageModel>();
            if (lst.Count > 0)
            {
                GridNoResult.Visibility = Visibility.Hidden;
                lbSearchPageListBox.Visibility = Visibility.Visible;
                if (lbSearchPageListBox.ItemsSource == null)
                {
                    lbSearchPageListBox.ItemsSource = lst;
                    return;
                }

                foreach (SearchPageModel item in lbSearchPageListBox.ItemsSource.AsQueryable())
                {
                    collection.Add(item);
                }
                foreach (var item in lst)
                {
                    collection.Add(item);
                }
                lbSearchPageListBox.ItemsSource = collection;
            }

        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            // This opens the first result; with no results it does nothing.
            if (SearchPageModelList.Count == 0) return;
            // After SearchBooks, index 0 is the first row of the most recently fetched page.
            FillView(SearchPageModelList[0]);
        }

        /// <summary>
        /// Saves the current query, then confirms with a message box. The box reads right to left
        /// when the FlowDirection resource says RightToLeft.
        /// </summary>
        private void btnSaveSearchResult_Click(object sender, RoutedEventArgs e)
        {
            UpdateUserSearchText(Text);
            if (Properties.Resources.FlowDirection == "RightToLeft")
                MessageBox.Show(Properties.Resources.SaveDone, Properties.Resources.SaveMyRecord, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
            else
                MessageBox.Show(Properties.Resources.SaveDone, Properties.Resources.SaveMyRecord, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None);
        }

        /// <summary>
        /// Removes any saved record with the same text and type "1" before adding the new one, so a
        /// repeated query is kept once under a fresh id. The id is DateTime.UtcNow.Ticks, which
        /// grows over time, so later saves get larger ids.
        /// </summary>
        private void UpdateUserSearchText(string text)
        {
            var context = new SqliteDContextServiceUser();
            var _user_bookmark = context.user_search_text.Where(x => x.text == text && x.type == "1").FirstOrDefault();
            if (_user_bookmark != null)
            {
                context.user_search_text.Remove(_user_bookmark);
                context.SaveChanges();
            }
            var _Record = new user_search_text()
            {
                text = text,
                type = "1",
                user_search_text_id = DateTime.UtcNow.Ticks
            };
            context.user_search_text.Add(_Record);
            context.SaveChanges();
        }

        private void BtnClikPageItem_Click(object sender, RoutedEventArgs e)
        {
            // Each row's button has that row's SearchPageModel as its DataContext.
            var btn = (sender as Button).DataContext as SearchPageModel;
            if (btn == null) return;
            if (SearchPageModelList.Count == 0) return;
            FillView(btn);
        }

        /// <summary>
        /// Opens a chosen row. Verse rows set the shared Quran settings and drive the view of the
        /// active section, and AlomQurn rows open or search the book's tab. Every path ends by
        /// resetting the footer zoom slider, except the early return when the verse is not found.
        /// </summary>
        public void FillView(SearchPageModel searchPageModel)
        {
            if (searchPageModel.Ayah != null)
            {
                // The verse is looked up again by ayah_number and surah_id with no masahef_id
                // filter, and the first hit is used. If nothing is found, the method returns
                // before touching any view.
                var _ayah = new SqliteDContextService().ayah
                                    .Where(x => x.ayah_number == searchPageModel.Ayah.ayah_number)
                                    .Where(x => x.surah_id == searchPageModel.Ayah.surah_id).FirstOrDefault();
                if (_ayah == null)
                    return;

                App.QuranSetting.AyaID = _ayah.ayah_number;
                App.QuranSetting.SuraID = _ayah.surah_id;
                App.QuranSetting.PageID = _ayah.page_id;
                // Odd pages are the right-hand page of a spread. For an even page, the QuranOnePage
                // branch sets PageID to the odd page before it.
                if (_ayah.page_id % 2 == 0)
                {
                    App.QuranSetting.IsPageRightActive = false;
                }
                else
                {
                    App.QuranSetting.IsPageRightActive = true;
                }
                // Two pages are shown side by side. For example, an ayah on page 42 sets PageID to
                // 41 and is highlighted in the left view, so the footer shows pages 41 and 42. An
                // ayah on page 43 is highlighted in the right view, and the footer shows pages 43
                // and 44.
                if (HomePage.ActivePage == HomePage.PageType.QuranOnePage)
                {
                    if (_ayah.page_id % 2 == 0)
                    {
                        App.QuranSetting.PageID = _ayah.page_id - 1;

                        QuranView.frameBodyCode.Navigate(new QuranView1());
                        QuranView1.QuranViewUCCodeLeft.HighliteAya(new ayah() { ayah_number = _ayah.ayah_number, surah_id = _ayah.surah_id }, null, false, false);

                    }
                    else
                    {
                        QuranView.frameBodyCode.Navigate(new QuranView1());
                        QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah() { ayah_number = _ayah.ayah_number, surah_id = _ayah.surah_id }, null, false, false);

                    }

                    FooterUC.DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);
                    QuranView.PlayerUCCode.Load();

                }
                // In the list view, a single page is shown, so the footer gets only PageID.
                if (HomePage.ActivePage == HomePage.PageType.QuranListPage)
                {
                    QuranView.frameBodyCode.Navigate(new QuranView3());
                    FooterUC.DisplayForOnePage(App.QuranSetting.PageID);
                    QuranView.PlayerUCCode.Load();
                }

                // Loads the verse's page into the Quran pane embedded in the tafseer view and
                // shows the frame. It then adds the row's tafseer book and shows its page for this
                // surah and ayah, passing the query along. BookInfo must be set, which the
                // SearchInTafseer rows provide.
                if (HomePage.ActivePage == HomePage.PageType.Tafseer)
                {
                    TafseerView.TafseerOpenUCCode.QuranView3.CallPageNumer(_ayah.page_id, _ayah.ayah_number, 2);
                    TafseerView.TafseerOpenUCCode.FrameQuranView3Code.Navigate(TafseerView.TafseerOpenUCCode.QuranView3);
                    TafseerView.TafseerOpenUCCode.AddTafseerByBookId(searchPageModel.BookInfo.books_id);

                    TafseerView.TafseerOpenUCCode.DisplayTafseerPageBySuraAndAya(new surah() { surah_id = _ayah.surah_id }, _ayah, Text, false, true);
                    FooterUC.DisplayForOnePage(_ayah.page_id);
                }

                // Follows the same steps as the Tafseer branch, using the translation view and the
                // row's translation book.
                if (HomePage.ActivePage == HomePage.PageType.Tarjama)
                {
                    TarjamaView.TarjamaOpenUCCode.QuranView3.CallPageNumer(_ayah.page_id, _ayah.ayah_number, 2);
                    TarjamaView.TarjamaOpenUCCode.FrameQuranView3Code.Navigate(TarjamaView.TarjamaOpenUCCode.QuranView3);
                    TarjamaView.TarjamaOpenUCCode.AddTarjamaByBookId(searchPageModel.BookInfo.books_id);

                    TarjamaView.TarjamaOpenUCCode.DisplayTarjamaPageBySuraAndAya(new surah() { surah_id = _ayah.surah_id }, _ayah, Text, false, true);
                    FooterUC.DisplayForOnePage(_ayah.page_id);
                }
            }
            if (HomePage.ActivePage == HomePage.PageType.AlomQurn)
            {
                // Tabs are matched by book id. With no open tab for the book, it opens one at the
                // row's page id. Otherwise the row goes to the first matching tab's page view,
                // which runs its own search in that book.
                var booksOpen = Singleton<BooksOpenPage>.Instance;
                var openedPage = booksOpen.BookListTabs.Where(x => x.Book.books_id == searchPageModel.BookInfo.books_id).ToList();
                if (openedPage == null)
                    booksOpen.AddBooksOpenAsync(searchPageModel.BookInfo, searchPageModel.BookPage.Id);
                else if (openedPage.Count == 0)
                    booksOpen.AddBooksOpenAsync(searchPageModel.BookInfo, searchPageModel.BookPage.Id);
                else
                    (openedPage[0].BookOpenUC as BookOpenUC).BookPagesUCXaml.SearchInBook(searchPageModel);
            }
            HomePage.FooterMainUCCode.sldZoom.Value = 0;
        }

        private void lbSearchPageListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var btn = lbSearchPageListBox.SelectedItem as SearchPageModel;
            if (btn == null) return;
            if (SearchPageModelList.Count == 0) return;
            FillView(btn);
        }

        /// <summary>
        /// e.OriginalSource is treated as the list's ScrollBar, and horizontal scrolling is
        /// ignored. Reaching the bottom while current &lt; total moves to the next page. For
        /// example, with current 1 and total 3, current becomes 2 and page 1, rows 20 to 39, is
        /// requested.
        /// </summary>
        private void lbSearchPageListBox_Scroll(object sender, ScrollEventArgs e)
        {
            ScrollBar scrollbar = e.OriginalSource as ScrollBar;
            if (scrollbar.Orientation == Orientation.Horizontal)
                return;
            if (scrollbar.Value == scrollbar.Maximum)
            {
                if (current >= total)
                    return;
                current++;
                DisplaySearchResult(current - 1, size, Book);
            }
        }


        /// <summary>
        /// Only downward wheel turns (Delta &lt; 0) are handled. Each one scrolls one line itself,
        /// and once the offset is within 6 units of the bottom, it loads the next page by the same
        /// rule as the scroll handler.
        /// </summary>
        private void lbSearchPageListBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var listview = sender as ListBox;

            if (e.Delta < 0)
            {
                var scrollViewer = FindVisualChildren<ScrollViewer>(listview).FirstOrDefault();
                scrollViewer.LineDown();

                if (scrollViewer.ContentVerticalOffset >= (scrollViewer.ScrollableHeight - 6))
                {
                    if (current >= total)
                        return;

                    current++;

                    DisplaySearchResult(current - 1, size, Book);
                }

            }
        }
        /// <summary>
        /// Walks the visual tree depth first and lazily yields each descendant of type T, a parent
        /// before its own children. A null root yields nothing, and FirstOrDefault stops the walk
        /// at the first hit.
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
        /// Builds the share text from the row. In AlomQurn it uses the book title, PageNumber and
        /// content. Otherwise it uses content with the verse number, PageNumber and Title, which
        /// needs a non-null Ayah. PageNumber is set only on SearchBooks rows, so elsewhere that
        /// line comes out empty.
        /// </summary>
        private void Share_Click(object sender, RoutedEventArgs e)
        {
            var item = (sender as Button).DataContext as SearchPageModel;
            if (item == null) return;
            string _text = "";
            if (HomePage.ActivePage == HomePage.PageType.AlomQurn)
            {
                _text = Properties.Resources.BookNameText + " (" + item.BookInfo.Title + ")" + "\r\n" +
                $"{ Properties.Resources.Page}: { item.PageNumber}" + "\r\n" +
                item.Content + "\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://www.product.example/\r\n";
            }
            else
            {
                _text = item.Content + " (" + item.Ayah.ayah_number + ")" + "\r\n" +
                item.PageNumber + "\r\n" + item.Title + "\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://www.product.example/\r\n";
            }

            // The service is tied to the main window before Show is called.
            ShareDataService share = new ShareDataService(Properties.Resources.MushafWindows, _text, Helpers.ShareMode.Text);
            share.EnsureDataTransferManager(App.Current.MainWindow);
            share.Show();
        }

        /// <summary>
        /// Uses the same text as Share. Only when the user confirms the print dialog does it build
        /// a right-to-left FlowDocument and print it with the row's Title as the job description.
        /// </summary>
        private void Print_Click(object sender, RoutedEventArgs e)
        {
            var item = (sender as Button).DataContext as SearchPageModel;
            if (item == null) return;
            string _text = "";
            if (HomePage.ActivePage == HomePage.PageType.AlomQurn)
            {
                _text = Properties.Resources.BookNameText + " (" + item.BookInfo.Title + ")" + "\r\n" +
                $"{ Properties.Resources.Page}: { item.PageNumber}" + "\r\n" +
                item.Content + "\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://www.product.example/\r\n";
            }
            else
            {
                _text = item.Content + " (" + item.Ayah.ayah_number + ")" + "\r\n" +
                item.PageNumber + "\r\n" + item.Title + "\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://www.product.example/\r\n";
            }
            PrintDialog printer = new PrintDialog();
            if (printer.ShowDialog() == true)
            {
                FlowDocument document = new FlowDocument();
                // Splitting at '\n' leaves each '\r' at the end of its line. Each line becomes one
                // paragraph with zero margin.
                foreach (string phrase in _text.Split('\n'))
                {
                    Paragraph para = new Paragraph();
                    para.Margin = new Thickness(0);
                    para.Inlines.Add(new Run(phrase));
                    document.Blocks.Add(para);
                }
                document.FlowDirection = System.Windows.FlowDirection.RightToLeft;

                var paginatorSource = (document as IDocumentPaginatorSource).DocumentPaginator;

                printer.PrintDocument(paginatorSource, item.Title);
            }
        }

        private void Photo_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Builds the same kind of text with '\n' line ends. The page number comes from
        /// BookPage.Page in AlomQurn and from Ayah.page_id elsewhere. It then prints straight to a
        /// local queue whose name contains "PDF", without showing a dialog.
        /// </summary>
        private void PDF_Click(object sender, RoutedEventArgs e)
        {
            var item = (sender as Button).DataContext as SearchPageModel;
            if (item == null) return;
            string _text = "";

            if (HomePage.ActivePage == HomePage.PageType.AlomQurn)
            {
                _text = Properties.Resources.BookNameText + " (" + item.BookInfo.Title + ")" + "\n" +
                $"{ Properties.Resources.Page}: { item.BookPage.Page}" + "\n" +
                item.Content + "\n" + Properties.Resources.MelroBexApp + "\nhttps://www.product.example/\n";
            }
            else
            {
                _text = item.Content + "\n" + Properties.Resources.Page + ": " + item.Ayah.page_id + "\n" + item.Title + "\n" + Properties.Resources.MelroBexApp + "\nhttps://www.product.example/\n";
            }
            // The using block disposes the print server once the document is sent or no queue is
            // found.
            using (LocalPrintServer localPrintServer = new LocalPrintServer())
            {
                FlowDocument document = new FlowDocument();
                foreach (string phrase in _text.Split('\n'))
                {
                    // Quran sections print in the Hafs font, and all others use the app's
                    // text-page font and size.
                    var font = FontsApp.FontTextPage.FontFamily;
                    if (HomePage.ActivePage == HomePage.PageType.QuranOnePage || HomePage.ActivePage == HomePage.PageType.QuranListPage)
                        font = GeneralSetting.HafsFont;
                    else
                        font = FontsApp.FontTextPage.FontFamily;
                    var para = new Paragraph();
                    para.FontFamily = font;
                    para.TextAlignment = TextAlignment.Justify;
                    document.TextAlignment = TextAlignment.Justify;
                    // Each line is added as a wrapping TextBlock, which WPF hosts inline as a UI
                    // element inside the paragraph.
                    para.Inlines.Add(new TextBlock()
                    {
                        Text = phrase,
                        VerticalAlignment = VerticalAlignment.Stretch,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        TextWrapping = TextWrapping.Wrap,
                        FontFamily = font,
                        FontSize = FontsApp.FontTextPage.FontSize
                    });
                    document.Blocks.Add(para);
                }
                document.FlowDirection = System.Windows.FlowDirection.RightToLeft;

                var paginatorSource = (document as IDocumentPaginatorSource).DocumentPaginator;

                PrintDialog printDialog = new PrintDialog();
                // Name matching is case-sensitive and takes the first hit. With no such queue, the
                // method returns and nothing is printed.
                var printQueue = localPrintServer.GetPrintQueues().FirstOrDefault(q => q.Name.Contains("PDF"));
                if (printQueue == null)
                {
                    return;
                }
                ////الطباعة عمودي
                printDialog.PrintTicket.PageOrientation = PageOrientation.Portrait;
                printDialog.PrintQueue = printQueue;
                paginatorSource.PageSize = new System.Windows.Size(816, 1056);//Set the size of (8.5 inch x 11 inch).

                // The queue and ticket were set in code, so PrintDocument prints without
                // ShowDialog being called.
                printDialog.PrintDocument(paginatorSource, item.Title);
            }
        }
    }
}

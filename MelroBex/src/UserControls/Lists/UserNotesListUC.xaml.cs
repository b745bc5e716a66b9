/*
 * Builds and runs the side list of the user's notes for the current RewayID and opens or deletes a
 * chosen note. Comments() reads notes from the user database, ordered by chapter and then verse.
 * It resolves each note's chapter name and verse from the content database and binds one list
 * entry per note. Selecting an entry routes on the note's IsInMushaf value to a mushaf, Tafseer or
 * Tarjama view, then writes the chapter and page into the header. Deleting removes the row,
 * refreshes the open view, shows a message and calls Comments() again to rebuild the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using MelroBex.Models;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.UserEngine;
using MelroBex.Views;
using MelroBex.Views.Home;
using static MelroBex.Views.Home.HomePage;

using WPFLocalizeExtension.Engine;
using MelroBex.Core.Helpers;
using MelroBex.UserControls.Lists;


namespace MelroBex.UserControls.Lists
{
    /// <summary>
    /// Interaction logic for UserNotesListUC.xaml
    /// </summary>
    public partial class UserNotesListUC : UserControl
    {
        /// <summary>
        /// Content context, read for sura_translations, ayah and ayah_madina rows; Comments()
        /// replaces it with a new instance on each call.
        /// </summary>
        SqliteDContextService sqliteDContext;
        /// <summary>
        /// User-data context that holds user_notes and highlights; deletes are saved through it.
        /// </summary>
        SqliteDContextServiceUser sqliteDContextUser;
        /// <summary>
        /// Private SurahListUC instance whose FillView opens a verse for IsInMushaf 1 notes when
        /// MoshafID is 4 or below.
        /// </summary>
        SurahListUC surahListUC;
        /// <summary>
        /// Bound to lvCategories; Comments() clears and refills this same collection rather than
        /// creating a new one.
        /// </summary>
        ObservableCollection<SuraWithAyas> SurahWithCommentList;
        public class SurahWithComments
        {
            public sura_translations sura_translations { get; set; }
            public surah Surah { get; set; }
            public user_notes User_Notes { get; set; }
        }
        /// <summary>
        /// Static, so other code can read the IsInMushaf value of the last selected note without
        /// holding this control.
        /// </summary>
        public static int ViewChackTelwTarjama;
        public UserNotesListUC()
        {
            InitializeComponent();
            sqliteDContext = new SqliteDContextService();
            sqliteDContextUser = new SqliteDContextServiceUser();
            surahListUC = new SurahListUC();
            SurahWithCommentList = new ObservableCollection<SuraWithAyas>();
            Comments();
        }
        /// <summary>
        /// Each pass over the notes resolves the chapter name in the default language first. If
        /// that row is missing, it falls back to language 1 when the FlowDirection resource is
        /// "RightToLeft" and to language 4 otherwise. A MoshafID from 5 to 10 matches neither
        /// branch, so the list is cleared and bound empty.
        /// </summary>
        public void Comments()
        {
            SurahWithCommentList.Clear();
            sqliteDContext = new SqliteDContextService();

            List<user_notes> UserNoteList = new List<user_notes>();
            // This ordering is the list's display order; notes saved under another RewayID are
            // left out.
            UserNoteList = sqliteDContextUser.user_notes.OrderBy(o => o.notes_sura_id).ThenBy(x => x.notes_ayah_id).Where(c => c.Rawaya_id == App.QuranSetting.RewayID).ToList();

            if (UserNoteList == null)
                return;

            SuraWithAyas SurahComments = new SuraWithAyas();


            // Beyond the Moshaf range, the two branches differ only in the first verse lookup:
            // this one also matches rewaya_id, the one for MoshafID 11 and above does not.
            if (App.QuranSetting.MoshafID <= 4)
            {
                foreach (user_notes UserNote in UserNoteList)
                {
                    sura_translations surah = sqliteDContext.sura_translations.Where(s => s.sura_id == UserNote.notes_sura_id && s.language_id == QuranView.Language_Defult).FirstOrDefault();
                    if (surah == null)
                    {
                        if (Properties.Resources.FlowDirection == "RightToLeft")
                        {
                            surah = sqliteDContext.sura_translations.Where(s => s.sura_id == UserNote.notes_sura_id && s.language_id == 1).FirstOrDefault();
                        }
                        else
                        {
                            surah = sqliteDContext.sura_translations.Where(s => s.sura_id == UserNote.notes_sura_id && s.language_id == 4).FirstOrDefault();
                        }

                    }
                    ayah Aya = sqliteDContext.ayah.Where(s => s.surah_id == UserNote.notes_sura_id && s.ayah_number == UserNote.notes_ayah_id && s.rewaya_id == UserNote.Rawaya_id).FirstOrDefault();
                    // For RewayID 2, the note's verse is mapped through ayah_madina for the
                    // current MoshafID. Its ayaNumberInHafs holds pipe-separated numbers, and only
                    // the first one is used: "5|6" yields verse 5 of the same chapter.
                    if (App.QuranSetting.RewayID == 2)
                    {
                        var ayaList = sqliteDContext.ayah_madina.Where(x => x.ayah_number == UserNote.notes_ayah_id && x.surah_id == UserNote.notes_sura_id && x.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault()?.ayaNumberInHafs.Split("|");
                        // A note whose verse has no row, here or below, is left out of the list.
                        if (ayaList == null)
                        {
                            continue;
                        }
                        if (ayaList.Count() == 0)
                        { 
                            return;
                        }
                        // This lookup filters by the note's own chapter.
                        Aya = new SqliteDContextService().ayah.Where(x => x.ayah_number == long.Parse(ayaList[0]) && x.surah_id == UserNote.notes_sura_id).FirstOrDefault();
                    }

                    if (Aya == null)
                    {
                        continue;
                    }
                    // A fresh entry is made for every note, so a chapter with three notes appears
                    // as three entries, each holding exactly one verse.
                    SurahComments = new SuraWithAyas();
                    SurahComments.AyahList = new ObservableCollection<AyaWithData>();

                    // Strips every parenthesised part, non-greedy, from the chapter name: "Name
                    // (abc)" becomes "Name ".
                    surah.name = Regex.Replace(surah.name, @"\(.*?\)", string.Empty);

                    SurahComments.Surah = surah;

                    SurahComments.AyahList.Add(new AyaWithData()
                    {
                        Ayah = Aya,
                        user_Notes = UserNote
                    });

                    if (SurahComments.AyahList.Count > 0)
                    {
                        SurahWithCommentList.Add(SurahComments);
                    }
                }
                // After all entries are built, each verse's text gets a space and its number in
                // Arabic-Indic digits appended: verse 12 adds " ١٢". The text is changed on the
                // ayah object itself.
                foreach (var item in SurahWithCommentList)
                {
                    item.AyahList[0].Ayah.uthmani_text = item.AyahList[0].Ayah.uthmani_text + " " + GetArabicNumber(item.AyahList[0].Ayah.ayah_number.ToString());
                }

            }
            else
                if (App.QuranSetting.MoshafID >= 11)
            {
                foreach (user_notes UserNote in UserNoteList)
                {
                    sura_translations surah = sqliteDContext.sura_translations.Where(s => s.sura_id == UserNote.notes_sura_id && s.language_id == QuranView.Language_Defult).FirstOrDefault();
                    if (surah == null)
                    {
                        if (Properties.Resources.FlowDirection == "RightToLeft")
                        {
                            surah = sqliteDContext.sura_translations.Where(s => s.sura_id == UserNote.notes_sura_id && s.language_id == 1).FirstOrDefault();
                        }
                        else
                        {
                            surah = sqliteDContext.sura_translations.Where(s => s.sura_id == UserNote.notes_sura_id && s.language_id == 4).FirstOrDefault();
                        }
                    }
                    // Unlike the lower Moshaf branch, this lookup matches on chapter and verse
                    // only.
                    ayah Aya = sqliteDContext.ayah.Where(s => s.surah_id == UserNote.notes_sura_id && s.ayah_number == UserNote.notes_ayah_id).FirstOrDefault();
                    if (App.QuranSetting.RewayID == 2)
                    {
                        var ayaList = sqliteDContext.ayah_madina.Where(x => x.ayah_number == UserNote.notes_ayah_id && x.surah_id == UserNote.notes_sura_id && x.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault()?.ayaNumberInHafs.Split("|");
                        if (ayaList == null)
                        {
                            continue;
                        }
                        if (ayaList.Count() == 0)
                        {
                            return;
                        }
                        Aya = new SqliteDContextService().ayah.Where(x => x.ayah_number == long.Parse(ayaList[0]) && x.surah_id == UserNote.notes_sura_id).FirstOrDefault();
                    }
                    if (Aya == null)
                    {
                        continue;
                    }
                    SurahComments = new SuraWithAyas();
                    SurahComments.AyahList = new ObservableCollection<AyaWithData>();

                    surah.name = Regex.Replace(surah.name, @"\(.*?\)", string.Empty);

                    SurahComments.Surah = surah;

                    SurahComments.AyahList.Add(new AyaWithData()
                    {
                        Ayah = Aya,
                        user_Notes = UserNote
                    });

                    if (SurahComments.AyahList.Count > 0)
                    {
                        SurahWithCommentList.Add(SurahComments);
                    }
                }
                foreach (var item in SurahWithCommentList)
                {
                    item.AyahList[0].Ayah.uthmani_text = item.AyahList[0].Ayah.uthmani_text + " " + GetArabicNumber(item.AyahList[0].Ayah.ayah_number.ToString());
                }
            }

            // Rebinding ItemsSource to the same collection.
            lvCategories.ItemsSource = SurahWithCommentList;
        }

        [Obsolete]
        private void lvCategories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // All later steps read only AyahList[0], the single verse each entry holds.
            var CommentsSelect = lvCategories.SelectedItem as SuraWithAyas;
            if (CommentsSelect == null)
            {
                return;
            }

            ViewChackTelwTarjama = (int)CommentsSelect.AyahList[0].user_Notes.IsInMushaf;

            // IsInMushaf 1 opens a mushaf view, 2 a Tafseer view and 3 a Tarjama view. Any other
            // value only updates the header.
            if (CommentsSelect.AyahList[0].user_Notes.IsInMushaf == 1)
            {
                if (App.QuranSetting.MoshafID <= 4)
                {
                    if (App.QuranSetting.RewayID == 2)
                    {
                        // Reverses the RewayID 2 mapping. It finds the ayah_madina row whose
                        // ayaNumberInHafs equals the verse number or contains it as one whole
                        // pipe-delimited element. Wrapping both sides in "|" prevents partial
                        // matches: verse 5 does not match "15|16", because "|15|16|" does not
                        // contain "|5|".
                        var ayahwarsh = sqliteDContext.ayah_madina.Where(x => (x.ayaNumberInHafs == CommentsSelect.AyahList[0].Ayah.ayah_number.ToString() || ("|" + x.ayaNumberInHafs + "|").Contains("|" + CommentsSelect.AyahList[0].Ayah.ayah_number + "|")) && x.surah_id == CommentsSelect.AyahList[0].Ayah.surah_id && x.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();
                        // With no style-2 verse for it, or no verse of that number, nothing opens.
                        if (ayahwarsh == null)
                        {
                            return;
                        }
                        ayah w = sqliteDContext.ayah.Where(x => x.ayah_number == ayahwarsh.ayah_number && x.surah_id == ayahwarsh.surah_id).FirstOrDefault();
                        if (w == null)
                        {
                            return;
                        }
                        // The verse is given the page from the ayah_madina row before it is passed
                        // to FillView.
                        w.page_id = ayahwarsh.page_id;
                        surahListUC.FillView(w);

                    }
                    else
                    {
                        surahListUC.FillView(CommentsSelect.AyahList[0].Ayah);
                    }

                }
                else
                {
                    // For MoshafID above 4, the target comes from the highlights row for the
                    // note's chapter and verse in this Moshaf. With no such row, nothing opens and
                    // the header is not updated.
                    var h = sqliteDContextUser.highlights.Where(x => x.sura_id == CommentsSelect.AyahList[0].user_Notes.notes_sura_id && x.aya_id == CommentsSelect.AyahList[0].user_Notes.notes_ayah_id && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();
                    if (h == null)
                    {
                        return;
                    }
                    // Page, verse and chapter settings are written before navigating, and
                    // showSuraPage later reads the chapter and page from them.
                    App.QuranSetting.PageID = h.page_id;
                    App.QuranSetting.AyahSelect = h.aya_id;
                    App.QuranSetting.SuraID = h.sura_id;
                    QuranView.frameBodyCode.Navigate(new QuranView1());
                    QuranView1.QuranViewUCCodeRight.HighliteAyaImag(h, null, false, false);


                }

            }
            else if (CommentsSelect.AyahList[0].user_Notes.IsInMushaf == 2)
            {
                // Uses the page and book id stored with the note rather than the current settings.
                // The Tafseer view is a singleton, so the same instance is reused on every open.
                ActivePage = PageType.Tafseer;
                TafseerView tafseerView = Singleton<TafseerView>.Instance;
                frameBodyCode.Navigate(tafseerView);
                // The shared QuranView3 is positioned on the note's page and verse before its
                // frame navigates to it.
                TafseerView.TafseerOpenUCCode.QuranView3.CallPageNumer(CommentsSelect.AyahList[0].user_Notes.notes_page_id, CommentsSelect.AyahList[0].user_Notes.notes_ayah_id, 2);
                TafseerView.TafseerOpenUCCode.FrameQuranView3Code.Navigate(TafseerView.TafseerOpenUCCode.QuranView3);
                FooterUC.DisplayForOnePage(CommentsSelect.AyahList[0].user_Notes.notes_page_id);
                TafseerView.TafseerOpenUCCode.AddTafseerByBookId(CommentsSelect.AyahList[0].user_Notes.book_id);
                TafseerView.TafseerOpenUCCode.DisplayTafseerPageBySuraAndAya(new surah() { surah_id = CommentsSelect.AyahList[0].user_Notes.notes_sura_id }, CommentsSelect.AyahList[0].Ayah, null, false, true);

            }
            else if (CommentsSelect.AyahList[0].user_Notes.IsInMushaf == 3)
            {
                // Same sequence as the Tafseer branch, applied to the singleton Tarjama view and
                // the note's book id.
                ActivePage = PageType.Tarjama;
                TarjamaView tarjamaView = Singleton<TarjamaView>.Instance;
                frameBodyCode.Navigate(tarjamaView);
                TarjamaView.TarjamaOpenUCCode.QuranView3.CallPageNumer(CommentsSelect.AyahList[0].user_Notes.notes_page_id, CommentsSelect.AyahList[0].user_Notes.notes_ayah_id, 2);
                TarjamaView.TarjamaOpenUCCode.FrameQuranView3Code.Navigate(TarjamaView.TarjamaOpenUCCode.QuranView3);
                FooterUC.DisplayForOnePage(CommentsSelect.AyahList[0].user_Notes.notes_page_id);
                TarjamaView.TarjamaOpenUCCode.AddTarjamaByBookId(CommentsSelect.AyahList[0].user_Notes.book_id);
                TarjamaView.TarjamaOpenUCCode.DisplayTarjamaPageBySuraAndAya(new surah() { surah_id = CommentsSelect.AyahList[0].user_Notes.notes_sura_id }, CommentsSelect.AyahList[0].Ayah, null, false, true);

            }

            // Reads the SuraID and PageID settings, so the header shows whatever values are
            // current after the navigation above.
            showSuraPage();


        }


        private void showSuraPage()
        {
            // Same language fallback as in Comments(): default language, then 1 or 4 depending on
            // the FlowDirection resource.
            var surah = sqliteDContext.sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == QuranView.Language_Defult).FirstOrDefault();
            if (surah == null)
            {

                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    surah = sqliteDContext.sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == 1).FirstOrDefault();
                }
                else
                {
                    surah = sqliteDContext.sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == 4).FirstOrDefault();
                }



            }
            if (string.IsNullOrEmpty(surah.name))
            {
                surah.name = Regex.Replace(surah.name, @"\(.*?\)", string.Empty);


            }
            else
            {
                surah.name = Regex.Replace(surah.name, @"\(.*?\)", string.Empty);
            }

            // A chapter name "X" and page 12 give "X / " + the Page resource + " ( 12 ) ".
            HeaderUC.txtSuraname.Text = surah.name + " / " + Properties.Resources.Page + " ( " + App.QuranSetting.PageID + " ) ";
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            Button Button = sender as Button;


            // The clicked button's DataContext is the list entry it sits in.
            var item = Button.DataContext as SuraWithAyas;

            if (item == null)
            {
                return;
            }

            // The note is fetched again by Id from the user context, so the row removed is the
            // tracked one, not the copy held by the list.
            var CommentsFound = sqliteDContextUser.user_notes.Where(s => s.Id == item.AyahList[0].user_Notes.Id).FirstOrDefault();
            if (CommentsFound == null)
                return;
            sqliteDContextUser.user_notes.Remove(CommentsFound);
            sqliteDContextUser.SaveChanges();


            // On the mushaf page, odd page numbers go to the right-hand view and even ones to the
            // left, e.g. page 7 goes right and page 8 goes left. Each view is passed the deleted
            // note and a placeholder verse built from its stored ids.
            if (HomePage.ActivePage == PageType.QuranPage)
            {
                if (CommentsFound.notes_page_id % 2 != 0)
                {
                    QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah { ayah_number = CommentsFound.notes_ayah_id, page_id = CommentsFound.notes_page_id, surah_id = CommentsFound.notes_sura_id }, CommentsFound, true, false);
                }
                else
                {
                    QuranView1.QuranViewUCCodeLeft.HighliteAya(new ayah { ayah_number = CommentsFound.notes_ayah_id, page_id = CommentsFound.notes_page_id, surah_id = CommentsFound.notes_sura_id }, CommentsFound, true, false);
                }
            }

            // From the list, Tafseer or Tarjama pages, the app switches to the list page and opens
            // a new QuranView3 at the current PageID and AyahSelect settings.
            if (HomePage.ActivePage == PageType.QuranListPage || HomePage.ActivePage == PageType.Tafseer || HomePage.ActivePage == PageType.Tarjama)
            {
                HomePage.ActivePage = PageType.QuranListPage;
                QuranView quranView = Singleton<QuranView>.Instance;
                HomePage.frameBodyCode.Navigate(quranView);
                quranView.frameBodyXaml.Navigate(new QuranView3(App.QuranSetting.PageID, App.QuranSetting.AyahSelect, 2));
            }

            // The RtlReading option is added only when the FlowDirection resource is
            // "RightToLeft".
            if (Properties.Resources.FlowDirection == "RightToLeft")
            {
                MessageBox.Show(Properties.Resources.NoteDeleted, Properties.Resources.Delete, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
            }
            else
            {
                MessageBox.Show(Properties.Resources.NoteDeleted, Properties.Resources.Delete, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
            }

            // Rebuilds the list from the database so the deleted note disappears.
            Comments();
            
        }


        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Only acts when the right drawer is open; it then closes the drawer and clears the
            // header's comment icon selection.
            if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
                HeaderUC.commentIcon.IsSelected = false;



            }
        }

        /// <summary>
        /// Each wheel event moves three lines, down for a negative Delta and up otherwise. The
        /// downward branch returns before e.Handled is set, so only upward scrolls are marked
        /// handled.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollViewer = sender as ScrollViewer;
            if (e.Delta < 0)
            {
                scrollViewer.LineDown();
                scrollViewer.LineDown();
                scrollViewer.LineDown();
                double currentPosition = scrollViewer.ContentVerticalOffset;
                double ScrollableHeight = scrollViewer.ScrollableHeight - 20;
                return;
            }
            else
            {

                scrollViewer.LineUp();
                scrollViewer.LineUp();
                scrollViewer.LineUp();
                double currentPosition = scrollViewer.ContentVerticalOffset;

            }

            e.Handled = true;
        }

        private void ScrollViewer_Scroll(object sender, ScrollEventArgs e)
        {
            // The event's original source is taken to be a ScrollBar; horizontal bars return at
            // once.
            var scrollBar = e.OriginalSource as System.Windows.Controls.Primitives.ScrollBar;
            if (scrollBar.Orientation == Orientation.Horizontal)
                return;


            var max = scrollBar.Value;
            var maxx = scrollBar.Maximum;

            var min = scrollBar.Value;
            var minn = scrollBar.Minimum;
        }

        /// <summary>
        /// Swaps each ASCII digit for its Arabic-Indic form, one digit at a time: "114" becomes
        /// "١١٤". The order of the replacements does not matter, because no replacement produces an
        /// ASCII digit.
        /// </summary>
        private string GetArabicNumber(string englishNumber)
        {
            englishNumber = englishNumber.Replace("0", "٠");
            englishNumber = englishNumber.Replace("1", "١");
            englishNumber = englishNumber.Replace("2", "٢");
            englishNumber = englishNumber.Replace("3", "٣");
            englishNumber = englishNumber.Replace("4", "٤");
            englishNumber = englishNumber.Replace("5", "٥");
            englishNumber = englishNumber.Replace("6", "٦");
            englishNumber = englishNumber.Replace("7", "٧");
            englishNumber = englishNumber.Replace("8", "٨");
            englishNumber = englishNumber.Replace("9", "٩");
            return englishNumber;
        }
    }
}

/*
 * Shows a details panel for the currently selected verse: its text with the surah name, the user's
 * notes on it, and whether a recording is saved for it. The queries key on the static
 * App.QuranSetting selection (sura, ayah, riwaya, mushaf), so the panel reflects whatever was
 * selected when it was built or when a handler runs. The constructor fills the three parts in
 * order. The record, note and delete handlers write through the user database, then refresh the
 * label or list, and on the Quran page re-highlight the verse on the right or left page view
 * chosen by page parity. The share and copy handlers wrap the verse in ornate brackets with
 * Arabic-Indic digits and a surah reference.
 */
using MelroBex.Core.Helpers;
using MelroBex.Helpers;
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.UserControls.Dialog;
using MelroBex.Views;
using MelroBex.Views.Home;
using MelroBex.Views.Popup;
using static MelroBex.Views.QuranView1;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WPFLocalizeExtension.Engine;
using Dragablz.Themes;
using MahApps.Metro.Controls.Dialogs;
using MaterialDesignThemes.Wpf;
using System.Drawing;

namespace MelroBex.UserControls.Lists
{
    /// <summary>
    /// Interaction logic for VerseDetailsListUC.xaml
    /// </summary>
    public partial class VerseDetailsListUC : UserControl
    {
        /// <summary>
        /// Context for the Quran text tables; this control reads ayah, ayah_madina, surah and
        /// sura_translations through it.
        /// </summary>
        SqliteDContextService sqliteDContext = new SqliteDContextService();
        /// <summary>
        /// Context for the user's data (user_notes and user_saves). The notes bound by Comments are
        /// loaded through this instance, and BtnDeleteAyah_Click removes them through it too.
        /// </summary>
        SqliteDContextServiceUser sqliteDContextUser = new SqliteDContextServiceUser();
       /// <summary>
       /// Static, so the last combo-box choice is shared by every instance of this control and
       /// outlives any single panel.
       /// </summary>
       public static long ComBoxChose;

        /// <summary>
        /// Starts as an empty ayah and is replaced by GetSeletedAyah; btn_CopyText_Click copies its
        /// uthmani_text.
        /// </summary>
        public ayah Ayah = new ayah();
        public VerseDetailsListUC()
        {
            // Must run first, because the three loaders below write to named XAML elements
            // (txt_textAyah, lvCategories and the record labels).
            InitializeComponent();

            // The three loaders do not depend on each other's results; each reads App.QuranSetting
            // directly.
            GetSeletedAyah();
            Comments();
            Record();

        }

        /// <summary>
        /// Resolves the verse to show and fills the text and surah-name labels. For riwaya 2 the
        /// selection is first found in ayah_madina for the current mushaf, and the first
        /// '|'-separated number in ayaNumberInHafs becomes the Hafs ayah number within the same
        /// sura; for example "5|6" selects ayah 5.
        /// </summary>
        public void GetSeletedAyah()
        {
            Ayah = sqliteDContext.ayah.Where(g => g.ayah_number == App.QuranSetting.AyahSelect && g.surah_id == App.QuranSetting.SuraID).FirstOrDefault();

            if (App.QuranSetting.RewayID == 2)
            {
                ayah_madina attt = sqliteDContext.ayah_madina.Where(x => x.ayah_number == App.QuranSetting.AyahSelect && x.surah_id == App.QuranSetting.SuraID && x.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();
                var ayaList = attt.ayaNumberInHafs.Split('|');

                if (ayaList.Count() == 0)
                    return;

                // Only the first listed number is used, and it goes through long.Parse, so a
                // non-numeric entry throws FormatException. The sura id is kept from the
                // selection.
                Ayah = new SqliteDContextService().ayah.Where(x => x.ayah_number == long.Parse(ayaList[0]) && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
            }

            // The name comes from the surah of the resolved Ayah in QuranView.Language_Defult. If
            // no such row exists, it falls back to language id 1 when the FlowDirection resource
            // is "RightToLeft", otherwise to language id 4.
            sura_translations surahName1 = sqliteDContext.sura_translations.Where(s => s.sura_id == Ayah.surah_id && s.language_id == QuranView.Language_Defult).FirstOrDefault();
            if (surahName1 == null)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                    surahName1 = sqliteDContext.sura_translations.Where(s => s.sura_id == Ayah.surah_id && s.language_id == 1).FirstOrDefault();
                else
                    surahName1 = sqliteDContext.sura_translations.Where(s => s.sura_id == Ayah.surah_id && s.language_id == 4).FirstOrDefault();
            }

            // The non-greedy pattern removes each parenthesized segment together with its
            // parentheses, so "Name (Gloss)" becomes "Name " with the trailing space kept. The
            // result overwrites name on the fetched object itself.
            surahName1.name = Regex.Replace(surahName1.name, @"\(.*?\)", string.Empty);
            // The label shows the verse text, a space, and the selected number in Arabic-Indic
            // digits. AyahSelect 7 gives "... ٧". Under riwaya 2 this number is the selection's
            // own, not the mapped Hafs number.
            txt_textAyah.Text = Ayah.uthmani_text + " " + GetArabicNumber(App.QuranSetting.AyahSelect.ToString());
            txtSurahNameAyahId.Text = surahName1.name;
        }

        /// <summary>
        /// Loads the user's notes for the selected sura, ayah and riwaya and binds them to the
        /// list. When nothing matches, the list is empty. BtnDeleteAyah_Click calls this again so
        /// the list re-reads from the database.
        /// </summary>
        public void Comments()
        {
            List<user_notes> usernotes = sqliteDContextUser.user_notes.Where(o => o.notes_sura_id == App.QuranSetting.SuraID && o.notes_ayah_id == App.QuranSetting.AyahSelect && o.Rawaya_id == App.QuranSetting.RewayID).ToList();

            foreach (user_notes userNote in usernotes)
            {
                sura_translations surahName = sqliteDContext.sura_translations.Where(s => s.sura_id == userNote.notes_sura_id && s.language_id == QuranView.Language_Defult).FirstOrDefault();

                if (surahName == null)
                {
                    if (Properties.Resources.FlowDirection == "RightToLeft")
                        surahName = sqliteDContext.sura_translations.Where(s => s.sura_id == userNote.notes_sura_id && s.language_id == 1).FirstOrDefault();
                    else
                        surahName = sqliteDContext.sura_translations.Where(s => s.sura_id == userNote.notes_sura_id && s.language_id == 4).FirstOrDefault();
                }
            }

            // A new List is assigned on each call, so the view rebuilds from it. Each row's
            // DataContext is one user_notes item, which the delete button reads.
            lvCategories.ItemsSource = usernotes;
        }

        /// <summary>
        /// Switches between two labels depending on whether a user_saves row exists for the
        /// selected sura, ayah and riwaya.
        /// </summary>
        public void Record()
        {
            user_saves ush = sqliteDContextUser.user_saves.Where(o => o.save_sura_id == App.QuranSetting.SuraID && o.save_ayah_id == App.QuranSetting.AyahSelect && o.Rawaya_id == App.QuranSetting.RewayID).FirstOrDefault();
            if (ush != null)
            {
                // The record name is appended to the label's current text with a " : " separator,
                // so whatever the label already holds acts as the prefix.
                txt_RecordNameHaveRecord.Text += " : " + ush.save_record_name;

                // Hidden, unlike Collapsed, keeps each label's layout space, so switching between
                // them does not move the surrounding elements.
                txt_RecordNameHaveRecord.Visibility = Visibility.Visible;
                txt_RecordName.Visibility = Visibility.Hidden;
            }
            else
            {
                txt_RecordNameHaveRecord.Visibility = Visibility.Hidden;
                txt_RecordName.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Opens the recorder dialog for the current verse. If a recording already exists, the user
        /// must answer Yes to the confirmation first, and No is the default button. Otherwise the
        /// dialog opens at once. After the dialog, both paths run the same highlight steps.
        /// </summary>
        private void btn_PlayVideoRecoder_Click(object sender, RoutedEventArgs e)
        {
            user_saves ush = sqliteDContextUser.user_saves.Where(c => c.save_ayah_id == App.QuranSetting.AyahSelect && c.save_sura_id == App.QuranSetting.SuraID && c.Rawaya_id == App.QuranSetting.RewayID).FirstOrDefault();

            if (ush != null)
            {
                // Answering No returns before Record(), so the labels stay as they were.
                if (MessageBox.Show(Properties.Resources.HaveRecordbefore, Properties.Resources.RepateMyRecord, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                    return;

                // A blank user_saves is handed to the dialog, and its fields are read after
                // ShowDialog returns. The highlight below therefore depends on the dialog writing
                // into this same instance.
                user_saves recordItem = new user_saves();
                // HearFirst is a static on RecordPupUpUC that is set before each dialog opens:
                // this handler sets 2, and btn_HearRecord_Click sets 1.
                RecordPupUpUC.HearFirst = 2;
                // The title brush converts the theme's PrimaryDark color to a string and back into
                // a Brush through BrushConverter.
                var dialog = new SettingsPopupWindow("videoPlayerWindow", recordItem)
                {
                    Width = 500,
                    Height = 380,
                    WindowTitleBrush = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark.Color.ToString())
                };
                dialog.ShowDialog();

                // IsRecordAdded is a static string result. "add" highlights whatever page is
                // active, while "delete" highlights only when QuranPage is active. The "add" call
                // also passes the mushaf and riwaya and sends false as the third argument, where
                // "delete" sends true.
                if (RecordPupUpUC.IsRecordAdded == "add")
                {
                    // Page parity picks the view: page 15 gives 15 % 2 = 1, so the right view;
                    // page 16 gives 0, so the left view.
                    if ((recordItem.save_page_id % 2) != 0) //Odd = right, Even = left
                        QuranViewUCCodeRight.HighliteAya(new ayah() { ayah_number = recordItem.save_ayah_id, masahef_id = recordItem.save_mushaf_id, surah_id = recordItem.save_sura_id, page_id = recordItem.save_page_id, rewaya_id = recordItem.Rawaya_id }, recordItem, false, false);
                    else
                        QuranViewUCCodeLeft.HighliteAya(new ayah() { ayah_number = recordItem.save_ayah_id, masahef_id = recordItem.save_mushaf_id, surah_id = recordItem.save_sura_id, page_id = recordItem.save_page_id, rewaya_id = recordItem.Rawaya_id }, recordItem, false, false);
                }
                else if (RecordPupUpUC.IsRecordAdded == "delete" && HomePage.ActivePage == HomePage.PageType.QuranPage)
                {
                    if ((recordItem.save_page_id % 2) != 0) //Odd = right, Even = left
                        QuranViewUCCodeRight.HighliteAya(new ayah() { ayah_number = recordItem.save_ayah_id, page_id = recordItem.save_page_id, surah_id = recordItem.save_sura_id }, recordItem, true, false);
                    else
                        QuranViewUCCodeLeft.HighliteAya(new ayah() { ayah_number = recordItem.save_ayah_id, page_id = recordItem.save_page_id, surah_id = recordItem.save_sura_id }, recordItem, true, false);
                }

                // The result is reset because the field is static; a leftover "add" or "delete"
                // would otherwise be seen by the next handler that checks it.
                RecordPupUpUC.IsRecordAdded = "none";
            }
            else
            {
                // No recording exists yet: the dialog opens without confirmation, and the steps
                // after it match the branch above.
                user_saves recordItem = new user_saves();
                RecordPupUpUC.HearFirst = 2;

                var dialog = new SettingsPopupWindow("videoPlayerWindow", recordItem)
                {
                    Width = 500,
                    Height = 380,
                    WindowTitleBrush = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark.Color.ToString())
                };
                dialog.ShowDialog();

                if (RecordPupUpUC.IsRecordAdded == "add")
                {
                    if ((recordItem.save_page_id % 2) != 0) //Odd = right, Even = left
                        QuranViewUCCodeRight.HighliteAya(new ayah() { ayah_number = recordItem.save_ayah_id, masahef_id = recordItem.save_mushaf_id, surah_id = recordItem.save_sura_id, page_id = recordItem.save_page_id, rewaya_id = recordItem.Rawaya_id }, recordItem, false, false);
                    else
                        QuranViewUCCodeLeft.HighliteAya(new ayah() { ayah_number = recordItem.save_ayah_id, masahef_id = recordItem.save_mushaf_id, surah_id = recordItem.save_sura_id, page_id = recordItem.save_page_id, rewaya_id = recordItem.Rawaya_id }, recordItem, false, false);
                }
                else if (RecordPupUpUC.IsRecordAdded == "delete" && HomePage.ActivePage == HomePage.PageType.QuranPage)
                {
                    if ((recordItem.save_page_id % 2) != 0) //Odd = right, Even = left
                        QuranViewUCCodeRight.HighliteAya(new ayah() { ayah_number = recordItem.save_ayah_id, page_id = recordItem.save_page_id, surah_id = recordItem.save_sura_id }, recordItem, true, false);
                    else
                        QuranViewUCCodeLeft.HighliteAya(new ayah() { ayah_number = recordItem.save_ayah_id, page_id = recordItem.save_page_id, surah_id = recordItem.save_sura_id }, recordItem, true, false);
                }

                RecordPupUpUC.IsRecordAdded = "none";
            }
            // Refreshes the labels after either path, so a recording added or removed in the
            // dialog is reflected.
            Record();
        }

        private void Popup_Closed_ToggleButton2(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Closes the left drawer of HomePage's static drawer host; when the drawer is already
        /// closed, nothing happens.
        /// </summary>
        private void btn_QuranVerseDetail_Close_Click(object sender, RoutedEventArgs e)
        {
            if (HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = false;
            }
        }

        /// <summary>
        /// Index 0 maps to 0 and index 1 maps to 1. Any other index maps to 2, including -1 when
        /// the selection is cleared.
        /// </summary>
        private void CBTelawa_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CBTelawa.SelectedIndex == 0)
            {
                ComBoxChose = 0;
            }
            else if (CBTelawa.SelectedIndex == 1)
            {
                ComBoxChose = 1;
            }
            else
            {
                ComBoxChose = 2;
            }
        }

        /// <summary>
        /// Prepares a note for the selected verse and opens the comment dialog. Only one note per
        /// ayah, sura and riwaya is allowed here: if one exists, a warning naming its ayah is shown
        /// and no dialog opens.
        /// </summary>
        private void btn_AddComment_Click(object sender, RoutedEventArgs e)
        {
            user_notes noteItem = new user_notes();

            SqliteDContextServiceUser sqlDC = new SqliteDContextServiceUser();
            var userNotesList = sqlDC.user_notes.ToList();

            // The verse is looked up directly by AyahSelect, without the riwaya 2 mapping that
            // GetSeletedAyah applies.
            var ayasPage = sqliteDContext.ayah.Where(x => x.ayah_number == App.QuranSetting.AyahSelect && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();

            user_notes ayasNote = sqlDC.user_notes.Where(a => a.notes_ayah_id == ayasPage.ayah_number && a.notes_sura_id == ayasPage.surah_id && a.Rawaya_id == App.QuranSetting.RewayID).FirstOrDefault();
            if (ayasNote != null)
            {
                MessageBox.Show(Properties.Resources.AddCommentKhatera + " ... (" + Properties.Resources.AyahMain + " " + ayasNote.notes_ayah_id + ")", Properties.Resources.Repate, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // The ayah_madina row for the current mushaf supplies notes_page_id, whose parity
            // later chooses the right or left view when the note is deleted.
            ayah_madina ayaThis = sqliteDContext.ayah_madina.Where(g => g.ayah_number == ayasPage.ayah_number && g.surah_id == ayasPage.surah_id && g.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();

            noteItem.notes_ayah_id = ayasPage.ayah_number;
            noteItem.notes_sura_id = ayasPage.surah_id;
            noteItem.notes_mushaf_id = App.QuranSetting.MoshafID;
            noteItem.notes_page_id = ayaThis.page_id;
            noteItem.IsInMushaf = 1;
            noteItem.Rawaya_id = App.QuranSetting.RewayID;

            var dialogComment = new CommentDialog(noteItem)
            {
                WindowTitleBrush = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark.Color.ToString())
            };

            // The dialog is modal and receives the prefilled note; this handler does nothing after
            // it closes.
            dialogComment.ShowDialog();
        }

        /// <summary>
        /// Deletes the note of the list row whose button was clicked. A DataContext that is not a
        /// user_notes item is ignored.
        /// </summary>
        private void BtnDeleteAyah_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            user_notes delete_item = button.DataContext as user_notes;
            if (delete_item is null)
                return;

            // The note was loaded by Comments through this same sqliteDContextUser, and both
            // Remove and SaveChanges go through that context.
            sqliteDContextUser.user_notes.Remove(delete_item);
            sqliteDContextUser.SaveChanges();

            // On the Quran page the verse highlight is cleared on the view chosen by the note's
            // page parity (odd is right, even is left).
            if (HomePage.ActivePage == HomePage.PageType.QuranPage)
            {
                //Remove highlite
                if ((delete_item.notes_page_id % 2) != 0) //Odd = right, Even = left
                    QuranViewUCCodeRight.HighliteAya(new ayah() { ayah_number = delete_item.notes_ayah_id, page_id = delete_item.notes_page_id, surah_id = delete_item.notes_sura_id }, delete_item, true, false);
                else
                    QuranViewUCCodeLeft.HighliteAya(new ayah() { ayah_number = delete_item.notes_ayah_id,page_id = delete_item.notes_page_id, surah_id = delete_item.notes_sura_id }, delete_item, true, false);
            }

            // On QuranListPage, Tafseer or Tarjama, the active page becomes QuranListPage. The
            // shared QuranView singleton is then navigated to, and its inner frame loads a new
            // QuranView3 for the current PageID and AyahSelect.
            if (HomePage.ActivePage == HomePage.PageType.QuranListPage || HomePage.ActivePage == HomePage.PageType.Tafseer || HomePage.ActivePage == HomePage.PageType.Tarjama)
            {
                HomePage.ActivePage = HomePage.PageType.QuranListPage;
                QuranView quranPage = Singleton<QuranView>.Instance;
                
                HomePage.frameBodyCode.Navigate(quranPage);
                quranPage.frameBodyXaml.Navigate(new QuranView3(App.QuranSetting.PageID, App.QuranSetting.AyahSelect, 2));
            }

            // The RtlReading and RightAlign options are added only when the FlowDirection resource
            // is "RightToLeft".
            if (Properties.Resources.FlowDirection == "RightToLeft")
                System.Windows.MessageBox.Show(Properties.Resources.NoteDeleted, Properties.Resources.Delete, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
            else
                System.Windows.MessageBox.Show(Properties.Resources.NoteDeleted, Properties.Resources.Delete, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);

            // Re-queries the notes so the list no longer shows the deleted row.
            Comments();
        }

        /// <summary>
        /// Shares the Uthmani text through ShareDataService. Unlike the panel's loaders, it keys on
        /// App.QuranSetting.AyaID rather than AyahSelect.
        /// </summary>
        private void MuShareAsHafs_Click(object sender, RoutedEventArgs e)
        {
            var x = sqliteDContext.ayah.Where(x => x.ayah_number == App.QuranSetting.AyaID && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
            var surah = sqliteDContext.surah.Where(x => x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
            var arabicNumber = GetArabicNumber(x.ayah_number.ToString());
            string style;

            // Format example: for ayah 255 of a surah titled T, the text is "﴿<text>٢٥٥﴾  [T:
            // 255]", then CRLF, the app name, CRLF, a site link and CRLF. The number inside the
            // brackets uses Arabic-Indic digits; the reference uses Western digits.
            style = "﴿" + x.uthmani_text + arabicNumber + "﴾  [" + surah.title + ": " + x.ayah_number.ToString() + "]" + "\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://quran-reader.example\r\n";
            
            // For right-to-left resources the whole string is rebuilt with the same text and the
            // Arabic-page link instead.
            if (Properties.Resources.FlowDirection == "RightToLeft")
                style = "﴿" + x.uthmani_text + arabicNumber + "﴾  [" + surah.title + ": " + x.ayah_number.ToString() + "]" + "\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://quran-reader.example/index-ar.html\r\n";
            
            ShareDataService shareDataService = new ShareDataService(Properties.Resources.MushafWindows, style, ShareMode.Text);
            // The data transfer manager is set up against the main window before Show is called.
            shareDataService.EnsureDataTransferManager(Application.Current.MainWindow);
            shareDataService.Show();                    
        }

        /// <summary>
        /// Same as MuShareAsHafs_Click, but the bracketed text is ayah_dictation instead of
        /// uthmani_text.
        /// </summary>
        private void MuShareAsDictation_Click(object sender, RoutedEventArgs e)
        {
            var x = sqliteDContext.ayah.Where(x => x.ayah_number == App.QuranSetting.AyaID && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
            var surah = sqliteDContext.surah.Where(x => x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
            var arabicNumber = GetArabicNumber(x.ayah_number.ToString());
            string dictation;

            dictation = "﴿" + x.ayah_dictation + arabicNumber + "﴾  [" + surah.title + ": " + x.ayah_number.ToString() + "]" + "\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://quran-reader.example\r\n";

            if (Properties.Resources.FlowDirection == "RightToLeft")
                dictation = "﴿" + x.ayah_dictation + arabicNumber + "﴾  [" + surah.title + ": " + x.ayah_number.ToString() + "]" + "\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://quran-reader.example/index-ar.html\r\n";

            ShareDataService shareDataService = new ShareDataService(Properties.Resources.MushafWindows, dictation, ShareMode.Text);
            shareDataService.EnsureDataTransferManager(Application.Current.MainWindow);
            shareDataService.Show();
        }

        /// <summary>
        /// Copies only Ayah.uthmani_text as loaded by GetSeletedAyah, which is the mapped Hafs
        /// verse under riwaya 2. No brackets, number or reference are added.
        /// </summary>
        private void btn_CopyText_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Clipboard.SetText(Ayah.uthmani_text);

            if (Properties.Resources.FlowDirection == "RightToLeft")
                System.Windows.MessageBox.Show(Properties.Resources.Done + " " + Properties.Resources.CopyText, Properties.Resources.CopyText, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
            else
                System.Windows.MessageBox.Show(Properties.Resources.Done + " " + Properties.Resources.CopyText, Properties.Resources.CopyText, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
        }

        /// <summary>
        /// Plays the stored recording of the shown verse; the query keys on the current selection
        /// and riwaya, and no dialog opens when the record has no URL.
        /// </summary>
        private void btn_HearRecord_Click(object sender, RoutedEventArgs e)
        {
            user_saves ush = sqliteDContextUser.user_saves.Where(s => s.save_ayah_id == App.QuranSetting.AyahSelect && s.save_sura_id == App.QuranSetting.SuraID && s.Rawaya_id == App.QuranSetting.RewayID).FirstOrDefault();
            if (ush == null)
                return;

            // A URL that is only whitespace counts as none. The stored record itself, not a blank
            // one, is passed to the dialog, and only Width is set.
            if (!string.IsNullOrEmpty(ush.save_record_url) && !string.IsNullOrWhiteSpace(ush.save_record_url))
            {
                RecordPupUpUC.HearFirst = 1;

                var dialog = new SettingsPopupWindow("videoPlayerWindow", ush)
                {
                    Width = 500,
                    WindowTitleBrush = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark.Color.ToString())
                };
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Deletes the saved recording row for the selection, then its file. When no row exists,
        /// nothing happens.
        /// </summary>
        private void btn_DeleteRecord_Click(object sender, RoutedEventArgs e)
        {
            user_saves ush = sqliteDContextUser.user_saves.Where(g => g.save_ayah_id == App.QuranSetting.AyahSelect && g.save_sura_id == App.QuranSetting.SuraID && g.Rawaya_id == App.QuranSetting.RewayID).FirstOrDefault();
            if (ush is null)
                return;

            // The row is committed before the file is touched, so an exception from File.Delete
            // leaves the row already removed and skips the highlight, navigation, message and
            // refresh below.
            sqliteDContextUser.user_saves.Remove(ush);
            sqliteDContextUser.SaveChanges();

            // The path is the application base directory joined by plain concatenation with the
            // stored value, so save_record_url is read as relative: a base directory plus
            // "rec/1.wav" yields the full file path. File.Delete does not throw when the file is
            // absent.
            var filePath = AppDomain.CurrentDomain.BaseDirectory + ush.save_record_url;
            if (filePath != null)
            { File.Delete(filePath); }

            // Clears the highlight on the view chosen by the record's page parity, but only on the
            // Quran page.
            if (HomePage.ActivePage == HomePage.PageType.QuranPage)
            {
                //Remove highlite
                if ((ush.save_page_id % 2) != 0) //Odd = right, Even = left
                    QuranViewUCCodeRight.HighliteAya(new ayah() { ayah_number = ush.save_ayah_id, page_id = ush.save_page_id, surah_id = ush.save_sura_id }, ush, true, false);
                else
                    QuranViewUCCodeLeft.HighliteAya(new ayah() { ayah_number = ush.save_ayah_id, page_id = ush.save_page_id, surah_id = ush.save_sura_id }, ush, true, false);
            }

            // Reloads the verse list the same way BtnDeleteAyah_Click does when a list, Tafseer or
            // Tarjama page is active.
            if (HomePage.ActivePage == HomePage.PageType.QuranListPage || HomePage.ActivePage == HomePage.PageType.Tafseer || HomePage.ActivePage == HomePage.PageType.Tarjama)
            {
                HomePage.ActivePage = HomePage.PageType.QuranListPage;
                QuranView quranPage = Singleton<QuranView>.Instance;

                HomePage.frameBodyCode.Navigate(quranPage);
                quranPage.frameBodyXaml.Navigate(new QuranView3(App.QuranSetting.PageID, App.QuranSetting.AyahSelect, 2));
            }

            // Right-to-left resources get RtlReading and RightAlign options on the confirmation.
            if (Properties.Resources.FlowDirection == "RightToLeft")
                System.Windows.MessageBox.Show(Properties.Resources.DoneDeleteRecord, Properties.Resources.Delete, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
            else
                System.Windows.MessageBox.Show(Properties.Resources.DoneDeleteRecord, Properties.Resources.Delete, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);

            // Refreshes the labels so the empty-record label shows again.
            Record();
        }

        /// <summary>
        /// Replaces each ASCII digit with its Arabic-Indic form and leaves other characters
        /// unchanged; "286" becomes "٢٨٦". The replacement order does not matter, because no
        /// replacement produces an ASCII digit.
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

        /// <summary>
        /// Builds the same bracketed text as MuShareAsHafs_Click, keyed on AyaID, and puts it on
        /// the clipboard instead of sharing it.
        /// </summary>
        private void MuCopyAsHafs_Click(object sender, RoutedEventArgs e)
        {
            var x = sqliteDContext.ayah.Where(x => x.ayah_number == App.QuranSetting.AyaID && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
            var surah = sqliteDContext.surah.Where(x => x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
            var arabicNumber = GetArabicNumber(x.ayah_number.ToString());
            string copyText;

            copyText = "﴿" + x.uthmani_text + arabicNumber + "﴾  [" + surah.title + ": " + x.ayah_number.ToString() + "]" + "\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://quran-reader.example/\r\n";
            
            if (Properties.Resources.FlowDirection == "RightToLeft")
                copyText = "﴿" + x.uthmani_text + arabicNumber + "﴾  [" + surah.title + ": " + x.ayah_number.ToString() + "]" + "\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://quran-reader.example/index-ar.html\r\n";

            // SetText replaces the clipboard contents; a confirmation box follows, right-aligned
            // for right-to-left resources.
            System.Windows.Clipboard.SetText(copyText);

            if (Properties.Resources.FlowDirection == "RightToLeft")
                System.Windows.MessageBox.Show(Properties.Resources.Done + " " + Properties.Resources.CopyText, Properties.Resources.CopyText, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
            else
                System.Windows.MessageBox.Show(Properties.Resources.Done + " " + Properties.Resources.CopyText, Properties.Resources.CopyText, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
        }

        /// <summary>
        /// Same as MuCopyAsHafs_Click, but with ayah_dictation as the bracketed text.
        /// </summary>
        private void MuCopyAsDictation_Click(object sender, RoutedEventArgs e)
        {
            var x = sqliteDContext.ayah.Where(x => x.ayah_number == App.QuranSetting.AyaID && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
            var surah = sqliteDContext.surah.Where(x => x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
            var arabicNumber = GetArabicNumber(x.ayah_number.ToString());
            string copyText;

            copyText = "﴿" + x.ayah_dictation + arabicNumber + "﴾  [" + surah.title + ": " + x.ayah_number.ToString() + "]" + "\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://quran-reader.example\r\n";
            
            if (Properties.Resources.FlowDirection == "RightToLeft")
                copyText = "﴿" + x.ayah_dictation + arabicNumber + "﴾  [" + surah.title + ": " + x.ayah_number.ToString() + "]" + "\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://quran-reader.example/index-ar.html\r\n";

            System.Windows.Clipboard.SetText(copyText);

            if (Properties.Resources.FlowDirection == "RightToLeft")
                System.Windows.MessageBox.Show(Properties.Resources.Done + " " + Properties.Resources.CopyText, Properties.Resources.CopyText, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
            else
                System.Windows.MessageBox.Show(Properties.Resources.Done + " " + Properties.Resources.CopyText, Properties.Resources.CopyText, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
        }
    }
}

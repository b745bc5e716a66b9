/*
 * Handles the Quran page actions that create user marks: one page bookmark per mushaf, favorite
 * ayahs, notes, audio recordings and error reports, plus opening the notes or favorites list in
 * the side drawer. Most handlers first close the shared popup. The ayah handlers read the current
 * selection from the static App.QuranSetting and find the ayah either in the ayah tables (mushaf
 * IDs up to 4) or in the user highlights table (mushaf IDs from 11). Records go to a user database
 * context, and after an add or delete the ayah is re-highlighted through HighliteAya or
 * HighliteAyaImag. The recording handlers talk to their popup only through static RecordPupUpUC
 * fields, which are set before the dialog opens and reset to "none" afterwards.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Serialization;
using Dragablz;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using MaterialDesignThemes.Wpf;
using Microsoft.EntityFrameworkCore;
using MelroBex.Properties;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.UserControls.Dialog;
using MelroBex.UserControls.Lists;
using MelroBex.Views;
using MelroBex.Views.Home;
using MelroBex.Views.Popup;
using Svg;
using WPFLocalizeExtension.Engine;
using Colors = System.Windows.Media.Colors;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using RichTextBox = System.Windows.Controls.RichTextBox;
using Size = System.Drawing.Size;
using System.Printing;
using Hyperlink = System.Windows.Documents.Hyperlink;
using ListBox = System.Windows.Controls.ListBox;
using Paragraph = System.Windows.Documents.Paragraph;
using TextBox = System.Windows.Controls.TextBox;

namespace MelroBex.UserControls.Main
{
    public partial class QuranViewUC : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Keeps a single page bookmark per mushaf in user_fasil, in sync with the mark toggle
        /// buttons of both page views. It clears the stored bookmark, decides which one button
        /// stays checked, and then writes a new row only if a page was chosen.
        /// </summary>
        private void RdbtnMuMarkOnPage_Click(object sender, RoutedEventArgs e)
        {
            if (popup.IsOpen) popup.IsOpen = false;
            ToggleButton btn = sender as ToggleButton;
            // Stamps the clicked button with the current tick count. On the two-page view the
            // later stamp decides which side stays checked, and a Tag of "0" marks a side as
            // cleared.
            btn.Tag = DateTime.Now.Ticks;
            var dataContext = new SqliteDContextServiceUser();

            #region second

            // The mushaf's bookmarks are deleted before the new state is known. Unchecking, or
            // either early return below, therefore leaves this mushaf with no bookmark, and after
            // this method it has at most one user_fasil row.
            var userFasilPagesDel = dataContext.user_fasil
                .Where(f => f.mashaf_id == App.QuranSetting.MoshafID).ToList();
            dataContext.user_fasil.RemoveRange(userFasilPagesDel);
            dataContext.SaveChanges();

            #endregion

            // page_id stays 0 unless a checked button is found, and a 0 page_id means nothing is
            // written at the end.
            var userFasil = new user_fasil();
            userFasil.mashaf_id = App.QuranSetting.MoshafID;
            if (QuranView3.ItemsControlCodeQuranPage != null)
            {
                // In the QuranView3 list only the clicked button can keep its check. Every other
                // page's button is unchecked and its Tag reset to "0", so one page at a time
                // carries the mark.
                foreach (QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                {
                    if (item.RdbtnMuMarkOnPage == btn)
                    {
                        // A clicked button that was toggled off takes the else branch and is
                        // reset, which leaves page_id at 0.
                        if (item.RdbtnMuMarkOnPage.IsChecked == true && item.RdbtnMuMarkOnPage.Tag.ToString() != "0")
                        {
                            userFasil.page_id = item.PageID;
                        }
                        else
                        {
                            item.RdbtnMuMarkOnPage.IsChecked = false;
                            item.RdbtnMuMarkOnPage.Tag = "0";
                        }
                    }
                    else
                    {
                        item.RdbtnMuMarkOnPage.IsChecked = false;
                        item.RdbtnMuMarkOnPage.Tag = "0";
                    }
                }
            }


            // The two-page view QuranView1 has a right and a left page with separate buttons, and
            // the two are resolved together here.
            if (sender == QuranView1.QuranViewUCCodeRight.RdbtnMuMarkOnPage ||
                sender == QuranView1.QuranViewUCCodeLeft.RdbtnMuMarkOnPage)
            {
                // When neither side carries a stamp, or neither side is checked, the method stops
                // here, with the mushaf's old bookmark already removed.
                if (QuranView1.QuranViewUCCodeRight.RdbtnMuMarkOnPage.Tag.ToString() == "0" &&
                    QuranView1.QuranViewUCCodeLeft.RdbtnMuMarkOnPage.Tag.ToString() == "0")
                {
                    return;
                }
                else
                {
                    if (QuranView1.QuranViewUCCodeRight.RdbtnMuMarkOnPage.IsChecked == false &&
                        QuranView1.QuranViewUCCodeLeft.RdbtnMuMarkOnPage.IsChecked == false)
                    {
                        return;
                    }

                    // Tags hold tick counts, so the larger value is the more recent click. For
                    // example, right 638000000000000100 against left 638000000000000050 checks the
                    // right side and unchecks the left. long.Parse needs both Tags to hold digits,
                    // either a stamp from the top of this method or the "0" reset.
                    if (long.Parse(QuranView1.QuranViewUCCodeRight.RdbtnMuMarkOnPage.Tag.ToString()) >
                        long.Parse(QuranView1.QuranViewUCCodeLeft.RdbtnMuMarkOnPage.Tag.ToString()))
                    {
                        QuranView1.QuranViewUCCodeRight.RdbtnMuMarkOnPage.IsChecked = true;
                        QuranView1.QuranViewUCCodeLeft.RdbtnMuMarkOnPage.IsChecked = false;
                    }
                    else
                    {
                        QuranView1.QuranViewUCCodeRight.RdbtnMuMarkOnPage.IsChecked = false;
                        QuranView1.QuranViewUCCodeLeft.RdbtnMuMarkOnPage.IsChecked = true;
                    }

                    // Each side marks the page it shows, its own PageID.
                    if (QuranView1.QuranViewUCCodeRight.RdbtnMuMarkOnPage.IsChecked == true)
                    {
                        userFasil.page_id = QuranView1.QuranViewUCCodeRight.PageID;
                    }
                    else
                    {
                        userFasil.page_id = QuranView1.QuranViewUCCodeLeft.PageID;
                    }
                }
            }

            if (userFasil.page_id != 0)
            {
                // These setting values are overwritten just below by the first ayah found on the
                // chosen page, when the ayah table has one. The bookmark therefore records where
                // the page starts, not the selected ayah.
                userFasil.ayah_number = App.QuranSetting.AyaID;
                userFasil.surah_id = App.QuranSetting.SuraID;
                //ayah
                var ayah = sqliteDContext.ayah.Where(s => s.page_id == userFasil.page_id).FirstOrDefault();
                if (ayah != null)
                {
                    userFasil.ayah_number = ayah.ayah_number;
                    userFasil.surah_id = ayah.surah_id;
                }

                //write index for suranumber and page
                dataContext.user_fasil.Add(userFasil);
                // The ayah lookup uses the sqliteDContext field, while the bookmark is written
                // through the local user context dataContext.
                dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// Adds the selected ayah to user_favorites unless it is already there, then highlights it
        /// and reports the result in a message box. Mushaf IDs 1–4 use the ayah tables and IDs 11
        /// and above use the user highlights table. For example, MoshafID 3 takes the first branch,
        /// 12 the second, and 7 matches neither, so nothing happens.
        /// </summary>
        private void MuAddToFavor_Click(object sender, RoutedEventArgs e)
        {
            user_favorites addedFavorites = new();
            SqliteDContextServiceUser sqliteDContextServiceUser = new();
            if (App.QuranSetting.MoshafID <= 4)
            {
                // Looks up the selected ayah by AyahSelect within SuraID. The fields of ayasPage
                // are read directly afterwards, so this step expects a match.
                ayah ayasPage = sqliteDContext.ayah
                    .Where(x => x.ayah_number == App.QuranSetting.AyahSelect && x.surah_id == App.QuranSetting.SuraID)
                    .FirstOrDefault();

                // The duplicate check keys on ayah, surah and rewaya but not on mushaf. A favorite
                // saved in one mushaf therefore blocks the same ayah in another mushaf of the same
                // rewaya.
                var CheckFavorExist =
                    sqliteDContextServiceUser.user_favorites.Where(a =>
                        a.favorite_ayah_id == ayasPage.ayah_number &&
                        a.favorite_sura_id == ayasPage.surah_id &&
                        a.Rawaya_id == App.QuranSetting.RewayID
                    ).FirstOrDefault();
                if (CheckFavorExist != null)
                {
                    MessageBox.Show(MelroBex.Properties.Resources.AyahAddBeforFavor + " ... (" + MelroBex.Properties.Resources.AyahMain + " " +
                                    CheckFavorExist.favorite_ayah_id.ToString() + ")", MelroBex.Properties.Resources.AddAyahToFovrite,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // ayah_madina gives the ayah's page in this specific mushaf. When it has no
                // matching row, the page from the general ayah table is stored instead.
                var ayasPageMadina = sqliteDContext.ayah_madina
                    .Where(g => g.ayah_number == ayasPage.ayah_number && g.surah_id == ayasPage.surah_id &&
                                g.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();

                addedFavorites.favorite_ayah_id = ayasPage.ayah_number;
                addedFavorites.favorite_sura_id = ayasPage.surah_id;
                addedFavorites.favorite_mushaf_id = App.QuranSetting.MoshafID;
                addedFavorites.favorite_page_id = ayasPageMadina == null ? ayasPage.page_id : ayasPageMadina.page_id;
                addedFavorites.Rawaya_id = App.QuranSetting.RewayID;
                sqliteDContextServiceUser.user_favorites.Update(addedFavorites);
                sqliteDContextServiceUser.SaveChanges();


                // The ayah passed for highlighting is built from the stored favorite, so the mark
                // appears on the page that was just saved.
                HighliteAya(new ayah()
                    { ayah_number = addedFavorites.favorite_ayah_id, surah_id = addedFavorites.favorite_sura_id, page_id = addedFavorites.favorite_page_id }, addedFavorites);
                MessageBox.Show(MelroBex.Properties.Resources.DoneAddAyahToFavor + " ... (" + MelroBex.Properties.Resources.AyahMain + " " +
                                addedFavorites.favorite_ayah_id.ToString() + ")", MelroBex.Properties.Resources.AddAyahToFovrite,
                    MessageBoxButton.OK, MessageBoxImage.Information);
            }

            else if (App.QuranSetting.MoshafID >= 11)
            {
                // For image mushafs the ayah and its page come from the user highlights table,
                // matched also on moshaf_id. This lookup likewise expects a row to exist.
                highlights ayasPage = sqliteDContextServiceUser.highlights.Where(x =>
                    x.aya_id == App.QuranSetting.AyahSelect && x.moshaf_id == App.QuranSetting.MoshafID &&
                    x.sura_id == App.QuranSetting.SuraID).FirstOrDefault();

                var CheckFavorExist =
                    sqliteDContextServiceUser.user_favorites.Where(a =>
                        a.favorite_ayah_id == ayasPage.aya_id &&
                        a.favorite_sura_id == ayasPage.sura_id &&
                        a.Rawaya_id == App.QuranSetting.RewayID
                    ).FirstOrDefault();
                if (CheckFavorExist != null)
                {
                    MessageBox.Show(MelroBex.Properties.Resources.AyahAddBeforFavor + " ... (" + MelroBex.Properties.Resources.AyahMain + " " +
                                    CheckFavorExist.favorite_ayah_id.ToString() + ")", MelroBex.Properties.Resources.AddAyahToFovrite,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                addedFavorites.favorite_ayah_id = ayasPage.aya_id;
                addedFavorites.favorite_sura_id = ayasPage.sura_id;
                addedFavorites.favorite_mushaf_id = App.QuranSetting.MoshafID;
                // The page comes straight from the highlight row, and no ayah_madina lookup is
                // done in this branch.
                addedFavorites.favorite_page_id = ayasPage.page_id;
                addedFavorites.Rawaya_id = App.QuranSetting.RewayID;
                sqliteDContextServiceUser.user_favorites.Update(addedFavorites);
                sqliteDContextServiceUser.SaveChanges();

                // Unlike HighliteAya, HighliteAyaImag also receives the mushaf ID of the new
                // favorite.
                HighliteAyaImag(new highlights()
                        { aya_id = addedFavorites.favorite_ayah_id, sura_id = addedFavorites.favorite_sura_id, page_id = addedFavorites.favorite_page_id, moshaf_id = addedFavorites.favorite_mushaf_id },
                    addedFavorites);
                MessageBox.Show(MelroBex.Properties.Resources.DoneAddAyahToFavor + " ... (" + MelroBex.Properties.Resources.AyahMain + " " +
                                addedFavorites.favorite_ayah_id.ToString() + ")", MelroBex.Properties.Resources.AddAyahToFovrite,
                    MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Opens the SendError popup modally for the current ayah. The static ContactUs flag is set
        /// to 2 before the window is created.
        /// </summary>
        private void MuErrorPage_Click(object sender, RoutedEventArgs e)
        {
            if (popup.IsOpen) popup.IsOpen = false;
            ContactUs.CheckISErrorORCallUs = 2;
            string windowName = "SendError";
            ayah aya = new();
            // The ayah is built from AyaID, not from the AyahSelect value used by the favorite and
            // note handlers.
            aya.ayah_number = App.QuranSetting.AyaID;
            aya.surah_id = App.QuranSetting.SuraID;
            aya.page_id = App.QuranSetting.PageID;
            // The window title brush takes the current Material Design theme's PrimaryDark colour,
            // passed to BrushConverter as its string form.
            SettingsPopupWindow win = new(windowName, aya)
            {
                Width = 780,
                Height = 680,
                WindowTitleBrush =
                    (SolidColorBrush)new BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark.Color
                        .ToString())
            };
            win.ShowDialog();
        }

        /// <summary>
        /// Prepares a note for the selected ayah and opens CommentDialog to edit it. The same
        /// mushaf ID split and the same duplicate check as for favorites apply, except a duplicate
        /// is reported as a warning.
        /// </summary>
        private void MuAddComment_Click(object sender, RoutedEventArgs e)
        {
            if (popup.IsOpen) popup.IsOpen = false;
            user_notes addedNotes = new();
            SqliteDContextServiceUser sqliteDContexttt = new SqliteDContextServiceUser();
            sqliteDContexttt.user_notes.ToList();

            if (App.QuranSetting.MoshafID <= 4)
            {
                ayah ayasPage = sqliteDContext.ayah
                    .Where(x => x.ayah_number == App.QuranSetting.AyahSelect && x.surah_id == App.QuranSetting.SuraID)
                    .FirstOrDefault();

                // A note already stored for this ayah, surah and rewaya stops the method before
                // the dialog opens. As with favorites, the mushaf is not part of the key.
                var CheckFavorExist =
                    sqliteDContexttt.user_notes.Where(a =>
                        a.notes_ayah_id == ayasPage.ayah_number &&
                        a.notes_sura_id == ayasPage.surah_id &&
                        a.Rawaya_id == App.QuranSetting.RewayID
                    ).FirstOrDefault();
                if (CheckFavorExist != null)
                {
                    MessageBox.Show(MelroBex.Properties.Resources.AddCommentKhatera + " ... (" + MelroBex.Properties.Resources.AyahMain + " " +
                                    CheckFavorExist.notes_ayah_id.ToString() + ")", MelroBex.Properties.Resources.Repate,
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                var ayasPageMadina = sqliteDContext.ayah_madina.Where(g =>
                    g.ayah_number == ayasPage.ayah_number && g.surah_id == ayasPage.surah_id &&
                    g.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();


                addedNotes.notes_ayah_id = ayasPage.ayah_number;
                addedNotes.notes_sura_id = ayasPage.surah_id;
                addedNotes.notes_mushaf_id = App.QuranSetting.MoshafID;
                // The mushaf-specific page from ayah_madina is preferred, and the general ayah
                // page is used when no row matches.
                addedNotes.notes_page_id = ayasPageMadina == null ? ayasPage.page_id : ayasPageMadina.page_id;
                addedNotes.IsInMushaf = 1;
                addedNotes.Rawaya_id = App.QuranSetting.RewayID;
                // The note is only prepared here, and this method calls no SaveChanges for it.
                // Highlighting depends on the dialog's IsCommentAdded after it closes.
                CommentDialog dialog = new(addedNotes)
                {
                    WindowTitleBrush =
                        (SolidColorBrush)new BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark
                            .Color.ToString())
                };

                dialog.ShowDialog();
                if (dialog.IsCommentAdded)
                {
                    HighliteAya(new ayah()
                        { ayah_number = addedNotes.notes_ayah_id, surah_id = addedNotes.notes_sura_id, page_id = addedNotes.notes_page_id }, addedNotes);
                }
            }

            else if (App.QuranSetting.MoshafID >= 11)
            {
                // Image mushafs read the ayah and page from highlights through the same local user
                // context that is checked for duplicates.
                highlights ayasPage = sqliteDContexttt.highlights.Where(x =>
                    x.aya_id == App.QuranSetting.AyahSelect && x.moshaf_id == App.QuranSetting.MoshafID &&
                    x.sura_id == App.QuranSetting.SuraID).FirstOrDefault();

                var CheckFavorExist =
                    sqliteDContexttt.user_notes.Where(a =>
                        a.notes_ayah_id == ayasPage.aya_id &&
                        a.notes_sura_id == ayasPage.sura_id &&
                        a.Rawaya_id == App.QuranSetting.RewayID
                    ).FirstOrDefault();
                if (CheckFavorExist != null)
                {
                    MessageBox.Show(MelroBex.Properties.Resources.AddCommentKhatera + " ... (" + MelroBex.Properties.Resources.AyahMain + " " +
                                    CheckFavorExist.notes_ayah_id.ToString() + ")", MelroBex.Properties.Resources.Repate,
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                addedNotes.notes_ayah_id = ayasPage.aya_id;
                addedNotes.notes_sura_id = ayasPage.sura_id;
                addedNotes.notes_mushaf_id = App.QuranSetting.MoshafID;
                // The page is taken directly from the highlight row.
                addedNotes.notes_page_id = ayasPage.page_id;
                addedNotes.IsInMushaf = 1;
                addedNotes.Rawaya_id = App.QuranSetting.RewayID;
                CommentDialog dialog = new(addedNotes)
                {
                    WindowTitleBrush =
                        (SolidColorBrush)new BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark
                            .Color.ToString())
                };

                dialog.ShowDialog();
                if (dialog.IsCommentAdded)
                {
                    HighliteAyaImag(new highlights()
                        { aya_id = addedNotes.notes_ayah_id, sura_id = addedNotes.notes_sura_id, page_id = addedNotes.notes_page_id, moshaf_id = addedNotes.notes_mushaf_id }, addedNotes);
                }
            }
        }

        /// <summary>
        /// Opens the recorder popup for the selected ayah and then adds or removes its highlight
        /// according to the outcome the popup leaves in RecordPupUpUC.IsRecordAdded. Both branches
        /// run the same sequence. The only difference is that an existing recording first requires
        /// confirmation.
        /// </summary>
        private void MuAddRecoding_Click(object sender, RoutedEventArgs e)
        {
            if (popup.IsOpen) popup.IsOpen = false;
            // Looks for an existing recording of the selected ayah in this surah and rewaya, using
            // the sqliteDContextUser field.
            var roUser = sqliteDContextUser.user_saves.Where(c =>
                c.save_ayah_id == App.QuranSetting.AyahSelect &&
                c.save_sura_id == App.QuranSetting.SuraID && c.Rawaya_id == App.QuranSetting.RewayID).FirstOrDefault();
            if (roUser != null)
            {
                // The Yes/No prompt defaults to No, and choosing No leaves everything unchanged.
                if (MessageBox.Show(MelroBex.Properties.Resources.HaveRecordbefore, MelroBex.Properties.Resources.RepateMyRecord, MessageBoxButton.YesNo,
                        MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                {
                    return;
                }

                // MUOneAyahDark_Click is called with null arguments before the recorder opens.
                MUOneAyahDark_Click(null, null);
                // An empty user_saves is handed to the window. Its fields are read only after the
                // dialog closes, so the highlight reflects whatever the window set on that object.
                var userSaves = new user_saves();
                // HearFirst is set to 2 for recording, while BtnPlayRec sets 1 when playing an
                // existing recording.
                RecordPupUpUC.HearFirst = 2;
                SettingsPopupWindow win = new("videoPlayerWindow", userSaves)
                {
                    Width = 500,
                    Height = 380,
                    WindowTitleBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(
                        new PaletteHelper().GetTheme().PrimaryDark
                            .Color.ToString())
                };
                win.ShowDialog();
                // The popup reports its outcome as a string: "add" highlights the ayah, "delete"
                // removes the highlight, and any other value does nothing.
                if (RecordPupUpUC.IsRecordAdded == "add")
                {
                    HighliteAya(new ayah() { ayah_number = userSaves.save_ayah_id, masahef_id = userSaves.save_mushaf_id, surah_id = userSaves.save_sura_id, page_id = userSaves.save_page_id, rewaya_id = userSaves.Rawaya_id }, userSaves);
                }
                else if (RecordPupUpUC.IsRecordAdded == "delete")
                {
                    if (HomePage.ActivePage == HomePage.InfoView.قراءة_القرءان)
                    {
                        // Only in the reading view: odd pages are shown on the right view and even
                        // pages on the left. For example, page 3 goes to QuranViewUCCodeRight and
                        // page 4 to QuranViewUCCodeLeft.
                        if (userSaves.save_page_id % 2 != 0)
                        {
                            QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah()
                                {ayah_number = userSaves.save_ayah_id, page_id = userSaves.save_page_id, surah_id = userSaves.save_sura_id}, userSaves, true);
                        }
                        else
                        {
                            QuranView1.QuranViewUCCodeLeft.HighliteAya(new ayah()
                                { ayah_number = userSaves.save_ayah_id, page_id = userSaves.save_page_id, surah_id = userSaves.save_sura_id }, userSaves, isDelete: true);
                        }
                    }
                }
            }
            else
            {
                // Same sequence as the confirmed branch above, for an ayah with no earlier
                // recording.
                MUOneAyahDark_Click(null, null);
                var userSaves = new user_saves();
                RecordPupUpUC.HearFirst = 2;
                SettingsPopupWindow win = new("videoPlayerWindow", userSaves)
                {
                    Width = 500,
                    Height = 380,
                    WindowTitleBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(
                        new PaletteHelper().GetTheme().PrimaryDark
                            .Color.ToString())
                };
                win.ShowDialog();
                if (RecordPupUpUC.IsRecordAdded == "add")
                {
                    HighliteAya(new ayah()
                    {
                        ayah_number = userSaves.save_ayah_id, masahef_id = userSaves.save_mushaf_id,
                        surah_id = userSaves.save_sura_id, page_id = userSaves.save_page_id,
                        rewaya_id = userSaves.Rawaya_id
                    }, userSaves);
                }
                else if (RecordPupUpUC.IsRecordAdded == "delete")
                {
                    if (HomePage.ActivePage == HomePage.InfoView.قراءة_القرءان)
                    {
                        // Odd page numbers clear the highlight on the right view and even ones on
                        // the left.
                        if (userSaves.save_page_id % 2 != 0)
                        {
                            QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah()
                            {
                                ayah_number = userSaves.save_ayah_id, page_id = userSaves.save_page_id,
                                surah_id = userSaves.save_sura_id
                            }, userSaves, isDelete: true);
                        }
                        else
                        {
                            QuranView1.QuranViewUCCodeLeft.HighliteAya(new ayah()
                            {
                                ayah_number = userSaves.save_ayah_id, page_id = userSaves.save_page_id,
                                surah_id = userSaves.save_sura_id
                            }, userSaves, isDelete: true);
                        }
                    }
                }
            }

            // Resets the shared outcome so a later popup that sets nothing is not read as an add
            // or delete.
            RecordPupUpUC.IsRecordAdded = "none";
        }

        /// <summary>
        /// Runs when the context menu opens. If no text is selected in flowDocumentScrollViewer,
        /// the mouse-capture handler runs instead, with null event args.
        /// </summary>
        void HandlerForCMO(object sender, ContextMenuEventArgs e)
        {
            if (popup.IsOpen) popup.IsOpen = false;
            MouseButtonEventArgs args = e.Source as MouseButtonEventArgs;

            var start = flowDocumentScrollViewer.Selection.Start;
            var end = flowDocumentScrollViewer.Selection.End;
            var textRange = new TextRange(start, end);

            // A selection whose text is empty, including a collapsed one where start equals end,
            // counts as no selection.
            if (textRange.Text == "")
            {
                flowDocumentScrollViewer_GotMouseCapture(sender, null);
            }
        }
        /// <summary>
        /// Plays the recording bound to the clicked button. If the player reports a delete, the
        /// ayah's highlight is removed from the page view showing it.
        /// </summary>
        private void BtnPlayRec_Click(object sender, RoutedEventArgs e)
        {
            if (popup.IsOpen) popup.IsOpen = false;
            RecordPupUpUC.HearFirst = 1;
            // The button's DataContext is expected to be a user_saves, and its fields are used
            // after the player closes.
            var item = ((sender as Button)!).DataContext as user_saves;
            SettingsPopupWindow win = new("videoPlayerWindow", item)
            {
                Width = 500,
                Height = 350,
                WindowTitleBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(
                    new PaletteHelper().GetTheme().PrimaryDark
                        .Color.ToString())
            };
            win.ShowDialog();
            if (RecordPupUpUC.IsRecordAdded == "delete")
            {
                if (HomePage.ActivePage == HomePage.InfoView.قراءة_القرءان)
                {
                    // Page parity picks the view: odd pages are on the right, even pages on the
                    // left, and this applies only while the reading view is active.
                    if (item.save_page_id % 2 != 0)
                    {
                        QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah()
                            { ayah_number = item.save_ayah_id, page_id = item.save_page_id, surah_id = item.save_sura_id }, item, isDelete: true);
                    }
                    else
                    {
                        QuranView1.QuranViewUCCodeLeft.HighliteAya(new ayah()
                            { ayah_number = item.save_ayah_id, page_id = item.save_page_id, surah_id = item.save_sura_id }, item, isDelete: true);
                    }
                }
            }

            // Clears the static outcome so the next popup starts from "none".
            RecordPupUpUC.IsRecordAdded = "none";
        }

        /// <summary>
        /// Opens the right drawer with the user notes list.
        /// </summary>
        private void BtnComment_Click(object sender, RoutedEventArgs e)
        {
            if (popup.IsOpen) popup.IsOpen = false;
            HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
            // If the notes list is already shown, it is reloaded through Comments(). Otherwise a
            // new UserNotesListUC is navigated to.
            if (HomePage.frameLeftSideCode.Content is UserNotesListUC)
                (HomePage.frameLeftSideCode.Content as UserNotesListUC).Comments();
            else
                HomePage.frameLeftSideCode.Navigate(new UserNotesListUC());
        }

        /// <summary>
        /// Opens the right drawer with the favorites list.
        /// </summary>
        private void BtnFavort_Click(object sender, RoutedEventArgs e)
        {
            if (popup.IsOpen) popup.IsOpen = false;
            HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
            // An existing UserFasailListUC is refreshed with LoadFaviert(), and otherwise a new
            // one is created by navigation.
            if (HomePage.frameLeftSideCode.Content is UserFasailListUC)
                (HomePage.frameLeftSideCode.Content as UserFasailListUC).LoadFaviert();
            else
                HomePage.frameLeftSideCode.Navigate(new UserFasailListUC());
        }

        /// <summary>
        /// Declared for the INotifyPropertyChanged interface that the class implements.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using WPFLocalizeExtension.Engine;
using MahApps.Metro.Controls.Dialogs;
using MelroBex.Core.Helpers;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.UserControls.Book;
using MelroBex.UserControls.Main;
using MelroBex.Views;
using MelroBex.Views.Home;
using Microsoft.EntityFrameworkCore;
using MelroBex.UserControls.Lists;
using MelroBex.Models;
using static MelroBex.Views.Home.HomePage;
using System.Configuration;
using MelroBex.Services;
using static MelroBex.Views.DownloadMangment;
using static MelroBex.Views.TafseerView;
using static MelroBex.Views.TarjamaView;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;

namespace MelroBex.UserControls
{
    /// <summary>
    /// Interaction logic for FooterUC.xaml
    /// </summary>
    public partial class FooterUC : UserControl
    {
        #region Start_Class

        #region Initialize_Variables_Parametars
        // Database Context
        SqliteDContextService sqliteDContext = new SqliteDContextService();
        /// <summary>
        /// Set by the constructor to this control's TxtPageId so the static DisplayForOnePage and
        /// DisplayForTwoPages can write page numbers from any view; if several footers are
        /// constructed, the last one's text block is the one updated.
        /// </summary>
        public static TextBlock txtStaticBock;
        /// <summary>
        /// Set by the constructor to txtSuraName so the static DisplayMoshafTitle can change the
        /// mushaf title from outside this control.
        /// </summary>
        public static TextBlock txtStaticMoshafTitle;
        /// <summary>
        /// After SelectLang runs this holds the user-settings row named "LangName"; the language
        /// combo handler compares against its setting_value to restore the old selection, and it
        /// updates and saves this same entity when a new language is confirmed.
        /// </summary>
        private settings Setting = new settings();
        /// <summary>
        /// Context for the user database; SaveMoshafPageID and CmbLanguage_SelectionChanged replace
        /// it with a fresh instance before writing, so each save starts from a new change tracker.
        /// </summary>
        SqliteDContextServiceUser sqliteDContextUser = new SqliteDContextServiceUser();

        /// <summary>
        /// One list instance reused every time the mushaf drawer opens, so the list keeps its
        /// selection and state between openings instead of being rebuilt.
        /// </summary>
        public MoshafsListUC moshafsListUC = new MoshafsListUC();
        #endregion

        #region Initialize_Constructors
        /// <summary>
        /// The steps run in a fixed order: InitializeComponent must run first so TxtPageId and
        /// txtSuraName exist, and they must be stored in the static fields before
        /// DisplayForTwoPages, which writes nothing while txtStaticBock is null.
        /// </summary>
        public FooterUC()
        {
            InitializeComponent();

            // languages
            QuranView.Language_Defult = short.Parse(App.AppSettings.LanguageId);

            // Set txtStaticBock for static accessed to txtBlock    
            txtStaticBock = TxtPageId;
            // From here on, DisplayMoshafTitle writes into this control's title block.
            txtStaticMoshafTitle = txtSuraName;

            // Display Page Numer
            DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);
            
            // Change Language
            SelectLang();

            // In a left-to-right layout the arrows are mirrored: BtnNext is labelled as the
            // previous page and BtnBack as the next page, which matches the click handlers, which
            // call BackPage and NextPage the other way round in the same case.
            if (Properties.Resources.FlowDirection == "LeftToRight")
            {
                BtnNext.ToolTip = Properties.Resources.BeforePage;
                BtnBack.ToolTip = Properties.Resources.NextPage;
            }
            else
            {
                BtnNext.ToolTip = Properties.Resources.NextPage;
                BtnBack.ToolTip = Properties.Resources.BeforePage;
            }
        }
        #endregion

        #region select language
        /// <summary>
        /// Reads the "defultMoshafIDPageID" setting, whose setting_value holds the mushaf id
        /// written by SaveMoshafPageID, loads that mushaf row and shows its localized short name.
        /// It then fills the language combo with the active languages in sort order and selects the
        /// one whose short_name equals the stored "LangName" value. It expects both setting rows
        /// and the mushaf row to exist, because each result is used without a null check.
        /// </summary>
        private void SelectLang()
        {
           
            // Get Moshaf ID and Page ID
            settings defultmoshaf = sqliteDContextUser.Settings.Where(d => d.setting_name == "defultMoshafIDPageID").FirstOrDefault();
            // Get Moshaf Name
            var Moshaf = sqliteDContext.masahef.Where(g => g.masahef_id == int.Parse(defultmoshaf.setting_value)).FirstOrDefault();
            // Recomputes MoshafLastPage for the stored mushaf before anything is displayed;
            // NextPage and BackPage bound PageID against this value.
            App.QuranSetting.SetMoshafLastPage(Moshaf.masahef_id);
            // Display last Moshaf name
            txtSuraName.Text = Properties.Resources.ResourceManager.GetString(Moshaf.short_name);

            // Display Language Combo 
            var languageList = sqliteDContext.languages.Where(x => x.isActive == true).OrderBy(x => x.sort).ToList();
            // ItemsSource is assigned before the loop below so CmbLanguage.Items already contains
            // the language rows being searched.
            CmbLanguage.ItemsSource = languageList;
            Setting = sqliteDContextUser.Settings.Where(x => x.setting_name == "LangName").FirstOrDefault();
            // Every item is compared; if several share the stored short name the last one stays
            // selected, and if none match, nothing is selected and LanguageId keeps its earlier
            // value.
            foreach (var item in CmbLanguage.Items)
            {
                if (Setting.setting_value == (item as languages).short_name)
                {
                    CmbLanguage.SelectedItem = item;
                    txtLang.Text = (item as languages).local_name;
                    // The type column of the "LangName" row stores the language id as text
                    // (CmbLanguage_SelectionChanged writes languageId.ToString() there). Note that
                    // the constructor has already parsed LanguageId into QuranView.Language_Defult
                    // before this method runs.
                    App.AppSettings.LanguageId = Setting.type;
                }
            }
        }
        #endregion

        #region Btn btn next or back page

        #region btn next page
            /// <summary>
            /// With left-to-right resources this button steps backwards and otherwise forwards,
            /// mirroring BtnBack_Click. The new position is then saved and the header is refreshed,
            /// both reading the PageID and SuraID that navigation has just set.
            /// </summary>
            private void BtnNext_Click(object sender, RoutedEventArgs e)
            {
            if (Properties.Resources.FlowDirection == "LeftToRight")
            {
                BackPage();
            }
            else 
            {
                NextPage();
            }   

                    // Save Last Display Page
                    SaveMoshafPageID();
                    showSuraPage();
        }

        /// <summary>
        /// Builds the header title for the current sura and page. It looks for a sura_translations
        /// row in QuranView.Language_Defult; when none exists it falls back to language id 1 for
        /// right-to-left resources and to language id 4 otherwise. It then strips every
        /// parenthesized part and writes "name / Page ( n ) " into HeaderUC's static text block,
        /// using the localized Page word.
        /// </summary>
        private void showSuraPage()
        {
            // Get Sura name 
            var suraName = sqliteDContext.sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == QuranView.Language_Defult).FirstOrDefault();
            if (suraName == null)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    suraName = sqliteDContext.sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == 1).FirstOrDefault();
                }
                else
                {
                    suraName = sqliteDContext.sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == 4).FirstOrDefault();
                }
            }
            
            if (!string.IsNullOrEmpty(suraName.name))
            {
                // The lazy pattern removes each bracketed group separately: "A (b) C (d)" becomes
                // "A  C ", and the spaces around the removed groups are kept.
                suraName.name = Regex.Replace(suraName.name, @"\(.*?\)", string.Empty);
            }
            else
            {
                suraName.name = Regex.Replace(suraName.name, @"\(.*?\)", string.Empty);
            }
            // For a stripped name "Name " on page 5 the header reads "Name  / Page ( 5 ) ", with
            // the localized word in place of Page.
            HeaderUC.txtSuraname.Text = suraName.name + " / " + Properties.Resources.Page + " ( " + App.QuranSetting.PageID.ToString() + " ) ";
        }
        #endregion

        #region NextPage function
        /// <summary>
        /// Steps forward one view, according to HomePage.ActivePage: a two-page spread in the
        /// QuranOnePage mode, one page in the list, tafseer and tarjama modes. Each mode updates
        /// App.QuranSetting, navigates the relevant frame, highlights the first ayah of the new
        /// page, updates the footer number and, for the Quran views, resets the audio player. It is
        /// static so other views can call it, and it only works once those views have set their
        /// static controls.
        /// </summary>
        public static void NextPage()
        {
            // Set Moshaf Last Page
            App.QuranSetting.SetMoshafLastPage(App.QuranSetting.MoshafID);

            // In this mode the footer shows two pages (TabIconOpration checks displyTowPag and
            // calls DisplayForTwoPages), so the page advances by two.
            if (HomePage.ActivePage == HomePage.PageType.QuranOnePage)
            {
                // The result is then forced to an odd number so a spread always starts on an odd
                // page: 3 becomes 5, and 4 becomes 6 and then 5.
                App.QuranSetting.PageID += 2;
                if ((App.QuranSetting.PageID % 2) == 0) App.QuranSetting.PageID--;

                //This to set last page displayed
                if (App.QuranSetting.PageID >= App.QuranSetting.MoshafLastPage) 
                {
                    // Clamps at the end of the mushaf. If MoshafLastPage is 604 and PageID reached
                    // 605, it becomes 604 and then 603, so the spread reads 603 - 604. If the last
                    // page is odd, for example 521, PageID stays 521.
                    App.QuranSetting.PageID = App.QuranSetting.MoshafLastPage;
                    if ((App.QuranSetting.MoshafLastPage % 2) == 0) App.QuranSetting.PageID--;
                }

                // Mushaf ids up to 4 take the text branch, which reads the ayah table by page;
                // larger ids take the image branch, which reads highlight rectangles from the user
                // database.
                if (App.QuranSetting.MoshafID <= 4)
                {
                    // The first ayah row for the new page supplies SuraID and QuarterID. There is
                    // no ordering here, so the row is whichever one the query returns first.
                    var ayah = new SqliteDContextService().ayah.Where(x => x.page_id == App.QuranSetting.PageID).FirstOrDefault();
                    App.QuranSetting.SuraID = ayah.surah_id;
                    App.QuranSetting.QuarterID = ayah.quarter_id;

                    if (App.QuranSetting.MoshafID == 4)
                    {
                        // For mushaf id 4 the selected ayah comes from ayah_madina, filtered to
                        // this mushaf and page and ordered by ayah_number, so the lowest ayah
                        // number on the page is chosen.
                        var ayah2 = new SqliteDContextService().ayah_madina.Where(x => x.page_id == App.QuranSetting.PageID && x.Masahef_id == App.QuranSetting.MoshafID).OrderBy(a => a.ayah_number).FirstOrDefault();
                        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah2.ayah_number;
                        // Navigation replaces the body with a new QuranView1, then the highlight
                        // goes through QuranView1's static right-hand page control with the three
                        // trailing arguments null, false and false.
                        QuranView.frameBodyCode.Navigate(new QuranView1());
                        QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah {ayah_number = ayah2.ayah_number , surah_id = ayah2.surah_id },null, false, false);
                    }
                    else if (App.QuranSetting.MoshafID < 4)
                    {
                        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah.ayah_number;
                        QuranView.frameBodyCode.Navigate(new QuranView1());
                        QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah { ayah_number = ayah.ayah_number, surah_id = ayah.surah_id}, null, false, false);
                    }
                }
                else //Visual
                {
                    // For image mushafs, the selected ayah is the type-0 highlight on this page
                    // and mushaf with the lowest aya_id. That row is passed whole to
                    // HighliteAyaImag.
                    var visulal = new SqliteDContextServiceUser().highlights.Where(x => x.page_id == App.QuranSetting.PageID && x.type == 0 && x.moshaf_id == App.QuranSetting.MoshafID).OrderBy(a => a.aya_id).FirstOrDefault();

                    if (App.QuranSetting.MoshafID == 11 || App.QuranSetting.MoshafID == 12 || App.QuranSetting.MoshafID == 19 || App.QuranSetting.MoshafID == 21)
                    {
                        App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = visulal.aya_id;
                    }
                    else
                    {
                        App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = visulal.aya_id;
                    }

                    QuranView.frameBodyCode.Navigate(new QuranView1());
                    QuranView1.QuranViewUCCodeRight.HighliteAyaImag(visulal, null, false, false);
                }
                
                // For mushaf ids 11, 12 and 19, landing exactly on the last page shows a single
                // page number. Every other case, including id 21, shows a pair such as "603 -
                // 604".
                if(App.QuranSetting.MoshafID == 11 || App.QuranSetting.MoshafID == 12 || App.QuranSetting.MoshafID == 19)
                {
                    if (App.QuranSetting.MoshafLastPage == App.QuranSetting.PageID)
                    {
                        DisplayForOnePage(App.QuranSetting.PageID);
                    }
                    else 
                    {
                        DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);
                    }
                }
                else
                {
                    DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);
                }
                // After a page change the player reloads for the new page and is hidden, with play
                // visible and pause hidden, so the audio controls start again in their not-playing
                // state.
                QuranView.PlayerUCCode.Load();
                QuranView.PlayerUCCode.Visibility = Visibility.Collapsed;
                QuranView.PlayerUCCode.BtnPlayr.Visibility = Visibility.Visible;
                QuranView.PlayerUCCode.BtnPause.Visibility = Visibility.Collapsed;

                // IsChecked is a nullable bool, so "!= false" also clears the indeterminate null
                // state.
                if (QuranView.btnOpenPlayerPanalCode.IsChecked != false)
                {
                    QuranView.btnOpenPlayerPanalCode.IsChecked = false;
                }

            }
            // List mode moves one page at a time and does nothing once PageID has reached
            // MoshafLastPage, leaving the player and the footer untouched.
            if (HomePage.ActivePage == HomePage.PageType.QuranListPage)
            {
                if (App.QuranSetting.PageID >= App.QuranSetting.MoshafLastPage)
                {
                    return;
                }
                else
                {
                    // Because PageID was below MoshafLastPage, adding one keeps it within range;
                    // for example 10 of 604 becomes 11.
                    App.QuranSetting.PageID += 1;
                    if (App.QuranSetting.PageID > App.QuranSetting.MoshafLastPage)
                        App.QuranSetting.PageID -= 1;

                    if (App.QuranSetting.MoshafID <= 4)
                    {
                        var ayah = new SqliteDContextService().ayah.Where(x => x.page_id == App.QuranSetting.PageID).FirstOrDefault();
                        App.QuranSetting.SuraID = ayah.surah_id;
                        App.QuranSetting.QuarterID = ayah.quarter_id;

                        if (App.QuranSetting.MoshafID == 4)
                        {
                            var ayah2 = new SqliteDContextService().ayah_madina.Where(x => x.page_id == App.QuranSetting.PageID && x.Masahef_id == App.QuranSetting.MoshafID).OrderBy(a => a.ayah_number).FirstOrDefault();
                            App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah2.ayah_number;
                            // The body is replaced by a new QuranView3, and the ayah is
                            // highlighted in every QuranViewUC that its static ItemsControl holds.
                            QuranView.frameBodyCode.Navigate(new QuranView3());
                            foreach (QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                            {
                                item.HighliteAya(new ayah { ayah_number = ayah2.ayah_number, surah_id = ayah2.surah_id },null, false, false);
                            }
                        }
                        else if (App.QuranSetting.MoshafID < 4)
                        {
                            App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah.ayah_number;
                            QuranView.frameBodyCode.Navigate(new QuranView3());
                            foreach (QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                            {
                                item.HighliteAya(new ayah { ayah_number = ayah.ayah_number, surah_id = ayah.surah_id },null, false, false);
                            }
                        }
                    }
                    else if(App.QuranSetting.MoshafID >= 11)//Visual
                    {
                        // The image branch here covers only ids 11 and above; ids from 5 to 10
                        // match neither branch, so only the page number and footer change for
                        // them.
                        var visulal = new SqliteDContextServiceUser().highlights.Where(x => x.page_id == App.QuranSetting.PageID && x.type == 0 && x.moshaf_id == App.QuranSetting.MoshafID).OrderBy(a => a.aya_id).FirstOrDefault();
                        App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = visulal.aya_id;

                        if (App.QuranSetting.MoshafID == 11 || App.QuranSetting.MoshafID == 12 || App.QuranSetting.MoshafID == 19 || App.QuranSetting.MoshafID == 21)
                        {
                            App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = visulal.aya_id;
                        }
                        else
                        {
                            App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = visulal.aya_id;
                        }

                        QuranView.frameBodyCode.Navigate(new QuranView3());
                        foreach (QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                        {
                            // A new highlights object carries only the aya, sura and mushaf ids of
                            // the found rectangle to each page control.
                            item.HighliteAyaImag(new highlights { aya_id = visulal.aya_id, sura_id= visulal.sura_id ,moshaf_id = visulal.moshaf_id}, null, false, false);
                        }
                    }

                    // The list shows one page, so the footer shows a single number.
                    DisplayForOnePage(App.QuranSetting.PageID);

                    QuranView.PlayerUCCode.Load();
                    QuranView.PlayerUCCode.Visibility = Visibility.Collapsed;
                    QuranView.PlayerUCCode.BtnPlayr.Visibility = Visibility.Visible;
                    QuranView.PlayerUCCode.BtnPause.Visibility = Visibility.Collapsed;

                    if (QuranView.btnOpenPlayerPanalCode.IsChecked != false)
                    {
                        QuranView.btnOpenPlayerPanalCode.IsChecked = false;
                    }
                }
            }
            // Tafseer mode has no mushaf-specific branch: it always reads the ayah table for the
            // new page and selects its first row's ayah.
            if (HomePage.ActivePage == HomePage.PageType.Tafseer)
            {
                if (App.QuranSetting.PageID >= App.QuranSetting.MoshafLastPage)
                {
                    return;
                }
                else
                {
                    App.QuranSetting.PageID += 1;
                    var ayah = new SqliteDContextService().ayah.Where(x => x.page_id == App.QuranSetting.PageID).FirstOrDefault();
                    App.QuranSetting.SuraID = ayah.surah_id;
                    App.QuranSetting.QuarterID = ayah.quarter_id;
                    App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah.ayah_number;
                    // The tafseer panel's shared QuranView3 is loaded for the page and ayah with
                    // mode argument 2 before its frame is navigated to it, and then the tafseer
                    // text for the same page is shown.
                    TafseerOpenUCCode.QuranView3.CallPageNumer(App.QuranSetting.PageID, App.QuranSetting.AyahSelect, 2);
                    TafseerOpenUCCode.FrameQuranView3Code.Navigate(TafseerOpenUCCode.QuranView3);

                    TafseerOpenUCCode.DisplayTafseerPageByPageId(App.QuranSetting.PageID);

                    DisplayForOnePage(App.QuranSetting.PageID);
                }
            }
            // Tarjama mode mirrors tafseer mode, using TarjamaOpenUCCode and its translation
            // display instead.
            if (HomePage.ActivePage == HomePage.PageType.Tarjama)
            {
                if (App.QuranSetting.PageID >= App.QuranSetting.MoshafLastPage)
                {
                    return;
                }
                else
                {
                    App.QuranSetting.PageID += 1;
                    var ayah = new SqliteDContextService().ayah.Where(x => x.page_id == App.QuranSetting.PageID).FirstOrDefault();
                    App.QuranSetting.SuraID = ayah.surah_id;
                    App.QuranSetting.QuarterID = ayah.quarter_id;
                    App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah.ayah_number;
                    // As in the tafseer branch, the shared QuranView3 is loaded for the new page
                    // before the frame is navigated to it, and the translation text for the page
                    // follows.
                    TarjamaOpenUCCode.QuranView3.CallPageNumer(App.QuranSetting.PageID, App.QuranSetting.AyahSelect, 2);
                    TarjamaOpenUCCode.FrameQuranView3Code.Navigate(TarjamaOpenUCCode.QuranView3);

                    TarjamaOpenUCCode.DisplayTarjamaPageByPageId(App.QuranSetting.PageID);

                    DisplayForOnePage(App.QuranSetting.PageID);
                }
            }

        }
        #endregion

        #region save moshaf ID & PageID
        /// <summary>
        /// Stores the current position in the "defultMoshafIDPageID" settings row: the mushaf id in
        /// setting_value and the page in type, rounded down to an odd page so a restored two-page
        /// spread starts correctly. SelectLang reads the mushaf id back at startup. The row must
        /// already exist, because it is modified without a null check.
        /// </summary>
        public void SaveMoshafPageID( )
            {
                sqliteDContextUser = new SqliteDContextServiceUser();
                var moshafdefult = sqliteDContextUser.Settings.Where(d => d.setting_name == "defultMoshafIDPageID").FirstOrDefault();
                moshafdefult.setting_value = App.QuranSetting.MoshafID.ToString();
                var pp = App.QuranSetting.PageID;
                // Example: page 8 is saved as 7, and page 7 is saved unchanged.
                if (pp % 2 == 0) pp--;
                moshafdefult.type = pp.ToString();
                // Update IsDefult
                sqliteDContextUser.Update(moshafdefult);            
                sqliteDContextUser.SaveChanges();
            }
            #endregion
        #endregion

        #region btn back page
            /// <summary>
            /// With left-to-right resources this button steps forwards and otherwise backwards,
            /// mirroring BtnNext_Click, then saves the position and refreshes the header.
            /// </summary>
            private void BtnBack_Click(object sender, RoutedEventArgs e)
            {
            if (Properties.Resources.FlowDirection == "LeftToRight")
            {
                NextPage();
            }
            else
            {
                BackPage(); 
            }


                // Save Last Display Page
                SaveMoshafPageID();
                showSuraPage();

            }
        #endregion

        #region BackPage function

        /// <summary>
        /// The reverse of NextPage, with the same four mode blocks. Each block does nothing when
        /// PageID is already 1 or less, so at the start of the mushaf the page, player and footer
        /// stay as they are.
        /// </summary>
        public static void BackPage()
            {
            // Set Moshaf Last Page
            App.QuranSetting.SetMoshafLastPage(App.QuranSetting.MoshafID);

            if (HomePage.ActivePage == HomePage.PageType.QuranOnePage)
            {
                if (App.QuranSetting.PageID <= 1)
                {
                    return;
                }
                else
                {
                    // The spread moves back by two and is then forced odd and clamped to at least
                    // 1: 5 becomes 3, 4 becomes 2 and then 1, and 2 becomes 0, then -1, then 1.
                    App.QuranSetting.PageID -= 2;
                    if ((App.QuranSetting.PageID % 2) == 0) App.QuranSetting.PageID--;

                    if (App.QuranSetting.PageID <= 0)
                    {
                        App.QuranSetting.PageID = 1;
                    }
                    if (App.QuranSetting.MoshafID <= 4)
                    {
                        var ayah = new SqliteDContextService().ayah.Where(x => x.page_id == App.QuranSetting.PageID).FirstOrDefault();
                        App.QuranSetting.SuraID = ayah.surah_id;
                        App.QuranSetting.QuarterID = ayah.quarter_id;

                        if (App.QuranSetting.MoshafID == 4)
                        {
                            var ayah2 = new SqliteDContextService().ayah_madina.Where(x => x.page_id == App.QuranSetting.PageID && x.Masahef_id == App.QuranSetting.MoshafID).OrderBy(a => a.ayah_number).FirstOrDefault();
                            App.QuranSetting.AyaID = ayah2.ayah_number;
                            App.QuranSetting.AyahSelect = ayah2.ayah_number;
                            QuranView.frameBodyCode.Navigate(new QuranView1());
                            QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah { ayah_number = ayah2.ayah_number, surah_id = ayah2.surah_id }, null, false, false);
                        }
                        else if (App.QuranSetting.MoshafID < 4)
                        {
                            App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah.ayah_number;
                            QuranView.frameBodyCode.Navigate(new QuranView1());
                            QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah { ayah_number = ayah.ayah_number, surah_id = ayah.surah_id }, null, false, false);
                        }
                    }
                    else //Visual
                    {
                        // As in NextPage, image mushafs select the type-0 highlight on the page
                        // with the lowest aya_id.
                        var visulal = new SqliteDContextServiceUser().highlights.Where(x => x.page_id == App.QuranSetting.PageID && x.type == 0 && x.moshaf_id == App.QuranSetting.MoshafID).OrderBy(a => a.aya_id).FirstOrDefault();

                        if (App.QuranSetting.MoshafID == 11 || App.QuranSetting.MoshafID == 12 || App.QuranSetting.MoshafID == 19 || App.QuranSetting.MoshafID == 21)
                        {
                            App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = visulal.aya_id;
                        }
                        else
                        {
                            App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = visulal.aya_id;
                        }

                        QuranView.frameBodyCode.Navigate(new QuranView1());
                        QuranView1.QuranViewUCCodeRight.HighliteAyaImag(visulal, null, false, false);
                    }

                    // Unlike NextPage, the backward spread shows a page pair for every mushaf,
                    // including on the first page.
                    DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);

                    // The player is reset exactly as after a forward step.
                    QuranView.PlayerUCCode.Load();
                    QuranView.PlayerUCCode.Visibility = Visibility.Collapsed;
                    QuranView.PlayerUCCode.BtnPlayr.Visibility = Visibility.Visible;
                    QuranView.PlayerUCCode.BtnPause.Visibility = Visibility.Collapsed;

                    if (QuranView.btnOpenPlayerPanalCode.IsChecked != false)
                    {
                        QuranView.btnOpenPlayerPanalCode.IsChecked = false;
                    }
                }
            }

                // List mode steps back by one page, for example 12 to 11.
                if (HomePage.ActivePage == HomePage.PageType.QuranListPage)
                {
                    if (App.QuranSetting.PageID <= 1)
                    {
                        return;
                    }
                    else
                    {

                        App.QuranSetting.PageID -= 1;
                        if (App.QuranSetting.PageID == 0) App.QuranSetting.PageID++;
                        // In this backward list branch, id 4 reads the ayah table like the other
                        // text mushafs; NextPage's list branch reads ayah_madina for id 4 instead.
                        if (App.QuranSetting.MoshafID <= 4)
                        {
                            var ayah = new SqliteDContextService().ayah.Where(x => x.page_id == App.QuranSetting.PageID).FirstOrDefault();
                            App.QuranSetting.SuraID = ayah.surah_id;
                            App.QuranSetting.QuarterID = ayah.quarter_id;

                            App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah.ayah_number;
                            QuranView.frameBodyCode.Navigate(new QuranView3());
                            foreach (QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                            {
                                item.HighliteAya(new ayah { ayah_number = ayah.ayah_number, surah_id = ayah.surah_id }, null, false, false);
                            }
                        }
                        else if (App.QuranSetting.MoshafID >= 11)//Visual
                        {
                            // The image branch picks the lowest aya_id type-0 highlight on the
                            // page and highlights it in every page control of the new QuranView3.
                            var visulal = new SqliteDContextServiceUser().highlights.Where(x => x.page_id == App.QuranSetting.PageID && x.type == 0 && x.moshaf_id == App.QuranSetting.MoshafID).OrderBy(a => a.aya_id).FirstOrDefault();
                            App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = visulal.aya_id;
                            QuranView.frameBodyCode.Navigate(new QuranView3());

                            if (App.QuranSetting.MoshafID == 11 || App.QuranSetting.MoshafID == 12 || App.QuranSetting.MoshafID == 19 || App.QuranSetting.MoshafID == 21)
                            {
                                App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = visulal.aya_id;
                            }
                            else
                            {
                                App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = visulal.aya_id;
                            }
                            QuranView.frameBodyCode.Navigate(new QuranView3());
                            foreach (QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                            {
                                item.HighliteAyaImag(new highlights {aya_id= visulal.aya_id,sura_id= visulal.sura_id,moshaf_id=visulal.moshaf_id }, null, false, false);
                            }
                        }

                        DisplayForOnePage(App.QuranSetting.PageID);

                        QuranView.PlayerUCCode.Load();
                        QuranView.PlayerUCCode.Visibility = Visibility.Collapsed;
                        QuranView.PlayerUCCode.BtnPlayr.Visibility = Visibility.Visible;
                        QuranView.PlayerUCCode.BtnPause.Visibility = Visibility.Collapsed;

                        if (QuranView.btnOpenPlayerPanalCode.IsChecked != false)
                        {
                            QuranView.btnOpenPlayerPanalCode.IsChecked = false;
                        }
                    }
                }

                // Tafseer mode steps back one page and reloads both the shared QuranView3 and the
                // tafseer text for it.
                if (HomePage.ActivePage == HomePage.PageType.Tafseer)
                {
                    if (App.QuranSetting.PageID <= 1)
                    {
                        return;
                    }
                    else
                    {
                        App.QuranSetting.PageID -= 1;
                    var ayah = new SqliteDContextService().ayah.Where(x => x.page_id == App.QuranSetting.PageID).FirstOrDefault();
                        App.QuranSetting.SuraID = ayah.surah_id;
                        App.QuranSetting.QuarterID = ayah.quarter_id;
                    App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah.ayah_number;
                    TafseerOpenUCCode.QuranView3.CallPageNumer(App.QuranSetting.PageID, App.QuranSetting.AyahSelect, 2);
                    TafseerOpenUCCode.FrameQuranView3Code.Navigate(TafseerOpenUCCode.QuranView3);

                    TafseerOpenUCCode.DisplayTafseerPageByPageId(App.QuranSetting.PageID);

                    DisplayForOnePage(App.QuranSetting.PageID);

                }
            }
                // Tarjama mode steps back one page and reloads the shared QuranView3 and the
                // translation text.
                if (HomePage.ActivePage == HomePage.PageType.Tarjama)
                {
                    if (App.QuranSetting.PageID <= 1)
                    {
                        return;
                    }
                    else
                {
                    App.QuranSetting.PageID -= 1;
                    var ayah = new SqliteDContextService().ayah.Where(x => x.page_id == App.QuranSetting.PageID).FirstOrDefault();
                    App.QuranSetting.SuraID = ayah.surah_id;
                    App.QuranSetting.QuarterID = ayah.quarter_id;
                    App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah.ayah_number;
                    TarjamaOpenUCCode.QuranView3.CallPageNumer(App.QuranSetting.PageID, App.QuranSetting.AyahSelect, 2);
                    TarjamaOpenUCCode.FrameQuranView3Code.Navigate(TarjamaOpenUCCode.QuranView3);

                    TarjamaOpenUCCode.DisplayTarjamaPageByPageId(App.QuranSetting.PageID);

                    DisplayForOnePage(App.QuranSetting.PageID);

                }
            }
            }
        #endregion

        #region Tab3IconRadBtn_click
        /// <summary>
        /// Checking the third tab radio button switches to single-page list mode.
        /// </summary>
        private void TabIcon3RadBtn_Checked(object sender, RoutedEventArgs e)
            {
                Tab3IconOpration();
            }

            /// <summary>
            /// Switches to single-page list mode. It shows the separate back and next buttons on
            /// both QuranView1 page controls, sets ActivePage to QuranListPage, shows the singleton
            /// QuranView, and finds the page that holds the selected ayah. It then loads QuranView3
            /// at that page, updates the footer number, resets the player and sets the footer's
            /// mode toggles.
            /// </summary>
            public void Tab3IconOpration()
            {
                QuranView1.QuranViewUCCodeRight.BtnBackNext.Visibility = Visibility.Collapsed;
                QuranView1.QuranViewUCCodeLeft.BtnBackNext.Visibility = Visibility.Collapsed;

                QuranView1.QuranViewUCCodeRight.BtnBack.Visibility = Visibility.Visible;
                QuranView1.QuranViewUCCodeRight.BtnNext.Visibility = Visibility.Visible;

                QuranView1.QuranViewUCCodeLeft.BtnBack.Visibility = Visibility.Visible;
                QuranView1.QuranViewUCCodeLeft.BtnNext.Visibility = Visibility.Visible;
                HomePage.ActivePage = HomePage.PageType.QuranListPage;

                // The same QuranView instance is reused through Singleton, so its static frames
                // and player stay the ones the navigation methods use.
                QuranView _quranView = Singleton<QuranView>.Instance;

                HomePage.frameBodyCode.Navigate(_quranView);


                if (App.QuranSetting.MoshafID <= 4)
                {
                    // For text mushafs, the page comes from the ayah row that matches the current
                    // SuraID and AyahSelect; that row must exist.
                    var ayah = sqliteDContext.ayah.Where(s => s.ayah_number == App.QuranSetting.AyahSelect && s.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
                    App.QuranSetting.PageID = ayah.page_id;
                    App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = ayah.ayah_number;
                }
                else//Visual
                {
                    // For image mushafs, the type-0 marker rectangle of the selected ayah gives
                    // its page. Then the lowest aya_id highlight of the same sura on that page
                    // becomes the new position, so the selection moves to that sura's first ayah
                    // on the page.
                    var marerAyaht = sqliteDContextUser.markerRectangles.Where(x => x.sura_id == App.QuranSetting.SuraID && x.type == 0 && x.aya_id == App.QuranSetting.AyahSelect && x.moshaf_id == App.QuranSetting.MoshafID).OrderBy(a => a.aya_id).FirstOrDefault();
                    var ayah2 = sqliteDContextUser.highlights.Where(x => x.sura_id == App.QuranSetting.SuraID && x.page_id == marerAyaht.page_id && x.moshaf_id == App.QuranSetting.MoshafID).OrderBy(a => a.aya_id).FirstOrDefault();

                    App.QuranSetting.PageID = ayah2.page_id;
                    if (App.QuranSetting.MoshafID == 11 || App.QuranSetting.MoshafID == 12 || App.QuranSetting.MoshafID == 19 || App.QuranSetting.MoshafID == 21)
                    {
                        App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = ayah2.aya_id;
                    }
                    else
                    {
                        App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = ayah2.aya_id;
                    }

                }
                // QuranView3 is built directly with the page, the selected ayah and mode argument
                // 1, rather than through CallPageNumer as in the tafseer and tarjama views.
                _quranView.frameBodyXaml.Navigate(new QuranView3(App.QuranSetting.PageID, App.QuranSetting.AyahSelect, 1));
                DisplayForOnePage(App.QuranSetting.PageID);

                QuranView.PlayerUCCode.Load();
                QuranView.PlayerUCCode.Visibility = Visibility.Collapsed;

                if (QuranView.btnOpenPlayerPanalCode.IsChecked != false)
                {
                    QuranView.btnOpenPlayerPanalCode.IsChecked = false;
                }

                // The one-page toggle is checked and the two-page toggle cleared; tabFooter_Click
                // later reads displyTowPag to decide which mode to re-apply.
                DisplyOnePage.IsChecked = true;
                displyTowPag.IsChecked = false;
            }

            #endregion

            #region Tab1IconRadBtn_click
            /// <summary>
            /// Checking the first tab radio button switches to two-page mode.
            /// </summary>
            private void TabIcon1RadBtn_Checked(object sender, RoutedEventArgs e)
            {
                TabIconOpration();
            }

            /// <summary>
            /// Switches to two-page mode. ActivePage is set before the null check, so the mode is
            /// recorded even when QuranView has not yet created its frame and the method returns
            /// early. Otherwise it shows QuranView with a new QuranView1, lets a SurahListUC fill
            /// the view from the selected ayah row, clamps PageID, shows the page pair, resets the
            /// player and swaps the page controls' buttons back to the combined BtnBackNext.
            /// </summary>
            public void TabIconOpration()
            {
                HomePage.ActivePage = HomePage.PageType.QuranOnePage;
                if (QuranView.frameBodyCode == null)
                {
                    return;
                }

                QuranView quranView = Singleton<QuranView>.Instance;
                // The ayah row for the current sura and selected ayah is handed to FillView on a
                // SurahListUC created only for this call.
                var code = sqliteDContext.ayah.Where(s => s.surah_id == App.QuranSetting.SuraID && s.ayah_number == App.QuranSetting.AyahSelect).FirstOrDefault();

                SurahListUC obj = new SurahListUC();
                HomePage.ActivePage = HomePage.PageType.QuranOnePage;
                HomePage.frameBodyCode.Navigate(quranView);
                quranView.frameBodyXaml.Navigate(new QuranView1());
                obj.FillView(code);


                // Keeps a full pair on screen: with MoshafLastPage 604 and PageID 604 the page
                // becomes 603 and the footer reads "603 - 604"; a PageID below 1 is raised by one.
                if (App.QuranSetting.PageID >= App.QuranSetting.MoshafLastPage)
                {
                    App.QuranSetting.PageID -= 1;
                }
                else if (App.QuranSetting.PageID < 1)
                {
                    App.QuranSetting.PageID += 1;
                }
                DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);

                QuranView.PlayerUCCode.Load();
                QuranView.PlayerUCCode.Visibility = Visibility.Collapsed;

                if (QuranView.btnOpenPlayerPanalCode.IsChecked != false)
                {
                    QuranView.btnOpenPlayerPanalCode.IsChecked = false;
                }
                
                // The toggles and button visibilities are the exact reverse of Tab3IconOpration.
                displyTowPag.IsChecked = true;
                DisplyOnePage.IsChecked = false;
                QuranView1.QuranViewUCCodeRight.BtnBackNext.Visibility = Visibility.Visible;
                QuranView1.QuranViewUCCodeLeft.BtnBackNext.Visibility = Visibility.Visible;

                QuranView1.QuranViewUCCodeRight.BtnBack.Visibility = Visibility.Collapsed;
                QuranView1.QuranViewUCCodeRight.BtnNext.Visibility = Visibility.Collapsed;

                QuranView1.QuranViewUCCodeLeft.BtnBack.Visibility = Visibility.Collapsed;
                QuranView1.QuranViewUCCodeLeft.BtnNext.Visibility = Visibility.Collapsed;
            }


            #endregion

            #region method display page displays function1,2
            /// <summary>
            /// Page id for 1
            /// </summary>
            /// <param name="pageId"></param>
            public static void DisplayForOnePage(long pageId)
            {
                // Writes the single page number through the static text block; a FooterUC must
                // have been constructed first.
                txtStaticBock.Text = pageId.ToString();
            }
            /// <summary>
            /// Page Title display 
            /// </summary>
            /// <param name="moshafTitle"></param>
            public static void DisplayMoshafTitle(string moshafTitle)
            {
                // The argument is a resource key, not display text; ResourceManager.GetString
                // returns null for an unknown key, which leaves the title blank.
                txtStaticMoshafTitle.Text = Properties.Resources.ResourceManager.GetString(moshafTitle);
            }
            /// <summary>
            /// Pages id for 2
            /// </summary>
            /// <param name="pageId1"></param>
            /// <param name="pageId2"></param>
            public static void DisplayForTwoPages(long pageId1, long pageId2)
            {
                // When no footer has been constructed yet the call does nothing, so the static
                // navigation methods can call it early; for 3 and 4 the text reads "3 - 4".
                if (txtStaticBock != null)
                {
                    txtStaticBock.Text = pageId1.ToString() + " - " + pageId2.ToString();
                }
            }
            #endregion

            #region CmbLanguage
            /// <summary>
            /// Handles a language choice. The IsLoaded check ignores selection changes made before
            /// the control is loaded, such as SelectLang's selection in the constructor. Choosing
            /// the current language does nothing. Otherwise the user must confirm, and on
            /// confirmation the choice is saved, the culture is applied and the application
            /// restarts; declining, or a false result from FontService, puts the stored language
            /// back into the combo. The arrow icons are mirrored only when the handler reaches its
            /// end without returning early.
            /// </summary>
            private void CmbLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
            {
                sqliteDContextUser = new SqliteDContextServiceUser();
                if (CmbLanguage != null && this.IsLoaded)
                {
                    var selectedLang= (CmbLanguage.SelectedItem as languages)!.short_name.ToString();
                    var languageId = (CmbLanguage.SelectedItem as languages)!.languages_id;
                    // The comparison is with App.AppSettings.LanguageName, so picking the language
                    // already in use returns before the prompt and before the arrow icons are
                    // adjusted.
                    if (selectedLang == App.AppSettings.LanguageName)return;
                    if (FontService.IsInstallAppFontsByLang(selectedLang))
                    {
                        // The default button is No, so dismissing the prompt with the keyboard
                        // keeps the current language.
                        MessageBoxResult result = MessageBox.Show(Properties.Resources.choseLangauge, Properties.Resources.Langauge, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                        if (result == MessageBoxResult.No)
                        {
                            // Reverting SelectedItem raises this handler again with the stored
                            // language.
                            foreach (var item in CmbLanguage.Items)
                            {
                                if (Setting.setting_value == (item as languages).short_name.ToString())
                                {
                                    CmbLanguage.SelectedItem = item;
                                }
                            }
                            return;
                        }
                        // The new culture is set on LocalizeDictionary, and the "LangName" row
                        // gets the short name in setting_value and the numeric id in type, which
                        // SelectLang reads back into App.AppSettings.LanguageId at the next start.
                        App.AppSettings.LanguageName = selectedLang;
                        CultureInfo ci = CultureInfo.GetCultureInfo(selectedLang);
                        LocalizeDictionary.Instance.SetCurrentThreadCulture = true;
                        LocalizeDictionary.Instance.Culture = ci;
                        Setting.setting_value = selectedLang;
                        Setting.type = languageId.ToString();
                        sqliteDContextUser.Update(Setting);
                        sqliteDContextUser.SaveChanges();
                        // Restarts the application by launching the executable that sits beside
                        // the assembly (".dll" replaced by ".exe" in the path), waiting one
                        // second, then shutting this instance down.
                        System.Diagnostics.Process.Start(Application.ResourceAssembly.Location.Replace(".dll", ".exe"));
                        System.Threading.Thread.Sleep(1000);
                        Application.Current.Shutdown();
                    }
                    else 
                    {
                        foreach (var item in CmbLanguage.Items)
                        {
                            if (Setting.setting_value == (item as languages).short_name.ToString())
                            {
                                CmbLanguage.SelectedItem = item;
                            }
                        }
                    }
                    
                }

            // In a left-to-right layout both arrow icons are mirrored to match the swapped roles
            // of BtnNext and BtnBack.
            if (Properties.Resources.FlowDirection == "LeftToRight")
            {
                ICoBack.FlowDirection =FlowDirection.RightToLeft;
                ICoFarward.FlowDirection = FlowDirection.RightToLeft;
            }
        }


        /// <summary>
        /// Clicking the language icon opens the combo's list directly.
        /// </summary>
        private void IconLang(object sender, MouseButtonEventArgs e)
        {
            CmbLanguage.IsDropDownOpen = true;
        }
        #endregion

        #region btn Menus List MoshafsListUC
        /// <summary>
        /// Toggles the left drawer. Closing it clears every footer toggle. Opening it shows the
        /// reused MoshafsListUC in the side frame, navigating only if a list is not already shown,
        /// and scrolls to the selected mushaf. The side frame width is set to 370 in both cases.
        /// </summary>
        private void RdbtnMoshafList_Click(object sender, RoutedEventArgs e)
            {
                if (HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
                {
                    HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = false;
                activeUnactiveIcons();
            }
            else
                {
                    HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = true;
                if (HomePage.frameRightSideCode.Content is not MoshafsListUC)
                {
                    HomePage.frameRightSideCode.Navigate(moshafsListUC);
                }
                // Frame.Navigate completes asynchronously, so right after a navigation Content can
                // still hold the old page; the cast then yields null and the field instance is
                // scrolled instead.
                MoshafsListUC temp = HomePage.frameRightSideCode.Content as MoshafsListUC;
                if (temp != null)
                {
                    temp.lstMoshaf.ScrollIntoView(temp.lstMoshaf.SelectedItem);
                }
                else
                {
                    moshafsListUC.lstMoshaf.ScrollIntoView(moshafsListUC.lstMoshaf.SelectedItem);
                }
                }
                HomePage.frameRightSideCode.Width = 370;
            }
            #endregion

            #region btn ZoomImage
            /// <summary>
            /// The slider value is truncated to a whole zoom level, for example 3.7 becomes 3,
            /// before the pages are resized.
            /// </summary>
            private void sldZoom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
            {
                App.QuranSetting.SliderZoom= (long)sldZoom.Value;
                ZoomQuranPage();  
            }

            /// <summary>
            /// The buttons keep the level between 0 and 10: decreasing returns once the level is
            /// below 1, and increasing returns once it is above 9.
            /// </summary>
            private void btnZoomDecrease_Click(object sender, RoutedEventArgs e)
            {

                if (App.QuranSetting.SliderZoom < 1)
                {
                    return;
                }
                App.QuranSetting.SliderZoom -= 1;
                sldZoom.Value = App.QuranSetting.SliderZoom;
                ZoomQuranPage();  
            }

            private void btnZoomIncrease_Click(object sender, RoutedEventArgs e)
            {
                if (App.QuranSetting.SliderZoom > 9)
                {
                    return;
                }
                App.QuranSetting.SliderZoom += 1;
                sldZoom.Value= App.QuranSetting.SliderZoom;
                ZoomQuranPage();
            }

            /// <summary>
            /// Applies the zoom level to whatever is shown: the two QuranView1 pages when the
            /// two-page toggle is on, and each page control of the list, tafseer or tarjama view
            /// for the matching ActivePage. The zoom percent is 100 + 10 × level and the width is
            /// App.QuranSetting.Width + 25 × level, while the height stays at
            /// App.QuranSetting.Hight. Example: level 3 gives 130 percent and Width + 75.
            /// </summary>
            public void ZoomQuranPage()
            {
                if (displyTowPag.IsChecked == true)
                {
                    QuranView1.QuranViewUCCodeRight.flowDocumentScrollViewer.Zoom = 100 + (10 * App.QuranSetting.SliderZoom);
                    QuranView1.QuranViewUCCodeRight.flowDocumentScrollViewer.Width = App.QuranSetting.Width + (25 * App.QuranSetting.SliderZoom);
                    QuranView1.QuranViewUCCodeRight.flowDocumentScrollViewer.Height = App.QuranSetting.Hight;

                    QuranView1.QuranViewUCCodeLeft.flowDocumentScrollViewer.Zoom = 100 + (10 * App.QuranSetting.SliderZoom);
                    QuranView1.QuranViewUCCodeLeft.flowDocumentScrollViewer.Width = App.QuranSetting.Width + (25 * App.QuranSetting.SliderZoom);
                    QuranView1.QuranViewUCCodeLeft.flowDocumentScrollViewer.Height = App.QuranSetting.Hight;
                }



                if (HomePage.ActivePage == HomePage.PageType.QuranListPage)
                {
                    if (QuranView3.ItemsControlCodeQuranPage != null)
                    {
                        foreach (QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                        {
                            // If the level is above 10 and the list has items, the whole method
                            // returns here, so txtZoomSize keeps its previous text.
                            if (App.QuranSetting.SliderZoom > 10)
                                return;
                            item.flowDocumentScrollViewer.Zoom = 100 + (10 * App.QuranSetting.SliderZoom);
                            item.flowDocumentScrollViewer.Width = App.QuranSetting.Width + (25 * App.QuranSetting.SliderZoom);
                            item.flowDocumentScrollViewer.Height = App.QuranSetting.Hight;
                        }
                    }
                }

                if (HomePage.ActivePage == HomePage.PageType.Tafseer)
                {
                    if (TafseerOpenUCCode.QuranView3.LstBox != null)
                    {
                        foreach (QuranViewUC item in TafseerOpenUCCode.QuranView3.LstBox.Items)
                        {
                            if (App.QuranSetting.SliderZoom > 10)
                                return;
                            item.flowDocumentScrollViewer.Zoom = 100 + (10 * App.QuranSetting.SliderZoom);
                            item.flowDocumentScrollViewer.Width = App.QuranSetting.Width + (25 * App.QuranSetting.SliderZoom);
                            item.flowDocumentScrollViewer.Height = App.QuranSetting.Hight;
                        }
                    }
                }

                if (HomePage.ActivePage == HomePage.PageType.Tarjama)
                {
                    if (TarjamaOpenUCCode.QuranView3.LstBox != null)
                    {
                        foreach (QuranViewUC item in TarjamaOpenUCCode.QuranView3.LstBox.Items)
                        {
                            if (App.QuranSetting.SliderZoom > 10)
                                return;
                            item.flowDocumentScrollViewer.Zoom = 100 + (10 * App.QuranSetting.SliderZoom);
                            item.flowDocumentScrollViewer.Width = App.QuranSetting.Width + (25 * App.QuranSetting.SliderZoom);
                            item.flowDocumentScrollViewer.Height = App.QuranSetting.Hight;
                        }
                    }
                }
                // Level 3 shows " 130 % ".
                txtZoomSize.Text = " " + (100 + (10 * App.QuranSetting.SliderZoom)).ToString() + " % ";
            }


        #endregion
        #endregion

        #region AutomationProperties.KeyTipIds
        /// <summary>
        /// Key tip handlers either open the control or run the same code as a click.
        /// </summary>
        private void CmbLanguage_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            CmbLanguage.IsDropDownOpen = true;
        }
        /// <summary>
        /// Invokes the mushaf list button through its automation peer, asking for the Invoke
        /// pattern and calling it, as a click would.
        /// </summary>
        private void RdbtnMoshafList_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            RadioButtonAutomationPeer T1 = new RadioButtonAutomationPeer(RdbtnMoshafList);
            IInvokeProvider provider = T1.GetPattern(PatternInterface.Invoke) as IInvokeProvider;
            provider.Invoke();
        }
        /// <summary>
        /// Invoking through the ButtonAutomationPeer raises BtnNext's Click, so navigation, saving
        /// and the header update all run.
        /// </summary>
        private void BtnNext_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            ButtonAutomationPeer T1 = new ButtonAutomationPeer(BtnNext);
            IInvokeProvider provider = (IInvokeProvider)T1.GetPattern(PatternInterface.Invoke);
            provider.Invoke();
        }
        /// <summary>
        /// Same as above for BtnBack.
        /// </summary>
        private void BtnBack_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            ButtonAutomationPeer T1 = new ButtonAutomationPeer(BtnBack);
            IInvokeProvider provider = (IInvokeProvider)T1.GetPattern(PatternInterface.Invoke);
            provider.Invoke();
        }
        /// <summary>
        /// Calls the mode switch directly, so the radio button's Checked handler is not used.
        /// </summary>
        private void TabIcon3RadBtn_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            Tab3IconOpration();
        }
        private void TabIcon1RadBtn_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            TabIconOpration();
        }
        /// <summary>
        /// Invokes the zoom-out button through its automation peer so btnZoomDecrease_Click runs
        /// with its lower bound.
        /// </summary>
        private void btnZoomDecrease_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            ButtonAutomationPeer T1 = new ButtonAutomationPeer(btnZoomDecrease);
            IInvokeProvider provider = (IInvokeProvider)T1.GetPattern(PatternInterface.Invoke);
            provider.Invoke();
        }
        /// <summary>
        /// Invokes the zoom-in button so btnZoomIncrease_Click runs with its upper bound.
        /// </summary>
        private void btnZoomIncrease_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            ButtonAutomationPeer T1 = new ButtonAutomationPeer(btnZoomIncrease);
            IInvokeProvider provider = (IInvokeProvider)T1.GetPattern(PatternInterface.Invoke);
            provider.Invoke();
        }
        #endregion

        #region btn Footer and activeUnactiveIcons
        /// <summary>
        /// Re-applies the mode that the two-page toggle shows, two-page if checked and list
        /// otherwise, then clears the footer's other toggles.
        /// </summary>
        private void tabFooter_Click(object sender, RoutedEventArgs e)
            {
                if (displyTowPag.IsChecked == true)
                {
                    TabIconOpration();
                }
                else
                {
                    Tab3IconOpration();

                }
                activeUnactiveIcons();
            }
            /// <summary>
            /// Unchecks every footer toggle icon; the drawer and settings handlers call it when
            /// they close a panel.
            /// </summary>
            public void activeUnactiveIcons()
            {
            btnZoomIncreaseZoom.IsChecked = false;
                btnZoomDecreaseZoom.IsChecked = false;

                RdbtnMoshafList.IsChecked = false;
                DownloadsIcon.IsChecked = false;
                LiveUnactiveIcon.IsChecked = false;
                SettingIcon.IsChecked = false;
                HelpIcon.IsChecked = false;
                LangaugeIcon.IsChecked = false;
            }
            #endregion

            #region Footer Visibility
            /// <summary>
            /// Opens the download manager full screen. ActivePage and PageType come from the static
            /// import of HomePage, the footer and the header's sura list and search are hidden, and
            /// any open drawer is closed.
            /// </summary>
            private void btnDownloadMang_Click(object sender, RoutedEventArgs e)
            {
                ActivePage = PageType.Download;
                HomePage.frameBodyCode.Navigate(new DownloadMangment());
                HomePage.FooterMainUCCode.Visibility = Visibility.Collapsed;
                HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Collapsed;
                HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Collapsed;
                UncheckHeaderIcon();
            }
            #endregion

            #region UncheckHeaderIcon
            /// <summary>
            /// Closes whichever drawers are open and clears the header's section radio buttons, so
            /// none of them shows as active on the full-screen pages.
            /// </summary>
            public void UncheckHeaderIcon()
            {

                if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
                if (HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
                    HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = false;

            HeaderMainUCCode.rdbQuran.IsChecked = false;
                HeaderMainUCCode.rdbTafseer.IsChecked = false;
                HeaderMainUCCode.rdbTarjama.IsChecked = false;
                HeaderMainUCCode.rdbTelawa.IsChecked = false;
                HeaderMainUCCode.rdbAlomQurn.IsChecked = false;
            }
            #endregion

            #region Settng Visibility
            /// <summary>
            /// Stops DownloadPlayer when one exists, then toggles the settings drawer and creates a
            /// new MainSettingsUc each time it opens. It also toggles a page-specific side area:
            /// column 1 of the About, live broadcast or help grid switches between 350 and 1, and
            /// on the AlomQurn section BookPagesUC.GridCheck switches visibility.
            /// </summary>
            private void btnSetting_Click(object sender, RoutedEventArgs e)
            {
                if(DownloadPlayer != null)
                {
                    DownloadPlayer.Stop();
                }
                if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
                {
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
                    activeUnactiveIcons();
                }
                else
                {
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
                    HomePage.frameLeftSideCode.Navigate(new MainSettingsUc());

                }
                if (ActivePage == PageType.about)
                {
                    // Only a width of exactly 350 counts as open; any other width, including the
                    // starting one, is set to 350.
                    if (About.GridWebViewCode.ColumnDefinitions[1].Width.Value == 350)
                        About.GridWebViewCode.ColumnDefinitions[1].Width = new GridLength(1);
                    else
                        About.GridWebViewCode.ColumnDefinitions[1].Width = new GridLength(350);
                }
                else if(ActivePage == PageType.liveBrodcast)
                {
                    if (liveBrodcast.GridWebViewCode.ColumnDefinitions[1].Width.Value == 350)
                        liveBrodcast.GridWebViewCode.ColumnDefinitions[1].Width = new GridLength(1);
                    else
                        liveBrodcast.GridWebViewCode.ColumnDefinitions[1].Width = new GridLength(350);
                }
                else if (ActivePage == PageType.Help)
                {
                    if (HelpAppUC.GridWebViewCode.ColumnDefinitions[1].Width.Value == 350)
                        HelpAppUC.GridWebViewCode.ColumnDefinitions[1].Width = new GridLength(1);
                    else
                        HelpAppUC.GridWebViewCode.ColumnDefinitions[1].Width = new GridLength(350);
                }
                else
                {
                    if (HeaderMainUCCode.rdbAlomQurn.IsChecked == true
                        || HomePage.ActivePage == PageType.AlomQurn)
                    {
                        if (BookPagesUC.GridCheck.Visibility == Visibility.Visible)
                            BookPagesUC.GridCheck.Visibility = Visibility.Collapsed;
                        else
                            BookPagesUC.GridCheck.Visibility = Visibility.Visible;
                    }
                }

            }
            /// <summary>
            /// The handler ignores its sender and arguments, so passing null is enough to run it
            /// from the key tip.
            /// </summary>
            private void btn_MenusList_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
            {
                btnSetting_Click(null, null);
            }
            #endregion

            #region Footer Exit btn
            /// <summary>
            /// Opens the live broadcast page full screen, like the download manager. The About and
            /// Help web views are created if missing and pointed at a fixed local address, which
            /// navigates them away from their content while the broadcast page is shown.
            /// </summary>
            private void btnLiveBrodcast_Click(object sender, RoutedEventArgs e)
            {
                ActivePage = PageType.liveBrodcast;
                HomePage.frameBodyCode.Navigate(new liveBrodcast());
                HomePage.FooterMainUCCode.Visibility = Visibility.Collapsed;
                HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Collapsed;
                HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Collapsed;

                // The static web view is created when null so the Source assignment below has an
                // instance to set.
                if (About.WebView2Code == null)
                {
                    About.WebView2Code = new Microsoft.Web.WebView2.Wpf.WebView2();
                }
                About.WebView2Code.Source = new Uri("http://localhost");

                if (HelpAppUC.WebView2Code == null)
                {
                    HelpAppUC.WebView2Code = new Microsoft.Web.WebView2.Wpf.WebView2();
                }
                HelpAppUC.WebView2Code.Source = new Uri("http://localhost");
                #region close IsRightDrawerOpen
                UncheckHeaderIcon();

                #endregion

            }

            /// <summary>
            /// Runs the click handler, which does not use its arguments.
            /// </summary>
            private void LiveBrodcast_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
            {
                btnLiveBrodcast_Click(null, null);


            }


            #endregion

            #region Header Exit btn
            /// <summary>
            /// Opens the help page full screen and points the About and live broadcast web views at
            /// the same fixed local address, mirroring btnLiveBrodcast_Click.
            /// </summary>
            private void btnHelp_Click(object sender, RoutedEventArgs e)
            {
                ActivePage = PageType.Help;
                HomePage.frameBodyCode.Navigate(new HelpAppUC());
                HomePage.FooterMainUCCode.Visibility = Visibility.Collapsed;
                HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Collapsed;
                HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Collapsed;

                if (About.WebView2Code == null)
                {
                    About.WebView2Code = new Microsoft.Web.WebView2.Wpf.WebView2();
                }
                About.WebView2Code.Source = new Uri("http://localhost");

                if (liveBrodcast.WebView2Code == null)
                {
                    liveBrodcast.WebView2Code = new Microsoft.Web.WebView2.Wpf.WebView2();
                }
                liveBrodcast.WebView2Code.Source = new Uri("http://localhost");
                #region close IsRightDrawerOpen
                UncheckHeaderIcon();

                #endregion

            }

            /// <summary>
            /// Runs the help click handler from the key tip.
            /// </summary>
            private void RdbtnHelp_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
            {
                btnHelp_Click(null, null);
            }

            /// <summary>
            /// The language button opens the combo's list instead of cycling languages itself.
            /// </summary>
            private void btnLangauge_Click(object sender, RoutedEventArgs e)
            {
                CmbLanguage.IsDropDownOpen = true;
            }



        #endregion
    }
}

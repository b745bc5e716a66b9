/*
 * Hosts the Quran reading page. The constructor copies the page's frame, audio player and player
 * text blocks into static fields, settles the default language, sizes the page, navigates the
 * inner frame to the two-page spread and loads the reciter saved in user settings. LoadData is
 * static and writes through those static text blocks and player, so it works only after a
 * QuranView has been constructed. The player toggle keeps the button's checked state in step with
 * the player's visibility. The full-screen toggle hides the host header and footer, rescales
 * App.QuranSetting.Hight and pushes zoom and size into the two viewers published by QuranView1.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MelroBex.Services;
using MelroBex.Sqlite.Engine;
using System.Linq;
using MelroBex.Helpers;
using MelroBex.Sqlite.DataModel;
using MelroBex.Properties;
using Settings = MelroBex.Sqlite.DataModel.settings;

using System.Data;
using System.IO;
using MelroBex.UserControls.Main;
using MelroBex.UserControls;
using MelroBex.Sqlite.UserEngine;

namespace MelroBex.Views
{
    /// <summary>
    /// Interaction logic for QuranView.xaml
    /// </summary>
    public partial class QuranView : Page
    {
        public static Frame frameBodyCode;
        /// <summary>
        /// Static initializers read App.QuranSetting once, when the class is first used, so these
        /// values are a snapshot and do not follow later changes to the settings.
        /// </summary>
        public static long PageNumber = App.QuranSetting.PageID;
        public static int CmBoSelectPage = 1;
        public static long Mushaf_id = App.QuranSetting.MoshafID;
        public static TextBlock ReciterName;
        public static TextBlock RewayaName;
        public static TextBlock SurahName;
        public static TextBlock PlayerUrl;
        public static PlayerUC PlayerUCCode;
        public static System.Windows.Controls.Primitives.ToggleButton btnOpenPlayerPanalCode;

        /// <summary>
        /// Language id used for sura names; the constructor sets it to 1 or 4.
        /// </summary>
        public static int Language_Defult = 1;

        public QuranView()
        {
            InitializeComponent();
            Home.HomePage.ActivePage = Home.HomePage.PageType.QuranOnePage;
            // Publishing these controls in static fields lets LoadData and other pages reach them
            // without an instance; each new QuranView overwrites them.
            frameBodyCode = frameBodyXaml;
            PlayerUCCode = PlayerUC;
            btnOpenPlayerPanalCode = this.btnOpenPlayerPanal;
            ReciterName = PlayerUC.txtReciter;
            RewayaName = PlayerUC.txtRewayaName;
            SurahName = PlayerUC.txtSurahName;

            // Any language id other than 1 is mapped to 4, so a stored value of 3 becomes 4; a
            // non-numeric value makes short.Parse throw.
            short LanguageID = short.Parse(App.AppSettings.LanguageId);
            if (LanguageID != 1)
            {
                LanguageID = 4;
            }
            Language_Defult = LanguageID;
            // The page loaders size the viewers and fonts from Width and Hight, so they are set
            // from the shown window before the first spread is built.
            App.QuranSetting.WidthHightQuranPage();
            frameBodyCode.Navigate(new QuranView1());
            // The saved default keeps the reciter id in setting_value and the rewaya id in type;
            // both are parsed as long.
            var SR = new SqliteDContextServiceUser().Settings.Where(d => d.setting_name == "defultReciterIDRawyaId").FirstOrDefault();
            App.QuranSetting.ReciterID = long.Parse(SR.setting_value);
            App.QuranSetting.RewayID = long.Parse(SR.type);
            LoadData(App.QuranSetting.ReciterID);
        }
        /// <summary>
        /// Loads names and audio for a reciter against the current App.QuranSetting.SuraID. It
        /// stops early, leaving earlier text untouched, when no reciter row exists for the language
        /// or no rewaya name is found, and stops after showing the names when the sura has no
        /// track.
        /// </summary>
        public static void LoadData(long audio_reciters_id)
        {
            // Reciter and rewaya rows are chosen by layout direction: right-to-left uses language
            // 1, otherwise 4.
            int LangID = 4;
            if (Properties.Resources.FlowDirection == "RightToLeft")
            {
                LangID = 1;
            }

            var RecitersList = new SqliteDContextService().audio_reciters.OrderBy(s => s.ID).Where(r => r.audio_reciters_id == audio_reciters_id && r.language_id == LangID).FirstOrDefault();
            if (RecitersList == null)
            {
                return;
            }
            var AudioTitle = new SqliteDContextService().audio_tracks.Where(r => r.audio_reciters_id == RecitersList.audio_reciters_id && r.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
            var rewayaName = new SqliteDContextService().rewaya_trans_name.Where(r => r.rewaya_id == RecitersList.rewaya_id && r.languages_id == LangID).FirstOrDefault();
            // ReciterID is stored before the rewaya check, so it is updated even when the method
            // returns at the next step.
            App.QuranSetting.ReciterID = RecitersList.audio_reciters_id;
            if (rewayaName == null)
            {
                return;
            }
            App.QuranSetting.RewayID = rewayaName.rewaya_id;

            ReciterName.Text = RecitersList.name;
            RewayaName.Text = "  " + rewayaName.translation;
            // Sura name is looked up with Language_Defult first, then with the direction-based
            // language.
            var sura = new SqliteDContextService().sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == Language_Defult).FirstOrDefault();
            if (sura == null)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                     sura = new SqliteDContextService().sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == 1).FirstOrDefault();
                }
                 else
                {
                     sura = new SqliteDContextService().sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == 4).FirstOrDefault();
                }
            }
            SurahName.Text = sura.name;
            if (AudioTitle == null)
            {
                return;
            }
            string Url = "";
            // Local path is BaseDirectory\data\quran\reading\{reciter}\{rewaya}\ plus the text
            // after the last '/' of the track url; a url ending in 'x/001.mp3' gives the file name
            // 001.mp3. If that file is absent, the url itself is handed to the player.
            Url = AppDomain.CurrentDomain.BaseDirectory + @"data\quran\reading\" + audio_reciters_id + @"\" + rewayaName.rewaya_id + @"\" + AudioTitle.url.Remove(0, AudioTitle.url.LastIndexOf("/") + 1);
            if (!File.Exists(Url))
            {
                Url = AudioTitle.url;
            }
            PlayerUCCode.SelectInputFile(Url);
        }
        private void btnOpenPlayerPanal_Click(object sender, RoutedEventArgs e)
        {
            btnOpenPanalOpration();
        }

        /// <summary>
        /// Toggles the player panel and writes IsChecked only when it disagrees with the new
        /// visibility, so the button reflects whether the panel is shown.
        /// </summary>
        public void btnOpenPanalOpration()
        {
            if (PlayerUC.Visibility == Visibility.Visible)
            {
                this.PlayerUC.Visibility = Visibility.Hidden;
                if (this.btnOpenPlayerPanal.IsChecked != false)
                    this.btnOpenPlayerPanal.IsChecked = false;
            }
            else
            {
                if (this.btnOpenPlayerPanal.IsChecked != true)
                    this.btnOpenPlayerPanal.IsChecked = true;
                this.PlayerUC.Visibility = Visibility.Visible;
            }
        }

        private void btnOpenPlayerPanal_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            btnOpenPanalOpration();
        }

        private void btnFullScreen_Click(object sender, RoutedEventArgs e)
        {
            if (btnFullScreen.IsChecked == true)
            {
                Home.HomePage.HeaderMainUCCode.Visibility = Visibility.Hidden;
                Home.HomePage.FooterMainUCCode.Visibility = Visibility.Hidden;

                btnFullScreen.ToolTip = Properties.Resources.CanselComment;

                // Hight is cast to long after scaling, so round trips can lose a unit: 800 becomes
                // 920 and back to 800, but 801 becomes 921 and then 800.
                App.QuranSetting.Hight = (long)(App.QuranSetting.Hight * 1.15);

                QuranView1.QuranViewUCCodeRight.flowDocumentScrollViewer.Zoom = 110;
                QuranView1.QuranViewUCCodeRight.flowDocumentScrollViewer.Height = App.QuranSetting.Hight;
                QuranView1.QuranViewUCCodeLeft.flowDocumentScrollViewer.Zoom = 110;
                QuranView1.QuranViewUCCodeLeft.flowDocumentScrollViewer.Height = App.QuranSetting.Hight;
            }
            else
            {
                Home.HomePage.HeaderMainUCCode.Visibility = Visibility.Visible;
                Home.HomePage.FooterMainUCCode.Visibility = Visibility.Visible;

                btnFullScreen.ToolTip = Properties.Resources.FullPageShow;

                // Dividing by 1.15 undoes the enlargement, and WidthHightQuranPage then recomputes
                // Width and Hight from the window.
                App.QuranSetting.Hight = (long)(App.QuranSetting.Hight / 1.15);
                App.QuranSetting.WidthHightQuranPage();
                // When SliderZoom is below 1 the method returns here, so the viewers' zoom and
                // size and the window state below are left as they are.
                if (App.QuranSetting.SliderZoom < 1)
                    return;
                App.QuranSetting.SliderZoom = App.QuranSetting.SliderZoom - 1;

                Home.HomePage.FooterMainUCCode.sldZoom.Value = 0;

                QuranView1.QuranViewUCCodeRight.flowDocumentScrollViewer.Zoom = 90;
                QuranView1.QuranViewUCCodeRight.flowDocumentScrollViewer.Width = App.QuranSetting.Width;
                QuranView1.QuranViewUCCodeRight.flowDocumentScrollViewer.Height = App.QuranSetting.Hight;

                QuranView1.QuranViewUCCodeLeft.flowDocumentScrollViewer.Zoom = 90;
                QuranView1.QuranViewUCCodeLeft.flowDocumentScrollViewer.Width = App.QuranSetting.Width;
                QuranView1.QuranViewUCCodeLeft.flowDocumentScrollViewer.Height = App.QuranSetting.Hight;

                // Label shows 100 + 10 × SliderZoom percent; SliderZoom 2 gives " 120 % ".
                Home.HomePage.FooterMainUCCode.txtZoomSize.Text = " " + (100 + (10 * App.QuranSetting.SliderZoom)).ToString() + " % ";
            }
            {
                // Reached by both branches unless the early return above was taken.
                if (Application.Current.MainWindow.WindowState != WindowState.Maximized)
                    Application.Current.MainWindow.WindowState = WindowState.Maximized;
            }


        }
    }
}

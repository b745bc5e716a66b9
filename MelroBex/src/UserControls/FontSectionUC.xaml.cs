/*
 * Lets the user pick the font and font size for text pages and a colour theme, and saves the
 * choices to the user SQLite settings table. Font rows are kept per language, with type "font_"
 * plus the current language name. The constructor fills the font-name and size combos, then loads
 * the stored rows into FontSettings and reselects the saved font, size and theme. A combo change
 * made through its open dropdown, or the Save button, goes through SetFont. SetFont saves the rows
 * through the shared db context and pushes the font into application resources at 1.5 times the
 * chosen size. The dark toggle, the theme list and the default button apply a theme through
 * ThemeSelectorService and save it with UpdateSettingDB.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Command;
using MaterialDesignColors;
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.UserEngine;
using MelroBex.Views.Home;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MelroBex.Properties;
using Color = System.Windows.Media.Color;
using FontFamily = System.Windows.Media.FontFamily;
using MahApps.Metro.IconPacks;
using Brushes = System.Windows.Media.Brushes;
using ColorConverter = System.Windows.Media.ColorConverter;
using Swatch = MaterialDesignColors.Swatch;
using MelroBex.Models;
using static MelroBex.Models.FontsApp;
using MelroBex.Views;
using System;
using UserControl = System.Windows.Controls.UserControl;
using Point = System.Windows.Point;
using System.Windows.Controls.Primitives;
using static MelroBex.Views.TafseerView;
using static MelroBex.Views.TarjamaView;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using System.Linq;


namespace MelroBex.UserControls
{
    public  partial class FontSectionUC : UserControl
        
    {
        /// <summary>
        /// Shared context: FontSettings rows are loaded and saved through it, and UpdateSettingDB
        /// queries it too. With EF Core tracking, those queries return the same row instances that
        /// FontSettings holds. The fill methods read through fresh contexts instead.
        /// </summary>
        SqliteDContextServiceUser db = new SqliteDContextServiceUser();
        /// <summary>
        /// Setting rows for the current language, loaded by FillFontSettingsFromDB and edited in
        /// place by SetFont.
        /// </summary>
        private List<settings> FontSettings=new List<settings>();
        /// <summary>
        /// Font names from both GDI+ and WPF families, with no de-duplication, so a family known to
        /// both appears twice.
        /// </summary>
        List<string> FontList=new List<string>();
        /// <summary>
        /// FillFontName must run before FillFontSettingsFromDB, because the latter looks the stored
        /// font up in FontList.
        /// </summary>
        public FontSectionUC()
        {
            InitializeComponent();
            SwatchesProvider swatchesProvider = new SwatchesProvider();
            FillFontName();
            FillFontSize();
            FillFontSettingsFromDB();
        }
        
        /// <summary>
        /// Builds a swatch named "mekkahcolor" from ten grey primary hues and four gold accent
        /// hues, and appends it to items. Each hue pairs a colour with a black or white foreground.
        /// </summary>
        private void AddMainTheam(List<Swatch> items)
        {
            var primaries = new List<Hue>();
            primaries.Add(new Hue("Primary100", (Color)ColorConverter.ConvertFromString("#d1d0ca"), (Color)ColorConverter.ConvertFromString("#000000")));
            primaries.Add(new Hue("Primary200", (Color)ColorConverter.ConvertFromString("#bbbbbb"), (Color)ColorConverter.ConvertFromString("#000000")));
            primaries.Add(new Hue("Primary300", (Color)ColorConverter.ConvertFromString("#aaaaaa"), (Color)ColorConverter.ConvertFromString("#000000")));
            primaries.Add(new Hue("Primary400", (Color)ColorConverter.ConvertFromString("#999999"), (Color)ColorConverter.ConvertFromString("#000000")));
            primaries.Add(new Hue("Primary50", (Color)ColorConverter.ConvertFromString("#888888"), (Color)ColorConverter.ConvertFromString("#ffffff")));
            primaries.Add(new Hue("Primary500", (Color)ColorConverter.ConvertFromString("#666666"), (Color)ColorConverter.ConvertFromString("#ffffff")));
            primaries.Add(new Hue("Primary600", (Color)ColorConverter.ConvertFromString("#555555"), (Color)ColorConverter.ConvertFromString("#ffffff")));
            primaries.Add(new Hue("Primary700", (Color)ColorConverter.ConvertFromString("#505050"), (Color)ColorConverter.ConvertFromString("#ffffff")));
            primaries.Add(new Hue("Primary800", (Color)ColorConverter.ConvertFromString("#444444"), (Color)ColorConverter.ConvertFromString("#ffffff")));
            primaries.Add(new Hue("Primary900", (Color)ColorConverter.ConvertFromString("#333333"), (Color)ColorConverter.ConvertFromString("#ffffff")));


            // The swatch starts with an empty accent list, and the accent hues are added through
            // AccentHues afterwards.
            Swatch mekkahSwatch = new Swatch("mekkahcolor", primaries, new List<Hue>());
          
            mekkahSwatch.AccentHues.Add(new Hue("Accent100", (Color)ColorConverter.ConvertFromString("#fff2cc"), (Color)ColorConverter.ConvertFromString("#000000")));
            mekkahSwatch.AccentHues.Add(new Hue("Accent200", (Color)ColorConverter.ConvertFromString("#ffe599"), (Color)ColorConverter.ConvertFromString("#000000")));
            mekkahSwatch.AccentHues.Add(new Hue("Accent400", (Color)ColorConverter.ConvertFromString("#bda43b"), (Color)ColorConverter.ConvertFromString("#ffffff")));
            mekkahSwatch.AccentHues.Add(new Hue("Accent700", (Color)ColorConverter.ConvertFromString("#bfa22a"), (Color)ColorConverter.ConvertFromString("#ffffff")));

            items.Add(mekkahSwatch);


        }

      

      
        private void SetFont()
        {
            // Both a font and a size must be selected. Otherwise a "required" message is shown
            // (right-to-left when the resource FlowDirection is "RightToLeft") and nothing is
            // saved.
            if (cmbFontTextPages.SelectedItem == null || cmbFontSizeTextPages.SelectedItem == null)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    MessageBox.Show(Properties.Resources.MsgTitleReguerd,
                        Properties.Resources.MsgTitleReguerd, MessageBoxButton.OK, MessageBoxImage.Information,
                        MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
                }
                else
                {
                    MessageBox.Show(Properties.Resources.MsgTitleReguerd, Properties.Resources.MsgTitleReguerd, MessageBoxButton.OK,
                        MessageBoxImage.Information, MessageBoxResult.None);
                }

                return;
            }

            // Requires FontSettings to hold a FontTextPage row and a FontSizeTextPage row for the
            // current language.
            FontSettings.Where(s => s.setting_name == "FontTextPage" && s.type == "font_" + App.AppSettings.LanguageName).FirstOrDefault().setting_value = cmbFontTextPages.SelectedItem.ToString();
            FontSettings.Where(s => s.setting_name == "FontSizeTextPage" && s.type == "font_" + App.AppSettings.LanguageName).FirstOrDefault().setting_value = cmbFontSizeTextPages.SelectedItem.ToString();
            // UpdateRange marks every loaded row as modified, so SaveChanges writes all of them,
            // not only the two changed values.
            db.UpdateRange(FontSettings);
            db.SaveChanges();
            // The chained assignment gives the same FontFamily to the FontTextPage element and to
            // the application resource of the same key.
            Application.Current.Resources["FontTextPage"] = FontTextPage.FontFamily
          = new FontFamily(cmbFontTextPages.SelectedItem.ToString());
            // The size string is scaled for display, e.g. "16" parses to 16 and becomes 24.0. The
            // stored value stays "16".
            Application.Current.Resources["FontSizeTextPage"] = FontTextPage.FontSize
            = double.Parse(cmbFontSizeTextPages.SelectedItem.ToString()) * 1.5;
        }

        public void FillFontName()
        {
            // Requires a stored FontTextPage row for the current language, since QF is
            // dereferenced below.
            var QF = new SqliteDContextServiceUser().Settings.Where(s => s.setting_name == "FontTextPage"&&s.type == "font_" + App.AppSettings.LanguageName).FirstOrDefault();

            FontList.Clear();
            // The list is built as two separately sorted runs: GDI+ names by Name, then WPF
            // families by Source. It is not one sorted list.
            foreach (var item in System.Drawing.FontFamily.Families.OrderBy(x => x.Name).ToList())
            {
                FontList.Add(item.Name);

            }
            foreach (var item in Fonts.SystemFontFamilies.OrderBy(x => x.Source).ToList())
            {
                FontList.Add(item.Source);
            }
            cmbFontTextPages.ItemsSource = FontList;
            // Selection uses string equality, so the stored name must match a family name exactly.
            cmbFontTextPages.SelectedItem = QF.setting_value;

        }
        public void FillFontSize()
        {
            // Requires a stored FontSizeTextPage row for the current language.
            var QF = new SqliteDContextServiceUser().Settings.Where(s => s.setting_name == "FontSizeTextPage" && s.type == "font_" + App.AppSettings.LanguageName).FirstOrDefault();

            // The fixed sizes are strings, so a stored "16" is selected but "16.0" would not match
            // any item.
            List<string> List = new List<string>();
            List.Add("8");
            List.Add("9");
            List.Add("10");
            List.Add("11");
            List.Add("12");
            List.Add("14");
            List.Add("16");
            List.Add("18");
            List.Add("20");
            List.Add("22");
            List.Add("24");
            List.Add("26");
            List.Add("28");
            List.Add("48");
            List.Add("72");
            cmbFontSizeTextPages.ItemsSource = List;
            cmbFontSizeTextPages.SelectedItem = QF.setting_value;
        }
        private void FillFontSettingsFromDB()
        {
            // Loading through the shared db keeps these rows tracked for SetFont's later
            // UpdateRange.
            FontSettings = db.Settings.Where(x => x.type == "font_" + App.AppSettings.LanguageName).ToList();
            // Anything other than exactly six rows for the language returns early. This skips both
            // the font reselection and the theme restore below.
            if (FontSettings.Count != 6)
            {
                return;
            }

            // The stored font and size are reselected only when the stored font name is present in
            // FontList.
            var fontTP = FontList.Where(x => x == FontSettings.Where(s=>s.setting_name== "FontTextPage").FirstOrDefault().setting_value).FirstOrDefault();
            if (fontTP != null)
            {
                cmbFontTextPages.SelectedItem = fontTP;
                // The stored size string is assigned, so it matches one of the size combo's string
                // items.
                cmbFontSizeTextPages.SelectedItem = FontSettings.Where(s => s.setting_name == "FontSizeTextPage").FirstOrDefault().setting_value;
            }

            #region Theme
            // ThemeName is looked up by name alone, so one theme row is shared by all languages.
            var Theme = db.Settings.Where(x => x.setting_name == "ThemeName").FirstOrDefault();
            if (Theme == null) 
            {
                return;
            }
            if (string.IsNullOrEmpty(Theme.setting_value)) { return; }
            // The swatch name is lower-cased but the stored value is not. A stored "blue" matches
            // a swatch "Blue", while a stored "Blue" gives -1.
            int index = new SwatchesProvider().Swatches.ToList().FindIndex(x => x.Name.ToLower() == Theme.setting_value);
            if (index==-1) { return;}
            // lstThemeName_SelectionChanged is detached while SelectedIndex is set, so loading
            // neither writes the settings nor shows a message.
            lstThemeName.SelectionChanged -= lstThemeName_SelectionChanged;
            // The index is applied to lstThemeName, so its items must follow the order of
            // SwatchesProvider.Swatches.
            lstThemeName.SelectedIndex = index;
            lstThemeName.SelectionChanged += lstThemeName_SelectionChanged;

            #endregion
        }

        private void BtnLightDark_Checked(object sender, RoutedEventArgs e)
        {
            // Checked means dark: the "grey" swatch is applied with the dark flag, and the combos'
            // current text is saved with it.
            new ThemeSelectorService().SetTheme("grey", true);
           
            UpdateSettingDB("grey", "True", cmbFontTextPages.Text, cmbFontSizeTextPages.Text);
        }

        private void BtnLightDark_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecked returns to the light "mekkahcolor" swatch.
            new ThemeSelectorService().SetTheme("mekkahcolor", false);
            UpdateSettingDB("mekkahcolor", "False", cmbFontTextPages.Text, cmbFontSizeTextPages.Text);
        }
        /// <summary>
        /// Writes the theme, the dark flag and both font rows in one SaveChanges. ThemeName and
        /// IsDark are matched by name only, the font rows by current language, and all four rows
        /// must exist. isDark is the string "True" or "False". Because db tracks the same instances
        /// that FontSettings holds, this also overwrites those entries with fontStyle and fontSize.
        /// </summary>
        private void UpdateSettingDB(string colorName,string isDark,string fontStyle,string fontSize)
        {
            var theme = db.Settings.Where(x => x.setting_name == "ThemeName").FirstOrDefault();
            var darkOrLight = db.Settings.Where(x => x.setting_name == "IsDark").FirstOrDefault();
            var font = db.Settings.Where(x => x.setting_name == "FontTextPage"&& x.type == "font_" + App.AppSettings.LanguageName).FirstOrDefault();
            var fontSizeDb = db.Settings.Where(x => x.setting_name == "FontSizeTextPage" && x.type == "font_" + App.AppSettings.LanguageName).FirstOrDefault();
            // Each chained assignment updates both the stored row and the in-memory
            // App.AppSettings value.
            theme.setting_value = App.AppSettings.ThemeName = colorName;
            darkOrLight.setting_value = App.AppSettings.IsDark = isDark;
            font.setting_value = fontStyle;
            fontSizeDb.setting_value = fontSize;
            db.Update(theme);
            db.Update(darkOrLight);
            db.Update(font);
            db.Update(fontSizeDb);
            db.SaveChanges();
        }

        private void BtnDefaultTheme_Click(object sender, RoutedEventArgs e)
        {
           
                var font = new SqliteDContextServiceUser().Settings.Where(s => s.setting_name == "FontTextPage" && s.type == "font_" + App.AppSettings.LanguageName).FirstOrDefault();
                var fontSize = new SqliteDContextServiceUser().Settings.Where(s => s.setting_name == "FontSizeTextPage" && s.type == "font_" + App.AppSettings.LanguageName).FirstOrDefault();
                new ThemeSelectorService().SetTheme("mekkahcolor", false);
                // The default font and size depend on LanguageId. "2" gets IRANSansX at 16, "11"
                // gets Mehr Nastaliq Web at 14, "15" gets Bahij Nazanin at 14, and any other id
                // gets Traditional Arabic at 18.
                if (App.AppSettings.LanguageId == "2")
                {
                    // The defaults are saved first and then selected. The combos' handlers ignore
                    // these selections because their dropdowns are closed.
                    UpdateSettingDB("mekkahcolor", "False", "IRANSansX","16");
                    cmbFontTextPages.SelectedItem = "IRANSansX";
                    cmbFontSizeTextPages.SelectedItem = "16";
                }
                else if (App.AppSettings.LanguageId == "11")
                {
                    UpdateSettingDB("mekkahcolor", "False", "Mehr Nastaliq Web", "14");
                    cmbFontTextPages.SelectedItem = "Mehr Nastaliq Web";
                    cmbFontSizeTextPages.SelectedItem = "14";
                }
                else if (App.AppSettings.LanguageId == "15")
                {
                    UpdateSettingDB("mekkahcolor", "False", "Bahij Nazanin", "14");
                    cmbFontTextPages.SelectedItem = "Bahij Nazanin";
                    cmbFontSizeTextPages.SelectedItem = "14";
                }
                else
                {
                    UpdateSettingDB("mekkahcolor", "False", "Traditional Arabic", "18");
                    cmbFontTextPages.SelectedItem = "Traditional Arabic";
                    cmbFontSizeTextPages.SelectedItem = "18";
                }
                // Unchecking the toggle raises BtnLightDark_Unchecked when it was checked, which
                // saves "mekkahcolor" and the combo text once more.
                BtnLightDark.IsChecked = false;
                // SetFont saves the selected items again through FontSettings and applies them to
                // the resources. If either selection is null, it shows the required message
                // instead.
                SetFont();
                // The two fill methods reread the stored values through fresh contexts and
                // reselect them.
                FillFontName();
                FillFontSize();

                MessageBox.Show(Properties.Resources.MsgBodyEdit,
                    Properties.Resources.ThamesDefulte, MessageBoxButton.OK,
                    MessageBoxImage.Information);
            
        }

        private void cmbFontSizeTextPages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a change made while the dropdown is open saves. Programmatic SelectedItem
            // assignments in the fill methods and the default button therefore do not trigger
            // SetFont. A keyboard change on a closed combo waits for the Save button.
            if (cmbFontSizeTextPages.IsDropDownOpen == false)
            {
                return;
            }
            SetFont();
        }

        private void cmbFontTextPages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same dropdown-open guard as the size combo.
            if (cmbFontTextPages.IsDropDownOpen == false)
            {
                return;
            }
            SetFont();
        }

        private void lstThemeName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection, such as a cleared list, is ignored.
            if (lstThemeName.SelectedItem == null)
            {
                return;
            }

            // Items are expected to be Swatch instances, since swatchs.Name is read without a null
            // check.
            var swatchs = lstThemeName.SelectedItem as Swatch;

            // Unchecking the dark toggle in between may run its own handler and apply
            // "mekkahcolor", so SetTheme is called again afterwards to put back the chosen swatch.
            new ThemeSelectorService().SetTheme(swatchs.Name, false);
            BtnLightDark.IsChecked = false;
            new ThemeSelectorService().SetTheme(swatchs.Name, false);
            // Saves the swatch name as it stands, with IsDark "False" and the combos' current text
            // as the font values.
            UpdateSettingDB(swatchs.Name, "False", cmbFontTextPages.Text, cmbFontSizeTextPages.Text);

            // The confirmation uses right-to-left options under the same FlowDirection test as
            // elsewhere.
            if (Properties.Resources.FlowDirection == "RightToLeft")
            {
                MessageBox.Show(Properties.Resources.MsgBodyEdit, Properties.Resources.MsgTitleClear, MessageBoxButton.OK,
                    MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
            }
            else
            {
                MessageBox.Show(Properties.Resources.MsgBodyEdit, Properties.Resources.MsgTitleClear, MessageBoxButton.OK,
                    MessageBoxImage.Information, MessageBoxResult.None);
            }
        }

        /// <summary>
        /// Resets the text-page font to Traditional Arabic at 14 × 1.5 = 21 in the resources,
        /// without touching the database. When the Tafseer or Tarjama page is active, that page is
        /// redisplayed at the sura, aya and page held in App.QuranSetting.
        /// </summary>
        private void SetFontDefult()
        {
            FontTextPage.FontName = "Traditional Arabic";
            Application.Current.Resources["FontTextPage"] = FontTextPage.FontFamily
          = new FontFamily("Traditional Arabic");
            Application.Current.Resources["FontSizeTextPage"] = FontTextPage.FontSize
            = double.Parse("14") * 1.5;

            // The HomePage.ActivePage check selects which of the two redisplay calls runs. Any
            // other active page is not redrawn.
            if (HomePage.ActivePage == HomePage.PageType.Tafseer)
            {
                TafseerOpenUCCode.DisplayTafseerPageBySuraAndAya(new surah() { surah_id = App.QuranSetting.SuraID }, new ayah() { ayah_number = App.QuranSetting.AyaID, page_id = App.QuranSetting.PageID, surah_id = App.QuranSetting.SuraID }, null, false, false);
            }
            else if (HomePage.ActivePage == HomePage.PageType.Tarjama)
            {
                TarjamaOpenUCCode.DisplayTarjamaPageBySuraAndAya(new surah() { surah_id = App.QuranSetting.SuraID }, new ayah() { ayah_number = App.QuranSetting.AyaID, page_id = App.QuranSetting.PageID, surah_id = App.QuranSetting.SuraID }, null, false, false);
            }
        }


        /// <summary>
        /// Checks the font and size separately, so the right-to-left message can name the missing
        /// field by appending FontType or FontSize after " ... ". When both are set, SetFont saves
        /// and applies them, and a confirmation follows.
        /// </summary>
        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            

            if (cmbFontTextPages.SelectedItem == null)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    MessageBox.Show(Properties.Resources.MsgTitleReguerd+" ... "+ Properties.Resources.FontType,
                        Properties.Resources.MsgTitleReguerd, MessageBoxButton.OK, MessageBoxImage.Information,
                        MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
                }
                else
                {
                    MessageBox.Show(Properties.Resources.MsgTitleReguerd, Properties.Resources.MsgTitleReguerd, MessageBoxButton.OK,
                        MessageBoxImage.Information, MessageBoxResult.None);
                }

                return;
            }
            if (cmbFontSizeTextPages.SelectedItem == null)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    MessageBox.Show(Properties.Resources.MsgTitleReguerd + " ... " + Properties.Resources.FontSize,
                        Properties.Resources.MsgTitleReguerd, MessageBoxButton.OK, MessageBoxImage.Information,
                        MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
                }
                else
                {
                    MessageBox.Show(Properties.Resources.MsgTitleReguerd, Properties.Resources.MsgTitleReguerd, MessageBoxButton.OK,
                        MessageBoxImage.Information, MessageBoxResult.None);
                }

                return;
            }
            SetFont();
            // This confirmation uses the same title resource as the default button's message.
            MessageBox.Show(Properties.Resources.MsgBodyEdit,Properties.Resources.ThamesDefulte,MessageBoxButton.OK,MessageBoxImage.Information);
        }
    }
}

/*
 * Installs the font files shipped under the application's styles\fonts folder into the Windows
 * Fonts folder, then loads the user's per-language font choices into the FontsApp slots and the
 * WPF application resources. Installing a font copies the file, reads its family name through a
 * PrivateFontCollection, adds it to the session with the gdi32 AddFontResource call and records it
 * under the HKLM Fonts registry key. Both copy and registry write need write access, so an access
 * failure shows a warning box and gives 0. The two scan methods compare each bundled file's family
 * with the installed families and register only the missing ones. GetFont runs the full scan
 * first, then reads settings rows of type "font_" plus the language name, seeding them when
 * absent, and applies six name/size pairs with each size multiplied by 1.5.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using MelroBex.Models;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.UserEngine;
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using Newtonsoft.Json;

namespace MelroBex.Services
{
    /// <summary>
    /// Every member is static, so the class is used without an instance and all callers share the
    /// one settings context below.
    /// </summary>
    public class FontService
    {
        /// <summary>
        /// Created once when the type is first used and kept for the process lifetime; GetFont both
        /// reads settings through it and adds rows and saves through it.
        /// </summary>
        static SqliteDContextServiceUser db = new SqliteDContextServiceUser();

        /// <summary>
        /// Public binding to the gdi32 AddFontResource export, the same function as the private
        /// binding below; it returns the number of fonts added, or 0 on failure.
        /// </summary>
        [DllImport("gdi32", EntryPoint = "AddFontResource")]
        public static extern int AddFontResourceA(string lpFileName);

        /// <summary>
        /// Private binding used by both RegisterFont overloads; it makes the font file available to
        /// the current session without a restart.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "AddFontResource")]
        static extern int AddFontResource(string lpszFilename);
        /// <summary>
        /// Binding to the gdi32 CreateScalableFontResource export, which builds a font resource
        /// file from a font file; the first argument is the hidden flag and the remaining three are
        /// paths.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "CreateScalableFontResource")]
        static extern int CreateScalableFontResource(
            uint fdwHidden,
            string lpszFontRes,
            string lpszFontFile,
            string lpszCurrentPath);

        /// <summary>
        /// Installs one bundled font by bare file name from the styles\fonts\&lt;lang&gt; folder.
        /// It returns the AddFontResource count, and 0 when the file was already in the Fonts
        /// folder, when the copy was refused, or when GDI added nothing. If the file is already
        /// present, nothing else runs: no session load and no registry entry.
        /// </summary>
        public static int RegisterFont(string contentFontName, string lang)
        {
            // contentFontName is expected to be a bare file name here, so the target is simply the
            // Windows Fonts folder plus that name.
            string fonts = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts),
                           contentFontName);
            // Stays 0 for the already-installed path, so callers cannot tell "already there" from
            // "failed" by the return value.
            int addFontResourceResult = 0;
            // The existence of the target file is the only test; a file present in the Fonts
            // folder but not loaded is left alone by this overload.
            if (!File.Exists(fonts))
            {
                try
                {
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "styles", "fonts",lang, contentFontName), fonts);
                }
                catch(UnauthorizedAccessException ex)
                {
                    // The Remove/LastIndexOf pair strips everything up to the last backslash; with
                    // a bare name LastIndexOf gives -1, so Remove(0, 0) keeps the whole name. The
                    // box is shown on the default desktop so it appears even without an owner
                    // window.
                    MessageBox.Show(ex.Message + "\r\n \"" + contentFontName.Remove(0, contentFontName.LastIndexOf("\\") + 1) + "\"\n\n" + MelroBex.Properties.Resources.PlzRunAppAsAdmin, "Run as admin", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                    return 0;
                }
                // The family name comes from the font file itself, not from the file name, because
                // that is the name the registry entry and installed-family lookups use.
                PrivateFontCollection fontCol = new PrivateFontCollection();
                fontCol.AddFontFile(fonts);
                string fontFamilyName = fontCol.Families[0].Name;

                // Loads the copied file from the Fonts folder into the GDI font table for this
                // session; the count returned becomes this method's result.
                addFontResourceResult =
                AddFontResource(fonts);
                Marshal.GetLastWin32Error();
                // Writes family name → file name under the machine Fonts key so Windows loads the
                // font at later logons; this write is outside the try, so a refused registry write
                // throws to the caller after the file was already copied and added.
                Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Fonts", fontFamilyName, contentFontName, RegistryValueKind.String);
            }
            // A positive value means at least one font from the file was added for this session.
            return addFontResourceResult;
        }
        /// <summary>
        /// Installs a font from a full source path, as produced by the recursive scan in
        /// IsInstallAppFonts. Unlike the other overload, it loads and registers the font even when
        /// the file already sits in the Fonts folder. It returns the AddFontResource count, or 0
        /// when the copy or the registry write fails.
        /// </summary>
        public static int RegisterFont(string contentFontName)
        {
            // Keeps only the part after the last backslash, e.g. "C:\app\styles\fonts\fa\a.ttf"
            // gives "a.ttf", so the target is <Fonts folder>\a.ttf.
            string fonts = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts),
                           contentFontName.Remove(0, contentFontName.LastIndexOf("\\") + 1));
            int addFontResourceResult = 0;
            if (!File.Exists(fonts))
            {
                try
                {
                    // Copies straight from the given full path; the existing-file check above
                    // means a newer bundled file never replaces one already installed.
                    File.Copy(contentFontName, fonts);
                }
                catch (UnauthorizedAccessException ex)
                {
                    // Same warning as the other overload but without the exception text; returning
                    // 0 makes IsInstallAppFonts stop its scan and report false.
                    MessageBox.Show("\r\n \"" + contentFontName.Remove(0, contentFontName.LastIndexOf("\\") + 1) + "\"\n\n" + MelroBex.Properties.Resources.PlzRunAppAsAdmin, "Run as admin", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                    return 0;
                }
            }


            // Runs whether or not the copy happened, so a file that was in the Fonts folder but
            // whose family was not installed still gets loaded here.
            PrivateFontCollection fontCol = new PrivateFontCollection();
            fontCol.AddFontFile(fonts);
            string fontFamilyName = fontCol.Families[0].Name;
            addFontResourceResult =
            AddFontResource(fonts);
            // The value returned by this call is discarded.
            Marshal.GetLastWin32Error();
            // The third argument is GetValue's default, returned when no value with this family
            // name exists; its ToString() is "String", so the branch runs when the family has no
            // registry entry yet. If the key itself is missing, GetValue returns null and ToString
            // throws.
            if (Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Fonts", fontFamilyName, RegistryValueKind.String).ToString() == "String")
            {
                try
                {
                    // Stores the bare file name, matching how the Fonts key refers to files inside
                    // the Fonts folder.
                    Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Fonts", fontFamilyName, contentFontName.Remove(0, contentFontName.LastIndexOf("\\") + 1), RegistryValueKind.String);
                }
                catch (Exception ex)
                {
                    // Any exception from the registry write lands here, typically from lacking
                    // rights to HKLM; the font stays added for the session even though the method
                    // reports 0.
                    MessageBox.Show(ex.Message + "\r\n \"" + contentFontName.Remove(0, contentFontName.LastIndexOf("\\") + 1) + "\"\n\n" + MelroBex.Properties.Resources.PlzRunAppAsAdmin, "Run as admin", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                    return 0; ;
                }
            }
            // When the registry entry already existed, the AddFontResource count is returned
            // unchanged.
            return addFontResourceResult;
        }
        /// <summary>
        /// Registers the missing fonts of a single language folder (top level only, no subfolders).
        /// It returns true both when the folder is absent and after the loop, and results from
        /// RegisterFont are not checked.
        /// </summary>
        public static bool IsInstallAppFontsByLang(string lang)
        {
            // The path is built by plain concatenation; BaseDirectory usually ends with a
            // backslash, giving a doubled separator, which Windows path handling accepts.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\styles\\fonts\\" + lang))
            {
                return true;
            }
            // Every file in the folder is opened as a font, so any non-font file placed there goes
            // through AddFontFile as well.
            foreach (string font in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + "\\styles\\fonts\\" + lang))
            {
                // A fresh collection per file keeps Families[0] tied to the current file rather
                // than to earlier ones.
                PrivateFontCollection fontCol = new PrivateFontCollection();
                fontCol.AddFontFile(font);
                // A family counts as installed when any installed family has exactly the same
                // name; the match is case-sensitive string equality.
                if (System.Drawing.FontFamily.Families.Where(x => x.Name == fontCol.Families[0].Name).FirstOrDefault() == null)
                {
                    // Passes the bare file name together with lang, so the file is copied from
                    // styles\fonts\<lang> by the first RegisterFont overload.
                    RegisterFont(font.Remove(0, font.LastIndexOf("\\") + 1), lang);
                }
            }
            return true;
        }
        /// <summary>
        /// Scans styles\fonts and all its subfolders, registering each file whose family is not
        /// installed. It returns false as soon as one registration gives 0, leaving later files
        /// unprocessed, and true otherwise, including when the folder does not exist.
        /// </summary>
        public static bool IsInstallAppFonts()
        {
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\styles\\fonts\\"))
            {
                return true;
            }
            // "*.*" with AllDirectories covers every language subfolder, and also any file placed
            // directly in styles\fonts.
            foreach (string font in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + "\\styles\\fonts\\", "*.*", SearchOption.AllDirectories))
            {
                PrivateFontCollection fontCol = new PrivateFontCollection();
                fontCol.AddFontFile(font);
                // Fonts already visible to the system are skipped entirely, so on a machine with
                // everything installed no copy, GDI call or registry access happens.
                if (System.Drawing.FontFamily.Families.Where(x => x.Name == fontCol.Families[0].Name).FirstOrDefault() == null)
                {
                    // 0 covers a refused copy, a refused registry write and an AddFontResource
                    // failure alike; the stray semicolon after the block is an empty statement.
                    if (RegisterFont(font) == 0)
                    {
                        return false;
                    };
                }
            }
            return true;
        }
        /// <summary>
        /// Loads the font settings for the current language and applies them. It fills FontName,
        /// FontSize and FontFamily on each FontsApp slot and mirrors size and family into
        /// Application.Current.Resources under keys named after the slot. Resource keys are
        /// replaced, not merged, so calling it again after a settings change overwrites all twelve
        /// keys.
        /// </summary>
        public static void GetFont()
        {

            // Runs first so bundled font files are installed before any FontFamily is built from a
            // name; its true/false result is not used.
            FontService.IsInstallAppFonts();
            // Settings for a language are the rows whose type is "font_" plus the language name,
            // e.g. "font_fa".
            List<settings> settingsges = db.Settings.Where(x => x.type == "font_" + App.AppSettings.LanguageName).ToList();
            if (settingsges.Count == 0)
            {
                // When no rows exist for the language, FontsApp.DefaultFonts gets a chance to
                // create them before the query is repeated.
                FontsApp.DefaultFonts();
                settingsges = db.Settings.Where(x => x.type == "font_" + App.AppSettings.LanguageName).ToList();
                if (settingsges.Count == 0)
                {
                    // Last fallback: the rows of type "font_default" are used as a template for
                    // this language.
                    settingsges = db.Settings.Where(x => x.type == "font_default").ToList();

                    foreach (settings settingged in settingsges)
                    {
                        // Each template row is duplicated with the language-specific type, so the
                        // next call finds its own rows and the template rows stay unchanged.
                        db.Settings.Add(new settings() { setting_name = settingged.setting_name, setting_value = settingged.setting_value, type = "font_" + App.AppSettings.LanguageName });
                    }
                    // After saving, settingsges still holds the font_default rows; their names and
                    // values match the new rows, so the lookups below give the same results.
                    db.SaveChanges();
                }
            }
            // Right-to-left locales pick their fallback family by language name; left-to-right
            // locales share one fallback. Stored settings always take precedence over these
            // fallbacks.
            if (Properties.Resources.FlowDirection == "RightToLeft")/*locale rtl */
            {
                // Each language branch below runs the same six steps with its own fallback name:
                // look up a name row and a size row, fall back when a row is missing, scale the
                // size, then update FontsApp and the resources.
                if (App.AppSettings.LanguageName=="fa")
                {
                    #region FontTextPage
                    // FirstOrDefault returns the first matching row, so when duplicate
                    // setting_name rows exist only the first is used.
                    settings set = settingsges.Where(x => x.setting_name == "FontTextPage").FirstOrDefault();
                    settings setSize = settingsges.Where(x => x.setting_name == "FontSizeTextPage").FirstOrDefault();
                    FontsApp.FontTextPage.FontName = set != null ? set.setting_value : "IRANSansX";
                    // Stored sizes are scaled by 1.5, e.g. a stored "12" gives 18 and the fallback
                    // "14" gives 21. double.Parse uses the current culture and throws
                    // FormatException on non-numeric text, which stops GetFont with earlier slots
                    // already changed.
                    double fontSizeSel = (double.Parse(setSize != null ? setSize.setting_value : "14") * 1.5);
                    FontsApp.FontTextPage.FontSize = fontSizeSel;
                    // The scaled value, not the stored one, is what goes into the resource
                    // dictionary.
                    Application.Current.Resources["FontSizeTextPage"] = fontSizeSel;
                    // A new FontFamily is built from the chosen name each time; the same instance
                    // is stored both on the slot and under the resource key.
                    FontFamily fff = new FontFamily(FontsApp.FontTextPage.FontName);
                    FontsApp.FontTextPage.FontFamily = fff;
                    Application.Current.Resources["FontTextPage"] = fff;
                    #endregion
                    #region FontFootNote
                    // Footnote slot: same lookup, fallback and 1.5 scaling as the text-page slot,
                    // written to the FontFootNote keys.
                    settings setFootNote = settingsges.Where(x => x.setting_name == "FontFootNote").FirstOrDefault();
                    settings setSizeFootNote = settingsges.Where(x => x.setting_name == "FontSizeFootNote").FirstOrDefault();
                    FontsApp.FontFootNote.FontName = setFootNote != null ? setFootNote.setting_value : "IRANSansX";
                    double fontSizeSelFootNote = (double.Parse(setSizeFootNote != null ? setSizeFootNote.setting_value : "14") * 1.5);
                    FontsApp.FontFootNote.FontSize = fontSizeSelFootNote;
                    Application.Current.Resources["FontSizeFootNote"] = fontSizeSelFootNote;
                    FontFamily fffFootNote = new FontFamily(FontsApp.FontFootNote.FontName);
                    FontsApp.FontFootNote.FontFamily = fffFootNote;
                    Application.Current.Resources["FontFootNote"] = fffFootNote;
                    #endregion
                    #region FontComment
                    // Comment slot; the size row is looked up under "FontSizeComment".
                    settings setCommennt = settingsges.Where(x => x.setting_name == "FontComment").FirstOrDefault();
                    settings setSizeCommonnt = settingsges.Where(x => x.setting_name == "FontSizeComment").FirstOrDefault();
                    FontsApp.FontComment.FontName = setCommennt != null ? setCommennt.setting_value : "IRANSansX";
                    double fontSizeSelCommonnt = (double.Parse(setSizeCommonnt != null ? setSizeCommonnt.setting_value : "14") * 1.5);
                    FontsApp.FontComment.FontSize = fontSizeSelCommonnt;
                    Application.Current.Resources["FontSizeComment"] = fontSizeSelCommonnt;
                    FontFamily fffCommonnt = new FontFamily(FontsApp.FontComment.FontName);
                    FontsApp.FontComment.FontFamily = fffCommonnt;
                    Application.Current.Resources["FontComment"] = fffCommonnt;
                    #endregion
                    #region FontTreeview
                    // Tree-view slot; its local variables are reused by the general-font section
                    // further down.
                    settings setSeting = settingsges.Where(x => x.setting_name == "FontTreeview").FirstOrDefault();
                    settings setSeeting = settingsges.Where(x => x.setting_name == "FontSizeTreeview").FirstOrDefault();
                    FontsApp.FontTreeview.FontName = setSeting != null ? setSeting.setting_value : "IRANSansX";
                    double fontSizeR = (double.Parse(setSeeting != null ? setSeeting.setting_value : "14") * 1.5);
                    FontsApp.FontTreeview.FontSize = fontSizeR;
                    Application.Current.Resources["FontSizeTreeview"] = fontSizeR;
                    FontFamily fffFontSettingTreeview = new FontFamily(FontsApp.FontTreeview.FontName);
                    FontsApp.FontTreeview.FontFamily = fffFontSettingTreeview;
                    Application.Current.Resources["FontTreeview"] = fffFontSettingTreeview;
                    #endregion
                    #region fontSearchResult
                    // Search-result slot, written to the FontSearchResult and FontSizeSearchResult
                    // keys.
                    settings setSearchResult = settingsges.Where(x => x.setting_name == "FontSearchResult").FirstOrDefault();
                    settings setSizeSearchResult = settingsges.Where(x => x.setting_name == "FontSizeSearchResult").FirstOrDefault();
                    FontsApp.FontSearchResult.FontName = setSearchResult != null ? setSearchResult.setting_value : "IRANSansX";
                    double fontSizeSearchResult = (double.Parse(setSizeSearchResult != null ? setSizeSearchResult.setting_value : "14") * 1.5);
                    FontsApp.FontSearchResult.FontSize = fontSizeSearchResult;
                    Application.Current.Resources["FontSizeSearchResult"] = fontSizeSearchResult;
                    FontFamily fffFontSizeSearchResult = new FontFamily(FontsApp.FontSearchResult.FontName);
                    FontsApp.FontSearchResult.FontFamily = fffFontSizeSearchResult;
                    Application.Current.Resources["FontSearchResult"] = fffFontSizeSearchResult;
                    #endregion
                    #region FontGeneral
                    // General slot: setSeting, setSeeting, fontSizeR and fffFontSettingTreeview
                    // are reassigned here, so from this point they hold the general font, not the
                    // tree-view one.
                    setSeting = settingsges.Where(x => x.setting_name == "FontGeneral").FirstOrDefault();
                    setSeeting = settingsges.Where(x => x.setting_name == "FontSizeGeneral").FirstOrDefault();
                    FontsApp.FontGeneral.FontName = setSeting != null ? setSeting.setting_value : "IRANSansX";
                    fontSizeR = (double.Parse(setSeeting != null ? setSeeting.setting_value : "14") * 1.5);
                    FontsApp.FontGeneral.FontSize = fontSizeR;
                    Application.Current.Resources["FontSizeGeneral"] = fontSizeR;
                    // A separate FontFamily instance is created here, so the tree-view resource
                    // set above is not affected by this reassignment.
                    fffFontSettingTreeview = new FontFamily(FontsApp.FontGeneral.FontName);
                    FontsApp.FontGeneral.FontFamily = fffFontSettingTreeview;
                    Application.Current.Resources["FontGeneral"] = fffFontSettingTreeview;
                    #endregion
                }
                else if (App.AppSettings.LanguageName == "ur")
                {
                    #region FontTextPage
                    // This language gets one fallback for the text page and a different fallback
                    // for every other slot.
                    settings set = settingsges.Where(x => x.setting_name == "FontTextPage").FirstOrDefault();
                    settings setSize = settingsges.Where(x => x.setting_name == "FontSizeTextPage").FirstOrDefault();
                    // The text-page fallback differs from the footnote, comment, tree-view,
                    // search-result and general fallbacks in this branch.
                    FontsApp.FontTextPage.FontName = set != null ? set.setting_value : "Mehr Nastaliq Web";
                    double fontSizeSel = (double.Parse(setSize != null ? setSize.setting_value : "14") * 1.5);
                    FontsApp.FontTextPage.FontSize = fontSizeSel;
                    Application.Current.Resources["FontSizeTextPage"] = fontSizeSel;
                    FontFamily fff = new FontFamily(FontsApp.FontTextPage.FontName);
                    FontsApp.FontTextPage.FontFamily = fff;
                    Application.Current.Resources["FontTextPage"] = fff;
                    #endregion
                    #region FontFootNote
                    settings setFootNote = settingsges.Where(x => x.setting_name == "FontFootNote").FirstOrDefault();
                    settings setSizeFootNote = settingsges.Where(x => x.setting_name == "FontSizeFootNote").FirstOrDefault();
                    // The footnote fallback is shared with the comment, tree-view, search-result
                    // and general slots of this branch.
                    FontsApp.FontFootNote.FontName = setFootNote != null ? setFootNote.setting_value : "Nafees_Quran";
                    double fontSizeSelFootNote = (double.Parse(setSizeFootNote != null ? setSizeFootNote.setting_value : "14") * 1.5);
                    FontsApp.FontFootNote.FontSize = fontSizeSelFootNote;
                    Application.Current.Resources["FontSizeFootNote"] = fontSizeSelFootNote;
                    FontFamily fffFootNote = new FontFamily(FontsApp.FontFootNote.FontName);
                    FontsApp.FontFootNote.FontFamily = fffFootNote;
                    Application.Current.Resources["FontFootNote"] = fffFootNote;
                    #endregion
                    #region FontComment
                    settings setCommennt = settingsges.Where(x => x.setting_name == "FontComment").FirstOrDefault();
                    settings setSizeCommonnt = settingsges.Where(x => x.setting_name == "FontSizeComment").FirstOrDefault();
                    FontsApp.FontComment.FontName = setCommennt != null ? setCommennt.setting_value : "Nafees_Quran";
                    double fontSizeSelCommonnt = (double.Parse(setSizeCommonnt != null ? setSizeCommonnt.setting_value : "14") * 1.5);
                    FontsApp.FontComment.FontSize = fontSizeSelCommonnt;
                    Application.Current.Resources["FontSizeComment"] = fontSizeSelCommonnt;
                    FontFamily fffCommonnt = new FontFamily(FontsApp.FontComment.FontName);
                    FontsApp.FontComment.FontFamily = fffCommonnt;
                    Application.Current.Resources["FontComment"] = fffCommonnt;
                    #endregion
                    #region FontTreeview
                    settings setSeting = settingsges.Where(x => x.setting_name == "FontTreeview").FirstOrDefault();
                    settings setSeeting = settingsges.Where(x => x.setting_name == "FontSizeTreeview").FirstOrDefault();
                    FontsApp.FontTreeview.FontName = setSeting != null ? setSeting.setting_value : "Nafees_Quran";
                    double fontSizeR = (double.Parse(setSeeting != null ? setSeeting.setting_value : "14") * 1.5);
                    FontsApp.FontTreeview.FontSize = fontSizeR;
                    Application.Current.Resources["FontSizeTreeview"] = fontSizeR;
                    FontFamily fffFontSettingTreeview = new FontFamily(FontsApp.FontTreeview.FontName);
                    FontsApp.FontTreeview.FontFamily = fffFontSettingTreeview;
                    Application.Current.Resources["FontTreeview"] = fffFontSettingTreeview;
                    #endregion
                    #region fontSearchResult
                    settings setSearchResult = settingsges.Where(x => x.setting_name == "FontSearchResult").FirstOrDefault();
                    settings setSizeSearchResult = settingsges.Where(x => x.setting_name == "FontSizeSearchResult").FirstOrDefault();
                    FontsApp.FontSearchResult.FontName = setSearchResult != null ? setSearchResult.setting_value : "Nafees_Quran";
                    double fontSizeSearchResult = (double.Parse(setSizeSearchResult != null ? setSizeSearchResult.setting_value : "14")*1.5);
                    FontsApp.FontSearchResult.FontSize = fontSizeSearchResult;
                    Application.Current.Resources["FontSizeSearchResult"] = fontSizeSearchResult;
                    FontFamily fffFontSizeSearchResult = new FontFamily(FontsApp.FontSearchResult.FontName);
                    FontsApp.FontSearchResult.FontFamily = fffFontSizeSearchResult;
                    Application.Current.Resources["FontSearchResult"] = fffFontSizeSearchResult;
                    #endregion
                    #region FontGeneral
                    // The general section again reuses the tree-view locals, as in the other
                    // branches.
                    setSeting = settingsges.Where(x => x.setting_name == "FontGeneral").FirstOrDefault();
                    setSeeting = settingsges.Where(x => x.setting_name == "FontSizeGeneral").FirstOrDefault();
                    FontsApp.FontGeneral.FontName = setSeting != null ? setSeting.setting_value : "Nafees_Quran";
                    fontSizeR = (double.Parse(setSeeting != null ? setSeeting.setting_value : "14") * 1.5);
                    FontsApp.FontGeneral.FontSize = fontSizeR;
                    Application.Current.Resources["FontSizeGeneral"] = fontSizeR;
                    fffFontSettingTreeview = new FontFamily(FontsApp.FontGeneral.FontName);
                    FontsApp.FontGeneral.FontFamily = fffFontSettingTreeview;
                    Application.Current.Resources["FontGeneral"] = fffFontSettingTreeview;
                    #endregion
                }
                else if (App.AppSettings.LanguageName == "ps")
                {
                    #region FontTextPage
                    // Every slot in this branch falls back to the same family name.
                    settings set = settingsges.Where(x => x.setting_name == "FontTextPage").FirstOrDefault();
                    settings setSize = settingsges.Where(x => x.setting_name == "FontSizeTextPage").FirstOrDefault();
                    FontsApp.FontTextPage.FontName = set != null ? set.setting_value : "Bahij Nazanin";
                    double fontSizeSel = (double.Parse(setSize != null ? setSize.setting_value : "14") * 1.5);
                    FontsApp.FontTextPage.FontSize = fontSizeSel;
                    Application.Current.Resources["FontSizeTextPage"] = fontSizeSel;
                    FontFamily fff = new FontFamily(FontsApp.FontTextPage.FontName);
                    FontsApp.FontTextPage.FontFamily = fff;
                    Application.Current.Resources["FontTextPage"] = fff;
                    #endregion
                    #region FontFootNote
                    settings setFootNote = settingsges.Where(x => x.setting_name == "FontFootNote").FirstOrDefault();
                    settings setSizeFootNote = settingsges.Where(x => x.setting_name == "FontSizeFootNote").FirstOrDefault();
                    FontsApp.FontFootNote.FontName = setFootNote != null ? setFootNote.setting_value : "Bahij Nazanin";
                    double fontSizeSelFootNote = (double.Parse(setSizeFootNote != null ? setSizeFootNote.setting_value : "14") * 1.5);
                    FontsApp.FontFootNote.FontSize = fontSizeSelFootNote;
                    Application.Current.Resources["FontSizeFootNote"] = fontSizeSelFootNote;
                    FontFamily fffFootNote = new FontFamily(FontsApp.FontFootNote.FontName);
                    FontsApp.FontFootNote.FontFamily = fffFootNote;
                    Application.Current.Resources["FontFootNote"] = fffFootNote;
                    #endregion
                    #region FontComment
                    settings setCommennt = settingsges.Where(x => x.setting_name == "FontComment").FirstOrDefault();
                    settings setSizeCommonnt = settingsges.Where(x => x.setting_name == "FontSizeComment").FirstOrDefault();
                    FontsApp.FontComment.FontName = setCommennt != null ? setCommennt.setting_value : "Bahij Nazanin";
                    double fontSizeSelCommonnt = (double.Parse(setSizeCommonnt != null ? setSizeCommonnt.setting_value : "14") * 1.5);
                    FontsApp.FontComment.FontSize = fontSizeSelCommonnt;
                    Application.Current.Resources["FontSizeComment"] = fontSizeSelCommonnt;
                    FontFamily fffCommonnt = new FontFamily(FontsApp.FontComment.FontName);
                    FontsApp.FontComment.FontFamily = fffCommonnt;
                    Application.Current.Resources["FontComment"] = fffCommonnt;
                    #endregion
                    #region FontTreeview
                    settings setSeting = settingsges.Where(x => x.setting_name == "FontTreeview").FirstOrDefault();
                    settings setSeeting = settingsges.Where(x => x.setting_name == "FontSizeTreeview").FirstOrDefault();
                    FontsApp.FontTreeview.FontName = setSeting != null ? setSeting.setting_value : "Bahij Nazanin";
                    double fontSizeR = (double.Parse(setSeeting != null ? setSeeting.setting_value : "14") * 1.5);
                    FontsApp.FontTreeview.FontSize = fontSizeR;
                    Application.Current.Resources["FontSizeTreeview"] = fontSizeR;
                    FontFamily fffFontSettingTreeview = new FontFamily(FontsApp.FontTreeview.FontName);
                    FontsApp.FontTreeview.FontFamily = fffFontSettingTreeview;
                    Application.Current.Resources["FontTreeview"] = fffFontSettingTreeview;
                    #endregion
                    #region fontSearchResult
                    settings setSearchResult = settingsges.Where(x => x.setting_name == "FontSearchResult").FirstOrDefault();
                    settings setSizeSearchResult = settingsges.Where(x => x.setting_name == "FontSizeSearchResult").FirstOrDefault();
                    FontsApp.FontSearchResult.FontName = setSearchResult != null ? setSearchResult.setting_value : "Bahij Nazanin";
                    double fontSizeSearchResult = (double.Parse(setSizeSearchResult != null ? setSizeSearchResult.setting_value : "14") * 1.5);
                    FontsApp.FontSearchResult.FontSize = fontSizeSearchResult;
                    Application.Current.Resources["FontSizeSearchResult"] = fontSizeSearchResult;
                    FontFamily fffFontSizeSearchResult = new FontFamily(FontsApp.FontSearchResult.FontName);
                    FontsApp.FontSearchResult.FontFamily = fffFontSizeSearchResult;
                    Application.Current.Resources["FontSearchResult"] = fffFontSizeSearchResult;
                    #endregion
                    #region FontGeneral
                    // General slot for this branch, again reusing the tree-view variables.
                    setSeting = settingsges.Where(x => x.setting_name == "FontGeneral").FirstOrDefault();
                    setSeeting = settingsges.Where(x => x.setting_name == "FontSizeGeneral").FirstOrDefault();
                    FontsApp.FontGeneral.FontName = setSeting != null ? setSeting.setting_value : "Bahij Nazanin";
                    fontSizeR = (double.Parse(setSeeting != null ? setSeeting.setting_value : "14") * 1.5);
                    FontsApp.FontGeneral.FontSize = fontSizeR;
                    Application.Current.Resources["FontSizeGeneral"] = fontSizeR;
                    fffFontSettingTreeview = new FontFamily(FontsApp.FontGeneral.FontName);
                    FontsApp.FontGeneral.FontFamily = fffFontSettingTreeview;
                    Application.Current.Resources["FontGeneral"] = fffFontSettingTreeview;
                    #endregion
                }
                else
                {
                    #region FontTextPage
                    // Any other right-to-left language uses this branch, with one fallback family
                    // shared by all six slots.
                    settings set = settingsges.Where(x => x.setting_name == "FontTextPage").FirstOrDefault();
                    settings setSize = settingsges.Where(x => x.setting_name == "FontSizeTextPage").FirstOrDefault();
                    FontsApp.FontTextPage.FontName = set != null ? set.setting_value : "Frutiger LT Arabic";
                    double fontSizeSel = (double.Parse(setSize != null ? setSize.setting_value : "14") * 1.5);
                    FontsApp.FontTextPage.FontSize = fontSizeSel;
                    Application.Current.Resources["FontSizeTextPage"] = fontSizeSel;
                    FontFamily fff = new FontFamily(FontsApp.FontTextPage.FontName);
                    FontsApp.FontTextPage.FontFamily = fff;
                    Application.Current.Resources["FontTextPage"] = fff;
                    #endregion
                    #region FontFootNote
                    settings setFootNote = settingsges.Where(x => x.setting_name == "FontFootNote").FirstOrDefault();
                    settings setSizeFootNote = settingsges.Where(x => x.setting_name == "FontSizeFootNote").FirstOrDefault();
                    FontsApp.FontFootNote.FontName = setFootNote != null ? setFootNote.setting_value : "Frutiger LT Arabic";
                    double fontSizeSelFootNote = (double.Parse(setSizeFootNote != null ? setSizeFootNote.setting_value : "14") * 1.5);
                    FontsApp.FontFootNote.FontSize = fontSizeSelFootNote;
                    Application.Current.Resources["FontSizeFootNote"] = fontSizeSelFootNote;
                    FontFamily fffFootNote = new FontFamily(FontsApp.FontFootNote.FontName);
                    FontsApp.FontFootNote.FontFamily = fffFootNote;
                    Application.Current.Resources["FontFootNote"] = fffFootNote;
                    #endregion
                    #region FontComment
                    settings setCommennt = settingsges.Where(x => x.setting_name == "FontComment").FirstOrDefault();
                    settings setSizeCommonnt = settingsges.Where(x => x.setting_name == "FontSizeComment").FirstOrDefault();
                    FontsApp.FontComment.FontName = setCommennt != null ? setCommennt.setting_value : "Frutiger LT Arabic";
                    double fontSizeSelCommonnt = (double.Parse(setSizeCommonnt != null ? setSizeCommonnt.setting_value : "14") * 1.5);
                    FontsApp.FontComment.FontSize = fontSizeSelCommonnt;
                    Application.Current.Resources["FontSizeComment"] = fontSizeSelCommonnt;
                    FontFamily fffCommonnt = new FontFamily(FontsApp.FontComment.FontName);
                    FontsApp.FontComment.FontFamily = fffCommonnt;
                    Application.Current.Resources["FontComment"] = fffCommonnt;
                    #endregion
                    #region FontTreeview
                    settings setSeting = settingsges.Where(x => x.setting_name == "FontTreeview").FirstOrDefault();
                    settings setSeeting = settingsges.Where(x => x.setting_name == "FontSizeTreeview").FirstOrDefault();
                    FontsApp.FontTreeview.FontName = setSeting != null ? setSeting.setting_value : "Frutiger LT Arabic";
                    double fontSizeR = (double.Parse(setSeeting != null ? setSeeting.setting_value : "14") * 1.5);
                    FontsApp.FontTreeview.FontSize = fontSizeR;
                    Application.Current.Resources["FontSizeTreeview"] = fontSizeR;
                    FontFamily fffFontSettingTreeview = new FontFamily(FontsApp.FontTreeview.FontName);
                    FontsApp.FontTreeview.FontFamily = fffFontSettingTreeview;
                    Application.Current.Resources["FontTreeview"] = fffFontSettingTreeview;
                    #endregion
                    #region fontSearchResult
                    settings setSearchResult = settingsges.Where(x => x.setting_name == "FontSearchResult").FirstOrDefault();
                    settings setSizeSearchResult = settingsges.Where(x => x.setting_name == "FontSizeSearchResult").FirstOrDefault();
                    FontsApp.FontSearchResult.FontName = setSearchResult != null ? setSearchResult.setting_value : "Frutiger LT Arabic";
                    double fontSizeSearchResult = (double.Parse(setSizeSearchResult != null ? setSizeSearchResult.setting_value : "14") * 1.5);
                    FontsApp.FontSearchResult.FontSize = fontSizeSearchResult;
                    Application.Current.Resources["FontSizeSearchResult"] = fontSizeSearchResult;
                    FontFamily fffFontSizeSearchResult = new FontFamily(FontsApp.FontSearchResult.FontName);
                    FontsApp.FontSearchResult.FontFamily = fffFontSizeSearchResult;
                    Application.Current.Resources["FontSearchResult"] = fffFontSizeSearchResult;
                    #endregion
                    #region FontGeneral
                    // General slot for the remaining right-to-left languages; same variable reuse
                    // as above.
                    setSeting = settingsges.Where(x => x.setting_name == "FontGeneral").FirstOrDefault();
                    setSeeting = settingsges.Where(x => x.setting_name == "FontSizeGeneral").FirstOrDefault();
                    FontsApp.FontGeneral.FontName = setSeting != null ? setSeting.setting_value : "Frutiger LT Arabic";
                    fontSizeR = (double.Parse(setSeeting != null ? setSeeting.setting_value : "14") * 1.5);
                    FontsApp.FontGeneral.FontSize = fontSizeR;
                    Application.Current.Resources["FontSizeGeneral"] = fontSizeR;
                    fffFontSettingTreeview = new FontFamily(FontsApp.FontGeneral.FontName);
                    FontsApp.FontGeneral.FontFamily = fffFontSettingTreeview;
                    Application.Current.Resources["FontGeneral"] = fffFontSettingTreeview;
                    #endregion
                }
            }
            else /*locale ltr*/
            {
                #region FontTextPage
                // Left-to-right locales skip the per-language choice; every slot falls back to the
                // same family, and stored rows for the language still override it.
                settings set = settingsges.Where(x => x.setting_name == "FontTextPage").FirstOrDefault();
                settings setSize = settingsges.Where(x => x.setting_name == "FontSizeTextPage").FirstOrDefault();
                FontsApp.FontTextPage.FontName = set != null ? set.setting_value : "Dubai";
                // Same scaling as the right-to-left branches: a missing size row gives 14 × 1.5 =
                // 21.
                double fontSizeSel = (double.Parse(setSize != null ? setSize.setting_value : "14") * 1.5);
                FontsApp.FontTextPage.FontSize = fontSizeSel;
                Application.Current.Resources["FontSizeTextPage"] = fontSizeSel;
                FontFamily fff = new FontFamily(FontsApp.FontTextPage.FontName);
                FontsApp.FontTextPage.FontFamily = fff;
                Application.Current.Resources["FontTextPage"] = fff;
                #endregion
                #region FontFootNote
                settings setFootNote = settingsges.Where(x => x.setting_name == "FontFootNote").FirstOrDefault();
                settings setSizeFootNote = settingsges.Where(x => x.setting_name == "FontSizeFootNote").FirstOrDefault();
                FontsApp.FontFootNote.FontName = setFootNote != null ? setFootNote.setting_value : "Dubai";
                double fontSizeSelFootNote = (double.Parse(setSizeFootNote != null ? setSizeFootNote.setting_value : "14") * 1.5);
                FontsApp.FontFootNote.FontSize = fontSizeSelFootNote;
                Application.Current.Resources["FontSizeFootNote"] = fontSizeSelFootNote;
                FontFamily fffFootNote = new FontFamily(FontsApp.FontFootNote.FontName);
                FontsApp.FontFootNote.FontFamily = fffFootNote;
                Application.Current.Resources["FontFootNote"] = fffFootNote;
                #endregion
                #region FontComment
                settings setCommennt = settingsges.Where(x => x.setting_name == "FontComment").FirstOrDefault();
                settings setSizeCommonnt = settingsges.Where(x => x.setting_name == "FontSizeComment").FirstOrDefault();
                FontsApp.FontComment.FontName = setCommennt != null ? setCommennt.setting_value : "Dubai";
                double fontSizeSelCommonnt = (double.Parse(setSizeCommonnt != null ? setSizeCommonnt.setting_value : "14") * 1.5);
                FontsApp.FontComment.FontSize = fontSizeSelCommonnt;
                Application.Current.Resources["FontSizeComment"] = fontSizeSelCommonnt;
                FontFamily fffCommonnt = new FontFamily(FontsApp.FontComment.FontName);
                FontsApp.FontComment.FontFamily = fffCommonnt;
                Application.Current.Resources["FontComment"] = fffCommonnt;
                #endregion
                #region FontTreeview
                settings setSeting = settingsges.Where(x => x.setting_name == "FontTreeview").FirstOrDefault();
                settings setSeeting = settingsges.Where(x => x.setting_name == "FontSizeTreeview").FirstOrDefault();
                FontsApp.FontTreeview.FontName = setSeting != null ? setSeting.setting_value : "Dubai";
                double fontSizeR = (double.Parse(setSeeting != null ? setSeeting.setting_value : "14") * 1.5);
                FontsApp.FontTreeview.FontSize = fontSizeR;
                Application.Current.Resources["FontSizeTreeview"] = fontSizeR;
                FontFamily fffFontSettingTreeview = new FontFamily(FontsApp.FontTreeview.FontName);
                FontsApp.FontTreeview.FontFamily = fffFontSettingTreeview;
                Application.Current.Resources["FontTreeview"] = fffFontSettingTreeview;
                #endregion
                #region fontSearchResult
                settings setSearchResult = settingsges.Where(x => x.setting_name == "FontSearchResult").FirstOrDefault();
                settings setSizeSearchResult = settingsges.Where(x => x.setting_name == "FontSizeSearchResult").FirstOrDefault();
                FontsApp.FontSearchResult.FontName = setSearchResult != null ? setSearchResult.setting_value : "Dubai";
                double fontSizeSearchResult = (double.Parse(setSizeSearchResult != null ? setSizeSearchResult.setting_value : "14") * 1.5);
                FontsApp.FontSearchResult.FontSize = fontSizeSearchResult;
                Application.Current.Resources["FontSizeSearchResult"] = fontSizeSearchResult;
                FontFamily fffFontSizeSearchResult = new FontFamily(FontsApp.FontSearchResult.FontName);
                FontsApp.FontSearchResult.FontFamily = fffFontSizeSearchResult;
                Application.Current.Resources["FontSearchResult"] = fffFontSizeSearchResult;
                #endregion
                #region FontGeneral
                // General slot for left-to-right locales, reusing the tree-view variables like
                // every other branch.
                setSeting = settingsges.Where(x => x.setting_name == "FontGeneral").FirstOrDefault();
                setSeeting = settingsges.Where(x => x.setting_name == "FontSizeGeneral").FirstOrDefault();
                FontsApp.FontGeneral.FontName = setSeting != null ? setSeting.setting_value : "Dubai";
                fontSizeR = (double.Parse(setSeeting != null ? setSeeting.setting_value : "14") * 1.5);
                FontsApp.FontGeneral.FontSize = fontSizeR;
                Application.Current.Resources["FontSizeGeneral"] = fontSizeR;
                fffFontSettingTreeview = new FontFamily(FontsApp.FontGeneral.FontName);
                FontsApp.FontGeneral.FontFamily = fffFontSettingTreeview;
                // Last of the twelve resource keys written by each branch; every branch writes the
                // same key set, so consumers find all keys whichever branch ran.
                Application.Current.Resources["FontGeneral"] = fffFontSettingTreeview;
                #endregion
            }
        }
    }
}

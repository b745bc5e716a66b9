using System.Collections;
using System.Globalization;
using MelroBex.Models;
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using WPFLocalizeExtension.Engine;
using Xunit;

namespace MelroBex.Tests;

/// <summary>
/// Start, theme, fonts and UI language: the non-UI cores of App.LoadSettingApp, FooterUC's language
/// switch, FontSectionUC/FontService's settings rows, and the FileService under PersistAndRestoreService.
/// App, FooterUC and FontSectionUC derive from WPF types, so their settings loops are followed here as written.
/// </summary>
[Collection("db")]
public class StartAndSettingsTests
{
    // App.LoadSettingApp, without the App instance: the Settings rows, Enum.Parse(Languages) and the culture.
    private static AppSettings LoadSettingApp(SqliteDContextServiceUser sett)
    {
        var appSettings = new AppSettings();
        foreach (var item in sett.Settings.AsNoTracking().ToList())
        {
            if (item.setting_name == "LangName")
            {
                appSettings.LanguageName = item.setting_value;
                appSettings.LanguageId = ((int)Enum.Parse(typeof(Languages), item.setting_value)).ToString();
            }
            else if (item.setting_name == "IsDark")
            {
                appSettings.IsDark = item.setting_value;
            }
            else if (item.setting_name == "ThemeName")
            {
                appSettings.ThemeName = item.setting_value;
            }
            LocalizeDictionary.Instance.SetCurrentThreadCulture = true;
            LocalizeDictionary.Instance.Culture = CultureInfo.GetCultureInfo(appSettings.LanguageName);
        }
        return appSettings;
    }

    // Runs body in a user DB transaction that is rolled back (other classes read the seeded rows),
    // then puts back the culture App set.
    private static void InRolledBackTransaction(Action<SqliteDContextServiceUser> body)
    {
        var culture = LocalizeDictionary.Instance.Culture;
        using var db = new SqliteDContextServiceUser();
        using var transaction = db.Database.BeginTransaction();
        try { body(db); }
        finally { LocalizeDictionary.Instance.Culture = culture; }
    }

    [Fact]
    public void Start_ReadsSavedSettings_AndSetsTheirCulture()
    {
        InRolledBackTransaction(db =>
        {
            var appSettings = LoadSettingApp(db);

            Assert.Equal(("ar", "1"), (appSettings.LanguageName, appSettings.LanguageId));
            // HomePage.Page_Loaded: SetTheme(ThemeName, IsDark == "True"); the custom palette's name.
            Assert.Equal(("mekkahcolor", "False"), (appSettings.ThemeName, appSettings.IsDark));
            // Properties.Resources looks up with CurrentUICulture (its Culture is never set); its
            // ResourceManager can't be built here (MelroBex.dll carries a PresentationCore attribute).
            Assert.Equal("ar", CultureInfo.CurrentUICulture.Name);
        });
    }

    [Fact]
    public void LanguageSwitch_SavedRow_IsWhatTheNextStartReads()
    {
        InRolledBackTransaction(db =>
        {
            // FooterUC.CmbLanguage_SelectionChanged: the combo item's short_name and languages_id into LangName.
            var en = new SqliteDContextService().languages.Single(l => l.isActive && l.short_name == "en");
            var setting = db.Settings.Where(x => x.setting_name == "LangName").FirstOrDefault();
            setting.setting_value = en.short_name;
            setting.type = en.languages_id.ToString();
            db.Update(setting);
            db.SaveChanges();

            var appSettings = LoadSettingApp(db);

            Assert.Equal("en", appSettings.LanguageName);
            // FooterUC.SelectLang takes LanguageId from the row's type, App from the enum: the same id.
            Assert.Equal(setting.type, appSettings.LanguageId);
            Assert.Equal("en", CultureInfo.CurrentUICulture.Name);
        });
    }

    [Fact]
    public void ActiveLanguages_ParseAtStart_UnknownNameThrows()
    {
        // Every language FooterUC offers must parse at the next start, to the id it saves in type.
        foreach (var lang in new SqliteDContextService().languages.Where(x => x.isActive == true).ToList())
            Assert.Equal(lang.languages_id, (int)Enum.Parse(typeof(Languages), lang.short_name));

        Assert.Throws<ArgumentException>(() => Enum.Parse(typeof(Languages), "fr"));
    }

    [Fact]
    public void ThemeAndFontRows_SavedByFontSection_AreReadBackAtStart()
    {
        InRolledBackTransaction(db =>
        {
            var lang = "font_" + LoadSettingApp(db).LanguageName;
            // FontSectionUC.UpdateSettingDB("grey", "True", font, size): theme rows by name, font rows by language.
            var theme = db.Settings.Where(x => x.setting_name == "ThemeName").FirstOrDefault();
            var darkOrLight = db.Settings.Where(x => x.setting_name == "IsDark").FirstOrDefault();
            var font = db.Settings.Where(x => x.setting_name == "FontTextPage" && x.type == lang).FirstOrDefault();
            var fontSizeDb = db.Settings.Where(x => x.setting_name == "FontSizeTextPage" && x.type == lang).FirstOrDefault();
            theme.setting_value = "grey";
            darkOrLight.setting_value = "True";
            font.setting_value = "Arial";
            fontSizeDb.setting_value = "16";
            db.Update(theme);
            db.Update(darkOrLight);
            db.Update(font);
            db.Update(fontSizeDb);
            db.SaveChanges();

            var appSettings = LoadSettingApp(db);
            Assert.Equal(("grey", "True"), (appSettings.ThemeName, appSettings.IsDark));

            // FontService.GetFont's query; FontSectionUC.FillFontSettingsFromDB wants exactly six rows.
            List<settings> rows = db.Settings.AsNoTracking().Where(x => x.type == lang).ToList();
            Assert.Equal(6, rows.Count);
            Assert.Equal("Arial", rows.Single(x => x.setting_name == "FontTextPage").setting_value);
            Assert.Equal(24, double.Parse(rows.Single(x => x.setting_name == "FontSizeTextPage").setting_value) * 1.5);
        });
    }

    [Fact]
    public void PersistAndRestore_AppProperties_RoundTripThroughFileService()
    {
        // App.AddConfiguration and ViewModelLocator.AddConfiguration: the AppConfig section of appsettings.json.
        var appConfig = new ConfigurationBuilder().SetBasePath(AppContext.BaseDirectory).AddJsonFile("appsettings.json")
            .Build().GetSection(nameof(AppConfig)).Get<AppConfig>();
        var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        var folder = Path.Combine(root, appConfig.ConfigurationsFolder);
        var fileService = new FileService();
        try
        {
            // PersistData saves Application.Current.Properties; SetTheme stored the AppTheme name there.
            fileService.Save(folder, appConfig.AppPropertiesFileName, new Hashtable { ["Theme"] = AppTheme.Dark.ToString() });

            // RestoreData reads an IDictionary back; SetTheme parses the value into AppTheme.
            var properties = fileService.Read<IDictionary>(folder, appConfig.AppPropertiesFileName);
            Assert.Equal(AppTheme.Dark, (AppTheme)Enum.Parse(typeof(AppTheme), properties["Theme"].ToString()));

            fileService.Delete(folder, appConfig.AppPropertiesFileName);
            Assert.False(File.Exists(Path.Combine(folder, appConfig.AppPropertiesFileName)));
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public void FileService_MissingFileOrNullName_GiveNullAndNoThrow()
    {
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        var fileService = new FileService();

        // A first start has no saved properties: RestoreData gets null and adds nothing.
        Assert.Null(fileService.Read<IDictionary>(folder, "AppProperties.json"));
        fileService.Delete(folder, null);
        fileService.Delete(folder, "AppProperties.json");
        Assert.False(Directory.Exists(folder));
    }
}

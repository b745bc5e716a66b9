using System.Collections;
using System.Globalization;
using MelroBex.Models;
using MelroBex.Services;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using WPFLocalizeExtension.Engine;
using Xunit;

namespace MelroBex.Tests;

/// <summary>
/// Start and UI language: App.LoadSettingApp's non-UI core (App derives from a WPF type, so its
/// settings loop is followed here as written) and the FileService under PersistAndRestoreService.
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

    [Fact]
    public void Start_ReadsSavedSettings_AndSetsTheirCulture()
    {
        var culture = LocalizeDictionary.Instance.Culture;
        try
        {
            var appSettings = LoadSettingApp(new SqliteDContextServiceUser());

            Assert.Equal(("ar", "1"), (appSettings.LanguageName, appSettings.LanguageId));
            // HomePage.Page_Loaded: SetTheme(ThemeName, IsDark == "True"); the custom palette's name.
            Assert.Equal(("mekkahcolor", "False"), (appSettings.ThemeName, appSettings.IsDark));
            // Properties.Resources looks up with CurrentUICulture (its Culture is never set).
            Assert.Equal("ar", CultureInfo.CurrentUICulture.Name);
        }
        finally
        {
            LocalizeDictionary.Instance.Culture = culture;
        }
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

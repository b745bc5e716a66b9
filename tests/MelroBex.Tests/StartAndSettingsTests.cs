using System.Collections;
using MelroBex.Models;
using MelroBex.Services;
using Microsoft.Extensions.Configuration;
using Xunit;

namespace MelroBex.Tests;

/// <summary>
/// Start and stop: the FileService under PersistAndRestoreService.
/// </summary>
[Collection("db")]
public class StartAndSettingsTests
{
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

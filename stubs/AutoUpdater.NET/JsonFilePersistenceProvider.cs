// Stand-in for AutoUpdater.NET's JsonFilePersistenceProvider: names the JSON file for the updater's state.
namespace AutoUpdaterDotNET;

public class JsonFilePersistenceProvider
{
    public JsonFilePersistenceProvider(string fileName) => FileName = fileName;

    public string FileName { get; }
}

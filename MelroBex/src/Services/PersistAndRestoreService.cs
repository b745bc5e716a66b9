/*
 * Saves the WPF application's Properties dictionary to a file under the user's local application
 * data folder and loads it back. The folder and file names come from AppConfig, and the actual
 * reading and writing is delegated to IFileService.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows;

using MelroBex.Contracts.Services;
using MelroBex.Models;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MelroBex.Services;
// For more information on application settings follow: https://github.com/microsoft/WPF-Samples/tree/master/Application%20Management/ApplicationSettings
public class PersistAndRestoreService : IPersistAndRestoreService
{
    private readonly IFileService _fileService;
    private readonly AppConfig _appConfig;
    private readonly string _localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

    public PersistAndRestoreService(IFileService fileService, AppConfig appConfig)
    {
        _fileService = fileService;
        _appConfig = appConfig;
    }

    public void PersistData()
    {
        if (Application.Current.Properties != null)
        {
            // Both methods build the same folder and file name, so the file written by PersistData
            // is the one RestoreData reads.
            var folder = Path.Combine(_localAppData, _appConfig.ConfigurationsFolder);
            var fileName = _appConfig.AppPropertiesFileName;

            _fileService.Save(folder, fileName, Application.Current.Properties);
        }
    }

    public void RestoreData()
    {
        var folder = Path.Combine(_localAppData, _appConfig.ConfigurationsFolder);
        var fileName = _appConfig.AppPropertiesFileName;

        // A null result leaves Properties untouched. Each entry is added with Add, which rejects a
        // key that is already present, so RestoreData has to run before any other code stores the
        // same key.
        var properties = _fileService.Read<IDictionary>(folder, fileName);

        if (properties != null)
        {
            foreach (DictionaryEntry property in properties)
            {
                Application.Current.Properties.Add(property.Key, property.Value);
            }
        }
    }
}

using System.Windows;
using System.Windows.Controls;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.UserEngine;
using MelroBex.Services;
using MelroBex.Helpers;
using Settings = MelroBex.Sqlite.DataModel.settings;
using MelroBex.Properties;

namespace MelroBex.Views
{
    /// <summary>
    /// Interaction logic for QuranSettings.xaml
    /// </summary>
    public partial class QuranSettings : Page
    {

    }

}

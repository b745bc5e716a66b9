/*
 * Shows program update details in an embedded browser and offers the same upgrade start button as
 * the update list.
 */
using MelroBex.Helpers;
using MelroBex.Properties;
using MelroBex.Services;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace MelroBex.Views
{
    /// <summary>
    /// Interaction logic for UpdateContent.xaml
    /// </summary>
    public partial class UpdateContent : Page
    {

        public UpdateContent()
        {
            InitializeComponent();

            if (App.AppSettings.IsDark == "True")
            {

                txtCurrentVersion.Foreground = Brushes.White;
                txtContent.Foreground = Brushes.White;
                btnCheckAnyUpdate.Foreground = System.Windows.Media.Brushes.White;
            }
        }
        public void BindData()
        {
            // The address is built from App.AppSettings.LanguageName with an #about fragment. The
            // constructor does not call BindData, so the browser stays empty until it is called.
            // Script errors are suppressed after navigation starts.
            webBrowser.Source = new Uri("https://calrovio.net/" + App.AppSettings.LanguageName + "#about");

           WebBrowserTextExtensions.HideScriptErrors(webBrowser, true);
        }
        private void btnCheckAnyUpdate_Click(object sender, RoutedEventArgs e)
        {
            UpgradeApp.StartUpgrade();
        }
    }
}

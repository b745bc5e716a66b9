/*
 * Shows the About page. The constructor publishes its grid and WebView2 through static fields.
 * BindData then opens the home page's top drawer, waits a second off the UI thread, sets the web
 * view's address on the UI thread and closes the drawer.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Web.WebView2.Wpf;
using MelroBex.Properties;
using MelroBex.Sqlite.Engine;
using MelroBex.Views.Home;

namespace MelroBex.Views
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About
    {
        public static Grid GridWebViewCode;
        public static WebView2 WebView2Code;
        public About()
        {
            InitializeComponent();
            GridWebViewCode = GridWebView;
            WebView2Code = webView2;
            BindData();
        }

        public async void BindData()
        {
            HomePage.DrawerHostBodyCode.IsTopDrawerOpen = true;
            // The sleep runs on a thread-pool thread so the UI stays responsive; InvokeAsync is
            // not awaited, so the drawer may close before the address is set.
            await Task.Run(() =>
            {
                System.Threading.Thread.Sleep(1000);
                Dispatcher.InvokeAsync(() =>
                {

                    if (Properties.Resources.FlowDirection == "RightToLeft")
                    {
                        webView2.Source = new Uri("https://app.example");
                    }
                    else
                    {
                        webView2.Source = new Uri("https://app.example");
                    }
                });
            });

            if (HomePage.DrawerHostBodyCode.IsTopDrawerOpen == true)
            {
                HomePage.DrawerHostBodyCode.IsTopDrawerOpen = false;
            }
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            string url = "https://vendor.example/";
            // UseShellExecute must be true for a URL to open in the default browser under .NET
            // Core and later.
            Process.Start(new ProcessStartInfo
            {
                FileName = url,
                UseShellExecute = true
            });
        }
    }
}

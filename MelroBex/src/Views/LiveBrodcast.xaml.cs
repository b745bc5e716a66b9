/*
 * Hosts a WebView2 browser in a WPF page and points it at a fixed online radio address when the
 * page is built. The constructor stores this page's grid and browser in static fields, so other
 * code reaches whichever instance was built last.
 */
using System;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using Microsoft.Win32;

namespace MelroBex.Views
{
    /// <summary>
    /// Interaction logic for LiveBrodcast.xaml
    /// </summary>
    public partial class liveBrodcast : Page
    {
        public static Grid GridWebViewCode;
        public static Microsoft.Web.WebView2.Wpf.WebView2 WebView2Code;
        public liveBrodcast()
        {
            InitializeComponent();
            GridWebViewCode = GridWebView;
            WebView2Code = webView2;
            // BindData comes after InitializeComponent because webView2 only exists once the XAML
            // has loaded.
            BindData();
        }


        public void BindData()
        {

            if (Properties.Resources.FlowDirection == "RightToLeft")
            {
                webView2.Source = new Uri("https://qurango.net/radio/tarateel");
            }
            else
            {
                webView2.Source = new Uri("https://qurango.net/radio/tarateel"); 
            }


           
        }

        

        
    }
}

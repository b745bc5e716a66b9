/*
 * Shows the app's help page inside a WebView2. load opens the home page's top drawer, waits one
 * second off the UI thread, and then works on the UI thread. There it publishes the grid and
 * browser through static fields and reads the help page from local storage. It swaps in the title,
 * description and instruction list for the current language and fills the header text boxes.
 * LoadHtml builds one HTML string from the instructions, adding an image or an MP4 video for each
 * item that has media. It then navigates the WebView2 to that string once the browser core is
 * ready, and the drawer is opened and closed around each step.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using MelroBex.Core.Models;
using MelroBex.Services;
using Microsoft.Web.WebView2.Core;
using MelroBex.Views.Home;
using MelroBex.Helpers;
using static MelroBex.Models.FontsApp;
using MelroBex.Properties;
using System.Net.Http;

namespace MelroBex.UserControls
{
    /// <summary>
    /// Interaction logic for HelpAppUC.xaml
    /// </summary>
    public partial class HelpAppUC : UserControl
    {
        /// <summary>
        /// The help page being shown; load replaces it with the stored copy, and GetLangStaticPage
        /// then rewrites it in place.
        /// </summary>
        AppHelp AppHelpList = new AppHelp();
       /// <summary>
       /// Static handles to this control's grid and browser, so other code can reach them; each
       /// load sets them, so they point at the most recently loaded instance.
       /// </summary>
       public static Grid GridWebViewCode;
        public static Microsoft.Web.WebView2.Wpf.WebView2 WebView2Code;

        public HelpAppUC()
        {
            InitializeComponent();
            load();
            
        }

       async public void load()
       {

           HomePage.DrawerHostBodyCode.IsTopDrawerOpen = true;

           await Task.Run(() =>
            {
                System.Threading.Thread.Sleep(1000);
                this.Dispatcher.InvokeAsync(() =>
                {
                    GridWebViewCode = GridWebView;
                    WebView2Code = webView2;
                    // The translation is applied after the null check, so missing help data
                    // returns here before GetLangStaticPage is called.
                    AppHelpList = HelpApp.GetAppHelpsFromLocal();
                    if (AppHelpList == null)
                    {
                        return;
                    }
                    AppHelpList = GetLangStaticPage(AppHelpList);
                    LoadHtml();

                    txtTitle.Text = AppHelpList.title;
                    txtDescription.Text = AppHelpList.description;
                    // Formats updated_at as a Gregorian date in the app's current language.
                    txtUpdateAt.Text = DateConverter.ConvertDateCalendar(AppHelpList.updated_at, "Gregorian", App.AppSettings.LanguageName);

                });
            });


            if (HomePage.DrawerHostBodyCode.IsTopDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsTopDrawerOpen = false;
            }

        }

       async void LoadHtml()
       {

           // Called on the UI thread from load, so this one-second sleep holds the UI before the
           // page is built.
           HomePage.DrawerHostBodyCode.IsTopDrawerOpen = true;
           System.Threading.Thread.Sleep(1000);

           // The body is fixed right-to-left and uses the app's chosen text font, with the size in
           // pixels.
           string Html = "<html><meta charset=\"utf-8\"></head><body style=\"direction:rtl;font-family:" + FontTextPage.FontName + ";font-size: " + FontTextPage.FontSize + "px;\"> ";

           foreach (AppHelp.instructions listHelp in AppHelpList.instructionList)
           {
               string MediaHtml = "";
               // The media type is compared case-insensitively; any type other than image or video
               // adds nothing.
               if (listHelp.media != null)
               {
                   if (listHelp.media.type.ToLower() == "image")
                   {
                       MediaHtml = "<img style=\"display:block;-webkit-user-select:none;margin:auto;max-width:60%;min-width:320px;\" src =\"" + listHelp.media.url + "\">";
                   }

                   if (listHelp.media.type.ToLower() == "video")
                   {
                       MediaHtml = "<video ><source src=\"" + listHelp.media.url +"\" type=\"video/mp4\"></video>";
                   }
               }

               string title = "<div style=\"width: 100 %; background-color: #bda43b;\"><h3 style=\"font-weight: bold;font - family: Frutiger LT Arabic;  text-align: center; padding: 10px 0px 10px 0px; margin: auto;\">" + listHelp.title + "</h3></div>";
               
               // Title and description are inserted as raw HTML, so any markup in the stored data
               // is rendered.
               Html += title + listHelp.description + "<br>" + MediaHtml + "<br>";
           }

          
           Html += "</body></html>";

           // NavigateToString needs an initialized CoreWebView2, so the core is awaited first.
           await webView2.EnsureCoreWebView2Async();
           webView2.NavigateToString(Html);


           // Asks WPF to re-evaluate command CanExecute states once the page has loaded.
           CommandManager.InvalidateRequerySuggested();
           if (HomePage.DrawerHostBodyCode.IsTopDrawerOpen)
           {
               HomePage.DrawerHostBodyCode.IsTopDrawerOpen = false;
           }
       }
       
      

       

       /// <summary>
       /// Replaces title, description and instruction list with the translation matching
       /// LanguageName (ar, en or ur) when that translation exists. A null title or description, or
       /// an empty list, keeps the stored value, and any other language leaves the page unchanged.
       /// For example, with "en" and an English translation that holds only a title, the title
       /// changes while the description and instructions stay as stored.
       /// </summary>
       AppHelp GetLangStaticPage(AppHelp AppHelpPage)
       {

           if (App.AppSettings.LanguageName == "ar" && AppHelpPage.translations.ar != null)
           {
               if (AppHelpPage.translations.ar.title != null)
               {
                   AppHelpPage.title = AppHelpPage.translations.ar.title;
               }
               if (AppHelpPage.translations.ar.description != null)
               {
                   AppHelpPage.description = AppHelpPage.translations.ar.description;
               }
               if (AppHelpPage.translations.ar.instructionList.Count > 0)
               {
                   AppHelpPage.instructionList = AppHelpPage.translations.ar.instructionList;
               }
           }

           if (App.AppSettings.LanguageName == "en" && AppHelpPage.translations.en != null)
           {
               if (AppHelpPage.translations.en.title != null)
               {
                   AppHelpPage.title = AppHelpPage.translations.en.title;

               }
               if (AppHelpPage.translations.en.description != null)
               {
                   AppHelpPage.description = AppHelpPage.translations.en.description;
               }
               if (AppHelpPage.translations.en.instructionList.Count > 0)
               {
                   AppHelpPage.instructionList = AppHelpPage.translations.en.instructionList;

               }
           }

           if (App.AppSettings.LanguageName == "ur" && AppHelpPage.translations.ur != null)
           {
               if (AppHelpPage.translations.ur.title != null)
               {
                   AppHelpPage.title = AppHelpPage.translations.ur.title;

               }
               if (AppHelpPage.translations.ur.description != null)
               {
                   AppHelpPage.description = AppHelpPage.translations.ur.description;
               }
               if (AppHelpPage.translations.ur.instructionList.Count > 0)
               {
                   AppHelpPage.instructionList = AppHelpPage.translations.ur.instructionList;

               }
           }


           return AppHelpPage;
       }
       /// <summary>
       /// Scrolls by whole pages as the FAQ list does: wheel toward the user pages down, otherwise
       /// the view pages up.
       /// </summary>
       private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
       {
           ScrollViewer scv = (ScrollViewer)sender;
           if (e.Delta < 0)
           {
               scv.PageDown();
           }
           else
           {
               scv.PageUp();
           }

       }
    }
}

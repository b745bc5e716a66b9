/*
 * Shows the locally stored privacy text in lstInstructionList, using the Arabic or English
 * translation chosen by the resource FlowDirection string. load opens the home page's top drawer
 * and waits one second on a background thread. On the dispatcher it then fetches the record,
 * passes it through ListPrivacy and binds it, and finally closes the drawer if it is still open.
 */
using AutoUpdaterDotNET;
using MelroBex.Core.Models;
using MelroBex.Services;
using MelroBex.Views.Home;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MelroBex.UserControls.Settings
{
    public partial class PrivacyUC : UserControl
    {
        AppPrivacy AppPrivacyList = new AppPrivacy();

        public PrivacyUC()
        {
            InitializeComponent();
            load();
        }

        public async void load()
        {
            HomePage.DrawerHostBodyCode.IsTopDrawerOpen = true;

            await Task.Run(() =>
            {
                System.Threading.Thread.Sleep(1000);
                Dispatcher.InvokeAsync(() =>
                {
                    AppPrivacyList = ListPrivacy(PrivacyApp.GetAppPrivacyFormLocal());
                    if (AppPrivacyList == null)
                    {
                        return;
                    }
                    // The single record is wrapped in a one-element array because ItemsSource
                    // expects a sequence.
                    AppPrivacy[] AppPrivacyArrayList = new AppPrivacy[] { AppPrivacyList };
                    lstInstructionList.ItemsSource = AppPrivacyArrayList;
                });
            });
            if (HomePage.DrawerHostBodyCode.IsTopDrawerOpen == true)
                HomePage.DrawerHostBodyCode.IsTopDrawerOpen = false;
        }

        /// <summary>
        /// Overwrites the given object's title and content with one translation and returns the
        /// same instance. Null input returns null, which makes load skip binding.
        /// </summary>
        private AppPrivacy ListPrivacy(AppPrivacy AppPrivacys)
        {
            if(AppPrivacys == null)
            {
                return null;
            }
           

            if (Properties.Resources.FlowDirection == "RightToLeft")
            {
                AppPrivacys.content = AppPrivacys.translations.ar.content;
                AppPrivacys.title = AppPrivacys.translations.ar.title;
            }
            else
            {
                AppPrivacys.content = AppPrivacys.translations.en.content;
                AppPrivacys.title = AppPrivacys.translations.en.title;
            }

            return AppPrivacys;
        }

        /// <summary>
        /// A negative Delta, from the wheel rolled toward the user, pages down, and zero or
        /// positive pages up.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scv = (ScrollViewer)sender;
            if (e.Delta < 0)
                scv.PageDown();
            else
                scv.PageUp();
        }
    }
}

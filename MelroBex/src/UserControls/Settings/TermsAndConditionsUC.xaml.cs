/*
 * Shows the locally stored terms and conditions in lstInstructionList, in Arabic when the resource
 * FlowDirection string is RightToLeft and in English otherwise. load opens the home page's top
 * drawer and sleeps one second on a pool thread. On the dispatcher it fetches the record,
 * localizes it with ListTerms and binds it, and then closes the drawer if it is still open.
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
    public partial class TermsAndConditionsUC : UserControl
    {
        AppTerms AppTermsList = new AppTerms();

        public TermsAndConditionsUC()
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
                    AppTermsList = ListTerms(TermsApp.GetAppTermsFormLocal());
                    if(AppTermsList == null)
                    {
                        return;
                    }
                    // ItemsSource needs an enumerable, so the one terms record goes into a
                    // single-element array.
                    AppTerms[] AppPrivacyArrayList = new AppTerms[] { AppTermsList };
                    lstInstructionList.ItemsSource = AppPrivacyArrayList;
                });
            });
            if (HomePage.DrawerHostBodyCode.IsTopDrawerOpen == true)
                HomePage.DrawerHostBodyCode.IsTopDrawerOpen = false;
        }

        /// <summary>
        /// Copies the chosen translation's title and content onto the record itself and returns it.
        /// A null record returns null, so load leaves the list unbound.
        /// </summary>
        private AppTerms ListTerms(AppTerms appTerms)
        {
            if(appTerms == null)
            {
                return null;
            }

            if (Properties.Resources.FlowDirection == "RightToLeft")
            {
                appTerms.content = appTerms.translations.ar.content;
                appTerms.title = appTerms.translations.ar.title;
            }
            else
            {
                appTerms.content = appTerms.translations.en.content;
                appTerms.title = appTerms.translations.en.title;
            }

            return appTerms;
        }

        /// <summary>
        /// Each wheel notch moves a whole page: a negative Delta pages down and any other value
        /// pages up.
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

namespace MelroBex.Views
{
    using System.Diagnostics.Metrics;
    using System.Printing;
    using System.Runtime.ConstrainedExecution;
    using System.Security.Policy;
    using System.Windows;
    using System.Windows.Controls;
    using Dragablz;
    using MelroBex.Models;
    using MelroBex.Properties;
    using MelroBex.UserControls;
    using MelroBex.UserControls.Main;
    using MelroBex.Views.Home;
    using Page = System.Windows.Controls.Page;

    public partial class QuranView2 : Page
    {
        /// <summary>
        /// Always shows the page held in App.QuranSetting.PageID, so each move changes that shared
        /// value first and then builds a fresh view.
        /// </summary>
        public QuranView2()
        {
            this.InitializeComponent();
            GetSura(App.QuranSetting.PageID);
        }

        public void GetSura(long _sura)
        {
            CenterPage.PageID =_sura;

        }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            if (App.QuranSetting.PageID <= 1)
            {
                return;
            }
            // PageID is lowered before the new view is built, so the view and the footer show
            // the same page: from page 10, both show 9.
            App.QuranSetting.PageID -= 1;
            QuranView.frameBodyCode.Navigate(new QuranView2());
            FooterUC.txtStaticBock.Text = " صفحه رقم " + App.QuranSetting.PageID;
        }

        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            // Same step forward: from page 10, the new view and the footer show 11.
            App.QuranSetting.PageID += 1;
            QuranView.frameBodyCode.Navigate(new QuranView2());
            FooterUC.txtStaticBock.Text = " صفحه رقم " + App.QuranSetting.PageID;
        }
    }
}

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
            // PageID is lowered once before the new view is built and once after, so the footer
            // shows a number two below the start: from page 10, the new view shows 9 and the
            // footer reads 8.
            App.QuranSetting.PageID -= 1;
            QuranView.frameBodyCode.Navigate(new QuranView2());
            App.QuranSetting.PageID -= 1;
            FooterUC.txtStaticBock.Text = " صفحه رقم " + App.QuranSetting.PageID;
        }

        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            // Same double step forward: from page 10, the new view shows 11 and PageID ends at 12.
            App.QuranSetting.PageID += 1;
            QuranView.frameBodyCode.Navigate(new QuranView2());
            App.QuranSetting.PageID += 1;
            FooterUC.txtStaticBock.Text = " صفحه رقم " + App.QuranSetting.PageID;
        }
    }
}

using MaterialDesignThemes.Wpf;
using MelroBex.Core.Helpers;
using MelroBex.Services;
using MelroBex.UserControls;
using System.Windows;
using System.Windows.Controls;

namespace MelroBex.Views.Home
{
    /// <summary>
    /// The first screen: header, footer, the body frame and the drawers around it. Other classes
    /// reach its parts through the statics, which point at the most recently built instance.
    /// </summary>
    public partial class HomePage : Page
    {
        /// <summary>
        /// QuranPage, Quran, QuranView and Ayat are compared by callers while only QuranOnePage is
        /// ever set for the reading view, so they are the same value.
        /// </summary>
        public enum PageType
        {
            QuranOnePage, QuranListPage, Tafseer, Tarjama, Telawa, AlomQurn, Help, about, liveBrodcast,
            Download, News, FQsAsks, ContactUs, update, UpdateContent, privacy, TermsAndConditions,
            QuranPage = QuranOnePage, Quran = QuranOnePage, QuranView = QuranOnePage, Ayat = QuranOnePage
        }

        public static class InfoView
        {
            public const PageType قراءة_القرءان = PageType.QuranOnePage;
        }

        public static PageType ActivePage;
        public static DrawerHost DrawerHostBodyCode;
        public static Frame frameBodyCode;
        public static Frame frameLeftSideCode;
        public static Frame frameRightSideCode;
        public static Frame frameLeftSideMainCode;
        public static HeaderUC HeaderMainUCCode;
        public static FooterUC FooterMainUCCode;

        public HomePage()
        {
            InitializeComponent();
            DrawerHostBodyCode = DrawerHostBodyXaml;
            frameBodyCode = frameBodyXaml;
            frameLeftSideCode = frameLeftSideXaml;
            frameRightSideCode = frameRightSideXaml;
            frameLeftSideMainCode = frameLeftSideMainXaml;
            HeaderMainUCCode = HeaderMainUCXaml;
            FooterMainUCCode = FooterMainUCXaml;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // The saved fonts and theme are applied before the Quran view is shown.
            FontService.GetFont();
            new ThemeSelectorService().SetTheme(App.AppSettings.ThemeName, App.AppSettings.IsDark == "True");
            frameBodyCode.Navigate(Singleton<QuranView>.Instance);
        }
    }
}

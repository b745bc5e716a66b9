/*
 * Builds the two-page spread. The constructor shows the footer's page navigation controls, assigns
 * page numbers to the right and left QuranViewUC viewers from App.QuranSetting.PageID, and
 * publishes both viewers in static fields so QuranView can resize and zoom them.
 */
using MelroBex.Services;
using System.Windows;
using System.Windows.Controls;
using MelroBex.UserControls.Main;


namespace MelroBex.Views
{
    /// <summary>
    /// Interaction logic for QuranView1.xaml
    /// </summary>
    public partial class QuranView1 : Page
    {
        public static QuranViewUC QuranViewUCCodeRight;
        public static QuranViewUC QuranViewUCCodeLeft;
        public static bool fristRun = false;
        public QuranView1()
        {
            InitializeComponent();
           Home.HomePage.FooterMainUCCode.GridQuranPageType.Visibility = Visibility.Visible;
           Home.HomePage.FooterMainUCCode.TxtPageId.Visibility = Visibility.Visible;
           Home.HomePage.FooterMainUCCode.RdbtnMoshafList.Visibility = Visibility.Visible;

            Home.HomePage.FooterMainUCCode.BtnBack.Visibility = Visibility.Visible;
            Home.HomePage.FooterMainUCCode.BtnNext.Visibility = Visibility.Visible;
            Home.HomePage.FooterMainUCCode.displyTowPag.IsChecked = true;
            // Odd pages sit on the right and the following even page on the left: PageID 5 gives
            // right 5, left 6, and PageID 6 also gives right 5, left 6.
            if (App.QuranSetting.PageID % 2 != 0)
                {
                    RightPage.PageID = App.QuranSetting.PageID;
                // For mushaf ids 11, 12 and 19, an odd page that is not below MoshafLastPage has
                // no partner, so the left viewer is hidden instead of being given PageID + 1.
                if (App.QuranSetting.MoshafID == 11 || App.QuranSetting.MoshafID == 12 || App.QuranSetting.MoshafID == 19)
                {
                    if (App.QuranSetting.PageID < App.QuranSetting.MoshafLastPage)
                    {
                        LeftPage.PageID = App.QuranSetting.PageID + 1;
                    }
                    else
                    {
                        LeftPage.Visibility = Visibility.Hidden;
                    }

                }
                else
                {
                    LeftPage.PageID = App.QuranSetting.PageID + 1;
                }

            }
                else
                {
                    LeftPage.PageID = App.QuranSetting.PageID;
                    RightPage.PageID = App.QuranSetting.PageID - 1;
                }
               
            // Opposite flow directions mirror the two back/next icons, matching the before-page
            // and next-page tooltips set next.
            RightPage.ICoBackNext.FlowDirection = FlowDirection.LeftToRight;
            LeftPage.ICoBackNext.FlowDirection = FlowDirection.RightToLeft;
            RightPage.BtnBackNext.ToolTip = Properties.Resources.BeforePage;
            LeftPage.BtnBackNext.ToolTip = Properties.Resources.NextPage;
            // These statics are replaced by each new QuranView1 and are what QuranView's
            // full-screen handler writes to.
            QuranViewUCCodeRight =  RightPage;
            QuranViewUCCodeLeft = LeftPage;
        }
    }
}

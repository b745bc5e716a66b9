/*
 * Shows a tafseer page and sets up the shared footer for it. The constructor stores its two user
 * controls in static fields. LoadData marks tafseer as open in TextEditorUC's flags, shows the
 * footer's page and navigation controls, and passes the page id on to the open control.
 */
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using Microsoft.Win32;
using MelroBex.UserControls;

namespace MelroBex.Views
{
    /// <summary>
    /// Interaction logic for TafseerView.xaml
    /// </summary>
    public partial class TafseerView : Page
    {

        public static UserControls.Tafseer.ListTafseerUC ListTafseerCode;
        public static UserControls.Tafseer.TafseerOpenUC TafseerOpenUCCode;
        public TafseerView()
        {
            InitializeComponent();
            TafseerOpenUCCode = TafseerOpenUCXaml;
            ListTafseerCode = ListTafseerXaml;
        }
        public void LoadData(long pageID,bool isAya = false)
        {
            TextEditorUC.tafserIsOpen = 1;
            // Both flags are set together, so only tafseer counts as open: tafserIsOpen is 1 and
            // tarjamaIsOpen is 0.
            TextEditorUC.tarjamaIsOpen = 0;
            // Home.HomePage.FooterMainUCCode must already be set before this call, or these footer
            // lines throw.
            Home.HomePage.FooterMainUCCode.GridQuranPageType.Visibility = Visibility.Hidden;
            Home.HomePage.FooterMainUCCode.TxtPageId.Visibility = Visibility.Visible;
            Home.HomePage.FooterMainUCCode.RdbtnMoshafList.Visibility = Visibility.Visible;
            Home.HomePage.FooterMainUCCode.BtnBack.Visibility = Visibility.Visible;
            Home.HomePage.FooterMainUCCode.BtnNext.Visibility = Visibility.Visible;

            // TafseerOpenUCCode is assigned in the constructor, so a TafseerView must exist before
            // LoadData runs.
            TafseerOpenUCCode.LoadData(pageID, isAya);
        }

    }




}

/*
 * Shows a translation page and sets up the shared footer for it. The constructor stores its two
 * user controls in static fields. LoadData marks translation as open in TextEditorUC's flags,
 * shows the footer's page and navigation controls, and passes the page id on to the open control.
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
    /// Interaction logic for TarjamaView.xaml
    /// </summary>
    public partial class TarjamaView : Page
    {

        public static UserControls.Tarjama.ListTarjamaUC ListTarjamaCode;
        public static UserControls.Tarjama.TarjamaOpenUC TarjamaOpenUCCode;
        public TarjamaView()
        {
            InitializeComponent();
            TarjamaOpenUCCode = TarjamaOpenUCXaml;
            ListTarjamaCode = ListTarjamaXaml;
        }
        public void LoadData(long pageID, bool isAya = false)
        {
            TextEditorUC.tafserIsOpen = 0;
            // This is the reverse of TafseerView.LoadData: tarjamaIsOpen is 1 and tafserIsOpen is
            // 0, so only one view counts as open.
            TextEditorUC.tarjamaIsOpen = 1;
            // Home.HomePage.FooterMainUCCode must already be set before this call, or these footer
            // lines throw.
            Home.HomePage.FooterMainUCCode.GridQuranPageType.Visibility = Visibility.Hidden;
            Home.HomePage.FooterMainUCCode.TxtPageId.Visibility = Visibility.Visible;
            Home.HomePage.FooterMainUCCode.RdbtnMoshafList.Visibility = Visibility.Visible;
            Home.HomePage.FooterMainUCCode.BtnBack.Visibility = Visibility.Visible;
            Home.HomePage.FooterMainUCCode.BtnNext.Visibility = Visibility.Visible;
            // TarjamaOpenUCCode is assigned in the constructor, so a TarjamaView must exist before
            // LoadData runs.
            TarjamaOpenUCCode.LoadData(pageID, isAya);  
        }

    }
}

/*
 * Code-behind for a page whose constructor only loads its XAML-defined content; it adds no state
 * or behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using MelroBex.Services;
using MelroBex.UserControls;

namespace MelroBex.Views
{
    /// <summary>
    /// Interaction logic for AllPopupLists.xaml
    /// </summary>
    public partial class AllPopupLists : Page
    {



        public AllPopupLists()
        {
            InitializeComponent();
        }

    }

}

/*
 * Code-behind for a WPF user control; its constructor only builds the content defined in the
 * matching XAML, with no logic of its own.
 */
using MelroBex.Helpers;
using MelroBex.Sqlite.DataModel;
using System.Windows.Controls;

namespace MelroBex.UserControls.Lists
{
    /// <summary>
    /// Interaction logic for SearchListBySuraUC.xaml
    /// </summary>
    public partial class SearchListBySuraUC : UserControl
    {
        public SearchListBySuraUC()
        {
            InitializeComponent();
        }
    }
}

/*
 * Pairs an opened book record with the WPF user control instance that shows it.
 */
using MelroBex.Sqlite.DataModel;
using System.Windows.Controls;

namespace MelroBex.Models
{
    public class BookOpen
    {
        public System.Windows.Controls.UserControl BookOpenUC { get; set; }
        public Books Book { get; set; }
    }
}

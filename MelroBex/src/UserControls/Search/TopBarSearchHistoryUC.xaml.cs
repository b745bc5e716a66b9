/*
 * Builds a fixed set of search-history entries in code when the control is created and shows them
 * in its list box, with no outside data source.
 */
using System.Collections.ObjectModel;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Interop;
using MahApps.Metro.Controls;
using MelroBex.Models;

namespace MelroBex.UserControls.Search
{
    /// <summary>
    /// Interaction logic for TopBarSearchHistoryUC.xaml
    /// </summary>
    public partial class TopBarSearchHistoryUC : UserControl
    {

        /// <summary>
        /// Kept as a field so the list box stays bound to this one collection across calls.
        /// </summary>
        ObservableCollection<SearchHistoryList> listOfSearchHistory = new ObservableCollection<SearchHistoryList>();

        public TopBarSearchHistoryUC()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates lbSearchHistory.
            LoadSearchHistory();
        }

        public void LoadSearchHistory()
        {

            // Four passes of three entries give twelve items, each title appearing four times;
            // calling again appends twelve more, since nothing clears the collection.
            for (int i = 0; i < 4; i++)
            {

                listOfSearchHistory.Add(new SearchHistoryList()
                {
                    Title = "كلمة بحث سابقة"
                }
                    );

                listOfSearchHistory.Add(new SearchHistoryList()
                {
                    Title = "محمد رسول الله"
                }
                   );

                listOfSearchHistory.Add(new SearchHistoryList()
                {
                    Title = "توحيد الأسماء والصفات"
                }
                  );

            }

           lbSearchHistory.ItemsSource = listOfSearchHistory;
        }
    }
}

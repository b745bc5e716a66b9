/*
 * Wraps an observable collection of Books, exposed as a public field.
 */
using MelroBex.Sqlite.DataModel;
using System.Collections.ObjectModel;

namespace MelroBex.Models
{
    public class TabsBooksOpenSettingDelet
    {
        public ObservableCollection<Books> BookList = new ObservableCollection<Books>();

    }

}

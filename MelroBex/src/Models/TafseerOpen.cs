/*
 * Bindable holder for an opened book and its text pages. Replacing TextPages raises
 * PropertyChanged, while Book is a plain auto-property.
 */
using MelroBex.Sqlite.DataModel;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace MelroBex.Models
{
    public class TafseerOpen : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as a new Books instance, so Book is not null unless assigned null; changing it
        /// raises no notice.
        /// </summary>
        public Books Book { get; set; } = new Books();
        private ObservableCollection<TextPage> textPages;
        public ObservableCollection<TextPage> TextPages
        {
            get { return this.textPages; }

            set
            {
                // Assigning a new collection notifies bindings, while adding or removing pages is
                // reported by the ObservableCollection itself.
                this.textPages = value;
                this.OnPropertyChanged("TextPages");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

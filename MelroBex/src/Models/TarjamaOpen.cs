/*
 * Bindable holder pairing an opened book with its pages. Only replacing TextPages raises
 * PropertyChanged; Book is a plain auto-property.
 */
using MelroBex.Sqlite.DataModel;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace MelroBex.Models
{
    public class TarjamaOpen : INotifyPropertyChanged
    {
        /// <summary>
        /// Initialized to a new Books, so Book reads non-null until set to null; reassigning it
        /// notifies no binding.
        /// </summary>
        public Books Book { get; set; } = new Books();
        private ObservableCollection<TextPage> textPages;
        public ObservableCollection<TextPage> TextPages
        {
            get { return this.textPages; }

            set
            {
                // A new collection triggers a TextPages change, while edits inside the collection
                // raise its own CollectionChanged events instead.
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

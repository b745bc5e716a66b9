/*
 * Shows the bookmarks saved in the user SQLite database for one book, and lets the user open or
 * delete them. The book is set through the constructor or the one-argument LoadListOfBookMarks,
 * and each load queries a new database context and rebinds the list box. Picking an entry sends it
 * to the tafseer or tarjama opener, or to BookMarkListClickEvent, depending on the book's Type.
 * Deleting removes the row, drops the same bookmark from every open book tab's in-memory list,
 * raises the event and reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Effects;
using System.Xml.Linq;
using MelroBex.Core.Helpers;
using MelroBex.Helpers;
using MelroBex.Models;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.UserEngine;
using MelroBex.UserControls.AlomQuran;
using static MelroBex.Views.TafseerView;
using static MelroBex.Views.TarjamaView;

namespace MelroBex.UserControls.Book
{
    /// <summary>
    /// Interaction logic for ListBookMarksBookUC.xaml
    /// </summary>
    public partial class ListBookMarksBookUC : UserControl
    {
        #region Private members

        /// <summary>
        /// Holds the last loaded list, which is the same instance the list box is bound to.
        /// </summary>
        private List<User_BookMarks> BookMarkList = new List<User_BookMarks>();
        /// <summary>
        /// Starts as an empty Books, and either load overload replaces it.
        /// </summary>
        private Books BookDetails = new Books();
        #endregion

        #region Eventes
        public delegate void BookMarkListClickDelegate(Object value);
        /// <summary>
        /// Raised with the User_BookMarks object for books whose Type is neither 1 nor 2, and after
        /// any delete, so the host can react.
        /// </summary>
        public event BookMarkListClickDelegate BookMarkListClickEvent;
        #endregion

        #region Constructor
        public ListBookMarksBookUC()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// InitializeComponent must run first, because loading writes to the list box that the XAML
        /// creates.
        /// </summary>
        public ListBookMarksBookUC(Books bookDetails)
        {
            InitializeComponent();
            this.BookDetails = bookDetails;
            this.LoadListOfBookMarks();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Orders by Page_Number ascending, which differs from the one-argument overload.
        /// </summary>
        public void LoadListOfBookMarks()
        {
            if (this.BookDetails == null)
                return;

            var list = new SqliteDContextServiceUser().User_BookMarks
                .Where(x=> x.Book_Id == this.BookDetails.books_id)
                .OrderBy(x => x.Page_Number).ToList();
            this.lbBookMarksListBox.ItemsSource = this.BookMarkList = list;
        }

        /// <summary>
        /// The book is stored before the null check, so passing null also makes later parameterless
        /// loads return early. Results are ordered by Book_Page_Id, highest first.
        /// </summary>
        public void LoadListOfBookMarks(Books bookDetails)
        {
            this.BookDetails = bookDetails;
            if (bookDetails == null)
                return;

            var list = new SqliteDContextServiceUser().User_BookMarks.Where(x=>x.Book_Id == bookDetails.books_id)
                .OrderByDescending(o=>o.Book_Page_Id).ToList();
            this.lbBookMarksListBox.ItemsSource = this.BookMarkList = list;
        }
        #endregion

        #region Events
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            // The button's DataContext is the bookmark bound to its list row.
            User_BookMarks bookMark = button.DataContext as User_BookMarks;
            SqliteDContextServiceUser db = new SqliteDContextServiceUser();
            db.Remove(bookMark);
            db.SaveChanges();
            
            // Open book tabs hold their own UserBookMarkList, so the deleted bookmark is matched
            // by Id and removed there too; otherwise an open page would still show it.
            var bookOpenList = Singleton<BooksOpenPage>.Instance.BookListTabs.Where(x => x.Book.books_id == bookMark.Book_Id).ToList();
            foreach (var item in bookOpenList)
            {
                var bookMarkItem = item.Book.UserBookMarkList.Where(x => x.Id == bookMark.Id).FirstOrDefault();
                if (bookMarkItem != null) item.Book.UserBookMarkList.Remove(bookMarkItem);
            }

            this.BookMarkListClickEvent(bookMark);
            // Reloading through this overload leaves the list in descending Book_Page_Id order.
            this.LoadListOfBookMarks(this.BookDetails);
        }

        private void lbBookMarksListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Setting SelectedIndex to -1 at the end raises SelectionChanged again, and this guard
            // ends that second call.
            if (this.lbBookMarksListBox.SelectedIndex == -1) return;
            User_BookMarks bookMark = this.lbBookMarksListBox.SelectedItem as User_BookMarks;

            // Type 1 goes to the tafseer opener, Type 2 to the tarjama opener, and any other value
            // to the host through the event.
            if (this.BookDetails.Type == 1)
            {
                TafseerOpenUCCode.OpenPageByBookMark(bookMark);
                
            }
            else if (this.BookDetails.Type == 2)
            {
                TarjamaOpenUCCode.OpenPageByBookMark(bookMark);
                
            }
            else
            {
                this.BookMarkListClickEvent(bookMark);
            }
            this.lbBookMarksListBox.SelectedIndex = -1;
        }
        #endregion
    }
}

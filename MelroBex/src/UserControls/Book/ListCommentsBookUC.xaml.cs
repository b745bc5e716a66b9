/*
 * Shows the comments saved in the user SQLite database for one book, with search, open and delete.
 * The book is set through the constructor or the one-argument LoadListOfComments, and each load
 * rebinds the list box from a new database context. Deleting removes the row and the matching
 * entry from the comment lists of open book, tafseer and tarjama tabs, then reloads. Selection is
 * routed by each comment's book_type rather than by the book's Type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using MelroBex.Core.Helpers;
using MelroBex.Helpers;
using MelroBex.Models;
using MelroBex.Sqlite.UserEngine;
using MelroBex.UserControls.AlomQuran;
using static MelroBex.Views.TafseerView;
using static MelroBex.Views.TarjamaView;

namespace MelroBex.UserControls.Book
{
    /// <summary>
    /// Interaction logic for ListCommentsBookUC.xaml
    /// </summary>
    public partial class ListCommentsBookUC : UserControl
    {
        #region Eventes
        public delegate void CommentListClickDelegate(Object value);
        /// <summary>
        /// Raised with the user_comments object when a comment whose book_type is not 2 or 3 is
        /// picked or deleted.
        /// </summary>
        public event CommentListClickDelegate CommentListClickEvent;
        #endregion

        #region Members
        /// <summary>
        /// Holds the last full load, and search results are not stored here.
        /// </summary>
        List<user_comments> CommentList = new List<user_comments>();
        Sqlite.DataModel.Books BookDetails = new Sqlite.DataModel.Books();
        #endregion

        #region Constructor
        public ListCommentsBookUC()
        {
            InitializeComponent();
        }
        public ListCommentsBookUC(Sqlite.DataModel.Books bookDetails)
        {
            InitializeComponent();
            this.BookDetails = bookDetails;
            this.LoadListOfComments();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Orders by book_page_id ascending, while the one-argument overload orders by the same
        /// field descending.
        /// </summary>
        public void LoadListOfComments()
        {
            if (this.BookDetails == null)
                return;

            var list = new SqliteDContextServiceUser().user_comments.Where(x => x.book_id == this.BookDetails.books_id)
                .OrderBy(x => x.book_page_id).ToList();
            this.lbCommentsListBox.ItemsSource = this.CommentList = list;
        }

        public void LoadListOfComments(Sqlite.DataModel.Books bookDetails)
        {
            // Storing null here makes both load methods and the search handler return early
            // afterwards.
            this.BookDetails = bookDetails;
            if (bookDetails == null)
                return;

            var list = new SqliteDContextServiceUser().user_comments.Where(x => x.book_id == bookDetails.books_id)
                .OrderByDescending(o => o.book_page_id).ToList();
            this.lbCommentsListBox.ItemsSource = this.CommentList = list;
        }
        #endregion

        #region Events
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            user_comments comment = button.DataContext as user_comments;
            SqliteDContextServiceUser db = new SqliteDContextServiceUser();
            db.Remove(comment);
            db.SaveChanges();

            // Each kind of open tab keeps its own UserCommentList, so the deleted comment is
            // matched by user_comments_id and removed from each one to keep open pages current.
            var bookOpenList = Singleton<BooksOpenPage>.Instance.BookListTabs.Where(x => x.Book.books_id == comment.book_id).ToList();
            foreach (var item in bookOpenList)
            {
                    var commentItem = item.Book.UserCommentList.Where(x => x.user_comments_id == comment.user_comments_id).FirstOrDefault();
                    if (commentItem != null) item.Book.UserCommentList.Remove(commentItem);
                }

            // Tafseer and tarjama tabs are kept in static lists on their openers, separate from
            // BooksOpenPage, so each one is checked as well.
            var tafseerOpenList = TafseerOpenUCCode.TafseerListTabs.Where(x => x.Book.books_id == comment.book_id).ToList();
                foreach (var item in tafseerOpenList)
                {
                    var commentItem = item.Book.UserCommentList.Where(x => x.user_comments_id == comment.user_comments_id).FirstOrDefault();
                    if (commentItem != null) item.Book.UserCommentList.Remove(commentItem);
                }
            
            var tarjamaOpenList = TarjamaOpenUCCode.TarjamaListTabs.Where(x => x.Book.books_id == comment.book_id).ToList();
                foreach (var item in tarjamaOpenList)
                {
                    var commentItem = item.Book.UserCommentList.Where(x => x.user_comments_id == comment.user_comments_id).FirstOrDefault();
                    if (commentItem != null) item.Book.UserCommentList.Remove(commentItem);
                }

            // Comments with book_type 2 or 3 only reload the list, while other types first notify
            // the host through the event.
            if (comment.book_type == 2 || comment.book_type == 3)
            {
                this.LoadListOfComments(this.BookDetails);
            }
            else
            {
                this.CommentListClickEvent(comment);
                this.LoadListOfComments(this.BookDetails);
            }
        }

        private void txtCommentSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (BookDetails == null) return;
            // The typed text goes through TextHelper.AddTashkeel and then AllowHamzatAndAlela, and
            // the result is used as a regex pattern, not as literal text.
            string searchTxt = TextHelper.AllowHamzatAndAlela(TextHelper.AddTashkeel(txtCommentSearch.Text, true), true, false);
            List<user_comments> list;
            try
            {
                // AsEnumerable makes the filter, including Regex.IsMatch, run in memory over every
                // comment row. Both sides are lowercased so the match ignores case.
                list = new SqliteDContextServiceUser().user_comments.AsEnumerable()
                    .Where(x => x.book_id == this.BookDetails.books_id && Regex.IsMatch(x.comment.ToLower(), searchTxt.ToLower())).ToList();
            }
            catch (ArgumentException)
            {
                // An incomplete pattern leaves the current list shown.
                return;
            }
            // The filtered list is shown unordered, and CommentList keeps the last full load.
            this.lbCommentsListBox.ItemsSource = list;
        }

        private void lbCommentsListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Resetting SelectedIndex at the end fires this handler again, and this guard stops
            // that second call.
            if (this.lbCommentsListBox.SelectedIndex == -1) return;
            user_comments comment = this.lbCommentsListBox.SelectedItem as user_comments;
            // A book_type of 2 opens the tafseer page and 3 opens the tarjama page, while other
            // values go to the host.
            if (comment.book_type == 2)
            {
                TafseerOpenUCCode.OpenPageByComment(comment);
            }
            else if (comment.book_type == 3)
{
                TarjamaOpenUCCode.OpenPageByComment(comment);
            }
            else
            {
                this.CommentListClickEvent(comment);
            }
            this.lbCommentsListBox.SelectedIndex = -1;
        }
        #endregion
    }
}

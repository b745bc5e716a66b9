/*
 * Shows a book's table of contents as a tree and lets the user open a page from it or filter its
 * entries. LoadData builds the tree once from the flat books_indexs rows in SQLite by nesting each
 * row under the latest entry of the level above, and it caches the tree in the book's Books_Indexs
 * list. FillIndex then sets each node's page number, book id and part prefix. Clicking an entry
 * sends it to the tafseer or tarjama view for book types 1 and 2, and raises ListIndexCustomEvent
 * for any other type. Typing in the search box filters the top-level entries with a regular
 * expression.
 */
using MelroBex.Helpers;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.UserEngine;
using static MelroBex.Views.TafseerView;
using static MelroBex.Views.TarjamaView;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Books = MelroBex.Sqlite.DataModel.Books;

namespace MelroBex.UserControls.Book
{
    /// <summary>
    /// Interaction logic for ListIndexsBookUC.xaml
    /// </summary>
    public partial class ListIndexsBookUC : UserControl
    {
        public MelroBex.Sqlite.DataModel.Books Book = new MelroBex.Sqlite.DataModel.Books();
        public List<Books_Index> BookIndexList = new List<Books_Index>();
        /// <summary>
        /// Binds whatever tree the book already holds in Books_Indexs; this constructor does no
        /// SQLite load and does not run FillIndex.
        /// </summary>
        public ListIndexsBookUC(MelroBex.Sqlite.DataModel.Books book)
        {
            InitializeComponent();
            this.Book = book;
            BookIndexList = Book.Books_Indexs;
            TreeIndexBook.ItemsSource = BookIndexList;
        }

        /// <summary>
        /// Leaves Book as an empty instance until LoadData supplies one.
        /// </summary>
        public ListIndexsBookUC()
        {
            InitializeComponent();
        }

        public async Task LoadData(MelroBex.Sqlite.DataModel.Books book)
        {
            if (book is null) return;
            this.Book = book;

            // The rows are read only when the book has no cached tree, so later calls reuse the
            // tree built earlier.
            if (book.Books_Indexs.Count == 0)
            {
                // Rows come ordered by id, and each one is attached to the latest node of the
                // level above. For rows at levels 1, 2, 3 and 2, the first becomes a root, the
                // second its child, the third a child of that child, and the fourth a second child
                // of the root.
                foreach (var ind in new SqliteDContextServiceUser().books_indexs.Where(x => x.books_id == book.books_id).OrderBy(x => x.id).ToList())
                {
                    // A row with parent 0 becomes a root at any level. A row at a level other than
                    // 1 to 4 with a non-zero parent is not added.
                    if (ind.title_level == 1 || ind.parent == 0)
                    {
                        this.Book.Books_Indexs.Add(ind);
                    }
                    else if (ind.title_level == 2)
                    {
                        var parent = this.Book.Books_Indexs.LastOrDefault();
                        if (parent != null)
                        {
                            parent.Children.Add(ind);
                        }
                        else
                        {
                            this.Book.Books_Indexs.Add(ind);
                        }
                    }
                    else if (ind.title_level == 3)
                    {
                        var parent1 = this.Book.Books_Indexs.LastOrDefault();
                        if (parent1 != null)
                        {
                            // When no node exists yet at the needed depth, the row goes under the
                            // deepest ancestor found, or into the root list when there is none.
                            var parent2 = parent1.Children.LastOrDefault();
                            if (parent2 != null)
                            {
                                parent2.Children.Add(ind);
                            }
                            else
                            {
                                parent1.Children.Add(ind);
                            }
                        }
                        else
                        {
                            this.Book.Books_Indexs.Add(ind);
                        }
                    }
                    else if (ind.title_level == 4)
                    {
                        var parent1 = this.Book.Books_Indexs.LastOrDefault();
                        if (parent1 != null)
                        {
                            var parent2 = parent1.Children.LastOrDefault();
                            if (parent2 != null)
                            {
                                var parent3 = parent2.Children.LastOrDefault();
                                if (parent3 != null)
                                {
                                    parent3.Children.Add(ind);
                                }
                                else
                                {
                                    parent2.Children.Add(ind);
                                }
                            }
                            else
                            {
                                parent1.Children.Add(ind);
                            }
                        }
                        else
                        {
                            this.Book.Books_Indexs.Add(ind);
                        }
                    }
                }
            }

            // FillIndex runs on every call, including when the tree was cached; the "ج-" prefix
            // is added only once.
            FillIndex(book.Books_Indexs);
            BookIndexList = book.Books_Indexs;
            // The tree is bound through the dispatcher so that ItemsSource is set on the UI
            // thread.
            Dispatcher.InvokeAsync(() =>
            {
                TreeIndexBook.ItemsSource = BookIndexList;
            });
        }

        /// <summary>
        /// Walks the tree depth first. Page numbers are looked up in this.Book's Books_Pages, so
        /// Book must be set before the call. A node with no matching page keeps its current page
        /// value.
        /// </summary>
        private void FillIndex(List<Books_Index> indexList)
        {
            int currentItem = 0;
            foreach (var index in indexList)
            {
                var page = Book.Books_Pages.Where(x => x.Id == index.page_id).FirstOrDefault();
                if (page != null)
                {
                    index.page = page.Page;
                }
                index.books_id = Book.books_id;
                // A null Part_Name becomes the prefix alone.
                if (index.Part_Name == null || !index.Part_Name.StartsWith("ج-"))
                {
                    index.Part_Name = "ج-" + index.Part_Name;
                }
                currentItem++;

                if (index.Children != null && index.Children.Count > 0)
                {
                    FillIndex(index.Children);
                }

            }
        }

        private void btnOpenPageByIndex_Click(object sender, RoutedEventArgs e)
        {
            Books_Index data = (sender as RadioButton).DataContext as Books_Index;

            // Types 1 and 2 go to the static tafseer and tarjama open views; any other type goes
            // to the handlers of ListIndexCustomEvent.
            if (Book.Type == 1)
            {
                TafseerOpenUCCode.OpenPageByIndex(data);
            }
            else if (Book.Type == 2)
            {
                TarjamaOpenUCCode.OpenPageByIndex(data);
            }
            else
            {
                ListIndexCustomEvent(data);
            }
        }

        #region Events
        /// <summary>
        /// The value passed is the Books_Index that was clicked.
        /// </summary>
        public delegate void ListIndexDelegate(object value);
        public event ListIndexDelegate ListIndexCustomEvent;
        #endregion


        private void txtIndexName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(txtIndexName.Text.Trim()))
            {
                // The typed text is passed through TextHelper.AddTashkeel and AllowHamzatAndAlela
                // to form a regex pattern. The pattern and each title are both lowercased before
                // matching.
                var SearchTxt = TextHelper.AllowHamzatAndAlela(TextHelper.AddTashkeel(txtIndexName.Text, true), true, false);
                try
                {
                    // Only top-level entries are tested. A matching root keeps all its children,
                    // and a child never matches on its own.
                    var list = BookIndexList.Where(index => Regex.IsMatch(index.title.ToLower(), SearchTxt.ToLower()));
                    TreeIndexBook.ItemsSource = list.ToList();
                }
                catch (ArgumentException)
                {
                    // An incomplete pattern leaves the current list in place.
                }
            }
            else
            {
                // Blank or whitespace-only text restores the full tree.
                TreeIndexBook.ItemsSource = BookIndexList;
            }
        }
    }
}

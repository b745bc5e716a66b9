/*
 * Lets the user highlight, comment on, bookmark, copy, share or restyle text shown in a
 * FlowDocumentScrollViewer for one page of a book. Each action handler first reloads the page
 * model from DataContext, then reads the current selection. It writes a row through a user SQLite
 * context and copies the change into the page's own lists. It also copies it into the Book lists
 * of the open tab whose books_id matches, in one of three singleton views chosen by Book_Type: 0
 * or 4 for BooksOpenPage, 2 for TafseerView and 3 for TarjamaView. Comment and bookmark changes
 * are then announced through static events so other lists can refresh.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using MaterialDesignColors;
using MaterialDesignThemes.Wpf;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.UserControls.AlomQuran;
using MelroBex.UserControls.Book;
using MelroBex.UserControls.Dialog;
using MelroBex.UserControls.Lists;
using MelroBex.Models;
using MelroBex.Properties;
using MelroBex.Services;
using MelroBex.Sqlite.UserEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using MelroBex.Views.Home;
using MelroBex.Core.Helpers;
using MelroBex.Views;
using MelroBex.Helpers;
using MelroBex.Views.Popup;

namespace MelroBex.UserControls
{
    /// <summary>
    /// Interaction logic for TextPageUC.xaml
    /// </summary>
    public partial class TextPageUC : UserControl
    {
        /// <summary>
        /// Set to null by both constructors; MnuComment_Click fills it with the Books row from the
        /// main (not user) context whose books_id equals the page's BookId.
        /// </summary>
        private Books book;

        /// <summary>
        /// Builds the page model from its parts. Every action handler replaces TextPage with
        /// DataContext as TextPage, so this value only lasts until the first action.
        /// </summary>
        public TextPageUC(int id, string content,string content_html, long bookId, int pageNumber, bool isBookMark)
        {
            this.InitializeComponent();
            this.book = null;

            this.TextPage = new TextPage
            {
                Id = id,
                Content = content,
                Content_Html = content_html,
                BookId = bookId,
                PageNumber = pageNumber,
                IsBookMark = isBookMark
            };
        }

        /// <summary>
        /// Starts with an empty TextPage so the property is never null before a DataContext is
        /// applied.
        /// </summary>
        public TextPageUC()
        {
            this.InitializeComponent();
            this.book = null;
            this.TextPage = new TextPage();
        }
        /// <summary>
        /// The registered default is null, but both constructors assign a value; the change
        /// callback OnTextPageChanged has an empty body, so setting the property triggers no extra
        /// work.
        /// </summary>
        public static readonly DependencyProperty TextPageProperty =
            DependencyProperty.Register(nameof(TextPage), typeof(TextPage), typeof(TextPageUC), new PropertyMetadata(null, OnTextPageChanged));
        /// <summary>
        /// Raised with the newly added user_comments after a comment dialog reports success; the
        /// event is static, so one subscription hears every TextPageUC instance.
        /// </summary>
        public delegate void CommentListChangedDelegate(object value);
        public static event CommentListChangedDelegate CommentListChangedEvent;
        /// <summary>
        /// Raised after every bookmark toggle; on removal the argument is an empty User_BookMarks,
        /// not the deleted rows.
        /// </summary>
        public delegate void BookMarkListChangedDelegate(object value);
        public static event BookMarkListChangedDelegate BookMarkListChangedEvent;
        /// <summary>
        /// These three are shared singletons, so adding to their tab lists here changes the same
        /// collections the open book, tafseer and tarjama views hold.
        /// </summary>
        BooksOpenPage booksOpenPage = MelroBex.Core.Helpers.Singleton<UserControls.AlomQuran.BooksOpenPage>.Instance;
        TafseerView tafseerViewPage = MelroBex.Core.Helpers.Singleton<TafseerView>.Instance;
        TarjamaView tarjamaViewPage = MelroBex.Core.Helpers.Singleton<TarjamaView>.Instance;
        /// <summary>
        /// Working records. UserComment is recreated for each comment; UserBookMark only ever has
        /// Select_Words written in this class.
        /// </summary>
        user_comments UserComment = new user_comments();
        User_BookMarks UserBookMark = new User_BookMarks();
        user_text_colors UserTextColor = new user_text_colors();
        public TextPage TextPage {
            get { return (TextPage)GetValue(TextPageProperty); }
            set { SetValue(TextPageProperty, value); }
        }
        private static void OnTextPageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        #region Changer Color
        /// <summary>
        /// Highlights the paragraph holding the selection end and stores or removes the colour.
        /// With undo false it paints colorValue and inserts one user_text_colors row. With undo
        /// true it paints transparent and deletes every stored row for that book, page and
        /// paragraph. Either way a non-empty selection is required, otherwise a message box is
        /// shown.
        /// </summary>
        public void ChangeBackground(string colorValue, bool undo)
        {
            // A DataContext that is not a TextPage makes TextPage null here, and the method
            // returns without touching the document.
            this.TextPage = this.DataContext as TextPage;
            if (this.TextPage == null)
                return;
            this.UserTextColor = new user_text_colors();
            // The selected text is also written into UserComment and UserBookMark, so both keep
            // the most recent selection.
            TextPointer richtextboxSelectionStart = this.flowDocumentScrollViewer.Selection.Start;
            TextPointer richtextboxSelectionEnd = this.flowDocumentScrollViewer.Selection.End;
            var textRange = new TextRange(richtextboxSelectionStart, richtextboxSelectionEnd);
            this.UserComment.select_words = textRange.Text;
            this.UserBookMark.Select_Words = textRange.Text;

            if (textRange.Text != "")
            {
                // The paragraph index counts top-level Blocks only. If the selection ends in a
                // paragraph nested inside another block, no block matches and index_paragraph is
                // left unset. Example: ending in the third top-level paragraph gives index 2.
                int index = 0;
                foreach (Block block in this.flowDocumentScrollViewer.Document.Blocks)
                {
                    if (block == this.flowDocumentScrollViewer.Selection.End.Paragraph)
                        this.UserTextColor.index_paragraph = (long)index;
                    ++index;
                }
                // Random.Next excludes the upper bound, so ids fall between 99,999,999 and
                // 999,999,998; a new Random is created on each call.
                this.UserTextColor.user_text_colors_id = (long)new Random().Next(99999999, 999999999);
                this.UserTextColor.book_id = this.TextPage.BookId;
                this.UserTextColor.page_id = this.TextPage.Id;
                this.UserTextColor.sura_id = this.TextPage.Surah_Id;
                this.UserTextColor.ayah_number = this.TextPage.Aya_Number;
               

                if (undo)
                {
                    this.flowDocumentScrollViewer.Selection.End.Paragraph.Background = new SolidColorBrush(Colors.Transparent);
                }
                else
                {
                    // BrushConverter parses the hex string, for example "#AEF6D5" becomes a solid
                    // pale green brush. This paint happens before any database work, so it stays
                    // even if saving later fails.
                    this.flowDocumentScrollViewer.Selection.End.Paragraph.Background = (Brush)new BrushConverter().ConvertFrom(colorValue);
                }

                // The colour is recorded even on undo, but the undo branch never inserts this
                // record, so it stays in memory only.
                this.UserTextColor.color = colorValue;
                this.UserTextColor.select_words = new TextRange(this.flowDocumentScrollViewer.Selection.Start, this.flowDocumentScrollViewer.Selection.End).Text;
                if (string.IsNullOrEmpty(this.UserTextColor.select_words))
                    return;
          
                try
                {
                    // A new user context is created per call; changes are persisted only through
                    // the SaveChanges calls below.
                    SqliteDContextServiceUser sqliteDContextServiceUser = new SqliteDContextServiceUser();

                    if (undo)
                    {
                        // Clearing removes the stored highlights of the paragraph made transparent
                        // above, on this page of this book.
                        foreach (var item in sqliteDContextServiceUser.user_text_colors.Where((x) => x.page_id == this.UserTextColor.page_id && x.book_id == this.UserTextColor.book_id && x.index_paragraph == this.UserTextColor.index_paragraph).ToList())
                        {
                            if (item != null)
                            {
                                sqliteDContextServiceUser.user_text_colors.Remove(item);
                                // Saves after each removed row, so rows deleted before an
                                // exception stay deleted.
                                sqliteDContextServiceUser.SaveChanges();
                                // Removes one in-memory entry per deleted row, matched by book,
                                // page and paragraph; if the list is shorter than the rows, Remove
                                // receives null and does nothing.
                                var deleteListColorsText = TextPage.TextColorList.Where((x) => x.book_id == item.book_id && x.page_id == item.page_id && x.index_paragraph == item.index_paragraph).FirstOrDefault();

                                this.TextPage.TextColorList.Remove(deleteListColorsText);
                                // Book_Type picks which open view mirrors the change. The matching
                                // tab is dereferenced without a null check; if it is not open, the
                                // access throws and the outer catch ends the remaining steps.
                                if (this.TextPage.Book_Type == 4L || this.TextPage.Book_Type == 0L)
                                {
                                    var deleteListColorsText_item = (this.booksOpenPage.BookListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault().Book.UserColorTextList.Where((x) => x.book_id == item.book_id && x.page_id == item.page_id && x.index_paragraph == item.index_paragraph).FirstOrDefault());

                                    this.booksOpenPage.BookListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault().Book.UserColorTextList.Remove(deleteListColorsText_item);
                                }
                                if (this.TextPage.Book_Type == 2L)
                                {
                                    var deleteListColorsText_item = (this.tafseerViewPage.TafseerOpenUCXaml.TafseerListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault().Book.UserColorTextList.Where((x) => x.book_id == item.book_id && x.page_id == item.page_id && x.index_paragraph == item.index_paragraph).FirstOrDefault());

                                    this.tafseerViewPage.TafseerOpenUCXaml.TafseerListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault().Book.UserColorTextList.Remove(deleteListColorsText_item);
                                }
                                if (this.TextPage.Book_Type == 3L)
                                {
                                    var deleteListColorsText_item = (this.tarjamaViewPage.TarjamaOpenUCXaml.TarjamaListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault().Book.UserColorTextList.Where((x) => x.book_id == item.book_id && x.page_id == item.page_id && x.index_paragraph == item.index_paragraph).FirstOrDefault());

                                    this.tarjamaViewPage.TarjamaOpenUCXaml.TarjamaListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault().Book.UserColorTextList.Remove(deleteListColorsText_item);
                                }

                            }
                        }

                    }
                    else {


                        // Inserts the row and saves before reading it back, so the lists receive a
                        // row that exists in the database.
                        sqliteDContextServiceUser.user_text_colors.Add(this.UserTextColor);
                        sqliteDContextServiceUser.SaveChanges();

                        // The read-back matches page, colour and selected words (not book or
                        // paragraph), and the row found, rather than this.UserTextColor, is what
                        // goes into the lists.
                        var UserTextColorItem = sqliteDContextServiceUser.user_text_colors.Where((x) => x.page_id == this.UserTextColor.page_id 
                        && x.color == this.UserTextColor.color && x.select_words == this.UserTextColor.select_words).FirstOrDefault();



                        if (UserTextColorItem!=null) {
                            // The page's colour list may start as null and is created on first
                            // use.
                            if (this.TextPage.TextColorList == null) { this.TextPage.TextColorList = new List<user_text_colors>(); }
                            this.TextPage.TextColorList.Add(UserTextColorItem);
                            
                            // Same Book_Type routing as the undo branch: 0 or 4 to the book tabs,
                            // 2 to tafseer tabs, 3 to tarjama tabs; no match for other types.
                            if (this.TextPage.Book_Type == 4L || this.TextPage.Book_Type == 0L)
                                this.booksOpenPage.BookListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault().Book.UserColorTextList.Add(UserTextColorItem);
                            if (this.TextPage.Book_Type == 2L)
                                this.tafseerViewPage.TafseerOpenUCXaml.TafseerListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault().Book.UserColorTextList.Add(UserTextColorItem);
                            if (this.TextPage.Book_Type == 3L)
                                this.tarjamaViewPage.TarjamaOpenUCXaml.TarjamaListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault().Book.UserColorTextList.Add(UserTextColorItem);
                        }
                    }




                }
                catch
                {
                }
            }
            else
                MessageBox.Show(Properties.Resources.SelectText, Properties.Resources.SelectChoosesColor, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// The eight colour buttons differ only in the hex string they pass. That string is both
        /// painted and stored as the row's colour, so it must stay a form BrushConverter can parse.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeBackground("#AEF6D5", false);
            //AEF6D5
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.ChangeBackground("#EBE8E0", false);
            //EBE8E0
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            //C5E2E7
            this.ChangeBackground("#C5E2E7", false);
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            this.ChangeBackground("#E4CADA", false);
            //E4CADA
        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            this.ChangeBackground("#C7CAE5", false);
            //C7CAE5
        }

        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            this.ChangeBackground("#dEB6D5", false);
            //dEB6D5
        }

        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            this.ChangeBackground("#d8d8d8", false);
            //d8d8d8
        }

        private void Button_Click_7(object sender, RoutedEventArgs e)
        {
            this.ChangeBackground("#fCdCa9", false);
            //fCdCa9
        }
        #endregion
        /// <summary>
        /// Adds a comment to the paragraph holding the selection end. It fills a fresh
        /// user_comments from the page and selection, then shows CommentDialog modally. If the
        /// dialog reports a comment was added, it updates the lists, inserts a comment button into
        /// the paragraph and raises CommentListChangedEvent.
        /// </summary>
        private void MnuComment_Click(object sender, RoutedEventArgs e)
        {
            this.UserComment = new user_comments();
            this.TextPage = this.DataContext as TextPage;
            if (this.TextPage == null)
                return;
            TextPointer start = this.flowDocumentScrollViewer.Selection.Start;
            TextPointer end = this.flowDocumentScrollViewer.Selection.End;
            TextRange textRange = new TextRange(start, end);
            if (textRange.Text != "")
            {
                // Same top-level block count as ChangeBackground; a selection ending in a nested
                // paragraph leaves index_paragraph unset.
                int num = 0;
                foreach (Block block in this.flowDocumentScrollViewer.Document.Blocks)
                {
                    if (block == this.flowDocumentScrollViewer.Selection.End.Paragraph)
                        this.UserComment.index_paragraph = (long)num;
                    ++num;
                }

                SqliteDContextService sqliteDContextService = new SqliteDContextService();
                this.book = sqliteDContextService.Books.Where(x => x.books_id == this.TextPage.BookId).FirstOrDefault();
                this.UserComment.user_comments_id = (long)new Random().Next(99999999, 999999999);
                this.UserComment.book_id = new long?(this.TextPage.BookId);
                this.UserComment.book_page_id = new long?(this.TextPage.Id);
                this.UserComment.book_type = this.TextPage.Book_Type;
                this.UserComment.comment_sura_id = this.TextPage.Surah_Id;
                this.UserComment.comment_ayah_id = this.TextPage.Aya_Number;
                // The part number is the first digit from 2 to 9 found in Part_Name, tested in
                // that order, otherwise 1. Example: "Part 12" contains "2" and gives 2, while
                // "Part 10" contains none of them and gives 1.
                int num2 = 1;
                if (string.IsNullOrEmpty(this.TextPage.Part_Name))
                { num2 = 1; 
                }else  if (this.TextPage.Part_Name.Contains("2")) { num2 = 2; }
                else if ((this.TextPage.Part_Name.Contains("3"))) { num2 = 3; }
                else if ((this.TextPage.Part_Name.Contains("4"))) { num2 = 4; }
                else if ((this.TextPage.Part_Name.Contains("5"))) { num2 = 5; }
                else if ((this.TextPage.Part_Name.Contains("6"))) { num2 = 6; }
                else if ((this.TextPage.Part_Name.Contains("7"))) { num2 = 7; }
                else if ((this.TextPage.Part_Name.Contains("8"))) { num2 = 8; }
                else if ((this.TextPage.Part_Name.Contains("9"))) { num2 = 9; }
                else { num2 = 1; }
                this.UserComment.part_number = (long)num2;
                this.UserComment.page_number = this.TextPage.PageNumber.ToString();
                this.UserComment.select_words = (new TextRange(this.flowDocumentScrollViewer.Selection.Start, this.flowDocumentScrollViewer.Selection.End).Text);
                // The dialog title bar takes the current theme's PrimaryDark colour, passed
                // through its string form into BrushConverter.
                CommentDialog commentDialog = new CommentDialog(this.UserComment)
                {
                    WindowTitleBrush = (Brush)(SolidColorBrush)new BrushConverter().ConvertFrom(
                   new PaletteHelper().GetTheme().PrimaryDark.Color.ToString())
                };
                // ShowDialog blocks until the dialog closes, so the checks below see whatever the
                // dialog left in UserComment and IsCommentAdded.
                commentDialog.ShowDialog();
                long? bookPageId = this.UserComment.book_page_id;
                long num3 = 0;
                // Stops only when book_page_id holds exactly 0, which happens when the page Id is
                // 0; a null or any other value continues.
                if (bookPageId.GetValueOrDefault() == num3 & bookPageId.HasValue)
                    return;
                if (commentDialog.IsCommentAdded)
                {
                    // The dialog's UserComment object is what enters the lists, while the button
                    // and the event below use this.UserComment.
                    if (this.TextPage.CommentList == null) { this.TextPage.CommentList = new List<user_comments>(); }
                    this.TextPage.CommentList.Add(commentDialog.UserComment);
                    if (this.TextPage.Book_Type == 4L || this.TextPage.Book_Type == 0L)
                    {
                        // Count > 0 only shows that some tab is open, not that this book's tab is;
                        // if it is missing, FirstOrDefault returns null and nothing is added.
                        if(booksOpenPage.BookListTabs.Count>0)
                            this.booksOpenPage.BookListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault()?.Book.UserCommentList.Add(commentDialog.UserComment);
                    }
                    // The tafseer and tarjama branches use ?. after FirstOrDefault, so a missing
                    // tab for this book is skipped instead of throwing.
                    if (this.TextPage.Book_Type == 2L)
                        if (tafseerViewPage.TafseerOpenUCXaml.TafseerListTabs.Count > 0)
                           this. tafseerViewPage.TafseerOpenUCXaml.TafseerListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault()?.Book.UserCommentList.Add(commentDialog.UserComment);
                    if (this.TextPage.Book_Type == 3L)
                        if (tarjamaViewPage.TarjamaOpenUCXaml.TarjamaListTabs.Count > 0)
                            this.tarjamaViewPage.TarjamaOpenUCXaml.TarjamaListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault()?.Book.UserCommentList.Add(commentDialog.UserComment);

                    PackIcon packIcon = new PackIcon();
                    Button button = new Button();
                    packIcon.Kind = PackIconKind.NoteText;
                    packIcon.Width = 20.0;
                    packIcon.Height = 20.0;
                    StackPanel stackPanel = new StackPanel();
                    stackPanel.Orientation = System.Windows.Controls.Orientation.Vertical;
                    // The resource string decides direction: exactly "RightToLeft" gives
                    // right-to-left, any other value left-to-right.
                    stackPanel.FlowDirection = Properties.Resources.FlowDirection == "RightToLeft" ? System.Windows.FlowDirection.RightToLeft : System.Windows.FlowDirection.LeftToRight;
                    stackPanel.MaxWidth = 400.0;
                    stackPanel.Children.Add(new System.Windows.Controls.TextBlock()
                    {
                        Text = Properties.Resources.Comments,
                        FontWeight = FontWeights.Bold
                    });
                    stackPanel.Children.Add(new System.Windows.Controls.TextBlock()
                    {
                        Text = this.UserComment.comment,
                        FontWeight = FontWeights.Normal,
                        TextWrapping = TextWrapping.Wrap,
                        LineHeight = 20.0
                    });
                    packIcon.ToolTip = stackPanel;
                    // The button shows a green comment icon whose tooltip is the panel with the
                    // "Comments" heading and the comment text. Its DataContext carries the
                    // comment, so BtnNoteAya_Click knows what was clicked.
                    button.Content = new PackIcon()
                    {
                        Kind = PackIconKind.Comment,
                        Height = 20.0,
                        Width = 20.0,
                        Foreground = (Brush)Brushes.LimeGreen,
                        ToolTip = stackPanel
                    };
                    button.Padding = new Thickness(0.0);
                    button.Background = (Brush)Brushes.Transparent;
                    button.Click += new RoutedEventHandler(BtnNoteAya_Click);
                    button.Height = 20.0;
                    button.DataContext = (object)this.UserComment;
                    packIcon.ToolTip = (object)this.UserComment.comment;
                    // Adding a UIElement to Inlines wraps it in an InlineUIContainer, so the
                    // button appears at the end of the paragraph holding the selection end.
                    this.flowDocumentScrollViewer.Selection.End.Paragraph.Inlines.Add((UIElement)button);
                    // Beige replaces any highlight colour on this paragraph, and this background
                    // is not stored in user_text_colors.
                    this.flowDocumentScrollViewer.Selection.End.Paragraph.Background = (Brush)Brushes.Beige;
                    // Copying the static event to a local before the null check avoids calling a
                    // handler list that was emptied in between.
                    TextPageUC.CommentListChangedDelegate commentListChangedEvent = TextPageUC.CommentListChangedEvent;
                    if (commentListChangedEvent != null)
                    {
                        commentListChangedEvent(this.UserComment);
                    }
                }
            }
            else
                MessageBox.Show(Properties.Resources.SelectText, Properties.Resources.AddCommentKhatera, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
        /// <summary>
        /// Copies the selected text as plain text; markup and formatting are not carried over.
        /// </summary>
        private void MenCopy_Click(object sender, RoutedEventArgs e)
        {
            TextPointer richtextboxSelectionStart = this.flowDocumentScrollViewer.Selection.Start;
            TextPointer richtextboxSelectionEnd = this.flowDocumentScrollViewer.Selection.End;
            string text = new TextRange(richtextboxSelectionStart, richtextboxSelectionEnd).Text;
            System.Windows.Clipboard.SetText(text);
        }

        /// <summary>
        /// Toggles a bookmark for the whole page from the radio button state. When checked, it adds
        /// one row plus the in-memory copies; when unchecked, it deletes every stored bookmark for
        /// this page and book. A page or book Id of 0 stops it before any change.
        /// </summary>
        private void RdbtnPageSign_Click(object sender, RoutedEventArgs e)
        {
            TextPage = this.DataContext as TextPage;
            if (TextPage == null)
                return;
            if (TextPage.Id == 0)
                return;
            if (TextPage.BookId == 0)
                return;
            SqliteDContextServiceUser sqliteDContextService = new SqliteDContextServiceUser();
            var book = this.booksOpenPage.BookListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault();
            User_BookMarks User_BookMarks = new User_BookMarks();
            if (RdbtnPageSign.IsChecked == true)
            {
                // Same id range as the colour and comment ids: 99,999,999 to 999,999,998.
                long intMarkSign = (long)new Random().Next(99999999, 999999999);
                // The non-greedy pattern removes each tag separately, so "<b>Al</b> text" becomes
                // "Al text"; the result is then cut to its first 120 characters as the bookmark
                // label.
                string sId = Regex.Replace(TextPage.Content, "<.*?>", String.Empty);

                if (sId.Length > 120)
                {
                    sId = sId.Remove(120);
                }
                int num2 = 1;
                if (string.IsNullOrEmpty(this.TextPage.Part_Name)) { num2 = 1; }
                else if (this.TextPage.Part_Name.Contains("2")) { num2 = 2; }
                else if ((this.TextPage.Part_Name.Contains("3"))) { num2 = 3; }
                else if ((this.TextPage.Part_Name.Contains("4"))) { num2 = 4; }
                else if ((this.TextPage.Part_Name.Contains("5"))) { num2 = 5; }
                else if ((this.TextPage.Part_Name.Contains("6"))) { num2 = 6; }
                else if ((this.TextPage.Part_Name.Contains("7"))) { num2 = 7; }
                else if ((this.TextPage.Part_Name.Contains("8"))) { num2 = 8; }
                else if ((this.TextPage.Part_Name.Contains("9"))) { num2 = 9; }
                else { num2 = 1; }

                // Index_Paragraph is fixed at 1 because the bookmark marks the whole page, and
                // Start_Position holds the part number computed above.
                User_BookMarks = new User_BookMarks
                {
                    Id = intMarkSign,
                    Book_Id = TextPage.BookId,
                    Book_Page_Id = TextPage.Id,
                    Select_Words = sId,
                    Index_Paragraph = 1,
                    Start_Position= num2,
                    Page_Number = TextPage.PageNumber.ToString()
                };
                 User_BookMarks.Start_Position = num2;
                sqliteDContextService.User_BookMarks.Add(User_BookMarks);
                // BookMarkList is used without a null check, unlike the comment and colour lists.
                TextPage.BookMarkList.Add(User_BookMarks);
                if (TextPage.Book_Type == 4L || TextPage.Book_Type == 0L)
                {

                    // Count > 0 only shows that some tab is open; FirstOrDefault without ?. then
                    // throws if none of the open tabs is this book's.
                    if (booksOpenPage.BookListTabs.Count > 0)
                        this.booksOpenPage.BookListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault().Book.UserBookMarkList.Add(User_BookMarks);
                }
                if (TextPage.Book_Type == 2L)
                {
                    if (tafseerViewPage.TafseerOpenUCXaml.TafseerListTabs.Count > 0)
                        this.tafseerViewPage.TafseerOpenUCXaml.TafseerListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault().Book.UserBookMarkList.Add(User_BookMarks);
                }
                    

                if (TextPage.Book_Type == 3L)
                {
                    if (tarjamaViewPage.TarjamaOpenUCXaml.TarjamaListTabs.Count > 0)
                        this.tarjamaViewPage.TarjamaOpenUCXaml.TarjamaListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault().Book.UserBookMarkList.Add(User_BookMarks);
                }
            }
            else
            {
                // ToList never returns null, so the emptiness check below decides whether anything
                // is removed.
                var bookmarks = sqliteDContextService.User_BookMarks.Where(x => x.Book_Page_Id == this.TextPage.Id && x.Book_Id == this.TextPage.BookId).ToList();

                if (bookmarks != null && bookmarks.Count > 0)
                {
                    sqliteDContextService.User_BookMarks.RemoveRange(bookmarks);
                }

                if (TextPage.Book_Type == 4L || TextPage.Book_Type == 0L)
                {


                    // Only the 0 and 4 book types are updated in memory here, and only one
                    // matching entry is removed.
                    var book_item = (this.booksOpenPage.BookListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault().Book.UserBookMarkList.Where(x => x.Book_Page_Id == this.TextPage.Id).ToList());
                    if (book_item != null && book_item.Count > 0)
                        this.booksOpenPage.BookListTabs.Where(x => x.Book.books_id == this.TextPage.BookId).FirstOrDefault().Book.UserBookMarkList.Remove(book_item[0]);

                }

            }

            // One save covers either the added bookmark or all removals, depending on the branch
            // taken.
            sqliteDContextService.SaveChanges();

            // After a removal the argument is the blank User_BookMarks created at the start, so
            // subscribers cannot learn which rows went.
            TextPageUC.BookMarkListChangedDelegate bookMarkListChangedEvent = TextPageUC.BookMarkListChangedEvent;
            if (bookMarkListChangedEvent != null)
            {
                bookMarkListChangedEvent(User_BookMarks);
            }
        }
        /// <summary>
        /// Static handler for the comment buttons inserted into paragraphs. For a user_comments
        /// whose book_type is 2 or 3, it opens the right drawer and either reloads a comment list
        /// already shown there or navigates to a new one loaded for that book. Other book types do
        /// nothing. Any other DataContext opens the drawer on the user notes list.
        /// </summary>
        private static void BtnNoteAya_Click(object sender, RoutedEventArgs e)
        {
            var dataContext = ((FrameworkElement)(sender as Button)).DataContext;
            if (dataContext is user_comments)
            {
                Books book = new Books();
                user_comments uc = dataContext as user_comments;
                ListCommentsBookUC frame_left_side = new ListCommentsBookUC();
                // book_id is read with .Value, so a comment without a book id throws here.
                book.books_id = uc.book_id.Value;
                if (uc.book_type == 2L || uc.book_type == 3L)
                {
                    // The new list is loaded before knowing whether it will be shown; if a
                    // ListCommentsBookUC is already in the frame, that one reloads with its own
                    // parameterless overload instead.
                    frame_left_side.LoadListOfComments(book);
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
                    if (HomePage.frameLeftSideCode.Content is ListCommentsBookUC)
                        (HomePage.frameLeftSideCode.Content as ListCommentsBookUC).LoadListOfComments();
                    else
                        HomePage.frameLeftSideCode.Navigate((object)frame_left_side);
                }
            }
            else
            {
                HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
                if (HomePage.frameLeftSideCode.Content is UserNotesListUC)
                    (HomePage.frameLeftSideCode.Content as UserNotesListUC).Comments();
                else
                    HomePage.frameLeftSideCode.Navigate((object)new UserNotesListUC());
            }
        }

        /// <summary>
        /// With undo true the colour string only fills the unsaved in-memory record, so "#000000"
        /// is never painted or stored.
        /// </summary>
        private void btnClearColor_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeBackground("#000000", true);
        }
        /// <summary>
        /// Shares the selected text through ShareDataService, with the app name resource as title;
        /// an empty selection shows a message instead. Like ChangeBackground, it also writes the
        /// selection into UserComment and UserBookMark.
        /// </summary>
        private void MnuShareText_Click(object sender, RoutedEventArgs e)
        {
            TextPointer richtextboxSelectionStart = this.flowDocumentScrollViewer.Selection.Start;
            TextPointer richtextboxSelectionEnd = this.flowDocumentScrollViewer.Selection.End;
            var textRange = new TextRange(richtextboxSelectionStart, richtextboxSelectionEnd);
            this.UserComment.select_words = textRange.Text;
            this.UserBookMark.Select_Words = textRange.Text;

            if (textRange.Text != "")
            {
                var shareservice = new ShareDataService(Properties.Resources.MelroBexApp, textRange.Text, ShareMode.Text);
                // The share service is bound to the main window before Show is called.
                shareservice.EnsureDataTransferManager(Application.Current.MainWindow);
                shareservice.Show();
            }
            else
            {
                MessageBox.Show(Properties.Resources.SelectText, Properties.Resources.ShareText, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Opens the settings popup modally on its "fontSetting" view, using the theme's
        /// PrimaryDark title colour and the resource-defined flow direction.
        /// </summary>
        private void MnuFontTextPage_Click(object sender, RoutedEventArgs e)
        {
            new SettingsPopupWindow("fontSetting", null) { 
                Width = 360, Height = 300,
                WindowTitleBrush = (Brush)(SolidColorBrush)new BrushConverter().ConvertFrom(
                   new PaletteHelper().GetTheme().PrimaryDark.Color.ToString()),
                Title= Properties.Resources.Settings,
                FlowDirection = Properties.Resources.FlowDirection == "RightToLeft" ? System.Windows.FlowDirection.RightToLeft : System.Windows.FlowDirection.LeftToRight
            }.ShowDialog();
        }
    }
}

/*
 * Shows a FlowDocument in a scroll viewer and lets the reader act on the current selection: tint
 * it or its paragraph, clear a paragraph's colour, attach a note, copy, share, or open an
 * error-report window. The colour-saving and note actions find the paragraph that holds the
 * selection end and read its DataContext as an ayah. That ayah's page, number, surah and riwaya
 * fields, plus a book id, build a user_text_colors row saved through SqliteDContextServiceUser or
 * a user_notes object passed to CommentDialog. Static flags shared by every instance pick the note
 * category and the share text.
 */
using MelroBex.Helpers;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.UserControls.Dialog;
using MelroBex.UserControls.Lists;
using MelroBex.Views;
using MelroBex.Views.Home;
using MelroBex.Views.Popup;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using static System.Net.Mime.MediaTypeNames;

namespace MelroBex.UserControls
{
    /// <summary>
    /// Interaction logic for TextEditorUC.xaml
    /// </summary>
    public partial class TextEditorUC : UserControl
    {
        /// <summary>
        /// Leaves Book null, while the colour-saving, note and translation-share paths read
        /// Book.books_id or Book.Title, so those paths rely on Book having been set by the
        /// two-argument constructor or by MenuShare_Click.
        /// </summary>
        public TextEditorUC()
        {
            InitializeComponent();
            this.Book = null;
        }
        /// <summary>
        /// An empty document gets one right-to-left paragraph holding the no-text message so the
        /// viewer never opens blank. The same document is then set on the viewer and on the
        /// FlowDocument dependency property.
        /// </summary>
        public TextEditorUC(Books books, FlowDocument flowDocument)
        {
            InitializeComponent();

            if (flowDocument.Blocks.Count == 0)
            {
                Paragraph p = new Paragraph();
                p.Inlines.Add(new Run(Properties.Resources.NonTafseerTextAvailable) { FlowDirection = FlowDirection.RightToLeft });
                flowDocument.Blocks.Add(p);
            }

            flowDocumentScrollViewer.Document = flowDocument;
            FlowDocument = flowDocument;
            this.Book = books;
        }

        /// <summary>
        /// These flags are static, so a value set anywhere applies to every instance. Only
        /// tarjamaIsOpen and tafserIsOpen are read here, and only compared with 1.
        /// </summary>
        public static long tarjamaIsOpen = 0;
        public static long tafserIsOpen = 0;
        public static long alomQuranIsOpen = 0;
        /// <summary>
        /// Used as the book id of saved rows when Book.books_id is 0: with books_id 0 and bookId 7,
        /// stored rows get book_id 7.
        /// </summary>
        public static long bookId = 0;
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(string), typeof(TextEditorUC), new PropertyMetadata(""));
        public static readonly DependencyProperty FlowDocumentProperty =
            DependencyProperty.Register("FlowDocument", typeof(FlowDocument), typeof(TextEditorUC), new PropertyMetadata(null));
        public static readonly DependencyProperty PageNumberProperty =
            DependencyProperty.Register("PageNumber", typeof(int), typeof(TextEditorUC), new PropertyMetadata(0));


        /// <summary>
        /// Declared with new, so C# code holding a TextEditorUC reference gets this string property
        /// instead of the inherited ContentControl.Content.
        /// </summary>
        public new string Content
        {
            get => (string)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public FlowDocument FlowDocument
        {
            get => (FlowDocument)GetValue(FlowDocumentProperty);
            set => SetValue(FlowDocumentProperty, value);
        }

        public int PageNumber
        {
            get => (int)GetValue(PageNumberProperty);
            set => SetValue(PageNumberProperty, value);
        }

        /// <summary>
        /// Read only by MenuShare_Click to look up book titles.
        /// </summary>
        private SqliteDContextService sqliteDContext = new SqliteDContextService();
        private Books Book;
        /// <summary>
        /// Only select_words is ever set here, holding the text of the last selection seen by
        /// either ChangeBackground overload.
        /// </summary>
        private user_comments UserComment = new user_comments();
        private user_text_colors UserTextColor = new user_text_colors();
        public delegate void CommentListChangedDelegate(object value);

        /// <summary>
        /// Tints just the selected characters, not the paragraph, and stores nothing. The colour
        /// string is parsed by BrushConverter, so "#ef5d5d" becomes a solid brush. An empty
        /// selection only shows the SelectText prompt.
        /// </summary>
        public void ChangeBackground(string colorValue)
        {
            var startPos = flowDocumentScrollViewer.Selection.Start;
            var endPos = flowDocumentScrollViewer.Selection.End;
            TextRange mySelection = new TextRange(startPos, endPos);
            UserComment.select_words = mySelection.Text;
            if (mySelection.Text != "")
            {
                var ColorObj = mySelection.GetPropertyValue(TextElement.BackgroundProperty);
                mySelection.ApplyPropertyValue(TextElement.BackgroundProperty, new BrushConverter().ConvertFrom(colorValue));
            }
            else
            {
                MessageBox.Show(Properties.Resources.SelectText);
            }
        }

        /// <summary>
        /// Recolours the whole paragraph holding the selection end, then records or deletes colour
        /// rows for that paragraph's ayah. A fresh user_text_colors is created on every call so
        /// each saved row is a separate object.
        /// </summary>
        public void ChangeBackground(string colorValue, bool undo)
        {
            UserTextColor = new user_text_colors();
            var startPos = flowDocumentScrollViewer.Selection.Start;
            var endPos = flowDocumentScrollViewer.Selection.End;
            TextRange mySelection = new TextRange(startPos, endPos);
            UserComment.select_words = mySelection.Text;
            if (mySelection.Text != "")
            {
                ayah ayah = new ayah();
                int i = 0;
                // i is the 0-based position among top-level blocks: a match on the third block
                // gives index_paragraph 2. A paragraph nested inside a list or table matches no
                // top-level block, so the index stays 0 and the ayah stays blank.
                foreach (Block item in flowDocumentScrollViewer.Document.Blocks)
                {
                    if (item == flowDocumentScrollViewer.Selection.End.Paragraph)
                    {
                        UserTextColor.index_paragraph = i;
                        // When the paragraph's DataContext is not an ayah, the blank instance is kept.
                        ayah = item.DataContext as ayah ?? ayah;
                    }
                    i++;
                }

                // Both branches act on the whole paragraph, not the selection. Undo restores a
                // transparent background with black text, while colouring sets the chosen
                // background with white text.
                if (undo)
                {
                    flowDocumentScrollViewer.Selection.End.Paragraph.Background = new SolidColorBrush(Colors.Transparent);
                    flowDocumentScrollViewer.Selection.End.Paragraph.Foreground = new SolidColorBrush(Colors.Black);
                }
                else
                {
                    flowDocumentScrollViewer.Selection.End.Paragraph.Background = (Brush)new BrushConverter().ConvertFrom(colorValue);
                    flowDocumentScrollViewer.Selection.End.Paragraph.Foreground = new SolidColorBrush(Colors.White);
                }


                // The id is the current UTC tick count, in 100-nanosecond units.
                UserTextColor.user_text_colors_id = DateTime.UtcNow.Ticks;
                UserTextColor.book_id = Book.books_id == 0 ? bookId : Book.books_id;
                UserTextColor.page_id = ayah.page_id;
                UserTextColor.ayah_number = ayah.ayah_number;
                UserTextColor.color = colorValue;
                UserTextColor.select_words = new TextRange(flowDocumentScrollViewer.Selection.Start, flowDocumentScrollViewer.Selection.End).Text;

                // Returns before any database work; by then the paragraph has already been
                // recoloured on screen.
                if (string.IsNullOrEmpty(UserTextColor.select_words))
                    return;

                // Any exception from the database step is swallowed, so the on-screen colour stays
                // whether or not the row was stored or removed.
                try
                {
                    SqliteDContextServiceUser newsqliteDContext = new SqliteDContextServiceUser();
                    if (undo)
                    {
                        // Undo deletes every stored colour row for this page_id, book and ayah,
                        // whatever its paragraph. Changes are saved once per deleted row.
                        foreach (var item in newsqliteDContext.user_text_colors
                                                    .Where(x => x.page_id == UserTextColor.page_id && x.book_id == UserTextColor.book_id && x.ayah_number == UserTextColor.ayah_number).ToList())
                        {
                            if (item != null)
                            {
                                newsqliteDContext.user_text_colors.Remove(item);
                                newsqliteDContext.SaveChanges();
                            }
                        }

                    }
                    else
                    {
                        // Each colouring adds a new row, so colouring one ayah three times stores
                        // three rows; a later undo on that ayah removes them all.
                        newsqliteDContext.Add(UserTextColor);
                        newsqliteDContext.SaveChanges();
                    }
                }
                catch (Exception)
                {
                }

            }
            else
            {
                MessageBox.Show(Properties.Resources.SelectText);
            }
        }
        /// <summary>
        /// Each colour button passes a fixed hex string and undo false, so the colour is both shown
        /// and saved.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#ef5d5d", false);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#89e351", false);
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#7ccbd4", false);
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#949494", false);
        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#955def", false);
        }

        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#2500ff", false);
        }

        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#ff6b00", false);
        }

        /// <summary>
        /// With undo true, "#000000" is never drawn or saved; the paragraph is reset and matching
        /// rows are deleted.
        /// </summary>
        private void btnClearColor_Click(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#000000", true);
        }

        /// <summary>
        /// Opens CommentDialog for the ayah of the paragraph holding the selection end and, if a
        /// note is added, appends a comment icon button to that paragraph.
        /// </summary>
        private void MnuComment_Click(object sender, RoutedEventArgs e)
        {
            TextRange txtRange = new TextRange(flowDocumentScrollViewer.Selection.Start, flowDocumentScrollViewer.Selection.End);
            if (string.IsNullOrEmpty(txtRange.Text))
            {
                // The warning box uses right-to-left reading and alignment only when the
                // FlowDirection resource is exactly "RightToLeft".
                if (Properties.Resources.FlowDirection == "RightToLeft")

                    MessageBox.Show($"{Properties.Resources.SelectText}", $"{Properties.Resources.MsgTitleClear}", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);

                else
                    MessageBox.Show($"{Properties.Resources.SelectText}", $"{Properties.Resources.MsgTitleClear}", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None);

                return;
            }

            ayah ayah = new ayah();
            // At most one top-level block can equal the selection-end paragraph. If none does, the
            // blank ayah is used and the note gets its default ayah fields.
            foreach (Block item in flowDocumentScrollViewer.Document.Blocks)
            {
                if (item == flowDocumentScrollViewer.Selection.End.Paragraph)
                {
                    ayah = item.DataContext as ayah ?? ayah;
                }
            }

            var usernotes = new user_notes();
            usernotes.notes_ayah_id = ayah.ayah_number;
            usernotes.notes_sura_id = ayah.surah_id;
            usernotes.notes_mushaf_id = App.QuranSetting.MoshafID;
            usernotes.notes_page_id = ayah.page_id;
            usernotes.Rawaya_id = ayah.rewaya_id;
            usernotes.book_id = Book.books_id == 0 ? bookId : Book.books_id; ;

            // The tafsir flag is checked first, so when both flags are 1 the note gets category 2.
            // With neither flag set, IsInMushaf keeps the user_notes default.
            if (tafserIsOpen == 1)
                usernotes.IsInMushaf = 2;
            else if (tarjamaIsOpen == 1)
                usernotes.IsInMushaf = 3;

            // The dialog title colour is the current MaterialDesign theme's PrimaryDark colour,
            // passed through its string form into BrushConverter.
            var commentDialog = new CommentDialog(usernotes)
            {
                WindowTitleBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(new MaterialDesignThemes.Wpf.PaletteHelper().GetTheme().PrimaryDark.Color.ToString()),
            };

            // ShowDialog blocks until the dialog closes, so IsCommentAdded and notes_text are read
            // only after the user has finished.
            commentDialog.ShowDialog();
            if (commentDialog.IsCommentAdded)
            {

                // The icon and the button both carry the ayah as DataContext. The tooltip joins
                // the Comments resource with usernotes.notes_text as read after the dialog closed.
                Button btnC = new Button
                {
                    Content = new MaterialDesignThemes.Wpf.PackIcon
                    {
                        Kind = MaterialDesignThemes.Wpf.PackIconKind.CommentTextOutline,
                        Height = 20,
                        Width = 20,
                        Foreground = Brushes.LimeGreen,
                        DataContext = ayah,
                        ToolTip = Properties.Resources.Comments + usernotes.notes_text,
                    },
                    Padding = new Thickness(0),
                    Background = Brushes.Transparent,
                };

                // Clicking the inserted icon opens the notes drawer through BtnNoteAya_Click.
                btnC.Click += BtnNoteAya_Click;
                btnC.Height = 20;
                btnC.DataContext = ayah;
                flowDocumentScrollViewer.Selection.End.Paragraph.Inlines.Add(btnC);

            }

        }

        private void MenCopy_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(new TextRange(flowDocumentScrollViewer.Selection.Start, flowDocumentScrollViewer.Selection.End).Text);
        }

        private void RdbtnPageSign_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Shares the selected text with a book title. When neither flag equals 1, nothing happens.
        /// </summary>
        private void MenuShare_Click(object sender, RoutedEventArgs e)
        {
            if (tafserIsOpen == 1)
            {
                // Re-reads the current book by its own id to get a fresh title. A null Book stays
                // null, and the text then shows an empty title.
                Book = Book == null ? null : sqliteDContext.Books.Where(x => x.books_id == Book.books_id).FirstOrDefault();
                string txtRange = new TextRange(flowDocumentScrollViewer.Selection.Start, flowDocumentScrollViewer.Selection.End).Text;
                string textContent = $"{Properties.Resources.BookNameText} ( {Book?.Title} )\r\n{Properties.Resources.QutationText} ( {txtRange} ) \r\n{Properties.Resources.MelroBexApp} https://mushaf-app.example/ \r\n";
                var share = new Services.ShareDataService($"{Properties.Resources.MushafWindows}", textContent, ShareMode.Text);
                share.EnsureDataTransferManager(System.Windows.Application.Current.MainWindow);
                share.Show();
            }
            else if (tarjamaIsOpen == 1)
            {
                // Always loads book 201 into the Book field, so colour and note rows created after
                // a translation share use that book's id.
                Book = sqliteDContext.Books.Where(x => x.books_id == 201).FirstOrDefault();
                string txtRange = new TextRange(flowDocumentScrollViewer.Selection.Start, flowDocumentScrollViewer.Selection.End).Text;
                // Unlike the tafsir branch, these labels are fixed English strings rather than
                // localized resources.
                string textContent = "Book Name :  ( " + Book.Title + " )" + "\r\n" + "Quotation Text :  ( " + txtRange + $" ) " + "\r\n" + "Quran Windows App :  https://mushaf-app.example/ " + "\r\n";
                var share = new Services.ShareDataService($"{Properties.Resources.MushafWindows}", textContent, ShareMode.Text);
                share.EnsureDataTransferManager(System.Windows.Application.Current.MainWindow);
                share.Show();
            }
        }

        /// <summary>
        /// Opens the right drawer. If the left frame already shows UserNotesListUC it is refreshed
        /// through Comments(); otherwise a new list is navigated to.
        /// </summary>
        private void BtnNoteAya_Click(object sender, RoutedEventArgs e)
        {
            HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
            if (!(HomePage.frameLeftSideCode.Content is UserNotesListUC))
                HomePage.frameLeftSideCode.Navigate(new UserNotesListUC());
            else
                (HomePage.frameLeftSideCode.Content as UserNotesListUC).Comments();
        }

        private void MenuErrorCallUS_Click(object sender, RoutedEventArgs e)
        {
            // Sets the static ContactUs.CheckISErrorORCallUs to 2 before the settings window is
            // built with the "SendError" key, then shows that window modally at 700 by 620.
            ContactUs.CheckISErrorORCallUs = 2;
            var settingWindow = new SettingsPopupWindow("SendError", null)
            {
                Width = 700,
                Height = 620,
                WindowTitleBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(new MaterialDesignThemes.Wpf.PaletteHelper().GetTheme().PrimaryDark.Color.ToString())
            };
            settingWindow.ShowDialog();
        }
    }

    /// <summary>
    /// Plain holder for a selection's start and end positions, its words and a line number; it has
    /// no logic of its own.
    /// </summary>
    public class CommentInfo
    {
        public int StartPosition { get; set; }
        public int EndPosition { get; set; }
        public string SelectWords { get; set; }
        public int Line { get; set; }
    }
}

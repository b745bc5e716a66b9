/*
 * Renders a book page's HTML as a styled, annotated FlowDocument inside a
 * FlowDocumentScrollViewer, driven by the attached TextPage property. Setting that property runs
 * OnValueChanged, which builds a stylesheet from the current font settings, wraps and rewrites the
 * page HTML, and converts it to XAML with HtmlToXamlConverter. It then binds pixel font sizes to a
 * dynamic resource and parses the XAML into a FlowDocument. Next it hooks hyperlinks, highlights
 * search text, marks user comments and colored words through DoSearch, and flags bookmarks before
 * assigning the document. Comment buttons carry their comment as DataContext, and clicking one
 * opens the static HomePage drawer and side frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Ribbon;
using MelroBex.Models;
using System.Text.RegularExpressions;
using System.Windows.Documents;
using System.Windows.Markup;
using MelroBex.Converters.HtmlConverter;
using System.Data;
using System.Diagnostics;
using MelroBex.Sqlite.DataModel;
using System.Windows.Navigation;
using System.Windows.Media;
using MelroBex.Properties;
using MelroBex.Views.Home;
using MaterialDesignThemes.Wpf;
using MelroBex.UserControls.Book;
using System.Windows.Ink;
using System.Windows.Documents.DocumentStructures;
using static MelroBex.Models.FontsApp;

namespace MelroBex.Helpers
{
    public class FlowDocumenPageText : DependencyObject
    {
        public static TextPage GetTextPage(FlowDocumentScrollViewer o)
        {
            return (TextPage)o.GetValue(TextPageProperty);
        }

        public static void SetTextPage(FlowDocumentScrollViewer o, TextPage value)
        {
            o.SetValue(TextPageProperty, value);
        }
        /// <summary>
        /// Attached property with a null default. WPF calls OnValueChanged only when the value
        /// actually changes, so assigning the same TextPage again does not rebuild the document.
        /// </summary>
        public static readonly DependencyProperty TextPageProperty =
            DependencyProperty.RegisterAttached("TextPage", typeof(TextPage),
            typeof(FlowDocumenPageText), new UIPropertyMetadata(null, OnValueChanged));
        private static void OnValueChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            // The cast requires the owner to be a FlowDocumentScrollViewer; attaching the property
            // to any other element throws InvalidCastException here.
            var textViewer = (FlowDocumentScrollViewer)dependencyObject;

            // A null value returns early, leaving whatever document the viewer already shows.
            if (e.NewValue is null)
                return;

            var textPage = e.NewValue as TextPage;

            // FontTextPage and GeneralSetting.HafsFont are read at each render, so font changes
            // reach the CSS only when a new TextPage is set.
            string str = @"<html>
                             <head>
                             <meta charset=""utf-8"">
							   <style>
		@font-face {
			font-family: """+ FontTextPage.FontName + @""";
			font-weight: 400;
				font-style: normal;
			}
		.page-content-wrapper {
				font-family: "+ FontTextPage.FontName + @";
				font-size: "+ FontTextPage.FontSize + @"px;
				text-align: left;
                color: #2E2E2E;
                direction: rtl;
			}
			h1 {
			    margin: 0;
				font-size: 1.6em;
			}
			h2 {
			    margin: 0;
				font-size: 1.5em;
			}
			h3 {
			    margin: 0;
				font-size: 1.4em;
			}

			h4 {
			    margin: 0;
				font-size: 1.3em;
			}

			h5 {
			    margin: 0;
				font-size: 1.2em;
			}

			h6 {
			    margin: 0;
				font-size: 1.1em;
			}

        .g-star-brackets {
                font-weight: bolder;
                color: #8b0000;
            }
		.g-parentheses {
			color: darkred;
				font-size: 1em;
                font-family: "+ FontTextPage.FontName + @";
			}

		.g-square-brackets {
			color: #3f51b5;
			padding: 5px;
				font-size: 1em;
			}

		.g-surah-name {
			color: gray;
				font-weight: bolder;
			}

		.g-link {
			color: #b54234;
		}

		.g-block-quote {
			color: #055511;
		}

		.g-holy-word {
			color: #797979;
			font-style: italic;
			}

		.g-basmla {
			color: #000000;
		}

		.g-title {
			color: #505050;
			text-align: left;
			background: #ffebd5;
			padding: 10px 0;
			margin-bottom: 5px;
			border-right: 3px solid #ccc;
			padding-right: 10px;
			font-size: 1.1em;
			font-weight: bolder;
			}

		.g-title.g-ltr {
				padding-right: none;
				padding-left: 10px;
				border-right: none;
				border-left: 3px solid #ccc;
		}

		.g-hadeeth {
			color: #79653c;
		}

		.g-aya {
			color: #494179;
			font-size: 1.1em;
            font-family: " + GeneralSetting.HafsFont.Source + @";
			}

		.g-quotes {
			color: #cf9784;
		}

		.g-table {
				font-size: 1em;
                width:100%;
			}

		.g-cell {
			display: inline;
				line-height: 1em;
			}
				.g-marginright {
				   padding: 0px 0px 0px 40px;
				   line-height: 1px;
                   direction: rtl;
				}

				.g-marginleft {
				   padding: 0px 0px 60px 40px;
				   line-height: 1px;
                   direction: ltr;
				}
		.g-border {
			margin: 0 10px;
			display: inline;
            text-align: center;
            border: 1px solid;
			}

		.g-footnote-link {
			color: green;
				text-decoration: underline;
				font-weight: bolder;
				font-size: 1em;
                color: #a52a2a
			}

		.g-footnote-target {
				font-weight: bolder;
				font-size: 1em;
                color: #a52a2a
			}

		.g-page-separator {
			border: 1px;
			border-color: #b8b9bd;
			margin: 32px 32px 16px 64px;
            font-size: 0.5px;
			}

		.g-page-footer {
			opacity: 0.6;
			}

		.g-list {
			color: #f50000;
			font-weight: bolder;
				text-align: center;
			padding: 0 3px;
				font-size: 1em;
			}

		.g-list:last-child {
				margin-bottom: 50px;
			}

		.g-paragraph {
			margin: 7px 0;
			padding: 5px 5px 5px 0;
				text-align: justify;
				line-height: 40px!important;
				font-size: 1em;
			}

		.g-paragraph:hover {
			background: #f5f5f5;
		}

		.g-bookmark {
			background: #fff0a8;
		}

		.comment-textarea {
			border: 1px solid #ccc;
			height: 100px;
			}

			blockquote {
			background: #f5f5f5;
			padding: 10px;
				border-right: 4px solid #ccc;
		}

		.g-ltr {
				text-align: left;
			direction: ltr;
			}

		.g-rtl {
				text-align: right;
			direction: rtl;
			}
		.g-center {
				text-align: center;
			}
		.g-justify {
				text-align: justify;
			}
html, body { 
                background:#FFF7EE;
direction: rtl;
                /*overflow: hidden;  Hide scrollbars */
}
	</style>
</head>
<body>";


            // The page is wrapped unless its HTML starts exactly at index 0 with the wrapper div,
            // so the .page-content-wrapper rules apply. The wrapped text is written back to the
            // model, so a later render of the same TextPage finds the div at index 0 and does not
            // wrap it twice.
            if (textPage.Content_Html.IndexOf(@"<div class=""page-content-wrapper""") != 0)
            {
                textPage.Content_Html = @"<div class=""page-content-wrapper"">" + textPage.Content_Html + @"</div>";
            }

            textPage.Content_Html = textPage.Content_Html;
            str = str + textPage.Content_Html + @"</body></html>";
            str = str.ToString();
            // Both patterns match the same class; they are used alternately below.
            var regex = new Regex("class=\"g-cell\"");
            var regex2 = new Regex("class=\"g-cell\"");

            // Only the exact empty pair "<p></p>" is removed; a paragraph holding whitespace or
            // attributes stays.
            str = str.Replace("<p></p>", "");

            // Each pass turns the first remaining g-cell into g-marginright and the next into
            // g-marginleft. For example, three cells become right, left, right: the second pass
            // converts the third cell, and regex2 then finds nothing.
            do
            {
                str = regex.Replace(str, "class=\"g-marginright\"", 1);
                str = regex2.Replace(str, "class=\"g-marginleft\"", 1);
            } while (str.Contains("class=\"g-cell\""));

            // The result must be XAML whose root is a FlowDocument for the parse below.
            var xaml = HtmlToXamlConverter.ConvertHtmlToXaml(str, true);


            // This matches pixel sizes such as FontSize="16px" or FontSize="1.5px", but not sizes
            // given in other units.
            Regex regxfont = new Regex(
                "FontSize=\"([1-9]*[.])?[0-9]+px\"",
                RegexOptions.IgnoreCase);
            // Up to 50 matches are replaced per pass, and the loop repeats while any remain. Every
            // pixel size then follows the FontSizeTextPage resource, so changing that resource
            // resizes the text without rebuilding the document.
            do
            {
                xaml = regxfont.Replace(xaml, "FontSize=\"{DynamicResource FontSizeTextPage}\"", 50);
            }
            while (regxfont.IsMatch(xaml));

            // The "as" cast yields null if the parsed root is not a FlowDocument.
            FlowDocument document = XamlReader.Parse(xaml) as FlowDocument;

            // Hyperlinks are hooked before any highlighting changes the tree.
            HyperlinksSubscriptions(document);


            // Search highlighting runs first, so comment and color backgrounds applied afterwards
            // are laid over it.
            if (!string.IsNullOrEmpty(textPage.Search_Text))
            {
                document = TextHelper.HighlightTextFlowDcoument(document, textPage.Search_Text, true, true);
            }

            // Comments whose text is null, empty or the literal string "null" are skipped.
            if (textPage.CommentList is not null)
            {
                foreach (var i in textPage.CommentList)
                {
                    if (!String.IsNullOrEmpty(i.comment) && i.comment != "null")
                    {
                        PackIcon packIcon = new PackIcon()
                        {
                            Kind = PackIconKind.StarCircle,
                            Width = 20,
                            Height = 20,
                            ToolTip = i.comment
                        };
                        // For a comment, DoSearch marks only the first occurrence of the selected
                        // words and adds a button after it.
                        document = DoSearch(document, i);
                    }
                }
            }
            if (textPage.TextColorList is not null)
            {
                foreach (var i in textPage.TextColorList)
                {
                    // Each color entry colors every segment that contains its words.
                    document = DoSearch(document, i);
                }
            }
            if (textPage.BookMarkList is not null)
            {
                // The page counts as bookmarked when any bookmark's Book_Page_Id equals this
                // page's Id.
                var BookMarks = textPage.BookMarkList
                .Where(x => x.Book_Page_Id == textPage.Id)
                .ToList();

                if (BookMarks is not null && BookMarks.Count > 0)
                {
                    // The flag is only ever set to true here, never reset to false.
                    textPage.IsBookMark = true;
                }
            }


            document.IsOptimalParagraphEnabled = true;
            document.IsHyphenationEnabled = true;
            // Assign the produced FlowDocument
            textViewer.Document = document;
        }

        private static void HyperlinksSubscriptions(FlowDocument flowDocument)
        {
            if (flowDocument is null)
                return;
            // ToList is needed because ForEach is a List method. Every Hyperlink anywhere in the
            // document gets the handler.
            GetVisualChildren(flowDocument).OfType<Hyperlink>().ToList()
                .ForEach(i => i.RequestNavigate += HyperlinkNavigate);
        }

        /// <summary>
        /// Gets all visuals
        /// </summary>
        private static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject root)
        {
            // Walks the logical tree depth-first and lazily, yielding each child before its
            // descendants.
            foreach (var child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
            {
                yield return child;
                foreach (var c in GetVisualChildren(child))
                    yield return c;
            }
        }
        private static void HyperlinkNavigate(object sender,
            System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // Opens the link's absolute URI through the shell's default handler. Setting Handled
            // keeps the viewer from navigating as well.
            var psi = new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true };
            Process.Start(psi);
            e.Handled = true;
        }

        // Do the Text Search
        private static FlowDocument DoSearch(FlowDocument doc, object item)
        {
            string match = "";
            string tooltip = "";
            PackIcon packIcon = new PackIcon();
            // Bisque stays the highlight color when the item is neither a comment nor a text
            // color.
            var bg = Brushes.Bisque;
            Button btn = new Button();
            if (item is user_comments)
            {
                user_comments comment = item as user_comments;
                match = comment.select_words;
                tooltip = comment.comment;
                packIcon = new PackIcon
                {
                    Kind = PackIconKind.StarCircle,
                    Width = 20,
                    Height = 20
                };
                // The panel's direction follows the localized FlowDirection resource string; any
                // value other than "RightToLeft" gives left-to-right.
                var panel = new StackPanel
                {
                    Orientation = Orientation.Vertical,
                    FlowDirection = Properties.Resources.FlowDirection == "RightToLeft" ? FlowDirection.RightToLeft : FlowDirection.LeftToRight,
                    MaxWidth = 400
                };
                panel.Children.Add(new TextBlock { Text = Properties.Resources.Comments, FontWeight = FontWeights.Bold });
                panel.Children.Add(new TextBlock { Text = tooltip, FontWeight = FontWeights.Normal, TextWrapping = TextWrapping.Wrap, LineHeight = 20 });
                packIcon.ToolTip = panel;

                bg = Brushes.Beige;
                // This borderless icon button is placed after the matched words, and its tooltip
                // shows the comment.
                btn = new Button
                {
                    Content = new PackIcon
                    {
                        Kind = PackIconKind.BookmarkTextOutline,
                        Height = 20,
                        Width = 20,
                        Foreground = Brushes.LimeGreen,
                        ToolTip = panel
                    },
                    Padding = new Thickness(0),
                    Background = Brushes.Transparent,
                    Height = 20
                };
                btn.Click += BtnNoteAya_Click;
                // BtnNoteAya_Click reads the comment back from the button's DataContext.
                btn.DataContext = comment;

              
            }
            // Colored Text
            if (item is user_text_colors)
            {
                user_text_colors aya_color = item as user_text_colors;
                match = aya_color.select_words;
                // Any string BrushConverter accepts works here, such as "#FFE0B2" or "Yellow"; a
                // string it cannot parse throws.
                bg = (SolidColorBrush)new BrushConverter().ConvertFromString(aya_color.color);
            }


            // Steps through the document one context segment at a time, from the previous context
            // position to the next.
            TextPointer position = doc.ContentStart;
            // Formatting and highlights applied earlier are kept. Paragraph backgrounds are set
            // on paragraphs afterwards.
            while (position != null)
            {
                // Find the starting index of any substring that matches "match".
                TextPointer nextPointer = position.GetNextContextPosition(LogicalDirection.Forward);
                if (nextPointer != null)
                {
                    TextRange textRange = new TextRange(position, nextPointer);
                    // The words are found only when they lie inside a single segment, and only the
                    // first occurrence in each segment counts. For example, with segment text "abc
                    // hello" and match "hello", the index is 4, giving a range from offset 4 to 9.
                    int indexInRun = textRange.Text.IndexOf(match);
                    if (indexInRun >= 0)
                    {
                        TextPointer star = position.GetPositionAtOffset(indexInRun);
                        TextPointer end = position.GetPositionAtOffset(indexInRun + match.Length);
                        TextRange stringToSelect = new TextRange(star, end);
                        stringToSelect.ApplyPropertyValue(TextElement.BackgroundProperty, bg);
                        if (item is not null)
                        {
                            if (item is user_comments)
                            {
                                // The comment button is added to the end of the paragraph and the
                                // paragraph takes the background. Returning here stops the walk
                                // after the first match.
                                stringToSelect.End.Paragraph.Inlines.Add(btn as UIElement);
                                stringToSelect.End.Paragraph.Background = bg;
                                return doc;
                            }
                            if (item is user_text_colors)
                            {
                                // Text colors do not return, so the walk goes on and later matches
                                // are colored too.
                                stringToSelect.End.Paragraph.Background = bg;
                            }
                        }
                    }
                }
                // Position pointer has reached its end
                position = nextPointer;
            }
            return doc;
        }

        private static void BtnNoteAya_Click(object sender, RoutedEventArgs e)
        {
            var item = (sender as Button).DataContext;
            if (item is user_comments)
            {
                user_comments comment = item as user_comments;
                ListCommentsBookUC listCommentsBookUC = new ListCommentsBookUC();
                Sqlite.DataModel.Books books = new Books();


                // book_id must hold a value; reading .Value on an empty nullable throws
                // InvalidOperationException.
                books.books_id = comment.book_id.Value;

                // Only book types 2 and 3 open the book comments list; for other types the click
                // does nothing.
                if (comment.book_type == 2 ||
               comment.book_type == 3)
                {
                    // The new control is loaded before navigation. If the frame already shows a
                    // ListCommentsBookUC, this instance is dropped and the existing one reloads
                    // through its parameterless overload.
                    listCommentsBookUC.LoadListOfComments(books);

                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;

                    if (HomePage.frameLeftSideCode.Content is not ListCommentsBookUC)
                    {
                        HomePage.frameLeftSideCode.Navigate(listCommentsBookUC);
                    }
                    else
                    {
                        (HomePage.frameLeftSideCode.Content as ListCommentsBookUC).LoadListOfComments();
                    }
                }
            }
            else
            {
                // Any other DataContext opens the drawer on the notes list, navigating to it or
                // refreshing it if it is already shown.
                HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;

                if (HomePage.frameLeftSideCode.Content is not UserControls.Lists.UserNotesListUC)
                {
                    HomePage.frameLeftSideCode.Navigate(new UserControls.Lists.UserNotesListUC());
                }
                else
                {
                    ((UserControls.Lists.UserNotesListUC)HomePage.frameLeftSideCode.Content).Comments();
                }
            }
        }
    }
}

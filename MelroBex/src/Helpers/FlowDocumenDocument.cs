/*
 * Turns a page of text into a WPF FlowDocument shown in a FlowDocumentScrollViewer, driven by an
 * attached property. Setting the property runs OnValueChanged. The page's HTML is wrapped in a
 * styled page, its table cells are relabelled, and the result is converted to XAML by
 * HtmlToXamlConverter and parsed. The parsed document then gets link handlers, comment icons and
 * colour highlights, each placed by paragraph index, before it is assigned to the viewer. Font
 * sizes are read from FontsApp.FontTextPage each time the value changes, so a new font only shows
 * once the property is set again.
 */
using MaterialDesignThemes.Wpf;
using MelroBex.Converters.HtmlConverter;
using MelroBex.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Navigation;

namespace MelroBex.Helpers;

/// <summary>
/// Static helper only; all state lives in the attached property value on each viewer.
/// </summary>
public class FlowDocumenDocument : DependencyObject
{

    /// <summary>
    /// Typed as object so one property can carry either a ready FlowDocument or a TextPage;
    /// OnValueChanged tells the two apart.
    /// </summary>
    public static readonly DependencyProperty FlowDocumentProperty =
        DependencyProperty.RegisterAttached("FlowDocument", typeof(object),
        typeof(FlowDocumenPageText), new UIPropertyMetadata(null, OnValueChanged));

    /// <summary>
    /// Returns null when the stored value is a TextPage rather than a FlowDocument, because of the
    /// as cast.
    /// </summary>
    public static FlowDocument GetFlowDocument(FlowDocumentScrollViewer o)
    {
        return o.GetValue(FlowDocumentProperty) as FlowDocument;
    }

    public static void SetFlowDocument(FlowDocumentScrollViewer o, FlowDocument value)
    {
        o.SetValue(FlowDocumentProperty, value);
    }

    /// <summary>
    /// Rebuilds the whole document on every change, so comments and colours from an earlier
    /// TextPage never carry over.
    /// </summary>
    private static void OnValueChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
    {
        var fdscReceiver = (FlowDocumentScrollViewer)dependencyObject;

        // A FlowDocument value is shown as it is; any other value is read as a TextPage.
        if (e.NewValue is FlowDocument document)
        {
            fdscReceiver.Document = document;
            return;
        }
        var text = e.NewValue as TextPage;

        #region HTML

        // Each class size is an offset from the chosen base font size. With a base of 20, g-title
        // and g-aya get 22px, g-surah-name 18px and g-footnote-link 17px.
        string html = @"<html>
                          <head>
                          <style>
.g-parentheses {
   color: darkred;
   font-size: " + FontsApp.FontTextPage.FontSize!.ToString() + @"px;
   font-family: KFGQPC Uthmanic Script Hafs Ex1 Regular;
}

.g-square-brackets {
   color: #3F51B5;
   padding: 5px;
   font-size: " + (FontsApp.FontTextPage.FontSize - 1).ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}

.g-surah-name {
   font-weight: bold;
   color: gray;
   font-size: " + (FontsApp.FontTextPage.FontSize - 2).ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}

.g-link {
   color: #b54234;
   font-size: " + FontsApp.FontTextPage.FontSize!.ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}

.g-block-quote {
   color: #055511;
   font-weight: bold;
   font-size: " + FontsApp.FontTextPage.FontSize!.ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}

.g-holy-word {
   color: #797979;
   font-style: italic;
   font-size: " + FontsApp.FontTextPage.FontSize!.ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}

.g-basmla {
   color: #000000;
   font-weight: bold;
   font-size: " + FontsApp.FontTextPage.FontSize!.ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}

.g-title {
   color: #505050;
   font-weight: bold;
   text-align: left;
   background-color: #f7f7f7;
   padding: 10px 0;
   font-size: 16px;
   margin-bottom: 5px;
   border-width-right: 3px;
   border-color-right: #cccccc;
   padding-right: 10px;
   font-size: " + (FontsApp.FontTextPage.FontSize + 2).ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}

.g-hadeeth {
   color: #79653c;
   font-weight: bold;
   font-size: " + (FontsApp.FontTextPage.FontSize + 2).ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}

.g-aya {
   color: #494179;
   font-weight: bold;
   font-size: " + (FontsApp.FontTextPage.FontSize + 2).ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}

.g-quotes {
   color: #cf9784;
   font-size: " + FontsApp.FontTextPage.FontSize!.ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}

.g-bookmark {
 background: #fff0a8;
}

.g-comment {
 background-color: #aec0f5;
}

.g-table {
   text-align: center;
   justify-content: center;
   font-size: " + (FontsApp.FontTextPage.FontSize + 1).ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}

.g-marginright {
   padding: 0px 160px 0px 0;
   line-height: 1px;
}

.g-marginleft {
   padding: 0px 0px 40px 160px;
   line-height: 1px;
}

.g-cell {
   line-height: 24px;
}

.g-cell:first-child {
   flex: 2;
   text-align: right;
}

.g-cell:last-child {
   flex: 2;
   text-align: left;
}

.g-cell {
   align-self: flex-start;
   flex: 1;
}

.g-border {
   margin: 0 10px;
}

.g-footnote-link {
   color: green;
   text-decoration: underline;
   font-weight: bold;
   font-size: " + (FontsApp.FontTextPage.FontSize - 3).ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}

.g-footnote-target {
   font-weight: bold;
   font-size: " + FontsApp.FontTextPage.FontSize!.ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}

.g-page-separator {
   border: 1px solid;
   color: #e8e9ed;
}

.g-page-footer {
   opacity : 0.6;
   font-size: " + FontsApp.FontTextPage.FontSize!.ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}

.g-list {
   color: #f50000;
   font-weight: bold;
   text-align: center;
   padding: 0 3px;
   font-size: " + (FontsApp.FontTextPage.FontSize - 2).ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}

.g-list:last-child {
   margin-bottom: 50px;
   font-size: " + (FontsApp.FontTextPage.FontSize - 2).ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}

.g-paragraph {
   margin: 10px 0;
   padding: 5px 5px 5px 0;
   text-align: justify;
   line-height: 30px !important;
   font-size: " + FontsApp.FontTextPage.FontSize!.ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}

.g-paragraph:hover {
 background: #f5f5f5;
}

bodyform {
   bgcolor: gray;
   font-size: " + FontsApp.FontTextPage.FontSize!.ToString() + @"px;
   font-family: " + FontsApp.FontTextPage.FontName + @";
}
div-main
{
    box-shadow: 0 2px 4px 0 rgba(0, 0, 0, 0.1);
    background-color: #fcfcfc;
  margin-top: 4px;
  margin-right: 4px;
  margin-bottom: 4px;
  margin-left: 4px;
  padding-top: 4px;
  padding-right: 4px;
  padding-bottom: 4px;
  padding-left: 4px;
  font-size: " + (FontsApp.FontTextPage.FontSize.ToString()) + @"px;
  font-family: " + FontsApp.FontTextPage.FontName + @";
}</style>
                          </head >
                          <body bgcolor=""#f0f0f0""  dir=""rtl"">";

        // Page content is appended raw inside the body, so any class names it uses pick up the
        // styles above, all sized from the reader's chosen font. text must be non-null here; a
        // value that is neither a FlowDocument nor a TextPage ends in a NullReferenceException.
        html = (html + text!.Content + "</body></html>").ToString();

        // Both patterns match the same text, so each loop pass relabels the next two g-cell
        // elements in document order.
        System.Text.RegularExpressions.Regex exp = new("class=\"g-cell\"");

        System.Text.RegularExpressions.Regex exp2 = new("class=\"g-cell\"");
        // Cells alternate between right and left margin classes. Three cells become marginright,
        // marginleft, marginright; on the last pass the second Replace finds nothing. With no
        // g-cell at all the body runs once and changes nothing.
        do
        {
            html = exp.Replace(html, "class=\"g-marginright\"", 1);
            html = exp2.Replace(html, "class=\"g-marginleft\"", 1);
        } while (html.Contains("class=\"g-cell\""));

        // fd is null if the parsed XAML root is not a FlowDocument. HyperlinksSubscriptions
        // accepts that, but the fd! uses below would then throw.
        var fd = System.Windows.Markup.XamlReader.Parse(HtmlToXamlConverter.ConvertHtmlToXaml(html, true)) as FlowDocument;
        // Links are wired before the icons are added, so only hyperlinks that came from the HTML
        // are walked.
        HyperlinksSubscriptions(fd);

        if (text.CommentList != null)
        {
            foreach (var index in text.CommentList!)
            {
                // The comment text becomes the icon's tooltip, so it shows only on hover.
                var icon = new PackIcon
                {
                    Kind = (PackIconKind)3652,
                    Width = 20,
                    Height = 20,
                    ToolTip = index.comment
                };
                // index_paragraph counts top-level blocks of the parsed document, not HTML
                // paragraphs. A null index or one at or beyond the block count throws.
                var p1 = fd!.Blocks.ToList()[(int)index.index_paragraph!];
                // The icon goes at the end of the paragraph that holds the block's last position.
                // Inlines.Add wraps the UIElement in an inline container.
                p1.ContentEnd.Paragraph.Inlines.Add(icon);
                p1.Background = Brushes.Beige;
            }
        }

        if (text.TextColorList != null)
        {
            foreach (var index in text.TextColorList!)
            {
                // This runs after the comment pass, so a paragraph listed in both ends with this
                // colour instead of Beige.
                var aa = fd!.Blocks.ToList()[(int)index.index_paragraph!];
                // The colour string goes through BrushConverter, so names and hex forms such as
                // "#3F51B5" both work. An unparsable string throws.
                aa.Background = new BrushConverter().ConvertFromString(index.color) as Brush;
                // White text is forced so it stays readable on the highlight, whatever colour was
                // chosen.
                aa.Foreground = new SolidColorBrush(Colors.White);
            }
        }

        // Assigning a new document replaces whatever the viewer showed before.
        fdscReceiver.Document = fd;

        #endregion
    }

    /// <summary>
    /// Finds all Hyperlinks in the FlowDocument and subscribes to the navigation request event.
    /// </summary>
    /// <param name="flowDocument">The flowdocument to subscribe to.</param>
    private static void HyperlinksSubscriptions(FlowDocument? flowDocument)
    {
        if (flowDocument == null) return;
        // Every hyperlink found anywhere in the tree gets the same static handler.
        GetVisualChildren(flowDocument)
            .OfType<Hyperlink>()
            .ToList()
            .ForEach(i => { i.RequestNavigate += HyperlinkNavigate; });
    }

    /// <summary>
    /// Walks the logical tree depth first, returning each parent before its descendants. The
    /// recursion goes as deep as the document's nesting.
    /// </summary>
    private static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject root)
    {
        foreach (var child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
        {
            yield return child;
            foreach (var c in GetVisualChildren(child))
            {
                yield return c;
            }
        }
    }

    private static void HyperlinkNavigate(object sender, RequestNavigateEventArgs e)
    {
        // The URI is opened by the operating system's shell handler, so it opens outside the
        // viewer.
        Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
        // Marking the event handled stops the hyperlink from also trying to navigate inside the
        // viewer.
        e.Handled = true;
    }
}
